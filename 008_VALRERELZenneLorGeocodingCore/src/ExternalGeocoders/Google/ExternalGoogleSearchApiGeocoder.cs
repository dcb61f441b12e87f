using System;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Web.Script.Serialization;
using VALREREL.ZenneLor.Common.Addresses;
using VALREREL.ZenneLor.Geocoding.Core.Configurations;
using VALREREL.ZenneLor.Geocoding.Core.Configurations.ExternalGeocoderConfigurations;
using VALREREL.ZenneLor.Geocoding.Core.Metadata.Qualities;
using VALREREL.ZenneLor.Geocoding.Core.OutputData;

namespace VALREREL.ZenneLor.Geocoding.Core.ExternalGeocoders.Google
{
    /// <summary>
    /// The client of Google's AJAX local search API (JSON): the address on one line as the
    /// search and the key; the first local result's point, accuracy and address.
    /// </summary>
    public class ExternalGoogleSearchApiGeocoder : AbstractExternalGeocoder
    {
        public ExternalGoogleSearchApiGeocoder()
            : this(null)
        {
        }

        public ExternalGoogleSearchApiGeocoder(GeocoderConfiguration geocoderConfiguration)
            : base(geocoderConfiguration)
        {
        }

        protected override string BuildRequestUrl(StreetAddress streetAddress, ExternalGeocoderConfiguration configuration)
        {
            return BuildUrl(configuration.GoogleSearchApiUrl, "v", "1.0", "q", streetAddress.ToString(), "rsz", "small", "key", configuration.GoogleSearchApiKey);
        }

        /// <summary>
        /// A responseStatus other than 200 is an error (its responseDetails say why); an empty
        /// results list is no result. Accuracy 8 and up is an address, 4 a town, 2 a state.
        /// </summary>
        protected override bool ReadResponse(string response, Geocode geocode, double version)
        {
            Dictionary<string, object> answer = new JavaScriptSerializer().Deserialize<Dictionary<string, object>>(response);
            int status = Convert.ToInt32(answer["responseStatus"]);
            if (status != 200)
            {
                throw new Exception("Google search API: " + status + " - " + answer["responseDetails"]);
            }
            ArrayList results = (ArrayList)((Dictionary<string, object>)answer["responseData"])["results"];
            if (results.Count == 0)
            {
                return false;
            }

            Dictionary<string, object> result = (Dictionary<string, object>)results[0];
            geocode.FM_ResultCount = results.Count;
            SetPoint(geocode, (string)result["lat"], (string)result["lng"]);

            string accuracy = result.ContainsKey("accuracy") ? Convert.ToString(result["accuracy"]) : "";
            int level;
            Int32.TryParse(accuracy, out level);
            GeocodeQualityType quality = GeocodeQualityType.Unknown;
            if (level >= 8)
            {
                quality = GeocodeQualityType.AddressRangeInterpolation;
            }
            else if (level == 4)
            {
                quality = GeocodeQualityType.CityCentroid;
            }
            else if (level == 2)
            {
                quality = GeocodeQualityType.StateCentroid;
            }
            SetQuality(geocode, quality, accuracy);

            // The ZIP is only in the last address line, e.g. "Los Angeles, CA 90012".
            string zip = "";
            ArrayList lines = result.ContainsKey("addressLines") ? (ArrayList)result["addressLines"] : null;
            if (lines != null && lines.Count > 0)
            {
                Match match = Regex.Match((string)lines[lines.Count - 1], @"\b(\d{5})(-\d{4})?$");
                zip = match.Success ? match.Groups[1].Value : "";
            }
            SetMatchedAddress(geocode, (string)result["streetAddress"], (string)result["city"], (string)result["region"], zip, version);
            geocode.MatchedAddress.Name = result.ContainsKey("titleNoFormatting") ? (string)result["titleNoFormatting"] : null;
            return true;
        }
    }
}
