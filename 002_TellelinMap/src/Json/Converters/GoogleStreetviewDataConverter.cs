namespace Tellelin.Map.Json.Converters
{
	#region using

	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Web.Script.Serialization;
	using System.Web;

	#endregion

    /// <summary>
    /// Converter to resolve a Google Streetview Response
    /// </summary>
    public class GoogleStreetviewDataConverter: JavaScriptConverter
    {
        /// <summary>
        /// Converts the dictionary to a GoogleStreetviewData object
        /// </summary>
        /// <param name="dictionary"></param>
        /// <param name="type"></param>
        /// <param name="serializer"></param>
        /// <returns></returns>
        public override object Deserialize(IDictionary<string, object> dictionary, Type type, JavaScriptSerializer serializer)
        {
            // "code" is the only required key. Without it a KeyNotFoundException is thrown; every
            // other part is optional.
            ReturnValues code = (ReturnValues)dictionary["code"];
            string copyright = String.Empty;
            if (dictionary.ContainsKey("Data"))
            {
                Dictionary<string, object> data = (Dictionary<string, object>)dictionary["Data"];
                copyright = (string)data["copyright"];
            }

            // Location stays null when the response has no Location entry.
            GoogleStreetviewLocation location = null;
            if (dictionary.ContainsKey("Location"))
            {
                Dictionary<string, object> locationDictionary = (Dictionary<string, object>)dictionary["Location"];
                location = serializer.ConvertToType<GoogleStreetviewLocation>(locationDictionary);
            }

            // The links list is never null. It stays empty when Links is absent.
            List<GoogleStreetviewLink> links = new List<GoogleStreetviewLink>();
            if (dictionary.ContainsKey("Links"))
            {
                // JavaScriptSerializer hands JSON arrays to converters as ArrayList, and each item
                // is converted separately.
                ArrayList linkArray = (ArrayList)dictionary["Links"];
                foreach (object item in linkArray)
                {
                    GoogleStreetviewLink link = serializer.ConvertToType<GoogleStreetviewLink>(item);
                    links.Add(link);
                }
            }

            return new GoogleStreetviewData(location, copyright, links, code);
        }

        /// <summary>
        /// Not supported
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="serializer"></param>
        /// <returns></returns>
        public override IDictionary<string, object> Serialize(object obj, JavaScriptSerializer serializer)
        {
            // This converter only reads. Serializing a GoogleStreetviewData through it always
            // fails.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Registering this converter affects only GoogleStreetviewData.
        /// </summary>
        static Type[] types = { typeof(GoogleStreetviewData) };
        /// <summary>
        /// Supported types
        /// </summary>
        public override IEnumerable<Type> SupportedTypes
        {
            get { return types; }
        }
    }
}
