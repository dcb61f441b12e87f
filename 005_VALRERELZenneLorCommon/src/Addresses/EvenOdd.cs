namespace VALREREL.ZenneLor.Common.Addresses
{
    /// <summary>
    /// Whether a house number is even or odd, which tells the side of the street its range is on.
    /// Unknown when the number does not start with digits.
    /// </summary>
    public enum EvenOdd
    {
        Unknown,
        Even,
        Odd,
    }
}
