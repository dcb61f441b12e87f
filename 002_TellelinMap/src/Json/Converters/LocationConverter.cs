/*
 * Converts Location objects to and from dictionaries with id, address, AddressDetails and Point
 * entries. Address details go through the address converter with an Accuracy value added beside
 * the address nesting, and Point holds coordinates as a longitude, latitude, altitude list.
 */
using System;
using System.Collections.Generic;
using System.Web.Script.Serialization;
using System.Collections;
using Tellelin.Map.Geocoding;

namespace Tellelin.Map.Json.Converters
{
    public class LocationConverter : JavaScriptConverter
    {
        static Type[] types = new Type[] { typeof(Tellelin.Map.Geocoding.Location) };

        public override object Deserialize(IDictionary<string, object> dictionary, Type type, JavaScriptSerializer serializer)
        {

            // AddressDetails serves twice: the serializer converts it into an Address, and its
            // Accuracy entry is read directly.
            Dictionary<string, object> addressDetails = (Dictionary<string, object>)dictionary["AddressDetails"];
            Address ad = serializer.ConvertToType<Address>(addressDetails);
            GeocodeAccuracy acc = (GeocodeAccuracy)((int)addressDetails["Accuracy"]);

            Dictionary<string, object> point = (Dictionary<string, object>)dictionary["Point"];
            // Coordinates are longitude first: [151.2, -33.9, 0] gives latitude -33.9 and
            // longitude 151.2.
            ArrayList coords = (ArrayList)point["coordinates"];
            double lon = Convert.ToDouble(coords[0], Tellelin.Map.Accessories.MapUtils.GoogleCulture);
            double lat = Convert.ToDouble(coords[1], Tellelin.Map.Accessories.MapUtils.GoogleCulture);
            GoogleLatLng glLL = new GoogleLatLng(lat, lon);

            Location loc = new Location(ad, glLL, acc);
            // The address and id entries are required; a missing key throws KeyNotFoundException.
            loc.FullAddress = (string)dictionary["address"];
            loc.Id = (string)dictionary["id"];

            return loc;

        }
        public override IDictionary<string, object> Serialize(object obj, JavaScriptSerializer serializer)
        {
            if (!(obj is Location))
                throw new ArgumentException(obj.GetType().Name + " is not a supported type");

            Tellelin.Map.Geocoding.Location loc = (Geocoding.Location)obj;
            //return the values in a dictionary for serialization
            Dictionary<string, object> locations = new Dictionary<string, object>();
            locations.Add("id", loc.Id);
            locations.Add("address", loc.Address.ToString());
            // Copies the address dictionary so Accuracy can be added beside Country, the same
            // level Deserialize reads it from.
            Dictionary<string, object> details = new Dictionary<string, object>(new AddressConverter().Serialize(loc.Address, serializer));
            details.Add("Accuracy", (int)loc.Accuracy);
            locations.Add("AddressDetails", details);

            Dictionary<string, object> point = new Dictionary<string, object>();
            // Written as longitude, latitude, 0 to match the order Deserialize expects.
            point.Add("coordinates", new ArrayList(3) { loc.Point.Longitude, loc.Point.Latitude, 0 });

            locations.Add("Point", point);

            return locations;
        }

        public override IEnumerable<Type> SupportedTypes
        {
            get { return types; }
        }
    }
}
