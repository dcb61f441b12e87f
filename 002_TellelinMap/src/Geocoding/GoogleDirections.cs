using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Xml.Serialization;

namespace Tellelin.Map.Geocoding
{
    [Serializable()]
    public class GoogleDirections
    {
        string copyrights = string.Empty;
        string summary = string.Empty;
        int distanceM;
        int timeSec;
        readonly List<GoogleRoute> routes;
        readonly GooglePolyline pLine;

        internal GoogleDirections(string copyright, string summary, int distance, int duration, IEnumerable<GoogleRoute> routes, GooglePolyline line)
        {
            this.copyrights = copyright;
            this.summary = summary;
            distanceM = distance;
            timeSec = duration;
            // The routes are copied into a new list, so later changes to the caller's sequence do
            // not affect this object. The Routes property then hands out that list itself, so
            // changes made through it do.
            this.routes = new List<GoogleRoute>(routes);
            pLine = line;
        }

        #region Properties

        public int Duration { get { return timeSec; } }
        public int Distance { get { return distanceM; } }
        public string CopyrightsHTML { get { return copyrights; } }
        /// <summary>
        /// The plain form first decodes HTML entities and then deletes every match of
        /// MapUtils.tags. An entity that decodes into text matching that pattern is therefore
        /// removed as well.
        /// </summary>
        public string Copyrights { get { return Regex.Replace(System.Web.HttpUtility.HtmlDecode(copyrights), Tellelin.Map.Accessories.MapUtils.tags, string.Empty); } }
        public string SummaryHTML { get { return summary; } }
        public string Summary { get { return Regex.Replace(System.Web.HttpUtility.HtmlDecode(summary), Tellelin.Map.Accessories.MapUtils.tags, string.Empty); } }
        public List<GoogleRoute> Routes { get { return routes; } }

        public GooglePolyline Line { get { return pLine; } }

        #endregion

        #region Methods

        /// <summary>
        /// Reads from the passed result, not from this object. The start is the first location when
        /// the status is G_GEO_SUCCESS and there is at least one location; otherwise it is null.
        /// </summary>
        public Location GetStartLocation(GoogleResult result)
        {
            if (result.Status == GeocodeStatus.G_GEO_SUCCESS
                && result.Locations.Count > 0)
                return result.Locations[0];
            return null;
        }

        /// <summary>
        /// The end needs at least two locations; with only one, null is returned even on success.
        /// </summary>
        public Location GetEndLocation(GoogleResult result)
        {
            if (result.Status == GeocodeStatus.G_GEO_SUCCESS
                && result.Locations.Count > 1)
                return result.Locations[1];
            return null;
        }

        #endregion
    }
}
