/*
 * Converts Address objects to and from the nested Country, AdministrativeArea,
 * SubAdministrativeArea and Locality dictionaries handled by JavaScriptSerializer. Deserialize
 * walks down that nesting, moving one cursor dictionary deeper at each level it finds and
 * collecting six address parts; missing levels leave their parts empty. Serialize always writes
 * the full nesting, so its output passes back through Deserialize with every level found again.
 */
using System;
using System.Collections.Generic;
using System.Web.Script.Serialization;
using Tellelin.Map.Geocoding;


namespace Tellelin.Map.Json.Converters
{
    public class AddressConverter : JavaScriptConverter
    {
        static Type[] types = new Type[] { typeof(Address) };

        public override object Deserialize(IDictionary<string, object> dictionary, Type type, JavaScriptSerializer serializer)
        {

            string country, state, county, city, zip, street;
            country = state = county = city = zip = street = string.Empty;
            // The cursor starts as an empty dictionary, so without a Country entry every later
            // ContainsKey fails and all parts stay empty.
            Dictionary<string, object> dict = new Dictionary<string, object>();
            if (dictionary.ContainsKey("Country"))
            {
                dict = (Dictionary<string, object>)dictionary["Country"];
                // Once Country is present, CountryNameCode must be too, or the indexer throws
                // KeyNotFoundException.
                country = (string)dict["CountryNameCode"];
                // A Thoroughfare directly under Country moves the cursor onto it, so the
                // administrative lookups below then search the thoroughfare dictionary.
                if (dict.ContainsKey("Thoroughfare"))
                {
                    dict = (Dictionary<string, object>)dict["Thoroughfare"];
                    street = (string)dict["ThoroughfareName"];
                }
            }
            if (dict.ContainsKey("AdministrativeArea"))
            {
                dict = (Dictionary<string, object>)dict["AdministrativeArea"];
                state = (string)dict["AdministrativeAreaName"];
            }
            // The county is read without moving the cursor; the cursor descends into
            // SubAdministrativeArea only when a Locality sits beneath it, otherwise Locality is
            // looked for at the AdministrativeArea level.
            if (dict.ContainsKey("SubAdministrativeArea"))
            {
                Dictionary<string, object> subAdmin = (Dictionary<string, object>)dict["SubAdministrativeArea"];
                county = (string)subAdmin["SubAdministrativeAreaName"];
                if (subAdmin.ContainsKey("Locality"))
                {
                    dict = subAdmin;
                }
            }
            if (dict.ContainsKey("Locality"))
            {
                dict = (Dictionary<string, object>)dict["Locality"];
                city = (string)dict["LocalityName"];
                // A DependentLocality becomes the cursor, so postal code and street then come from
                // it rather than from the Locality.
                if (dict.ContainsKey("DependentLocality"))
                {
                    dict = (Dictionary<string, object>)dict["DependentLocality"];
                }
                if (dict.ContainsKey("PostalCode"))
                {
                    Dictionary<string, object> postalCode = (Dictionary<string, object>)dict["PostalCode"];
                    zip = (string)postalCode["PostalCodeNumber"];
                }
                if (dict.ContainsKey("Thoroughfare"))
                {
                    dict = (Dictionary<string, object>)dict["Thoroughfare"];
                    street = (string)dict["ThoroughfareName"];
                }
            }

            return new Address(street, zip, city, county, state, country);

        }
        /// <summary>
        /// Builds the nesting from the innermost level outward, with Region as
        /// AdministrativeAreaName and AdministrativeArea as SubAdministrativeAreaName. Traced
        /// through Deserialize: Country, then AdministrativeArea, then SubAdministrativeArea
        /// holding a Locality, then PostalCode and Thoroughfare inside it, so all six parts are
        /// read back.
        /// </summary>
        public override IDictionary<string, object> Serialize(object obj, JavaScriptSerializer serializer)
        {
            if (!(obj is Address))
                throw new ArgumentException(obj.GetType().Name + " is not a supported type.");

            Tellelin.Map.Geocoding.Address loc = (Tellelin.Map.Geocoding.Address)obj;
            //return the values in a dictionary for serialization
            Dictionary<string, object> minDetails = new Dictionary<string, object>();
            minDetails.Add("PostalCodeNumber", loc.Zip);

            Dictionary<string, object> minDetails2 = new Dictionary<string, object>();
            minDetails2.Add("ThoroughfareName", loc.Street);

            Dictionary<string, object> minDetails3 = new Dictionary<string, object>();
            minDetails3.Add("LocalityName", loc.City);
            minDetails3.Add("Thoroughfare", minDetails2);
            minDetails3.Add("PostalCode", minDetails);

            Dictionary<string, object> minDetails4 = new Dictionary<string, object>();
            minDetails4.Add("SubAdministrativeAreaName", loc.AdministrativeArea);
            minDetails4.Add("Locality", minDetails3);

            Dictionary<string, object> minDetails5a = new Dictionary<string, object>();
            minDetails5a.Add("AdministrativeAreaName", loc.Region);
            minDetails5a.Add("SubAdministrativeArea", minDetails4);

            Dictionary<string, object> minDetails5 = new Dictionary<string, object>();
            minDetails5.Add("CountryNameCode", loc.Country);
            minDetails5.Add("AdministrativeArea", minDetails5a);

            return new Dictionary<string, object>() { { "Country", minDetails5 } };
        }

        /// <summary>
        /// Lists Address as the only type JavaScriptSerializer routes through this converter.
        /// </summary>
        public override IEnumerable<Type> SupportedTypes
        {
            get { return types; }
        }
    }
}
