/*
 * Converts GoogleBounds to and from the four-key dictionary that JavaScriptSerializer works with
 * once this converter is registered on it. Serialize writes the latitude and longitude limits
 * under their property names, and Deserialize reads the same four names back, so the keys must
 * match on both sides.
 */
using System;
using System.Web.Script.Serialization;
using System.Collections.Generic;

namespace Tellelin.Map.Json.Converters
{
    public class GoogleBoundsConverter : JavaScriptConverter
    {
        /// <summary>
        /// The type argument is not checked; a GoogleBounds is built whatever type is asked for.
        /// </summary>
        public override object Deserialize(IDictionary<string, object> dictionary, Type type, JavaScriptSerializer serializer)
        {
            GoogleBounds bounds = new GoogleBounds();

            // Each key must be present, or the indexer throws. The serializer hands numbers over as
            // decimal or int, so they are converted rather than unboxed.
            bounds.MaxLatitude = Convert.ToDouble(dictionary["MaxLatitude"]);

            bounds.MaxLongitude = Convert.ToDouble(dictionary["MaxLongitude"]);

            bounds.MinLatitude = Convert.ToDouble(dictionary["MinLatitude"]);

            bounds.MinLongitude = Convert.ToDouble(dictionary["MinLongitude"]);

            return bounds;
        }

        public override IDictionary<string, object> Serialize(object obj, JavaScriptSerializer serializer)
        {
            // The serializer calls this only for types in SupportedTypes, so the cast holds there;
            // any other object makes it throw.
            GoogleBounds bounds = (GoogleBounds)obj;

            return new Dictionary<string, object> {
                { "MaxLatitude", bounds.MaxLatitude },
                { "MaxLongitude", bounds.MaxLongitude },
                { "MinLatitude", bounds.MinLatitude },
                { "MinLongitude", bounds.MinLongitude }
            };
        }

        static Type[] types = new Type[] { typeof(GoogleBounds) };
        public override IEnumerable<Type> SupportedTypes
        {
            get { return types; }
        }
    }
}
