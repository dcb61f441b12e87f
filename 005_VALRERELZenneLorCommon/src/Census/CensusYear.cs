namespace VALREREL.ZenneLor.Common.Census
{
    /// <summary>
    /// The decennial census whose geographies a point is placed in.
    /// </summary>
    public enum CensusYear
    {
        Unknown,
        Year1990,
        Year2000,
        Year2010,
    }
}
