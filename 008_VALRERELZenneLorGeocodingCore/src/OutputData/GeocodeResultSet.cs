using System;
using System.Collections.Generic;
using System.Text;
using VALREREL.ZenneLor.Geocoding.Core.Algorithms.BestMatchMethods.Implementations;
using VALREREL.ZenneLor.Geocoding.Core.Configurations;

namespace VALREREL.ZenneLor.Geocoding.Core.OutputData
{
    /// <summary>
    /// The geocodes of one query, in the order the sources were tried.
    /// </summary>
    public class GeocodeCollection
    {
        public List<Geocode> Geocodes { get; set; }

        public GeocodeCollection()
        {
            Geocodes = new List<Geocode>();
        }
    }

    /// <summary>
    /// Everything one query gave: a geocode per source tried, with the query's record id,
    /// transaction id, geocoder and time.
    /// </summary>
    public class GeocodeResultSet
    {
        public GeocodeCollection GeocodeCollection { get; set; }
        public string RecordId { get; set; }
        public string TransactionId { get; set; }
        public string GeocoderName { get; set; }
        public TimeSpan TimeTaken { get; set; }

        public GeocodeResultSet()
        {
            GeocodeCollection = new GeocodeCollection();
        }

        public void AddGeocode(Geocode geocode)
        {
            GeocodeCollection.Geocodes.Add(geocode);
        }

        /// <summary>
        /// The output geocode, as the feature hierarchy picks it (the first valid geocode in source
        /// order, else the first attempted, else an empty one); it carries this set's record id
        /// and geocoder name when it has none of its own.
        /// </summary>
        public Geocode GetBestMatch(GeocoderConfiguration geocoderConfiguration)
        {
            Geocode ret = new FeatureHierarchyBestMatchMethod().GetBestMatch(this);
            if (String.IsNullOrEmpty(ret.RecordId))
            {
                ret.RecordId = RecordId;
            }
            if (String.IsNullOrEmpty(ret.GeocoderName))
            {
                ret.GeocoderName = GeocoderName;
            }
            return ret;
        }

        public override string ToString()
        {
            return ToString(false);
        }

        /// <summary>
        /// One line for the set, and with verbose one line per geocode.
        /// </summary>
        public string ToString(bool verbose)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("RecordId: " + RecordId + ", TransactionId: " + TransactionId + ", Geocoder: " + GeocoderName + ", Geocodes: " + GeocodeCollection.Geocodes.Count + ", TimeTaken: " + TimeTaken);
            if (verbose)
            {
                foreach (Geocode geocode in GeocodeCollection.Geocodes)
                {
                    sb.AppendLine();
                    sb.Append("  " + geocode.SourceType + ": valid " + geocode.Valid + ", " + geocode.Latitude + ", " + geocode.Longitude + ", score " + geocode.MatchScore + ", " + geocode.FM_ResultType + (String.IsNullOrEmpty(geocode.ErrorMessage) ? "" : ", " + geocode.ErrorMessage));
                }
            }
            return sb.ToString();
        }
    }
}
