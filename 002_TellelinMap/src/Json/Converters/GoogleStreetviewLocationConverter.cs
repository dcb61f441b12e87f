/*
 * Turns a JSON dictionary from JavaScriptSerializer into a GoogleStreetviewLocation. Conversion
 * works in one direction only.
 */
using System.Collections.Generic;
using System.Web.Script.Serialization;
using System;

namespace Tellelin.Map.Json.Converters {
	public class GoogleStreetviewLocationConverter : JavaScriptConverter
	{
		public override object Deserialize(IDictionary<string, object> dictionary, Type type, JavaScriptSerializer serializer)
		{
			GoogleStreetviewLocation gslOut = new GoogleStreetviewLocation();
            
            // The lat, lng, panoId and description keys must be present. A missing key fails on
            // the dictionary indexer, but streetRange and pov are optional.
            double dblLat = double.Parse(dictionary["lat"].ToString());
            double dblLng = double.Parse(dictionary["lng"].ToString());
            gslOut.Latlng = new GoogleLatLng(dblLat,dblLng);
            gslOut.PanoId = dictionary["panoId"].ToString();
            gslOut.Description = dictionary["description"].ToString();

            if (dictionary.ContainsKey("streetRange")) {
                gslOut.StreetRange = dictionary["streetRange"].ToString();
            }
            if (dictionary.ContainsKey("pov")) {
                IDictionary<string, object> dicPov = (IDictionary<string, object>)dictionary["pov"];
                // The nested pov object is handed back to the serializer, which converts it using
                // whatever converter is registered for GooglePov.
                gslOut.Pov = serializer.ConvertToType<GooglePov>(dicPov);
            }
			return gslOut;
		}


		public override IDictionary<string, object> Serialize(object obj, JavaScriptSerializer serializer)
		{
			// Serializing is refused, so this converter can only read.
			throw new NotSupportedException();
		}

		public override IEnumerable<Type> SupportedTypes
		{
			get
			{
				return Types;
			}
		}

		private static Type[] Types = new Type[] { typeof(GoogleStreetviewLocation) };
	}
}
