using System;
using VALREREL.ZenneLor.Common.Geographics.Units.Linears;
using VALREREL.ZenneLor.Common.GeographicObjects.Coordinates;

namespace VALREREL.ZenneLor.Common.Geographics.Units
{
    /// <summary>
    /// A unit coordinates or sizes are given in.
    /// </summary>
    [Serializable]
    public abstract class Unit
    {
        public virtual UnitTypes UnitType
        {
            get { return UnitTypes.UNKNOWN; }
        }
    }

    /// <summary>
    /// Reads a unit from its name.
    /// </summary>
    public class UnitManager
    {
        /// <summary>
        /// "DecimalDegrees" (or "degrees") gives decimal degrees; a LinearUnitTypes name, case
        /// aside, gives that linear unit; anything else throws.
        /// </summary>
        public static Unit FromString(string name)
        {
            string value = (name ?? "").Trim();
            if (String.Equals(value, "DecimalDegrees", StringComparison.OrdinalIgnoreCase) || String.Equals(value, "degrees", StringComparison.OrdinalIgnoreCase))
            {
                return new DecimalDegrees();
            }
            return new LinearUnit((LinearUnitTypes)Enum.Parse(typeof(LinearUnitTypes), value, true));
        }
    }

    /// <summary>
    /// Converts sizes between linear units.
    /// </summary>
    public class UnitConverter
    {
        /// <summary>
        /// An area given in square "from" units in square "to" units: 2 square kilometers are
        /// 2,000,000 square meters. SquareMeters counts as Meters.
        /// </summary>
        public static double ConvertArea(LinearUnitTypes from, LinearUnitTypes to, double value)
        {
            double factor = MetersPer(from) / MetersPer(to);
            return value * factor * factor;
        }

        /// <summary>
        /// A length given in "from" units in "to" units: 2 kilometers are 2,000 meters.
        /// </summary>
        public static double ConvertLength(LinearUnitTypes from, LinearUnitTypes to, double value)
        {
            return value * MetersPer(from) / MetersPer(to);
        }

        private static double MetersPer(LinearUnitTypes unit)
        {
            switch (unit)
            {
                case LinearUnitTypes.Kilometers:
                    return 1000;
                case LinearUnitTypes.Feet:
                    return 0.3048;
                case LinearUnitTypes.Miles:
                    return 1609.344;
                default:
                    return 1;
            }
        }
    }
}
