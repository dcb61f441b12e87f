using System;
using System.Web.UI;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Tellelin.Map.Accessories;

namespace Tellelin.Map
{
    /// <summary>
    /// A geographical point (latitude and longitude in degrees). It is a mutable reference: a
    /// marker changes its point in place.
    /// </summary>
    [Serializable]
    public class GoogleLatLng : IXmlSerializable
    {
        private double dblLat;
        private double dblLng;

        public GoogleLatLng()
        {
        }

        public GoogleLatLng(double Latitude, double Longitude)
        {
            this.dblLat = Latitude;
            this.dblLng = Longitude;
        }

        [PersistenceMode(PersistenceMode.Attribute)]
        public double Latitude
        {
            get { return dblLat; }
            set { dblLat = value; }
        }

        [PersistenceMode(PersistenceMode.Attribute)]
        public double Longitude
        {
            get { return dblLng; }
            set { dblLng = value; }
        }

        /// <summary>
        /// The x coordinate (the longitude).
        /// </summary>
        public double X
        {
            get { return dblLng; }
        }

        /// <summary>
        /// The y coordinate (the latitude).
        /// </summary>
        public double Y
        {
            get { return dblLat; }
        }

        /// <summary>
        /// Returns a point that does not share this instance.
        /// </summary>
        public GoogleLatLng Clone()
        {
            return new GoogleLatLng(dblLat, dblLng);
        }

        /// <summary>
        /// True for a point that is not set: null or not a number.
        /// </summary>
        public static bool IsNowhere(GoogleLatLng Point)
        {
            return Point == null || double.IsNaN(Point.Latitude) || double.IsNaN(Point.Longitude);
        }

        /// <summary>
        /// Reads the "lat,lng" form written by ToString("C").
        /// </summary>
        public static GoogleLatLng Parse(string Point)
        {
            string[] parts = Point.Split(',');
            return new GoogleLatLng(double.Parse(parts[0].Trim(), MapUtils.GoogleCulture), double.Parse(parts[1].Trim(), MapUtils.GoogleCulture));
        }

        /// <summary>
        /// The body of a client-side constructor: GLatLng(lat, lng).
        /// </summary>
        public override string ToString()
        {
            return ToString("J");
        }

        /// <summary>
        /// "J" gives the client-side constructor body, "C" gives "lat,lng".
        /// </summary>
        public string ToString(string Format)
        {
            if (Format == "C")
                return string.Format("{0},{1}", dblLat.ToString(MapUtils.GoogleCulture), dblLng.ToString(MapUtils.GoogleCulture));
            return string.Format("GLatLng({0}, {1})", dblLat.ToString(MapUtils.GoogleCulture), dblLng.ToString(MapUtils.GoogleCulture));
        }

        #region IXmlSerializable Members

        XmlSchema IXmlSerializable.GetSchema()
        {
            return null;
        }

        void IXmlSerializable.ReadXml(XmlReader reader)
        {
            while (!reader.EOF)
            {
                if (reader.IsStartElement() && reader.Depth == 1 && !reader.IsEmptyElement)
                {
                    switch (reader.Name)
                    {
                        case "Lat":
                            dblLat = reader.ReadElementContentAsDouble();
                            break;
                        case "Lng":
                            dblLng = reader.ReadElementContentAsDouble();
                            break;
                        default:
                            reader.Read();
                            break;
                    }
                }
                else
                    reader.Read();
            }
            reader.Close();
        }

        void IXmlSerializable.WriteXml(XmlWriter writer)
        {
            writer.WriteAttributeString("Type", GetType().AssemblyQualifiedName);
            writer.WriteStartElement("Lat");
            writer.WriteValue(dblLat);
            writer.WriteEndElement();
            writer.WriteStartElement("Lng");
            writer.WriteValue(dblLng);
            writer.WriteEndElement();
        }

        #endregion
    }
}
