namespace VALREREL.ZenneLor.Common.Census
{
    /// <summary>
    /// The kind of place a reference query filters on. A name given as "= X" is another spelling
    /// callers use for X; County and CountyUS are distinct because one switch lists both.
    /// </summary>
    public enum PlaceTypes
    {
        None = 0,
        NotSpecified = None,
        Unknown = None,
        Undefined = None,
        Unspecified = None,
        Unkown = None,

        City,
        Place = City,
        ConsolidatedCity,
        CountySubdivision,
        CountySubregion = CountySubdivision,
        Cousub = CountySubdivision,
        MinorCivilDivision,
        SubMinorCivilDivison = MinorCivilDivision,
        Submcd = MinorCivilDivision,
        County,
        CountyUS,
        Zip,
        PostalCode = Zip,
        StateOrProvince,
    }
}
