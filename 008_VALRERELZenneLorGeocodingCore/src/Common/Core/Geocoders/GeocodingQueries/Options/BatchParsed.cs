namespace VALREREL.ZenneLor.Common.Core.Geocoders.GeocodingQueries.Options
{
    /// <summary>
    /// A batch whose addresses come already parsed into their parts; the runner reads the parts
    /// under the aliases its query gives them. It keeps the non-parsed options, whose city, state
    /// and zip columns it shares.
    /// </summary>
    public class BatchParsed : BatchNonParsed
    {
    }
}
