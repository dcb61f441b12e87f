/*
 * Represents a map control that the client script builds as a GLargeMapControl, and saves and
 * restores it through custom XML. ClientSideID joins the map's client ID, "ctrl" and this
 * control's ID. RenderString uses that string both as the script variable name and as the value
 * assigned to its ID. WriteXml writes a Type attribute, an ID element and the position. ReadXml
 * picks the ID and a typed GoogleControlPosition element out of the direct children and steps over
 * everything else.
 */
namespace Tellelin.Map.Controls
{
    using Tellelin.Map;
    using System;
    using System.Xml;
    using System.Xml.Schema;
    using System.Xml.Serialization;

    [Serializable]
    public sealed class GoogleLargeMapControl : GoogleControl, IXmlSerializable
    {
        public GoogleLargeMapControl()
        {
        }

        public GoogleLargeMapControl(string ID)
        {
            this.ID = ID;
        }

        public GoogleLargeMapControl(string ID, GoogleControlPosition Position)
        {
            this.ID = ID;
            this.Position = Position;
        }

        public override string ClientSideID(GoogleMap Map)
        {
            // For a map whose ClientID is "map1" and a control ID of "zoom", this gives
            // "map1ctrlzoom".
            return (Map.ClientID + "ctrl" + this.ID);
        }

        public override string RenderString(GoogleMap Map)
        {
            return string.Format("var {0} = new GLargeMapControl(); {0}.ID = '{0}'; ", this.ClientSideID(Map));
        }

        XmlSchema IXmlSerializable.GetSchema()
        {
            return null;
        }

        void IXmlSerializable.ReadXml(XmlReader reader)
        {
            while (!reader.EOF)
            {
                // Only non-empty start elements directly under the root are examined; every other
                // node is stepped over with Read.
                if (reader.IsStartElement() && (reader.Depth == 1) && !reader.IsEmptyElement)
                {
                    if (reader.Name == "ID")
                    {
                        // ReadElementContentAsString already moves past the element, so this
                        // branch needs no extra Read.
                        this.ID = reader.ReadElementContentAsString();
                    }
                    else if ((reader.Name == "GoogleControlPosition") && !string.IsNullOrEmpty(reader["Type"]))
                    {
                        Type type = Type.GetType(reader["Type"]);
                        // If the type is missing or is not a GoogleControlPosition, the element is
                        // skipped and Position keeps its value.
                        if ((type != null) && typeof(GoogleControlPosition).IsAssignableFrom(type))
                        {
                            this.Position = (GoogleControlPosition) new XmlSerializer(type).Deserialize(reader.ReadSubtree());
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
                }
                else
                {
                    reader.Read();
                }
            }
            // Closes the supplied reader once the loop has reached its end.
            reader.Close();
        }

        void IXmlSerializable.WriteXml(XmlWriter writer)
        {
            // Attributes can only go on the still-open start tag, so the Type attribute is written
            // before any child element.
            writer.WriteAttributeString("Type", base.GetType().AssemblyQualifiedName);
            writer.WriteElementString("ID", this.ID);
            // With no position, no position element is written, and reading the XML back leaves
            // Position unchanged.
            if (this.Position != null)
            {
                new XmlSerializer(this.Position.GetType()).Serialize(writer, this.Position);
            }
        }
    }
}
