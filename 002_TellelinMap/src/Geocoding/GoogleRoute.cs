/*
 * Holds one route of a directions result with its totals, summary, steps and end point. It also
 * keeps an internal index into the shared polyline, and routes are ordered by that index.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace Tellelin.Map.Geocoding
{
    [Serializable()]
    public class GoogleRoute : IComparable<GoogleRoute>
    {
        string summary = string.Empty;
        int distanceM;
        int timeSec;
        readonly List<GoogleStep> steps;
        readonly GoogleLatLng end;

        /// <summary>
        /// Position of this route's part in the directions polyline; CompareTo orders solely by it.
        /// </summary>
        internal int polylineIndex;

        #region Constructors

        internal GoogleRoute(int distance, int duration, string summary, IEnumerable<GoogleStep> steps,
            GoogleLatLng endPoint, int index)
        {

            distanceM = distance;
            timeSec = duration;
            this.summary = summary;
            // Steps are copied, so the caller's sequence can change later without affecting the
            // route.
            this.steps = new List<GoogleStep>(steps);
            end = endPoint;

            this.polylineIndex = index;


        }

        #endregion

        #region Properties

        public int Distance { get { return distanceM; } }
        public int Duration { get { return timeSec; } }
        public string SummaryHTML { get { return summary; } }
        public string Summary { get { return Regex.Replace(System.Web.HttpUtility.HtmlDecode(summary), Tellelin.Map.Accessories.MapUtils.tags, string.Empty); } }
        public List<GoogleStep> Steps { get { return steps; } }

        public GoogleLatLng EndPoint { get { return end; } }

        #endregion

        #region IComparable<GoogleRoute> Members

        /// <summary>
        /// Sorting routes puts them in polyline order, so indexes 3, 0, 1 sort to 0, 1, 3. Distance
        /// and duration play no part.
        /// </summary>
        public int CompareTo(GoogleRoute other)
        {
            return polylineIndex.CompareTo(other.polylineIndex);
        }

        #endregion
    }
}
