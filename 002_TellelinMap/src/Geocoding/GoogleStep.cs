using System;
using System.Text.RegularExpressions;
using System.Web;
using Tellelin.Map.Accessories;

namespace Tellelin.Map.Geocoding
{
    /// <summary>
    /// A step belonging to a GoogleRoute
    /// </summary>
    [Serializable]
    public class GoogleStep : IComparable<GoogleStep>
    {
        /// <summary>
        /// A step is immutable from outside the assembly. Only the constructor sets its values, and
        /// polylineIndex is internal.
        /// </summary>
        private string desc = string.Empty;
        private int distanceM, timeSec;
        private GoogleLatLng point;
        /// <summary>
        /// This index is the sole ordering key used by CompareTo.
        /// </summary>
        internal int polylineIndex;

        /// <summary>
        /// Constructor
        /// </summary>
        internal GoogleStep(string description, int distance, int time, GoogleLatLng coordinates, int index)
        {
            desc = description;
            distanceM = distance;
            timeSec = time;
            point = coordinates;
            polylineIndex = index;
        }

        /// <summary>
        /// The description containing HTML of the step
        /// </summary>
        public string DescriptionHTML
        {
            get { return desc; }
        }

        /// <summary>
        /// The description of the step
        /// </summary>
        public string Description
        {
            get {
                // Entities are decoded before the MapUtils.tags pattern is applied, so encoded
                // markup is removed as well. The result is recomputed on every call.
                return Regex.Replace(HttpUtility.HtmlDecode(desc), MapUtils.tags, string.Empty);
            }
        }

        /// <summary>
        /// The distance between the start to end of the step
        /// </summary>
        public int Distance
        {
            get { return distanceM; }
        }

        /// <summary>
        /// The duration between the start to end of the step
        /// </summary>
        public int Duration
        {
            get { return timeSec; }
        }

        /// <summary>
        /// The geographical point containing the step
        /// </summary>
        public GoogleLatLng Point
        {
            get { return point; }
        }

        /// <summary>
        /// Compare to GoogleStep
        /// </summary>
        public int CompareTo(GoogleStep other)
        {
            // Sorting steps orders them by polylineIndex. Equal indices compare as 0, and a null
            // other throws.
            return polylineIndex.CompareTo(other.polylineIndex);
        }
    }
}
