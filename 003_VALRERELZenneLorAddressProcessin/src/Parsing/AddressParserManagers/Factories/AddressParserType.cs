namespace VALREREL.ZenneLor.AddressProcessing.Core.Parsing.AddressParserManagers.Factories
{
    /// <summary>
    /// The kinds of parser callers ask for, named after the input they parse.
    /// </summary>
    public enum AddressParserType
    {
        TokenBased,
        Default,
        standard,
        VALREREL,
        Hybrid,
        Regex,
        RegularExpression,
        Shapefile,
        Dime_Left,
    }
}
