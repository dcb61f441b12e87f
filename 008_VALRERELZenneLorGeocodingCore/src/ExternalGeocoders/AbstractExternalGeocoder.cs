using System;
using System.Globalization;
using System.IO;
using System.Net;
using System.Text;
using VALREREL.ZenneLor.AddressProcessing.Core.AddressNormalization.Implementations;
using VALREREL.ZenneLor.AddressProcessing.Core.Parsing.AddressParserManagers.Factories;
using VALREREL.ZenneLor.Common.Addresses;
using VALREREL.ZenneLor.Common.Core.Geocoders.GeocodingQueries;
using VALREREL.ZenneLor.Common.Core.Geocoders.GeocodingQueries.Options;
using VALREREL.ZenneLor.Common.Geometries.Points;
using VALREREL.ZenneLor.Geocoding.Core.Configurations;
using VALREREL.ZenneLor.Geocoding.Core.Configurations.ExternalGeocoderConfigurations;
using VALREREL.ZenneLor.Geocoding.Core.Metadata.FeatureMatchingResults;
using VALREREL.ZenneLor.Geocoding.Core.Metadata.Qualities;
using VALREREL.ZenneLor.Geocoding.Core.OutputData;

namespace VALREREL.ZenneLor.Geocoding.Core.ExternalGeocoders
{
    /// <summary>
    /// Base of the clients of the outside geocoding services. Each builds the service's request
    /// from the address and the key, sends it to the service's address (both from the
    /// configuration's ExternalGeocoderConfiguration) and reads the service's answer into one
    /// geocode: valid with the point, its quality and the matched address when the service found
    /// the address, not valid (Unmatchable) when it answered that it found nothing. A failed
    /// request or an error answer is raised.
    /// </summary>
    public abstract class AbstractExternalGeocoder : AbstractGeocoder
    {
        protected AbstractExternalGeocoder(GeocoderConfiguration geocoderConfiguration)
            : base(geocoderConfiguration)
        {
        }

        /// <summary>
        /// The geocode of one address with the options' configuration (or, without one, this
        /// geocoder's).
        /// </summary>
        public GeocodeResultSet Geocode(StreetAddress streetAddress, BaseOptions options)
        {
            return Geocode(new GeocodingQuery(streetAddress, options));
        }

        protected override GeocodeResultSet GeocodeQuery(GeocodingQuery geocodingQuery)
        {
            GeocoderConfiguration configuration = geocodingQuery.BaseOptions != null && geocodingQuery.BaseOptions.GeocoderConfiguration != null ? geocodingQuery.BaseOptions.GeocoderConfiguration : GeocoderConfiguration;
            double version = geocodingQuery.BaseOptions != null && geocodingQuery.BaseOptions.Version > 0 ? geocodingQuery.BaseOptions.Version : configuration.Version;

            Geocode geocode = new Geocode(version);
            geocode.Attempted = true;
            geocode.GeocoderName = Name;
            geocode.SourceType = Name;
            geocode.InputAddress = geocodingQuery.StreetAddress;
            geocode.ParsedAddress = geocodingQuery.StreetAddress;

            DateTime start = DateTime.Now;
            string response = Get(BuildRequestUrl(geocodingQuery.StreetAddress, configuration.ExternalGeocoderConfiguration));
            if (ReadResponse(response, geocode, version))
            {
                geocode.Valid = true;
                geocode.QueryStatusCodes = QueryStatusCodes.MATCH;
                geocode.FM_ResultType = geocode.FM_ResultCount > 1 ? FeatureMatchingResultType.BrokenTie : FeatureMatchingResultType.Success;
            }
            else
            {
                geocode.QueryStatusCodes = QueryStatusCodes.NO_MATCH;
                geocode.FM_ResultType = FeatureMatchingResultType.Unmatchable;
            }
            geocode.TimeTaken = DateTime.Now - start;

            GeocodeResultSet ret = new GeocodeResultSet();
            ret.AddGeocode(geocode);
            return ret;
        }

        /// <summary>
        /// The service's request for the address, at the service's address with its key.
        /// </summary>
        protected abstract string BuildRequestUrl(StreetAddress streetAddress, ExternalGeocoderConfiguration configuration);

        /// <summary>
        /// Reads the service's answer into the geocode (point, quality, matched address, result
        /// count); false when the service found nothing. An error answer is raised.
        /// </summary>
        protected abstract bool ReadResponse(string response, Geocode geocode, double version);

        #region Helpers

        /// <summary>
        /// The URL with the named values added to its query; empty values are left out.
        /// </summary>
        protected static string BuildUrl(string url, params string[] namesAndValues)
        {
            StringBuilder sb = new StringBuilder(url);
            char separator = url.Contains("?") ? '&' : '?';
            for (int i = 0; i + 1 < namesAndValues.Length; i += 2)
            {
                if (!String.IsNullOrEmpty(namesAndValues[i + 1]))
                {
                    sb.Append(separator).Append(namesAndValues[i]).Append('=').Append(Uri.EscapeDataString(namesAndValues[i + 1]));
                    separator = '&';
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// The body of the answer to a GET; services that answer an error with an HTTP error
        /// status say why in the body, so that body is returned too.
        /// </summary>
        protected static string Get(string url)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
            try
            {
                using (WebResponse response = request.GetResponse())
                {
                    return ReadBody(response);
                }
            }
            catch (WebException e)
            {
                if (e.Response == null)
                {
                    throw;
                }
                using (WebResponse response = e.Response)
                {
                    return ReadBody(response);
                }
            }
        }

        private static string ReadBody(WebResponse response)
        {
            using (StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
            {
                return reader.ReadToEnd();
            }
        }

        /// <summary>
        /// The geocode's point from the service's latitude and longitude texts.
        /// </summary>
        protected static void SetPoint(Geocode geocode, string latitude, string longitude)
        {
            geocode.Geometry = new Point(Double.Parse(longitude, CultureInfo.InvariantCulture), Double.Parse(latitude, CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// The address the service matched, parsed into its parts as the batch runners parse
        /// their input; the city, state and ZIP are the service's own.
        /// </summary>
        protected static void SetMatchedAddress(Geocode geocode, string streetLine, string city, string state, string zip, double version)
        {
            StreetAddress address = new AddressNormalizer(AddressParserType.Regex, version, AddressFormatType.None).NormalizeStreetAddress(streetLine ?? "", city ?? "", state ?? "", zip ?? "");
            address.City = city;
            address.State = state;
            address.ZIP = zip;
            geocode.MatchedAddress = RelaxableStreetAddress.FromStreetAddress(address);
            geocode.MatchedFeatureAddress = address;
        }

        /// <summary>
        /// The quality and feature geography of a point at the given level: an address
        /// interpolated along its street, or a city or state centroid.
        /// </summary>
        protected static void SetQuality(Geocode geocode, GeocodeQualityType quality, string serviceQuality)
        {
            geocode.GeocodeQualityType = quality;
            geocode.MatchedLocationType = serviceQuality;
            geocode.MatchType = serviceQuality;
            switch (quality)
            {
                case GeocodeQualityType.AddressRangeInterpolation:
                    geocode.FM_GeographyType = FeatureMatchingGeographyType.StreetSegment;
                    break;
                case GeocodeQualityType.CityCentroid:
                    geocode.FM_GeographyType = FeatureMatchingGeographyType.City;
                    break;
                case GeocodeQualityType.StateCentroid:
                    geocode.FM_GeographyType = FeatureMatchingGeographyType.State;
                    break;
            }
        }

        #endregion
    }
}
