/*
 * Registers GooglePov with the serializer, but deserializing yields null whatever the input, and
 * serializing throws NotSupportedException.
 */
using System;
using System.Collections.Generic;
using System.Web.Script.Serialization;
using System.Collections;

namespace Tellelin.Map.Json.Converters
{
    public class GooglePovConverter : JavaScriptConverter
    {
        public override object Deserialize(System.Collections.Generic.IDictionary<string, object> dictionary, Type type, System.Web.Script.Serialization.JavaScriptSerializer serializer)
        {
            // The dictionary is ignored, so a GooglePov value in JSON always arrives as null.
            return null;
        }

        public override IDictionary<string, object> Serialize(object obj, System.Web.Script.Serialization.JavaScriptSerializer serializer)
        {
            throw new NotSupportedException();
        }

        static Type[] types = new Type[] { typeof(GooglePov) };

        public override IEnumerable<Type> SupportedTypes
        {
            get { return types; }
        }
    }
}
