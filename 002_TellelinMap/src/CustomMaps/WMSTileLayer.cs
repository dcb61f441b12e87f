using System;
using System.Text;
using System.Web.UI;
using System.Xml;
using Tellelin.Map.Accessories;

namespace Tellelin.Map.CustomMaps
{
    /// <summary>
    /// A tile layer whose tiles are requested from a WMS server by the client function
    /// tellelin.map.WmsUrl.
    /// </summary>
    [Serializable]
    [PersistenceMode(PersistenceMode.Attribute)]
    [PersistChildren(false)]
    public sealed class WMSTileLayer : GoogleTileLayer, System.Xml.Serialization.IXmlSerializable
    {
        public WMSTileLayer()
        { }

        public WMSTileLayer(string ID)
        {
            this.ID = ID;
        }

        /// <summary>
        /// These defaults must stay in step with the literals WriteXml compares against; if they
        /// drift apart, a value equal to the old literal is left unwritten and comes back as the
        /// new default.
        /// </summary>
        private string strStyles = "default";
        private string strLayers = string.Empty;
        private string strFormat = "image/jpeg";
        private string strVersion = "1.1.1";

        public string Styles
        {
            get
            {
                return strStyles;
            }
            set
            {
                strStyles = value;
            }
        }

        public string Layers
        {
            get
            {
                return strLayers;
            }
            set
            {
                strLayers = value;
            }
        }

        public string Format
        {
            get
            {
                return strFormat;
            }
            set
            {
                strFormat = value;
            }
        }

        public string Version
        {
            get
            {
                return strVersion;
            }
            set
            {
                strVersion = value;
            }
        }

        internal override string RenderString(GoogleMap Map)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append(string.Format("{0} = new GTileLayer(new GCopyrightCollection(''), {1}, {2}); ", ClientSideID(Map), MinZoomLevel.ToString(), MaxZoomLevel.ToString()));
            sb.Append("\n");
            sb.Append(ClientSideID(Map) + ".isPng = function() { return ");
            if (IsPng)
                sb.Append("true");
            else
                sb.Append("false");
            sb.Append("; }");
            sb.Append("\n");
            // These values are placed between double quotes as they stand; for Layers set to
            // roads,rivers the script reads .layers = "roads,rivers";.
            sb.Append(ClientSideID(Map) + ".styles = \"" + Styles + "\"; ");
            sb.Append(ClientSideID(Map) + ".layers = \"" + Layers + "\"; ");
            sb.Append(ClientSideID(Map) + ".format = \"" + Format + "\"; ");
            sb.Append(ClientSideID(Map) + ".version = \"" + Version + "\"; ");
            sb.Append(ClientSideID(Map) + ".getTileUrl = tellelin.map.WmsUrl; ");
            // Opacity is formatted with MapUtils.GoogleCulture rather than the thread's current
            // culture, so the script number does not depend on the server's regional settings.
            sb.Append(ClientSideID(Map) + ".getOpacity = function() { return " + Opacity.ToString(MapUtils.GoogleCulture) + "; }; ");
            sb.Append(ClientSideID(Map) + ".baseUrls = new Array(); ");
            // The array is filled in list order; with two URLs, baseUrls[0] and baseUrls[1] are
            // set, and with none the array stays empty.
            for (int i = 0; i < BaseUrls.Count; i++)
            {
                sb.Append(ClientSideID(Map) + ".baseUrls[" + i.ToString() + "] = \"" + BaseUrls[i] + "\"; ");
            }
            sb.Append("\n");
            return sb.ToString();
        }

        System.Xml.Schema.XmlSchema System.Xml.Serialization.IXmlSerializable.GetSchema()
        {
            return null;
        }

        void System.Xml.Serialization.IXmlSerializable.ReadXml(XmlReader reader)
        {
            while (!reader.EOF)
            {
                // Same scan as the other readers here: only non-empty direct children are handled
                // by name, and every other node is stepped over.
                if (reader.IsStartElement() && reader.Depth == 1 && !reader.IsEmptyElement)
                {
                    switch (reader.Name)
                    {
                        case "ID":
                            ID = reader.ReadElementContentAsString();
                            break;
                        case "Opacity":
                            Opacity = reader.ReadElementContentAsDouble();
                            break;
                        case "MaxZoom":
                            MaxZoomLevel = reader.ReadElementContentAsInt();
                            break;
                        case "MinZoom":
                            MinZoomLevel = reader.ReadElementContentAsInt();
                            break;
                        case "IsPng":
                            IsPng = reader.ReadElementContentAsBoolean();
                            break;
                        case "V1Zoom":
                            Version1ZoomOrder = reader.ReadElementContentAsBoolean();
                            break;
                        // Copyrights without a Type attribute, or naming a type that is not a
                        // copyright collection, are passed over with a single read.
                        case "GoogleCopyrightCollection":
                            // Type.GetType is only called when the attribute has text; a name that
                            // does not resolve leaves colType null.
                            Type colType = string.IsNullOrEmpty(reader["Type"]) ? null : Type.GetType(reader["Type"]);
                            if (colType != null && typeof(GoogleCopyrightCollection).IsAssignableFrom(colType))
                                this.Copyrights = (GoogleCopyrightCollection)new System.Xml.Serialization.XmlSerializer(colType).Deserialize(reader.ReadSubtree());
                            else
                                reader.Read();
                            break;
                        case "BaseUrls":
                            // Inside the subtree the BaseUrls element sits at depth 0, so its
                            // BaseUrl children are at depth 1; other children are stepped over.
                            // URLs are appended, so entries already in BaseUrls stay ahead of the
                            // ones read.
                            XmlReader urlReader = reader.ReadSubtree();
                            while (!urlReader.EOF)
                            {
                                if (urlReader.IsStartElement() && urlReader.Depth == 1)
                                {
                                    if (urlReader.Name == "BaseUrl")
                                    {
                                        BaseUrls.Add(urlReader.ReadElementContentAsString());
                                    }
                                    else
                                        urlReader.Read();
                                }
                                else
                                    urlReader.Read();
                            }
                            // Closing the subtree reader leaves the outer reader on the BaseUrls
                            // end tag, which the next pass of the loop steps over.
                            urlReader.Close();
                            break;
                        // The element is named Style, singular, matching the name WriteXml uses.
                        case "Style":
                            strStyles = reader.ReadElementContentAsString();
                            break;
                        case "Layers":
                            strLayers = reader.ReadElementContentAsString();
                            break;
                        case "Format":
                            strFormat = reader.ReadElementContentAsString();
                            break;
                        case "Version":
                            strVersion = reader.ReadElementContentAsString();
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

        void System.Xml.Serialization.IXmlSerializable.WriteXml(System.Xml.XmlWriter writer)
        {
            writer.WriteAttributeString("Type", GetType().AssemblyQualifiedName);

            if (!string.IsNullOrEmpty(ID))
                writer.WriteElementString("ID", ID);
            // Each setting below is skipped when it equals the compared value; on read, a missing
            // element leaves the property as the object already held it, so an instance read fresh
            // only round-trips if these literals match its actual defaults.
            if (Opacity != 1.0)
            {
                writer.WriteStartElement("Opacity");
                writer.WriteValue(Opacity);
                writer.WriteEndElement();
            }
            if (MaxZoomLevel != 17)
            {
                writer.WriteStartElement("MaxZoom");
                writer.WriteValue(MaxZoomLevel);
                writer.WriteEndElement();
            }
            if (MinZoomLevel != 0)
            {
                writer.WriteStartElement("MinZoom");
                writer.WriteValue(MinZoomLevel);
                writer.WriteEndElement();
            }
            if (IsPng)
            {
                writer.WriteStartElement("IsPng");
                writer.WriteValue(IsPng);
                writer.WriteEndElement();
            }
            if (Version1ZoomOrder)
            {
                writer.WriteStartElement("V1Zoom");
                writer.WriteValue(Version1ZoomOrder);
                writer.WriteEndElement();
            }
            if (Copyrights != null)
            {
                new System.Xml.Serialization.XmlSerializer(Copyrights.GetType()).Serialize(writer, this.Copyrights);
            }
            {
                // BaseUrls is always written, even when empty, with one BaseUrl child per URL in
                // list order.
                writer.WriteStartElement("BaseUrls");
                foreach (string s in BaseUrls)
                    writer.WriteElementString("BaseUrl", s);
                writer.WriteEndElement();
            }
            if (strStyles != "default")
                writer.WriteElementString("Style", strStyles);
            if (!string.IsNullOrEmpty(strLayers))
                writer.WriteElementString("Layers", strLayers);
            if (strFormat != "image/jpeg")
                writer.WriteElementString("Format", strFormat);
            if (strVersion != "1.1.1")
                writer.WriteElementString("Version", strVersion);
        }
    }
}
