using System;

namespace VALREREL.ZenneLor.Common.Geographics.Units.Linears
{
    /// <summary>
    /// A unit of length.
    /// </summary>
    [Serializable]
    public class LinearUnit : Unit
    {
        public LinearUnitTypes LinearUnitTypes { get; set; }

        public override UnitTypes UnitType
        {
            get { return UnitTypes.LINEAR; }
        }

        public LinearUnit()
        {
        }

        public LinearUnit(LinearUnitTypes linearUnitTypes)
        {
            LinearUnitTypes = linearUnitTypes;
        }
    }
}
