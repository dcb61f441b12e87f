/*
 * Converts GoogleLatLng to and from a dictionary holding a single coordinates array ordered
 * longitude, latitude, then a third value. Deserialize reads the first two entries back in that
 * order, and Serialize writes them with a trailing 0.
 */
using System;
using System.Collections.Generic;
using System.Web.Script.Serialization;

namespace Tellelin.Map.Json.Converters
{
    /// <summary>
    /// Serialize to and from GoogleLatLng
    /// </summary>
    public class GoogleLatLngConverter : JavaScriptConverter
    {
        static Type[] types = new Type[] { typeof(GoogleLatLng) };

        /// <summary>
        /// Deserialize from Dictionary of string and objects
        /// </summary>
        public override object Deserialize(IDictionary<string, object> dictionary, Type type, JavaScriptSerializer serializer)
        {
            System.Collections.ArrayList coordinates = ((System.Collections.ArrayList)dictionary["coordinates"]);
            double lat = Convert.ToDouble(coordinates[1]);
            double lng = Convert.ToDouble(coordinates[0]);

            // For any other requested type, null is returned.
            if (type == typeof(GoogleLatLng)) {
                return new GoogleLatLng(lat, lng);
            }

            return null;
        }

        /// <summary>
        /// Serialize GoogleLatLng to Dictionary of string and objects
        /// </summary>
        public override IDictionary<string, object> Serialize(object obj, JavaScriptSerializer serializer)
        {
            double lat = 0;
            double lng = 0;

            if (obj is GoogleLatLng) {
                GoogleLatLng coordinate = ((GoogleLatLng)obj);
                lat = coordinate.Latitude;
                lng = coordinate.Longitude;
            }

            // Any object that is not a GoogleLatLng is written as [0, 0, 0], because lat and lng
            // keep their initial values.
            return new Dictionary<string, object> { { "coordinates", new[] { lng, lat, 0 } } };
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
