/*
 * Holds the settings of a custom tile layer and turns them into a client-side script. That script
 * builds a GTileLayer, attaches isPng, getTileUrl and getOpacity functions, and fills a baseUrls
 * array. The same fields are written to and read from XML; on write, values equal to the field
 * initializers are left out, so a later read keeps the defaults. SatelliteTileLayer reuses the ID
 * handling but renders only a reference to the satellite map's first tile layer. It serializes
 * nothing but its ID, through its own re-implemented IXmlSerializable members.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Tellelin.Map;
using System.Xml;
using System.Xml.Serialization;
using Tellelin.Map.Accessories;
using Tellelin.Map.Static;
using System.Xml.Schema;
using System.Web.UI;

namespace Tellelin.Map.CustomMaps
{
    [Serializable()]
    [PersistChildren(false)]
    [ParseChildren(true)]
    public class GoogleTileLayer : IXmlSerializable
    {
        /// <summary>
        /// Stored with protected characters removed. The ID property restores them on read, while
        /// ClientSideID uses the stored form directly.
        /// </summary>
        string strId = string.Empty;
        double dblOpacity = 1;
        bool boolPng;
        List<string> arrBaseUrls = new List<string>();
        bool boolV1Zoom;
        /// <summary>
        /// The defaults 17 and 0, and the opacity of 1 above, are the values WriteXml compares
        /// against when deciding to omit an element.
        /// </summary>
        int intMaxZoom = 17;
        int intMinZoom;
        GoogleCopyrightCollection collCR;

        public GoogleTileLayer()
        { }

        public GoogleTileLayer(string ID, List<string> BaseUrls)
            : this()
        {
            this.ID = ID;
            this.BaseUrls = BaseUrls;
        }

        /// <summary>
        /// Values go through the property setters, so an opacity outside 0..1 is clamped here as
        /// well.
        /// </summary>
        public GoogleTileLayer(string ID, List<string> BaseUrls, bool IsPng, double Opacity, bool v1ZoomOrder)
            : this(ID, BaseUrls)
        {
            this.IsPng = IsPng;
            this.Opacity = Opacity;
            this.Version1ZoomOrder = v1ZoomOrder;
        }

        [PersistenceMode(PersistenceMode.Attribute)]
        public virtual string ID
        {
            get { return MapUtils.ReturnProtectedCharacters(strId); }
            set { strId = MapUtils.RemoveProtectedCharacters(value); }
        }

        /// <summary>
        /// Concatenates the map's client ID, the literal tilelayer and the stored ID. For a map
        /// with ClientID map1 and ID roads the result is map1tilelayerroads, which RenderString
        /// uses as the script variable name.
        /// </summary>
        public string ClientSideID(GoogleMap Map)
        {
            return Map.ClientID + "tilelayer" + strId;
        }

        [PersistenceMode(PersistenceMode.Attribute)]
        public double Opacity
        {
            get { return dblOpacity; }
            set
            {
                // Clamped into 0..1 instead of rejected: 1.5 becomes 1 and -0.2 becomes 0.
                if (value < 0)
                {
                    dblOpacity = 0;
                }
                else if (value > 1)
                {
                    dblOpacity = 1;
                }
                else
                {
                    dblOpacity = value;
                }
            }
        }

        [PersistenceMode(PersistenceMode.Attribute)]
        public virtual bool IsPng
        {
            get { return boolPng; }
            set { boolPng = value; }
        }

        [PersistenceMode(PersistenceMode.InnerProperty)]
        public List<string> BaseUrls
        {
            get { return arrBaseUrls; }
            // The given list is stored as is, so later changes the caller makes to that list show
            // up in the rendered script and in XML.
            set { arrBaseUrls = value; }
        }

        [PersistenceMode(PersistenceMode.Attribute)]
        public virtual bool Version1ZoomOrder
        {
            get { return boolV1Zoom; }
            set { boolV1Zoom = value; }
        }

        [PersistenceMode(PersistenceMode.Attribute)]
        public int MaxZoomLevel
        {
            get { return intMaxZoom; }
            set { intMaxZoom = value; }
        }

        [PersistenceMode(PersistenceMode.Attribute)]
        public int MinZoomLevel
        {
            get { return intMinZoom; }
            set { intMinZoom = value; }
        }

        [PersistenceMode(PersistenceMode.InnerProperty)]
        public GoogleCopyrightCollection Copyrights
        {
            get
            {
                // With no collection set, each call returns a new empty collection without storing
                // it, so items added to that returned object are not kept.
                if (collCR != null)
                    return collCR;
                return new GoogleCopyrightCollection();
            }
            set { collCR = value; }
        }

        internal virtual string RenderString(GoogleMap Map)
        {
            StringBuilder output = new StringBuilder();
            string clientId = ClientSideID(Map);
            if (collCR != null)
            {
                output.Append(Copyrights.RenderString());
                output.Append(clientId + " = new GTileLayer(" + Copyrights.ID + ", " + intMinZoom.ToString() + ", " + intMaxZoom.ToString() + "); ");
            }
            else
            {
                output.Append(clientId + " = new GTileLayer(new GCopyrightCollection(''), " + intMinZoom.ToString() + ", " + intMaxZoom.ToString() + "); ");
            }
            output.Append("\n");
            output.Append(clientId + ".isPng = function() { return ");
            output.Append(IsPng ? "true" : "false");
            output.Append("; }");
            output.Append("\n");
            // Either way, the tile URL is the chosen base URL followed by x, y and zoom query
            // values. The base URL is picked by (x + y) modulo the number of URLs, so with three
            // URLs tile x=4, y=2 uses index 0. The version-1 order replaces the zoom with
            // maxResolution() minus it, so with a maximum of 17 a requested zoom of 5 is sent as
            // 12.
            if (Version1ZoomOrder)
                output.Append(clientId + ".getTileUrl = function(a,b) { b = this.maxResolution() - b; var c = (a.x + a.y) % this.baseUrls.length; return this.baseUrls[c] + \"x=\" + a.x + \"&y=\" + a.y + \"&zoom=\" + b; } ");
            else
                output.Append(clientId + ".getTileUrl = function(a,b) { var c = (a.x + a.y) % this.baseUrls.length; return this.baseUrls[c] + \"x=\" + a.x + \"&y=\" + a.y + \"&zoom=\" + b; } ");
            output.Append("\n");
            // Formatted with MapUtils.GoogleCulture rather than the thread's current culture.
            output.Append(clientId + ".getOpacity = function() { return " + Opacity.ToString(MapUtils.GoogleCulture) + "; }");
            output.Append("\n");
            output.Append(clientId + ".baseUrls = new Array();");
            output.Append("\n");
            // Each URL becomes one indexed array assignment, with the URL placed between double
            // quotes as given.
            for (int i = 0; i < BaseUrls.Count; i++)
            {
                output.Append(clientId + ".baseUrls[" + i.ToString() + "] = \"" + BaseUrls[i] + "\";");
            }
            output.Append("\n");
            return output.ToString();
        }

        #region IXmlSerializable Members
        XmlSchema IXmlSerializable.GetSchema()
        {
            return null;
        }

        void IXmlSerializable.ReadXml(XmlReader reader)
        {
            // Scans to the end of the reader, acting only on non-empty start elements at depth 1.
            // An empty element such as <ID/> is stepped over, leaving its field at the current
            // value. Unknown elements and anything nested deeper are passed one node at a time.
            while (!reader.EOF)
            {
                if (reader.IsStartElement() && reader.Depth == 1 && !reader.IsEmptyElement)
                {
                    switch (reader.Name)
                    {
                        case "ID":
                            strId = reader.ReadElementContentAsString();
                            break;
                        case "Opacity":
                            dblOpacity = reader.ReadElementContentAsDouble();
                            break;
                        case "MaxZoom":
                            intMaxZoom = reader.ReadElementContentAsInt();
                            break;
                        case "MinZoom":
                            intMinZoom = reader.ReadElementContentAsInt();
                            break;
                        case "IsPng":
                            boolPng = reader.ReadElementContentAsBoolean();
                            break;
                        case "V1Zoom":
                            boolV1Zoom = reader.ReadElementContentAsBoolean();
                            break;
                        case "GoogleCopyrightCollection":
                            // The Type attribute names the concrete collection class. That class
                            // is deserialized only when the name resolves and the class derives
                            // from GoogleCopyrightCollection. Otherwise the reader just advances
                            // one node, and the loop steps over the element's deeper content.
                            Type copyrightType = string.IsNullOrEmpty(reader["Type"]) ? null : Type.GetType(reader["Type"]);
                            if (copyrightType != null && typeof(GoogleCopyrightCollection).IsAssignableFrom(copyrightType))
                                collCR = (GoogleCopyrightCollection)new XmlSerializer(copyrightType).Deserialize(reader.ReadSubtree());
                            else
                                reader.Read();
                            break;
                        case "BaseUrls":
                            // A subtree reader limits the inner loop to the BaseUrls element,
                            // where BaseUrl children sit at depth 1 of the subtree. Matches are
                            // appended to the existing list, so URLs already present stay ahead of
                            // the ones read.
                            XmlReader urlReader = reader.ReadSubtree();
                            while (!urlReader.EOF)
                            {
                                if (urlReader.IsStartElement() && urlReader.Depth == 1)
                                {
                                    if (urlReader.Name == "BaseUrl")
                                        arrBaseUrls.Add(urlReader.ReadElementContentAsString());
                                    else
                                        urlReader.Read();
                                }
                                else
                                {
                                    urlReader.Read();
                                }
                            }
                            // Closing the subtree reader leaves the outer reader on the end of
                            // BaseUrls, so the outer loop can continue from there.
                            urlReader.Close();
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
            // The assembly-qualified type name is written as an attribute so that the concrete
            // class is recorded with the data.
            writer.WriteAttributeString("Type", this.GetType().AssemblyQualifiedName);
            // Each element below is written only when it differs from its field initializer,
            // matching ReadXml, which leaves absent elements at their defaults. For example, a
            // layer with opacity 1 and maximum zoom 17 writes neither element.
            if (!string.IsNullOrEmpty(strId))
                writer.WriteElementString("ID", strId);
            if (dblOpacity != 1)
            {
                writer.WriteStartElement("Opacity");
                writer.WriteValue(dblOpacity);
                writer.WriteEndElement();
            }
            if (intMaxZoom != 17)
            {
                writer.WriteStartElement("MaxZoom");
                writer.WriteValue(intMaxZoom);
                writer.WriteEndElement();
            }
            if (intMinZoom != 0)
            {
                writer.WriteStartElement("MinZoom");
                writer.WriteValue(intMinZoom);
                writer.WriteEndElement();
            }
            if (boolPng)
            {
                writer.WriteStartElement("IsPng");
                writer.WriteValue(boolPng);
                writer.WriteEndElement();
            }
            if (boolV1Zoom)
            {
                writer.WriteStartElement("V1Zoom");
                writer.WriteValue(boolV1Zoom);
                writer.WriteEndElement();
            }
            // Serialized with a serializer built for the collection's runtime type, which lines up
            // with the Type-based lookup in ReadXml.
            if (collCR != null)
                new XmlSerializer(collCR.GetType()).Serialize(writer, collCR);
            // BaseUrls is always written, even with no URLs, as one BaseUrls element holding a
            // BaseUrl element per URL.
            writer.WriteStartElement("BaseUrls");
            foreach (string url in arrBaseUrls)
            {
                writer.WriteElementString("BaseUrl", url);
            }
            writer.WriteEndElement();
        }
        #endregion
    }

    /// <summary>
    /// Refers to the built-in satellite imagery layer instead of describing tiles. The inherited
    /// URL, zoom and opacity settings are neither rendered nor serialized.
    /// </summary>
    [Serializable()]
    [PersistenceMode(PersistenceMode.Attribute)]
    [PersistChildren(false)]
    public sealed class SatelliteTileLayer : GoogleTileLayer, IXmlSerializable
    {
        public SatelliteTileLayer()
        { }
        /// <summary>
        /// Sets the ID through the inherited property, so protected characters are removed as for
        /// any tile layer.
        /// </summary>
        public SatelliteTileLayer(string ID)
        {
            this.ID = ID;
        }

        internal override string RenderString(GoogleMap Map)
        {
            // The client variable is assigned the first tile layer of G_SATELLITE_MAP, so only
            // ClientSideID, and through it the ID, affects the output.
            return String.Format("{0} = G_SATELLITE_MAP.getTileLayers()[0]; ", this.ClientSideID(Map));
        }

        #region IXmlSerializable Members
        /// <summary>
        /// Re-implementing IXmlSerializable here makes the serializer call these members rather
        /// than the base class's explicit ones, so only the ID is round-tripped.
        /// </summary>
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
                        case "ID":
                            // The ID is set through the property, so protected characters are
                            // removed on read.
                            this.ID = reader.ReadElementContentAsString();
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

        void IXmlSerializable.WriteXml(System.Xml.XmlWriter writer)
        {
            writer.WriteAttributeString("Type", this.GetType().AssemblyQualifiedName);
            writer.WriteElementString("ID", this.ID);
        }
        #endregion
    }
}
