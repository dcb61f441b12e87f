namespace VALREREL.ZenneLor.Common.Geographics.Units
{
    /// <summary>
    /// Units of lengths and areas that geometries carry.
    /// </summary>
    public enum LinearUnitTypes
    {
        Meters,
        Kilometers,
        SquareMeters,
        Feet,
        Miles,
    }
}
