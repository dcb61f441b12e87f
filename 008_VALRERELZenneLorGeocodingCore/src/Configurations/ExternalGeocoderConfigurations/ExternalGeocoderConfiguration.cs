using System;

namespace VALREREL.ZenneLor.Geocoding.Core.Configurations.ExternalGeocoderConfigurations
{
    /// <summary>
    /// Where each outside geocoding service is asked and the key it is asked with. The defaults
    /// are the services' public addresses; a configuration file may point any of them elsewhere
    /// (e.g. at a stand-in on 127.0.0.1).
    /// </summary>
    [Serializable]
    public class ExternalGeocoderConfiguration
    {
        public const string DefaultGoogleUrl = "http://maps.googleapis.com/maps/api/geocode/xml";
        public const string DefaultGoogleSearchApiUrl = "http://ajax.googleapis.com/ajax/services/search/local";
        public const string DefaultYahooUrl = "http://local.yahooapis.com/MapsService/V1/geocode";
        public const string DefaultYahooSearchApiUrl = "http://where.yahooapis.com/geocode";
        public const string DefaultBingUrl = "http://dev.virtualearth.net/REST/v1/Locations";
        public const string DefaultMapquestSearchApiUrl = "http://www.mapquestapi.com/geocoding/v1/address";

        public string GoogleUrl { get; set; }
        public string GoogleKey { get; set; }
        public string GoogleSearchApiUrl { get; set; }
        public string GoogleSearchApiKey { get; set; }
        public string YahooUrl { get; set; }
        public string YahooKey { get; set; }
        public string YahooSearchApiUrl { get; set; }
        public string YahooSearchApiKey { get; set; }
        public string BingUrl { get; set; }
        public string BingKey { get; set; }
        public string MapquestSearchApiUrl { get; set; }
        public string MapquestSearchApiKey { get; set; }

        /// <summary>
        /// The public addresses of the services; the keys are left as they were.
        /// </summary>
        public void SetDefaults()
        {
            GoogleUrl = DefaultGoogleUrl;
            GoogleSearchApiUrl = DefaultGoogleSearchApiUrl;
            YahooUrl = DefaultYahooUrl;
            YahooSearchApiUrl = DefaultYahooSearchApiUrl;
            BingUrl = DefaultBingUrl;
            MapquestSearchApiUrl = DefaultMapquestSearchApiUrl;
        }
    }
}
