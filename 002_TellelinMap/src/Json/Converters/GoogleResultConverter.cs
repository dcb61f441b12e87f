/*
 * Converts GoogleResult to and from the dictionary form of a geocoding response: a Status object
 * with code and request, a Placemark array and, on read, an optional Directions entry. Nested
 * locations and directions are converted through the serializer passed in.
 */
using System;
using System.Collections.Generic;
using System.Web.Script.Serialization;
using System.Collections;
using Tellelin.Map.Geocoding;

namespace Tellelin.Map.Json.Converters
{
    public class GoogleResultConverter : JavaScriptConverter
    {
        static Type[] types = new Type[] { typeof(GoogleResult) };

        public override object Deserialize(IDictionary<string, object> dictionary, Type type, JavaScriptSerializer serializer)
        {
            Dictionary<string, object> status = (Dictionary<string, object>)dictionary["Status"];
            // Status with its code and request entries is required; the request text is matched
            // case-insensitively, which also accepts the lowercase form Serialize writes.
            GeocodeStatus stat = (GeocodeStatus)((int)status["code"]);
            RequestType request = (RequestType)Enum.Parse(typeof(RequestType), (string)status["request"], true);

            List<Location> locResults = new List<Location>();
            if (dictionary.ContainsKey("Placemark"))
            {
                ArrayList locations = (ArrayList)dictionary["Placemark"];
                foreach (object location in locations)
                {
                    Location loc = serializer.ConvertToType<Location>(location);
                    locResults.Add(loc);
                }
            }

            GoogleResult result;

            // The presence of Directions selects the constructor that stores them; otherwise
            // Directions stays null.
            if (dictionary.ContainsKey("Directions"))
            {
                GoogleDirections gdDirections = serializer.ConvertToType<GoogleDirections>(dictionary["Directions"]);
                result = new GoogleResult(locResults, gdDirections, stat, request);
            }
            else
            {
                result = new GoogleResult(locResults, stat, request);
            }

            return result;

        }
        public override IDictionary<string, object> Serialize(object obj, JavaScriptSerializer serializer)
        {
            if (!(obj is GoogleResult))
                throw new ArgumentException(obj.GetType().Name + " is not a supported type.");

            GoogleResult result = (GoogleResult)obj;


            //return the values in a dictionary for serialization
            Dictionary<string, object> results = new Dictionary<string, object>();
            // The name is the first location's address text, or empty when there are no locations.
            results.Add("name", result.Locations.Count > 0 ? result.Locations[0].Address.ToString() : string.Empty);

            Dictionary<string, object> status = new Dictionary<string, object>();
            status.Add("code", (int)(result.Status));
            status.Add("request", result.Request.ToString().ToLowerInvariant());
            results.Add("Status", status);

            // No Directions entry is written, so deserializing this output yields a result whose
            // Directions is null.
            results.Add("Placemark", result.Locations.ToArray());

            return results;
        }

        public override IEnumerable<Type> SupportedTypes
        {
            get { return types; }
        }
    }
}
