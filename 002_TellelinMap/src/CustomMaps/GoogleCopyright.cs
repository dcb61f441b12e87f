using System;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Web.UI;

namespace Tellelin.Map.CustomMaps
{

    [Serializable,
    ParseChildren(true),
    PersistChildren(false), PersistenceMode(PersistenceMode.InnerProperty)]
    public class GoogleCopyright : IXmlSerializable
    {
        private int intID;
        private int intZoom;
        string strCR;
        GoogleBounds boundsCR;
        public GoogleCopyright()
        { }

        public int ID
        {
            get { return intID; }
            set
            {
                // Any value of 0 or less is stored as 1, so setting -3 leaves ID at 1. MinZoom
                // applies the same floor.
                if (value < 1)
                {
                    value = 1;
                }
                intID = value;
            }
        }

        public int MinZoom
        {
            get { return intZoom; }
            set
            {
                if (value < 1)
                {
                    value = 1;
                }
                intZoom = value;
            }
        }

        [PersistenceMode(PersistenceMode.EncodedInnerDefaultProperty)]
        public string CopyrightText
        {
            get { return strCR; }
            // Apostrophes are stripped so the text cannot close the single-quoted literal that
            // ToString wraps it in; "Bob's map" is stored as "Bobs map".
            set { strCR = value.Replace("'", string.Empty); }
        }



        [PersistenceMode(PersistenceMode.InnerProperty)]
        public GoogleBounds Bounds
        {
            get { return boundsCR; }
            set { boundsCR = value;}
        }

        public override string ToString()
        {
            // With ID 2, MinZoom 5 and text "Map data", this yields "GCopyright(2, 5, new "
            // followed by the bounds' own ToString and ", 'Map data'); ".
            return string.Format("GCopyright({0}, {1}, new {2}, '{3}'); ", new string[] { ID.ToString(), MinZoom.ToString(), Bounds.ToString(), CopyrightText });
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
                // Only non-empty start elements directly under the root are handled. Every other
                // node is stepped over one Read at a time until EOF, and the reader is closed at
                // the end.
                if (reader.IsStartElement() && reader.Depth == 1 && !reader.IsEmptyElement)
                {
                    switch (reader.Name)
                    {
                        case "Copyright":
                            CopyrightText = reader.ReadElementContentAsString();
                            break;
                        case "ID":
                            intID = reader.ReadElementContentAsInt();
                            break;
                        case "Zoom":
                            intZoom = reader.ReadElementContentAsInt();
                            break;
                        case "GoogleBounds":
                            // Bounds are rebuilt only when the Type attribute names a loadable
                            // type that is GoogleBounds or derives from it. Otherwise the element
                            // is skipped and boundsCR keeps its earlier value.
                            if (!string.IsNullOrEmpty(reader["Type"]))
                            {
                                Type t = Type.GetType(reader["Type"]);
                                if (t != null && typeof(GoogleBounds).IsAssignableFrom(t))
                                {
                                    XmlSerializer xsLatLng = new XmlSerializer(t);
                                    boundsCR = (GoogleBounds)xsLatLng.Deserialize(reader.ReadSubtree());
                                }
                                else
                                {
                                    reader.Read();
                                }
                            }
                            else
                            {
                                reader.Read();
                            }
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
            reader.Close();
        }

        void IXmlSerializable.WriteXml(XmlWriter writer)
        {
            // Records the runtime type's assembly-qualified name on the root element.
            writer.WriteAttributeString("Type", this.GetType().AssemblyQualifiedName);
            if (!string.IsNullOrEmpty(strCR))
            {
                writer.WriteElementString("Copyright", strCR);
            }

            // Zero values are omitted. Because ReadXml leaves absent fields untouched, a fresh
            // object read back keeps 0 for them.
            if (intID != 0)
            {
                writer.WriteStartElement("ID");
                writer.WriteValue(intID);
                writer.WriteEndElement();
            }

            if (intZoom != 0)
            {
                writer.WriteStartElement("Zoom");
                writer.WriteValue(intZoom);
                writer.WriteEndElement();
            }

            if (boundsCR != null)
            {
                XmlSerializer xsLatLng = new XmlSerializer(typeof(GoogleBounds));
                xsLatLng.Serialize(writer, boundsCR);
            }
        }
        #endregion

    }

}
