/*
 * Holds the display options of a polyline, renders them as a JavaScript object literal through
 * ToString, and round-trips them through XML. Defaults are outline and clickable on, geodesic off,
 * and empty ID, name and description. ToString and WriteXml emit only what differs from those
 * defaults, apart from the outline flag in ToString and the ID in WriteXml, which are always
 * present. Description is kept on the object but is neither rendered nor serialized.
 */
using System;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Xml;
using Tellelin.Map.Accessories;

namespace Tellelin.Map
{
    [Serializable()]
    [PersistenceMode(PersistenceMode.Attribute)]
    public class GooglePolylineOptions : IXmlSerializable
    {
        string strId = string.Empty;
        string strName = string.Empty;
        /// <summary>
        /// Outline and Clickable default to true, so WriteXml stores them only when false and
        /// ReadXml otherwise leaves them true.
        /// </summary>
        bool boolOutline = true;
        string strDesc = string.Empty;
        bool boolGeodesic;
        bool boolClickable = true;

        [PersistenceMode(PersistenceMode.Attribute)]
        public string ID
        {
            get { return strId; }
            set { strId = value; }
        }

        [PersistenceMode(PersistenceMode.Attribute)]
        public string Name
        {
            get { return strName; }
            set { strName = value; }
        }

        [PersistenceMode(PersistenceMode.Attribute)]
        public string Description
        {
            get { return strDesc; }
            set { strDesc = value; }
        }

        [PersistenceMode(PersistenceMode.Attribute)]
        public bool Outline
        {
            get { return boolOutline; }
            set { boolOutline = value; }
        }

        [PersistenceMode(PersistenceMode.Attribute)]
        public bool Geodesic
        {
            get { return boolGeodesic; }
            set { boolGeodesic = value; }
        }

        [PersistenceMode(PersistenceMode.Attribute)]
        public bool Clickable
        {
            get { return boolClickable; }
            set { boolClickable = value; }
        }

        /// <summary>
        /// Builds a literal such as { "id": 'a',"geodesic" : true,"outline": true }. Outline always
        /// comes last, so there is never a trailing comma. Values are escaped and inserted inside
        /// single quotes, and Description is not rendered.
        /// </summary>
        public override string ToString()
        {
            StringBuilder output = new StringBuilder();
            output.Append("{ ");
            // An empty ID or name is left out of the literal entirely.
            if (!string.IsNullOrEmpty(strId))
                output.Append(string.Format("\"id\": '{0}',", HttpUtility.JavaScriptStringEncode(strId)));
            if (!string.IsNullOrEmpty(strName))
                output.Append(string.Format("\"name\": '{0}',", HttpUtility.JavaScriptStringEncode(strName)));
            if (boolGeodesic)
                output.Append("\"geodesic\" : true,");
            // Clickable is emitted only when false, the value that differs from this class's
            // default.
            if (!boolClickable)
                output.Append("\"clickable\" : false,");
            if (boolOutline)
                output.Append("\"outline\": true");
            else
                output.Append("\"outline\": false");
            output.Append(" }");
            return output.ToString();
        }

        #region IXmlSerializable Members

        XmlSchema IXmlSerializable.GetSchema()
        {
            return null;
        }

        void IXmlSerializable.ReadXml(XmlReader reader)
        {
            // Only non-empty start elements at depth 1 are read, so an element like <Name/> leaves
            // the field unchanged. Unknown elements and everything nested deeper are stepped over
            // one node at a time.
            while (!reader.EOF)
            {
                if (reader.IsStartElement() && reader.Depth == 1 && !reader.IsEmptyElement)
                {
                    switch (reader.Name)
                    {
                        case "ID":
                            this.strId = reader.ReadElementContentAsString();
                            break;
                        case "Name":
                            this.strName = reader.ReadElementContentAsString();
                            break;
                        case "Outline":
                            // ReadElementContentAsBoolean accepts XML Schema booleans such as
                            // true, false, 1 or 0, and throws on other text.
                            this.boolOutline = reader.ReadElementContentAsBoolean();
                            break;
                        case "Geodesic":
                            this.boolGeodesic = reader.ReadElementContentAsBoolean();
                            break;
                        case "Clickable":
                            this.boolClickable = reader.ReadElementContentAsBoolean();
                            break;
                        default:
                            reader.Read();
                            break;
                    }
                }
                else
                {
                    reader.Read();
                }
            }
            // The reader is closed once EOF is reached, so the caller cannot keep reading from it
            // afterwards.
            reader.Close();
        }

        void IXmlSerializable.WriteXml(XmlWriter writer)
        {
            writer.WriteAttributeString("Type", this.GetType().AssemblyQualifiedName);
            // ID is written even when empty. The resulting empty element is skipped by ReadXml, so
            // the field stays at its empty default.
            writer.WriteElementString("ID", strId);
            if (!string.IsNullOrEmpty(strName))
                writer.WriteElementString("Name", strName);
            // Boolean elements appear only for non-default values: Outline and Clickable when
            // false, Geodesic when true.
            if (this.boolOutline == false)
            {
                writer.WriteStartElement("Outline");
                writer.WriteValue(this.boolOutline);
                writer.WriteEndElement();
            }
            if (this.boolGeodesic == true)
            {
                writer.WriteStartElement("Geodesic");
                writer.WriteValue(this.boolGeodesic);
                writer.WriteEndElement();
            }
            if (this.boolClickable == false)
            {
                writer.WriteStartElement("Clickable");
                writer.WriteValue(this.boolClickable);
                writer.WriteEndElement();
            }
        }
        #endregion
    }
}
