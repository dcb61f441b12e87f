namespace VALREREL.ZenneLor.Common.Geographics.Units
{
    /// <summary>
    /// What a unit measures: LINEAR for lengths (LinearUnit); UNKNOWN for the others.
    /// </summary>
    public enum UnitTypes
    {
        UNKNOWN,
        LINEAR,
    }
}
