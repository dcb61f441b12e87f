using System;
using System.Web.Script.Serialization;
using System.Collections.Generic;

namespace Tellelin.Map.Json.Converters
{
    public class GoogleBoundsConverter : JavaScriptConverter
    {
        public override object Deserialize(IDictionary<string, object> dictionary, Type type, JavaScriptSerializer serializer)
        {
            GoogleBounds bounds = new GoogleBounds();

            // Each key must be present and already a double, or the indexer or cast throws. A
            // whole number such as 5 may come in as an int and fail the unboxing cast.
            bounds.MaxLatitude = (double)dictionary["MaxLatitude"];

            bounds.MaxLongitude = (double)dictionary["MaxLongitude"];

            bounds.MinLatitude = (double)dictionary["MinLatitude"];

            bounds.MinLongitude = (double)dictionary["MinLongitude"];

            return bounds;
        }

        public override IDictionary<string, object> Serialize(object obj, JavaScriptSerializer serializer)
        {
            GoogleBounds bounds = (GoogleBounds)obj;

            // The key names here must match the ones Deserialize reads, so that bounds survive the
            // round trip.
            return new Dictionary<string, object> {
                { "MaxLatitude", bounds.MaxLatitude },
                { "MaxLongitude", bounds.MaxLongitude },
                { "MinLatitude", bounds.MinLatitude },
                { "MinLongitude", bounds.MinLongitude }
            };
        }

        /// <summary>
        /// The array is shared, so the serializer only uses this converter for GoogleBounds itself.
        /// </summary>
        static Type[] types = new Type[] { typeof(GoogleBounds) };
        public override IEnumerable<Type> SupportedTypes
        {
            get { return types; }
        }
    }
}
