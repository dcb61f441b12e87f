namespace VALREREL.ZenneLor.Common.Geographics.Units
{
    /// <summary>
    /// Units a grid or area size is given in; SquareMetersKilometers is a size in square meters
    /// that is written in square kilometers once large.
    /// </summary>
    public enum AreaUnitType
    {
        Unknown,
        SquareMetersKilometers,
    }
}
