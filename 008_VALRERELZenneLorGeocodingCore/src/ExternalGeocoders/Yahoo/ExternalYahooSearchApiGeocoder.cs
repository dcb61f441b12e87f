using System;
using System.Globalization;
using System.Xml;
using VALREREL.ZenneLor.Common.Addresses;
using VALREREL.ZenneLor.Geocoding.Core.Configurations;
using VALREREL.ZenneLor.Geocoding.Core.Configurations.ExternalGeocoderConfigurations;
using VALREREL.ZenneLor.Geocoding.Core.Metadata.Qualities;
using VALREREL.ZenneLor.Geocoding.Core.OutputData;

namespace VALREREL.ZenneLor.Geocoding.Core.ExternalGeocoders.Yahoo
{
    /// <summary>
    /// The client of Yahoo's PlaceFinder search API (XML): the address on one line and the
    /// application id; the first result's point, quality (also the match score) and address.
    /// </summary>
    public class ExternalYahooSearchApiGeocoder : AbstractExternalGeocoder
    {
        public ExternalYahooSearchApiGeocoder()
            : this(null)
        {
        }

        public ExternalYahooSearchApiGeocoder(GeocoderConfiguration geocoderConfiguration)
            : base(geocoderConfiguration)
        {
        }

        protected override string BuildRequestUrl(StreetAddress streetAddress, ExternalGeocoderConfiguration configuration)
        {
            return BuildUrl(configuration.YahooSearchApiUrl, "q", streetAddress.ToString(), "appid", configuration.YahooSearchApiKey);
        }

        /// <summary>
        /// Error other than 0 is an error, Found 0 no result. Quality 85 and up is an address,
        /// 40 to 49 a city, 20 to 29 a state.
        /// </summary>
        protected override bool ReadResponse(string response, Geocode geocode, double version)
        {
            XmlDocument document = new XmlDocument();
            document.LoadXml(response);
            XmlNode resultSet = document.SelectSingleNode("/ResultSet");
            if (Value(resultSet, "Error") != "0")
            {
                throw new Exception("Yahoo search API: " + Value(resultSet, "Error") + " - " + Value(resultSet, "ErrorMessage"));
            }
            if (Value(resultSet, "Found") == "0")
            {
                return false;
            }

            XmlNode result = resultSet.SelectSingleNode("Result");
            geocode.FM_ResultCount = Int32.Parse(Value(resultSet, "Found"), CultureInfo.InvariantCulture);
            SetPoint(geocode, Value(result, "latitude"), Value(result, "longitude"));

            string qualityText = Value(result, "quality");
            int level = Int32.Parse(qualityText, CultureInfo.InvariantCulture);
            geocode.MatchScore = level;
            GeocodeQualityType quality = GeocodeQualityType.Unknown;
            if (level >= 85)
            {
                quality = GeocodeQualityType.AddressRangeInterpolation;
            }
            else if (level >= 40 && level < 50)
            {
                quality = GeocodeQualityType.CityCentroid;
            }
            else if (level >= 20 && level < 30)
            {
                quality = GeocodeQualityType.StateCentroid;
            }
            SetQuality(geocode, quality, qualityText);

            SetMatchedAddress(geocode, (Value(result, "house") + " " + Value(result, "street")).Trim(), Value(result, "city"), Value(result, "statecode"), Value(result, "uzip"), version);
            return true;
        }

        private static string Value(XmlNode node, string name)
        {
            XmlNode child = node.SelectSingleNode(name);
            return child != null ? child.InnerText : "";
        }
    }
}
