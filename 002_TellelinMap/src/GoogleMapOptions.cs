/*
 * Holds the options for building a client-side map, turns them into a JavaScript object literal,
 * and saves and restores them through custom XML. ToString(GoogleMap) adds only the options that
 * are set, then closes with a mapTypes array of each map type's client-side ID. WriteXml leaves
 * out most values that equal their defaults. ReadXml reads direct child elements by name and
 * builds Size and each map type from the type named in a Type attribute. The MapTypes getter fills
 * in three default map types when none are set, while the XML methods use the field itself, so an
 * unset list is never written.
 */
namespace Tellelin.Map
{
    using Tellelin.Map.Accessories;
    using Tellelin.Map.CustomMaps;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.Design.Serialization;
    using System.Runtime.CompilerServices;
    using System.Text;
    using System.Web.UI;
    using System.Xml;
    using System.Xml.Schema;
    using System.Xml.Serialization;

    [Serializable]
    public class GoogleMapOptions : IXmlSerializable
    {
        /// <summary>
        /// Null means no list was given; the MapTypes getter replaces null with the three defaults
        /// on first read.
        /// </summary>
        private List<GoogleMapType> maps;
        private GoogleSize sizSize;
        private bool boolCP;
        private string strDraggableCursor = string.Empty;
        private string strDraggingCursor = string.Empty;
        /// <summary>
        /// The default value is left out by WriteXml, and ToString never emits the version.
        /// </summary>
        private CodeVersion version;
        /// <summary>
        /// Defaults to true, so ToString emits logoPassive unless this is cleared, and WriteXml
        /// writes it only when false.
        /// </summary>
        private bool boolLogo = true;
        private bool boolLoadImage = true;
        /// <summary>
        /// Carried only through XML as the "IP" element; ToString does not use it.
        /// </summary>
        internal bool boolUser;
        /// <summary>
        /// Carried only through XML as the "CSS" element; ToString does not use it.
        /// </summary>
        internal string strCss;

        public GoogleMapOptions()
        {
        }

        public GoogleMapOptions(CodeVersion Version)
        {
            this.version = Version;
        }

        public GoogleMapOptions(bool PassiveLogo)
        {
            this.PassiveLogo = PassiveLogo;
        }

        /// <summary>
        /// Passing null for MapTypes leaves the field null, so the three defaults appear on the
        /// next read of MapTypes.
        /// </summary>
        public GoogleMapOptions(List<GoogleMapType> MapTypes, GoogleSize Size, bool SuppressCopyright, string DraggableCursor, string DraggingCursor)
        {
            this.MapTypes = MapTypes;
            this.Size = Size;
            this.SuppressCopyright = SuppressCopyright;
            this.DraggableCursor = DraggableCursor;
            this.DraggingCursor = DraggingCursor;
        }

        public GoogleMapOptions(List<GoogleMapType> MapTypes)
        {
            this.MapTypes = MapTypes;
        }

        public GoogleMapOptions(string DraggableCursor, string DraggingCursor)
        {
            this.DraggableCursor = DraggableCursor;
            this.DraggingCursor = DraggingCursor;
        }

        [PersistenceMode(PersistenceMode.Attribute)]
        public CodeVersion Version
        {
            get
            {
                return this.version;
            }
            set
            {
                this.version = value;
            }
        }

        [PersistenceMode(PersistenceMode.Attribute)]
        public bool ShowLoaderImage
        {
            get
            {
                return this.boolLoadImage;
            }
            set
            {
                this.boolLoadImage = value;
            }
        }

        [PersistenceMode(PersistenceMode.Attribute)]
        public bool PassiveLogo
        {
            get
            {
                return this.boolLogo;
            }
            set
            {
                this.boolLogo = value;
            }
        }

        [PersistenceMode(PersistenceMode.InnerProperty)]
        public List<GoogleMapType> MapTypes
        {
            get
            {
                // Creates the Normal, Satellite and Hybrid defaults once; setting MapTypes to null
                // later brings them back on the next read.
                if (this.maps == null)
                {
                    this.maps = new List<GoogleMapType>();
                    this.maps.Add(new GoogleNormalMap());
                    this.maps.Add(new GoogleSatelliteMap());
                    this.maps.Add(new GoogleHybridMap());
                }
                return this.maps;
            }
            set
            {
                this.maps = value;
            }
        }

        [PersistenceMode(PersistenceMode.Attribute)]
        public bool SuppressCopyright
        {
            get
            {
                return this.boolCP;
            }
            set
            {
                this.boolCP = value;
            }
        }

        [PersistenceMode(PersistenceMode.InnerProperty)]
        public GoogleSize Size
        {
            get
            {
                return this.sizSize;
            }
            set
            {
                this.sizSize = value;
            }
        }

        [PersistenceMode(PersistenceMode.Attribute)]
        public string DraggableCursor
        {
            get
            {
                return this.strDraggableCursor;
            }
            set
            {
                this.strDraggableCursor = value;
            }
        }

        [PersistenceMode(PersistenceMode.Attribute)]
        public string DraggingCursor
        {
            get
            {
                return this.strDraggingCursor;
            }
            set
            {
                this.strDraggingCursor = value;
            }
        }

        /// <summary>
        /// Builds the options object for the client map. Each optional entry ends with ", " and
        /// mapTypes always comes last, so the object never ends with a stray comma. With no size,
        /// no cursors and every other option at its default, the result is { "logoPassive": true,
        /// "mapTypes": [a, b, c] }, where a, b and c are the client-side IDs of the three default
        /// map types.
        /// </summary>
        public string ToString(GoogleMap Map)
        {
            StringBuilder builder = new StringBuilder();
            builder.Append("{ ");
            if (this.sizSize != null)
            {
                // The size text is inserted exactly as GoogleSize.ToString returns it, without
                // quotes.
                builder.Append(string.Format("\"size\": {0}, ", this.sizSize.ToString()));
            }
            if (!string.IsNullOrEmpty(this.DraggableCursor))
            {
                // Apostrophes are removed because the cursor value sits inside a single-quoted
                // literal.
                builder.Append(string.Format("\"draggableCursor\": '{0}', ", this.DraggableCursor.Replace("'", "")));
            }
            if (!string.IsNullOrEmpty(this.DraggingCursor))
            {
                builder.Append(string.Format("\"draggingCursor\": '{0}', ", this.DraggingCursor.Replace("'", "")));
            }
            if (this.SuppressCopyright)
            {
                builder.Append("\"suppressCopyright\": true, ");
            }
            if (this.boolLogo)
            {
                builder.Append("\"logoPassive\": true, ");
            }
            builder.Append("\"mapTypes\": [");
            // Goes through the MapTypes getter, so an unset list still yields the three defaults,
            // and an empty list gives "[]".
            for (int i = 0; i < this.MapTypes.Count; i++)
            {
                builder.Append(this.MapTypes[i].ClientSideID(Map));
                // A separator follows every item but the last, so three items give "a, b, c".
                if (i != (this.MapTypes.Count - 1))
                {
                    builder.Append(", ");
                }
            }
            builder.Append("] }");
            return builder.ToString();
        }

        XmlSchema IXmlSerializable.GetSchema()
        {
            return null;
        }

        void IXmlSerializable.ReadXml(XmlReader reader)
        {
            // Cases that read an element's content use continue, because the ReadElementContentAs
            // calls already move past that element. Empty elements, deeper nodes and end tags fall
            // through to the Read at the bottom of the loop.
            while (!reader.EOF)
            {
                if (reader.IsStartElement() && (reader.Depth == 1) && !reader.IsEmptyElement)
                {
                    switch (reader.Name)
                    {
                        case "Version":
                            {
                                // Stored as an integer, matching the way WriteXml writes it.
                                this.version = (CodeVersion) reader.ReadElementContentAsInt();
                                continue;
                            }
                        case "SuppressCopyright":
                            {
                                this.boolCP = reader.ReadElementContentAsBoolean();
                                continue;
                            }
                        case "DraggingCursor":
                        // Either element name fills the dragging cursor.
                        case "DragginCursor":
                            {
                                this.strDraggingCursor = reader.ReadElementContentAsString();
                                continue;
                            }
                        case "DraggableCursor":
                            {
                                this.strDraggableCursor = reader.ReadElementContentAsString();
                                continue;
                            }
                        case "Size":
                            {
                                // The subtree reader starts on Size at depth 0, so depth 1 here
                                // means direct children of Size. A child is deserialized only if
                                // its Type attribute names a GoogleSize type; if several qualify,
                                // the last one wins. Disposing the subtree reader leaves the outer
                                // reader on the closing Size tag, which the next pass of the loop
                                // steps over.
                                using (XmlReader reader2 = reader.ReadSubtree())
                                {
                                    while (!reader2.EOF)
                                    {
                                        if (reader2.IsStartElement() && (reader2.Depth == 1))
                                        {
                                            if (string.IsNullOrEmpty(reader2["Type"]))
                                            {
                                                reader2.Read();
                                            }
                                            else
                                            {
                                                Type type = Type.GetType(reader2["Type"]);
                                                if ((type != null) && typeof(GoogleSize).IsAssignableFrom(type))
                                                {
                                                    this.sizSize = (GoogleSize) new XmlSerializer(type).Deserialize(reader2.ReadSubtree());
                                                }
                                                else
                                                {
                                                    reader2.Read();
                                                }
                                            }
                                        }
                                        else
                                        {
                                            reader2.Read();
                                        }
                                    }
                                }
                                continue;
                            }
                        case "LoadImage":
                            {
                                this.boolLoadImage = reader.ReadElementContentAsBoolean();
                                continue;
                            }
                        case "Maps":
                            {
                                // Read map types are appended to the existing list, so defaults
                                // already filled in by the getter stay in front of them. A null
                                // list becomes an empty one first, so no defaults are added here.
                                if (this.maps == null)
                                {
                                    this.maps = new List<GoogleMapType>();
                                }
                                using (XmlReader reader3 = reader.ReadSubtree())
                                {
                                    while (!reader3.EOF)
                                    {
                                        if (reader3.IsStartElement() && (reader3.Depth == 1))
                                        {
                                            if (!string.IsNullOrEmpty(reader3["Type"]))
                                            {
                                                Type type2 = Type.GetType(reader3["Type"]);
                                                // Elements whose Type is missing, cannot be resolved
                                                // or is not a GoogleMapType are skipped.
                                                if ((type2 != null) && typeof(GoogleMapType).IsAssignableFrom(type2))
                                                {
                                                    this.maps.Add((GoogleMapType) new XmlSerializer(type2).Deserialize(reader3.ReadSubtree()));
                                                }
                                                else
                                                {
                                                    reader3.Read();
                                                }
                                            }
                                            else
                                            {
                                                reader3.Read();
                                            }
                                        }
                                        else
                                        {
                                            reader3.Read();
                                        }
                                    }
                                }
                                continue;
                            }
                        case "PassiveLogo":
                            {
                                this.boolLogo = reader.ReadElementContentAsBoolean();
                                continue;
                            }
                        case "IP":
                            {
                                this.boolUser = reader.ReadElementContentAsBoolean();
                                continue;
                            }
                        case "CSS":
                            {
                                this.strCss = reader.ReadElementContentAsString();
                                continue;
                            }
                        default:
                            {
                                // An unknown element is entered with Read; its children sit at
                                // depth 2 and are all passed over.
                                reader.Read();
                                continue;
                            }
                    }
                }
                reader.Read();
            }
            // Closes the supplied reader once the loop has reached its end.
            reader.Close();
        }

        void IXmlSerializable.WriteXml(XmlWriter writer)
        {
            // Must come before all child elements, since attributes can only be written on the
            // open start tag.
            writer.WriteAttributeString("Type", base.GetType().AssemblyQualifiedName);
            // An unset version is not written, so ReadXml leaves the field at its default.
            if (this.version != default(CodeVersion))
            {
                writer.WriteStartElement("Version");
                writer.WriteValue((int) this.version);
                writer.WriteEndElement();
            }
            // Written every time, unlike the other flags.
            writer.WriteStartElement("SuppressCopyright");
            writer.WriteValue(this.boolCP);
            writer.WriteEndElement();
            if (!string.IsNullOrEmpty(this.strDraggingCursor))
            {
                writer.WriteElementString("DraggingCursor", this.strDraggingCursor);
            }
            if (!string.IsNullOrEmpty(this.strDraggableCursor))
            {
                writer.WriteElementString("DraggableCursor", this.strDraggableCursor);
            }
            if (this.sizSize != null)
            {
                writer.WriteStartElement("Size");
                // ReadXml reads this child back only if it carries a Type attribute naming a
                // GoogleSize type.
                new XmlSerializer(typeof(GoogleSize)).Serialize(writer, this.sizSize);
                writer.WriteEndElement();
            }
            // Uses the field, so default map types that were never read through the getter are not
            // written; an empty list still writes an empty Maps element.
            if (this.maps != null)
            {
                writer.WriteStartElement("Maps");
                foreach (GoogleMapType type in this.maps)
                {
                    // Each map type is serialized with its runtime type, so a subclass writes its
                    // own members.
                    new XmlSerializer(type.GetType()).Serialize(writer, type);
                }
                writer.WriteEndElement();
            }
            // Only false is written, because a missing element leaves the true default in place
            // when read back.
            if (!this.boolLogo)
            {
                writer.WriteStartElement("PassiveLogo");
                writer.WriteValue(this.boolLogo);
                writer.WriteEndElement();
            }
            if (!this.boolLoadImage)
            {
                writer.WriteStartElement("LoadImage");
                writer.WriteValue(this.boolLoadImage);
                writer.WriteEndElement();
            }
            // Written only when true, unlike the two flags above.
            if (this.boolUser)
            {
                writer.WriteStartElement("IP");
                writer.WriteValue(this.boolUser);
                writer.WriteEndElement();
            }
            if (!string.IsNullOrEmpty(this.strCss))
            {
                writer.WriteElementString("CSS", this.strCss);
            }
        }
    }
}
