using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Tellelin.Map
{
    /// <summary>
    /// The overlays of a map. It is stored as XML in the map's hidden field, can be read from a
    /// KML document at a URL and written out as one KML document.
    /// </summary>
    [Serializable, ParseChildren(typeof(GoogleOverlay)), PersistChildren(false)]
    public class GoogleOverlayCollection : List<GoogleOverlay>, IXmlSerializable
    {
        private bool boolStateChanged;

        public GoogleOverlayCollection()
        {
        }

        public GoogleOverlayCollection(IEnumerable<GoogleOverlay> Overlays)
            : base(Overlays)
        {
        }

        /// <summary>
        /// Loads the overlays from the document at a URL (http or file).
        /// </summary>
        /// <param name="URL">The document's URL.</param>
        /// <param name="FromKML">True for a KML document (its placemarks' points, line strings and
        /// polygons become markers, polylines and polygons); false for this collection's own XML.</param>
        public GoogleOverlayCollection(string URL, bool FromKML)
        {
            string text;
            using (WebClient client = new WebClient())
            {
                client.Encoding = Encoding.UTF8;
                text = client.DownloadString(URL);
            }
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.LoadXml(text);
            if (FromKML)
                LoadKML(doc);
            else
                ((IXmlSerializable)this).ReadXml(new XmlNodeReader(doc.DocumentElement));
        }

        /// <summary>
        /// Set when the server changed the overlays, so the callback result sends them back.
        /// </summary>
        public bool StateChanged
        {
            get { return boolStateChanged; }
            set { boolStateChanged = value; }
        }

        /// <summary>
        /// The overlay with the given client-side ID on the map, or null.
        /// </summary>
        public GoogleOverlay this[GoogleMap Map, string ClientSideID]
        {
            get
            {
                return this.Find(delegate(GoogleOverlay o) { return o.ClientSideID(Map) == ClientSideID; });
            }
        }

        /// <summary>
        /// Returns one KML document holding every overlay.
        /// </summary>
        /// <param name="Name">The name of the document's folder.</param>
        public string ToKML(string Name)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("<?xml version=\"1.0\" encoding=\"utf-8\"?>");
            sb.Append("<kml xmlns=\"http://earth.google.com/kml/2.0\"><Folder>");
            sb.AppendFormat("<name>{0}</name><open>1</open>", HttpUtility.HtmlEncode(Name));
            foreach (GoogleOverlay o in this)
                sb.Append(o.ToKML(Name, false));
            sb.Append("</Folder></kml>");
            return sb.ToString();
        }

        private void LoadKML(XmlDocument doc)
        {
            int i = 0;
            foreach (XmlNode pm in doc.SelectNodes("//*[local-name()='Placemark']"))
            {
                XmlNode name = pm.SelectSingleNode("*[local-name()='name']");
                XmlNode desc = pm.SelectSingleNode("*[local-name()='description']");
                string id = name != null ? name.InnerText.Trim() : "kml" + i.ToString(CultureInfo.InvariantCulture);
                i++;
                XmlNode point = pm.SelectSingleNode(".//*[local-name()='Point']/*[local-name()='coordinates']");
                XmlNode line = pm.SelectSingleNode(".//*[local-name()='LineString']/*[local-name()='coordinates']");
                XmlNode ring = pm.SelectSingleNode(".//*[local-name()='outerBoundaryIs']//*[local-name()='coordinates']");
                if (point != null)
                {
                    GoogleMarker m = new GoogleMarker(id, ReadCoordinates(point.InnerText)[0]);
                    if (desc != null)
                        m.MarkerText = desc.InnerText.Trim();
                    this.Add(m);
                }
                else if (line != null)
                    this.Add(new GooglePolyline(id, ReadCoordinates(line.InnerText)));
                else if (ring != null)
                    this.Add(new GooglePolygon(id, ReadCoordinates(ring.InnerText)));
            }
        }

        /// <summary>
        /// Reads KML coordinates: "lng,lat[,alt]" tuples separated by white space.
        /// </summary>
        private static List<GoogleLatLng> ReadCoordinates(string Coordinates)
        {
            List<GoogleLatLng> points = new List<GoogleLatLng>();
            foreach (string tuple in Coordinates.Split(new char[] { ' ', '\t', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] v = tuple.Split(',');
                points.Add(new GoogleLatLng(double.Parse(v[1], Accessories.MapUtils.GoogleCulture), double.Parse(v[0], Accessories.MapUtils.GoogleCulture)));
            }
            return points;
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
                if (reader.IsStartElement() && reader.Depth == 1 && !string.IsNullOrEmpty(reader["Type"]))
                {
                    Type type = Type.GetType(reader["Type"]);
                    if (type != null && typeof(GoogleOverlay).IsAssignableFrom(type))
                    {
                        this.Add((GoogleOverlay)new XmlSerializer(type).Deserialize(reader.ReadSubtree()));
                        continue;
                    }
                }
                reader.Read();
            }
            reader.Close();
        }

        void IXmlSerializable.WriteXml(XmlWriter writer)
        {
            foreach (GoogleOverlay o in this)
                new XmlSerializer(o.GetType()).Serialize(writer, o);
        }

        #endregion
    }
}
