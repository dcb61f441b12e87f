using System;
using System.Xml;
using VALREREL.ZenneLor.Common.Addresses;
using VALREREL.ZenneLor.Geocoding.Core.Configurations;
using VALREREL.ZenneLor.Geocoding.Core.Configurations.ExternalGeocoderConfigurations;
using VALREREL.ZenneLor.Geocoding.Core.Metadata.Qualities;
using VALREREL.ZenneLor.Geocoding.Core.OutputData;

namespace VALREREL.ZenneLor.Geocoding.Core.ExternalGeocoders.Mapquest
{
    /// <summary>
    /// The client of MapQuest's geocoding API (address, XML output): the street, city, state and
    /// postal code as separate values and the key; the first location's point, geocode quality
    /// and address.
    /// </summary>
    public class ExternalMapquestSearchApiGeocoder : AbstractExternalGeocoder
    {
        public ExternalMapquestSearchApiGeocoder()
            : this(null)
        {
        }

        public ExternalMapquestSearchApiGeocoder(GeocoderConfiguration geocoderConfiguration)
            : base(geocoderConfiguration)
        {
        }

        protected override string BuildRequestUrl(StreetAddress streetAddress, ExternalGeocoderConfiguration configuration)
        {
            return BuildUrl(configuration.MapquestSearchApiUrl, "key", configuration.MapquestSearchApiKey, "street", streetAddress.GetStreetAddressPortionAsString(), "city", streetAddress.City, "state", streetAddress.State, "postalCode", streetAddress.ZIP, "outFormat", "xml", "maxResults", "1");
        }

        /// <summary>
        /// A statusCode other than 0 is an error (its messages say why); no location no result.
        /// Quality ADDRESS or POINT is an address, CITY a city, STATE a state.
        /// </summary>
        protected override bool ReadResponse(string response, Geocode geocode, double version)
        {
            XmlDocument document = new XmlDocument();
            document.LoadXml(response);
            string status = document.SelectSingleNode("/response/info/statusCode").InnerText;
            if (status != "0")
            {
                throw new Exception("MapQuest geocoder: " + status + " - " + document.SelectSingleNode("/response/info/messages").InnerText);
            }

            XmlNodeList locations = document.SelectNodes("/response/results/result/locations/location");
            if (locations.Count == 0)
            {
                return false;
            }
            XmlNode location = locations[0];
            geocode.FM_ResultCount = locations.Count;
            SetPoint(geocode, Value(location, "latLng/lat"), Value(location, "latLng/lng"));

            string qualityText = Value(location, "geocodeQuality");
            GeocodeQualityType quality = GeocodeQualityType.Unknown;
            if (qualityText == "ADDRESS" || qualityText == "POINT")
            {
                quality = GeocodeQualityType.AddressRangeInterpolation;
            }
            else if (qualityText == "CITY")
            {
                quality = GeocodeQualityType.CityCentroid;
            }
            else if (qualityText == "STATE")
            {
                quality = GeocodeQualityType.StateCentroid;
            }
            SetQuality(geocode, quality, qualityText + " " + Value(location, "geocodeQualityCode"));

            SetMatchedAddress(geocode, Value(location, "street"), Value(location, "adminArea5"), Value(location, "adminArea3"), Value(location, "postalCode"), version);
            return true;
        }

        private static string Value(XmlNode node, string path)
        {
            XmlNode child = node.SelectSingleNode(path);
            return child != null ? child.InnerText : "";
        }
    }
}
