using System;
using System.Web.UI;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using Tellelin.Map.Accessories;

namespace Tellelin.Map
{
    /// <summary>
    /// A rectangle in geographical coordinates, from its south-west corner (minimum latitude and
    /// longitude) to its north-east corner (maximum latitude and longitude).
    /// </summary>
    [Serializable]
    public class GoogleBounds : IXmlSerializable
    {
        private double dblMinLat;
        private double dblMinLng;
        private double dblMaxLat;
        private double dblMaxLng;

        public GoogleBounds()
        {
        }

        public GoogleBounds(double MinLatitude, double MinLongitude, double MaxLatitude, double MaxLongitude)
        {
            this.dblMinLat = MinLatitude;
            this.dblMinLng = MinLongitude;
            this.dblMaxLat = MaxLatitude;
            this.dblMaxLng = MaxLongitude;
        }

        public GoogleBounds(GoogleLatLng SouthWest, GoogleLatLng NorthEast)
            : this(SouthWest.Latitude, SouthWest.Longitude, NorthEast.Latitude, NorthEast.Longitude)
        {
        }

        /// <summary>
        /// Bounds that contain no point yet: the first point added makes them that point.
        /// </summary>
        public static GoogleBounds EmptyBounds()
        {
            return new GoogleBounds(double.PositiveInfinity, double.PositiveInfinity, double.NegativeInfinity, double.NegativeInfinity);
        }

        [PersistenceMode(PersistenceMode.Attribute)]
        public double MinLatitude
        {
            get { return dblMinLat; }
            set { dblMinLat = value; }
        }

        [PersistenceMode(PersistenceMode.Attribute)]
        public double MinLongitude
        {
            get { return dblMinLng; }
            set { dblMinLng = value; }
        }

        [PersistenceMode(PersistenceMode.Attribute)]
        public double MaxLatitude
        {
            get { return dblMaxLat; }
            set { dblMaxLat = value; }
        }

        [PersistenceMode(PersistenceMode.Attribute)]
        public double MaxLongitude
        {
            get { return dblMaxLng; }
            set { dblMaxLng = value; }
        }

        /// <summary>
        /// The point halfway between the corners.
        /// </summary>
        public GoogleLatLng Center
        {
            get { return new GoogleLatLng((dblMinLat + dblMaxLat) / 2, (dblMinLng + dblMaxLng) / 2); }
        }

        /// <summary>
        /// Grows the bounds so that they take in the point.
        /// </summary>
        public void Add(GoogleLatLng Point)
        {
            dblMinLat = Math.Min(dblMinLat, Point.Latitude);
            dblMinLng = Math.Min(dblMinLng, Point.Longitude);
            dblMaxLat = Math.Max(dblMaxLat, Point.Latitude);
            dblMaxLng = Math.Max(dblMaxLng, Point.Longitude);
        }

        /// <summary>
        /// True when the bounds lie wholly inside these (edges included).
        /// </summary>
        public bool Contains(GoogleBounds Bounds)
        {
            return Bounds != null && Bounds.MinLatitude >= dblMinLat && Bounds.MaxLatitude <= dblMaxLat
                && Bounds.MinLongitude >= dblMinLng && Bounds.MaxLongitude <= dblMaxLng;
        }

        /// <summary>
        /// True when the overlay's bounds lie wholly inside these.
        /// </summary>
        public bool Contains(GoogleOverlay Overlay)
        {
            return Contains(Overlay.Bounds);
        }

        /// <summary>
        /// The body of a client-side GLatLngBounds constructor.
        /// </summary>
        public override string ToString()
        {
            return string.Format("GLatLngBounds(new {0}, new {1})", new GoogleLatLng(dblMinLat, dblMinLng), new GoogleLatLng(dblMaxLat, dblMaxLng));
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
                        case "MinLat":
                            dblMinLat = reader.ReadElementContentAsDouble();
                            break;
                        case "MinLng":
                            dblMinLng = reader.ReadElementContentAsDouble();
                            break;
                        case "MaxLat":
                            dblMaxLat = reader.ReadElementContentAsDouble();
                            break;
                        case "MaxLng":
                            dblMaxLng = reader.ReadElementContentAsDouble();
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
            writer.WriteElementString("MinLat", XmlConvert.ToString(dblMinLat));
            writer.WriteElementString("MinLng", XmlConvert.ToString(dblMinLng));
            writer.WriteElementString("MaxLat", XmlConvert.ToString(dblMaxLat));
            writer.WriteElementString("MaxLng", XmlConvert.ToString(dblMaxLng));
        }

        #endregion
    }
}
