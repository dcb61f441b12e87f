namespace VALREREL.ZenneLor.Common.Addresses
{
    /// <summary>
    /// What a parser reads its input as: Address, a whole address.
    /// </summary>
    public enum ParsingModes
    {
        Address,
    }
}
