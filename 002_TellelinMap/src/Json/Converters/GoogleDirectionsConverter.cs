/*
 * Converts a GoogleDirections object to a nested dictionary for JavaScriptSerializer and builds
 * one back from such a dictionary. Deserialize reads the summary fields and hands each Routes
 * entry back to the serializer as a GoogleRoute. It rebuilds the line from encoded points only
 * when a Polyline entry exists. Serialize writes the same keys, adds readable html text for
 * distance and duration, and encodes the line again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Web.Script.Serialization;
using Tellelin.Map.Geocoding;

namespace Tellelin.Map.Json.Converters
{
    /// <summary>
    /// Serialize to and from GoogleDirections
    /// </summary>
    public class GoogleDirectionsConverter : JavaScriptConverter
    {
        /// <summary>
        /// Shared by all instances and returned unchanged by SupportedTypes, so the converter is
        /// offered only for GoogleDirections.
        /// </summary>
        static Type[] types = new Type[] { typeof(GoogleDirections) };

        /// <summary>
        /// Deserialize from Dictionary of string and objects
        /// </summary>
        public override object Deserialize(IDictionary<string, object> dictionary, Type type, JavaScriptSerializer serializer)
        {
            string copyrightsHTML = (string)dictionary["copyrightsHtml"];
            string summaryHTML = (string)dictionary["summaryHtml"];
            Dictionary<string, object> distance = ((Dictionary<string, object>)dictionary["Distance"]);
            // Unboxing with (int) needs the stored value to be an Int32, so a number the
            // serializer read as another type, such as a fraction, makes this cast throw.
            int distanceM = ((int)distance["meters"]);
            Dictionary<string, object> duration = ((Dictionary<string, object>)dictionary["Duration"]);
            int durationSec = ((int)duration["seconds"]);
            List<GoogleRoute> routes = new List<GoogleRoute>();
            ArrayList list = (ArrayList)dictionary["Routes"];
            GoogleRoute gRoute;
            foreach (object res in list) {
                // Each route goes through the serializer itself, using its own handling or any
                // converter registered on it for GoogleRoute.
                gRoute = serializer.ConvertToType<GoogleRoute>(res);
                routes.Add(gRoute);
            }
            GooglePolyline polyline = null;

            // Polyline is optional here; without it the directions are built with a null line.
            if (dictionary.ContainsKey("Polyline")) {
                Dictionary<string, object> poly = ((Dictionary<string, object>)dictionary["Polyline"]);
                string points = ((string)poly["points"]);
                string id = ((string)poly["id"]);
                // The current UTC tick count is appended to the id, so the same input deserialized
                // twice gives two different ids, and an id written by Serialize does not come back
                // unchanged.
                polyline = new GooglePolyline(id + DateTime.UtcNow.Ticks, GooglePolyline.ParseEncodedString(points));
            }

            return new GoogleDirections(copyrightsHTML, summaryHTML, distanceM, durationSec, routes, polyline);
        }

        /// <summary>
        /// Serialize GoogleDirections to Dictionary of string and objects
        /// </summary>
        public override IDictionary<string, object> Serialize(object obj, JavaScriptSerializer serializer)
        {
            if (!(obj is GoogleDirections)) {
                throw new ArgumentException(obj.GetType().Name + " is not a supported type.");
            }

            GoogleDirections dirs = (GoogleDirections)obj;
            Dictionary<string, object> result = new Dictionary<string, object>();
            result.Add("copyrightsHtml", dirs.CopyrightsHTML);
            result.Add("summaryHtml", dirs.SummaryHTML);

            Dictionary<string, object> distance = new Dictionary<string, object>();
            distance.Add("meters", dirs.Distance);
            // The html text is raw metres with a non-breaking space, for example 1500 gives
            // "1500&nbsp;m".
            distance.Add("html", dirs.Distance + "&nbsp;m");
            result.Add("Distance", distance);

            Dictionary<string, object> duration = new Dictionary<string, object>();
            duration.Add("seconds", dirs.Duration);
            TimeSpan ts = new TimeSpan(0, 0, dirs.Duration);

            // Truncated whole minutes once the duration reaches one minute: 150 seconds gives "2
            // minutes", 45 seconds gives "45 seconds".
            duration.Add("html", ts.TotalMinutes >= 1 ? ((int)ts.TotalMinutes) + " minutes" : ((int)ts.TotalSeconds) + " seconds");

            result.Add("Duration", duration);
            result.Add("Routes", dirs.Routes.ToArray());

            Dictionary<string, object> poly = new Dictionary<string, object>();
            poly.Add("id", dirs.Line.ID);
            poly.Add("points", dirs.Line.ToEncodedString());

            result.Add("Polyline", poly);

            return result;
        }

        /// <summary>
        /// Supported types
        /// </summary>
        public override IEnumerable<Type> SupportedTypes
        {
            get { return types; }
        }
    }
}
