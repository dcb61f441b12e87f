/*
 * Converts GooglePoint to and from a dictionary with the integer keys X and Y.
 */
using System;
using System.Collections.Generic;
using System.Web.Script.Serialization;
using System.Collections;

namespace Tellelin.Map.Json.Converters
{
    public class GooglePointConverter : JavaScriptConverter
    {
        public override object Deserialize(System.Collections.Generic.IDictionary<string, object> dictionary, Type type, System.Web.Script.Serialization.JavaScriptSerializer serializer)
        {
            // Both keys are required, since a missing one makes the dictionary indexer throw. The
            // unboxing cast also throws unless the value is a boxed int, so 3.5 fails.
            return new GooglePoint() { X = (int)dictionary["X"], Y = (int)dictionary["Y"] };
        }

        public override IDictionary<string, object> Serialize(object obj, System.Web.Script.Serialization.JavaScriptSerializer serializer)
        {
            GooglePoint p = (GooglePoint)obj;
            Dictionary<string, object> result = new Dictionary<string, object>();
            // Writes exactly the two coordinates that Deserialize reads.
            result.Add("X", p.X);
            result.Add("Y", p.Y);
            return result;
        }

        static Type[] types = new Type[] { typeof(GooglePoint) };

        public override IEnumerable<Type> SupportedTypes
        {
            get { return types; }
        }
    }
}
