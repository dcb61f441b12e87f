using System;
using System.Xml;
using VALREREL.ZenneLor.Common.Addresses;
using VALREREL.ZenneLor.Geocoding.Core.Configurations;
using VALREREL.ZenneLor.Geocoding.Core.Configurations.ExternalGeocoderConfigurations;
using VALREREL.ZenneLor.Geocoding.Core.Metadata.Qualities;
using VALREREL.ZenneLor.Geocoding.Core.OutputData;

namespace VALREREL.ZenneLor.Geocoding.Core.ExternalGeocoders.Yahoo
{
    /// <summary>
    /// The client of Yahoo's maps geocoding web service (V1, XML): the street, city, state and
    /// ZIP as separate values and the application id; the first result's point, precision and
    /// address.
    /// </summary>
    public class ExternalYahooGeocoder : AbstractExternalGeocoder
    {
        public const string NamespaceMaps = "urn:yahoo:maps";
        public const string NamespaceApi = "urn:yahoo:api";

        public ExternalYahooGeocoder()
            : this(null)
        {
        }

        public ExternalYahooGeocoder(GeocoderConfiguration geocoderConfiguration)
            : base(geocoderConfiguration)
        {
        }

        protected override string BuildRequestUrl(StreetAddress streetAddress, ExternalGeocoderConfiguration configuration)
        {
            return BuildUrl(configuration.YahooUrl, "appid", configuration.YahooKey, "street", streetAddress.GetStreetAddressPortionAsString(), "city", streetAddress.City, "state", streetAddress.State, "zip", streetAddress.ZIP);
        }

        /// <summary>
        /// The service answers an address it cannot place with an Error whose message is "unable
        /// to parse location": that is no result; any other Error is an error.
        /// </summary>
        protected override bool ReadResponse(string response, Geocode geocode, double version)
        {
            XmlDocument document = new XmlDocument();
            document.LoadXml(response);
            XmlNamespaceManager ns = new XmlNamespaceManager(document.NameTable);
            ns.AddNamespace("y", NamespaceMaps);
            ns.AddNamespace("e", NamespaceApi);

            XmlNode error = document.SelectSingleNode("/e:Error/e:Message", ns);
            if (error != null)
            {
                if (error.InnerText.Trim().Equals("unable to parse location", StringComparison.OrdinalIgnoreCase))
                {
                    return false;
                }
                throw new Exception("Yahoo geocoder: " + error.InnerText);
            }

            XmlNodeList results = document.SelectNodes("/y:ResultSet/y:Result", ns);
            if (results.Count == 0)
            {
                return false;
            }
            XmlNode result = results[0];
            geocode.FM_ResultCount = results.Count;
            SetPoint(geocode, Value(result, "Latitude", ns), Value(result, "Longitude", ns));

            string precision = result.Attributes["precision"] != null ? result.Attributes["precision"].Value : "";
            GeocodeQualityType quality = GeocodeQualityType.Unknown;
            if (precision == "address")
            {
                quality = GeocodeQualityType.AddressRangeInterpolation;
            }
            else if (precision == "city")
            {
                quality = GeocodeQualityType.CityCentroid;
            }
            else if (precision == "state")
            {
                quality = GeocodeQualityType.StateCentroid;
            }
            SetQuality(geocode, quality, precision);

            SetMatchedAddress(geocode, Value(result, "Address", ns), Value(result, "City", ns), Value(result, "State", ns), Value(result, "Zip", ns), version);
            return true;
        }

        private static string Value(XmlNode result, string name, XmlNamespaceManager ns)
        {
            XmlNode node = result.SelectSingleNode("y:" + name, ns);
            return node != null ? node.InnerText : "";
        }
    }
}
