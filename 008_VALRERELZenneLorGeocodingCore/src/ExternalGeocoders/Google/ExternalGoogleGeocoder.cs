using System;
using System.Xml;
using VALREREL.ZenneLor.Common.Addresses;
using VALREREL.ZenneLor.Geocoding.Core.Configurations;
using VALREREL.ZenneLor.Geocoding.Core.Configurations.ExternalGeocoderConfigurations;
using VALREREL.ZenneLor.Geocoding.Core.Metadata.Qualities;
using VALREREL.ZenneLor.Geocoding.Core.OutputData;

namespace VALREREL.ZenneLor.Geocoding.Core.ExternalGeocoders.Google
{
    /// <summary>
    /// The client of Google's geocoding web service (XML output): the address on one line and
    /// the key; the first result's location, location type and address components.
    /// </summary>
    public class ExternalGoogleGeocoder : AbstractExternalGeocoder
    {
        public ExternalGoogleGeocoder()
            : this(null)
        {
        }

        public ExternalGoogleGeocoder(GeocoderConfiguration geocoderConfiguration)
            : base(geocoderConfiguration)
        {
        }

        protected override string BuildRequestUrl(StreetAddress streetAddress, ExternalGeocoderConfiguration configuration)
        {
            return BuildUrl(configuration.GoogleUrl, "address", streetAddress.ToString(), "sensor", "false", "key", configuration.GoogleKey);
        }

        /// <summary>
        /// Status OK gives the results, ZERO_RESULTS none; any other status (over the query limit,
        /// request denied, invalid request) is an error.
        /// </summary>
        protected override bool ReadResponse(string response, Geocode geocode, double version)
        {
            XmlDocument document = new XmlDocument();
            document.LoadXml(response);
            string status = document.SelectSingleNode("/GeocodeResponse/status").InnerText;
            if (status == "ZERO_RESULTS")
            {
                return false;
            }
            if (status != "OK")
            {
                XmlNode message = document.SelectSingleNode("/GeocodeResponse/error_message");
                throw new Exception("Google geocoder: " + status + (message != null ? " - " + message.InnerText : ""));
            }

            XmlNodeList results = document.SelectNodes("/GeocodeResponse/result");
            XmlNode result = results[0];
            geocode.FM_ResultCount = results.Count;
            SetPoint(geocode, result.SelectSingleNode("geometry/location/lat").InnerText, result.SelectSingleNode("geometry/location/lng").InnerText);

            string locationType = result.SelectSingleNode("geometry/location_type").InnerText;
            GeocodeQualityType quality = GeocodeQualityType.Unknown;
            if (locationType == "ROOFTOP" || locationType == "RANGE_INTERPOLATED")
            {
                quality = GeocodeQualityType.AddressRangeInterpolation;
            }
            else if (result.SelectSingleNode("type[.='locality']") != null)
            {
                quality = GeocodeQualityType.CityCentroid;
            }
            else if (result.SelectSingleNode("type[.='administrative_area_level_1']") != null)
            {
                quality = GeocodeQualityType.StateCentroid;
            }
            SetQuality(geocode, quality, locationType);

            string streetLine = (Component(result, "street_number") + " " + Component(result, "route")).Trim();
            SetMatchedAddress(geocode, streetLine, Component(result, "locality"), Component(result, "administrative_area_level_1"), Component(result, "postal_code"), version);
            return true;
        }

        private static string Component(XmlNode result, string type)
        {
            XmlNode node = result.SelectSingleNode("address_component[type='" + type + "']/short_name");
            return node != null ? node.InnerText : "";
        }
    }
}
