namespace Tellelin.Map.Accessories
{
    /// <summary>
    /// The unit of a distance (a circle's radius).
    /// </summary>
    public enum Units
    {
        Kilometers,
        Miles,
        NauticalMiles,
        Meters
    }
}
