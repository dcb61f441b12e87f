using System;
using System.Xml;
using Tellelin.Map.Accessories;

namespace Tellelin.Map.Geocoding
{
    /// <summary>
    /// One place found by the geocoder: its address, point and accuracy; or the error met while
    /// reading a result.
    /// </summary>
    [Serializable]
    public class Location
    {
        private Address adAddress;
        private GoogleLatLng gllPoint;
        private GeocodeAccuracy accAccuracy;
        private string strFull;
        private string strId;
        private string strError;

        /// <summary>
        /// A location that stands for an error.
        /// </summary>
        public Location(string Error)
        {
            strError = Error;
        }

        public Location(Address Address, GoogleLatLng Point, GeocodeAccuracy Accuracy)
        {
            adAddress = Address;
            gllPoint = Point;
            accAccuracy = Accuracy;
        }

        /// <summary>
        /// Reads a geocoder's KML Placemark element: its id, address, AddressDetails (with the
        /// Accuracy attribute) and Point coordinates ("lng,lat,alt").
        /// </summary>
        public Location(XmlNode Placemark)
        {
            XmlAttribute id = Placemark.Attributes == null ? null : Placemark.Attributes["id"];
            strId = id == null ? null : id.Value;
            strFull = Text(Placemark, "address");
            XmlNode details = Placemark.SelectSingleNode(".//*[local-name()='AddressDetails']");
            if (details != null && details.Attributes["Accuracy"] != null)
                accAccuracy = (GeocodeAccuracy)int.Parse(details.Attributes["Accuracy"].Value);
            adAddress = new Address(Text(Placemark, "ThoroughfareName"), Text(Placemark, "PostalCodeNumber"),
                Text(Placemark, "LocalityName"), Text(Placemark, "SubAdministrativeAreaName"),
                Text(Placemark, "AdministrativeAreaName"), Text(Placemark, "CountryNameCode"));
            string[] coords = Text(Placemark, "coordinates").Split(',');
            gllPoint = new GoogleLatLng(double.Parse(coords[1], MapUtils.GoogleCulture), double.Parse(coords[0], MapUtils.GoogleCulture));
        }

        private static string Text(XmlNode Node, string LocalName)
        {
            XmlNode n = Node.SelectSingleNode(".//*[local-name()='" + LocalName + "']");
            return n == null ? string.Empty : n.InnerText.Trim();
        }

        public Address Address { get { return adAddress; } }
        public GeocodeAccuracy Accuracy { get { return accAccuracy; } }
        public GoogleLatLng Point { get { return gllPoint; } }

        /// <summary>
        /// The whole address as the geocoder wrote it.
        /// </summary>
        public string FullAddress
        {
            get { return strFull; }
            set { strFull = value; }
        }

        /// <summary>
        /// The placemark's id in the result.
        /// </summary>
        public string Id
        {
            get { return strId; }
            set { strId = value; }
        }

        /// <summary>
        /// The error this location stands for, or null.
        /// </summary>
        public string Error { get { return strError; } }
    }
}
