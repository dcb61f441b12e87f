namespace VALREREL.ZenneLor.Geocoding.Core.Metadata.MatchedFeatures
{
    /// <summary>
    /// Base of the statistics kept on the FIPS-coded areas (counties, county subregions) of the
    /// matched features.
    /// </summary>
    public abstract class FIPSStatistics
    {
    }
}
