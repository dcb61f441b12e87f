namespace VALREREL.ZenneLor.Geocoding.Core.ExternalGeocoders
{
    /// <summary>
    /// The outside geocoding services a geocode can be sent to instead of the local engine. The
    /// single-address panel names them Google, Yahoo, YahooApi and MapquestApi, the batch panel
    /// GoogleWebService, YahooWebService, YahooSearchApi and MapquestSearchApi: each pair is one
    /// service. GoogleSearchApi is a service of its own.
    /// </summary>
    public enum ExternalGeocoderType
    {
        None,
        Google,
        GoogleWebService = Google,
        GoogleSearchApi,
        Yahoo,
        YahooWebService = Yahoo,
        YahooApi,
        YahooSearchApi = YahooApi,
        Bing,
        MapquestApi,
        MapquestSearchApi = MapquestApi,
    }
}
