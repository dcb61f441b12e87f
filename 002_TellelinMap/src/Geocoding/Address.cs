using System;
using System.Collections.Generic;

namespace Tellelin.Map.Geocoding
{
    /// <summary>
    /// The parts of a geocoded address, as the geocoder's address details give them.
    /// </summary>
    [Serializable]
    public class Address
    {
        private string strStreet;
        private string strZip;
        private string strCity;
        private string strArea;
        private string strRegion;
        private string strCountry;

        /// <param name="Street">The street line (thoroughfare).</param>
        /// <param name="Zip">The postal code.</param>
        /// <param name="City">The locality.</param>
        /// <param name="County">The sub-administrative area.</param>
        /// <param name="State">The administrative area.</param>
        /// <param name="Country">The country name code.</param>
        public Address(string Street, string Zip, string City, string County, string State, string Country)
        {
            strStreet = Street;
            strZip = Zip;
            strCity = City;
            strArea = County;
            strRegion = State;
            strCountry = Country;
        }

        public string Street { get { return strStreet; } }
        public string Zip { get { return strZip; } }
        public string City { get { return strCity; } }
        /// <summary>
        /// The county (sub-administrative area).
        /// </summary>
        public string AdministrativeArea { get { return strArea; } }
        /// <summary>
        /// The state (administrative area).
        /// </summary>
        public string Region { get { return strRegion; } }
        public string Country { get { return strCountry; } }

        /// <summary>
        /// The address on one line: "street, city, state zip, country", leaving out empty parts.
        /// </summary>
        public override string ToString()
        {
            List<string> parts = new List<string>();
            foreach (string s in new string[] { strStreet, strCity, ((strRegion ?? "") + " " + (strZip ?? "")).Trim(), strCountry })
            {
                if (!string.IsNullOrEmpty(s))
                    parts.Add(s);
            }
            return string.Join(", ", parts.ToArray());
        }
    }
}
