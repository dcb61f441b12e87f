/*
 * Builds GoogleStreetviewLink objects from dictionaries with the lowercase keys yaw, description
 * and panoId; the reverse direction throws NotSupportedException.
 */
using System;
using System.Collections.Generic;
using System.Web.Script.Serialization;
using System.Collections;

namespace Tellelin.Map.Json.Converters
{
    public class GoogleStreetviewLinkConverter : JavaScriptConverter
    {
        public override object Deserialize(System.Collections.Generic.IDictionary<string, object> dictionary, Type type, System.Web.Script.Serialization.JavaScriptSerializer serializer)
        {
            // All three keys must be present with non-null values, or the indexer or ToString
            // throws. Yaw goes through its string form and double.Parse, so any numeric type the
            // serializer produced reaches the same parse.
            return new GoogleStreetviewLink()
            {
                Yaw = double.Parse(dictionary["yaw"].ToString()),
                Description = dictionary["description"].ToString(),
                PanoId = dictionary["panoId"].ToString()
            };
        }

        public override IDictionary<string, object> Serialize(object obj, System.Web.Script.Serialization.JavaScriptSerializer serializer)
        {
            throw new NotSupportedException();
        }

        static Type[] types = new Type[] { typeof(GoogleStreetviewLink) };

        public override IEnumerable<Type> SupportedTypes
        {
            get { return types; }
        }
    }
}
