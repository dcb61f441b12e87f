namespace VALREREL.ZenneLor.Common.Addresses
{
    /// <summary>
    /// The side of the street an address range lies on, seen along the segment's direction.
    /// </summary>
    public enum StreetSide
    {
        Unknown,
        Left,
        Right,
    }
}
