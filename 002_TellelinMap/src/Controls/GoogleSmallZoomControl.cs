/*
 * Wraps the map API's small zoom control. RenderString declares a script variable holding a new
 * GSmallZoomControl and copies that variable's name into its ID property. The IXmlSerializable
 * members store only the ID and, when set, the position. ReadXml uses a Type attribute on the
 * position element to pick the serializer.
 */
using System;
using System.Web.UI;

namespace Tellelin.Map.Controls
{
    [Serializable]
    public sealed class GoogleSmallZoomControl : GoogleControl, System.Xml.Serialization.IXmlSerializable
    {
        public GoogleSmallZoomControl() { }
        public GoogleSmallZoomControl(string ID)
        {
            this.ID = ID;
        }
        public GoogleSmallZoomControl(string ID, GoogleControlPosition Position)
        {
            this.ID = ID;
            this.Position = Position;
        }

        public override string ClientSideID(GoogleMap Map)
        {
            // The name is the map's client id, then ctrl, then the ID; for map client id map1 and
            // ID zoom it is map1ctrlzoom.
            return Map.ClientID + "ctrl" + ID;
        }

        public override string RenderString(GoogleMap Map)
        {
            // The ID set on the script object is the variable name, not the server-side ID, and
            // the position does not appear in this script.
            return string.Format("var {0} = new GSmallZoomControl(); {0}.ID = '{0}'; ", ClientSideID(Map));
        }

        System.Xml.Schema.XmlSchema System.Xml.Serialization.IXmlSerializable.GetSchema()
        {
            return null;
        }

        void System.Xml.Serialization.IXmlSerializable.ReadXml(System.Xml.XmlReader reader)
        {
            while (!reader.EOF)
            {
                if (reader.IsStartElement() && reader.Depth == 1 && !reader.IsEmptyElement)
                {
                    if (reader.Name == "ID")
                        this.ID = reader.ReadElementContentAsString();
                    else if (reader.Name == "GoogleControlPosition")
                    {
                        // A position without a Type attribute, or naming a type that is not a
                        // position, is passed over with a single read, and the outer loop then
                        // steps into its children.
                        if (!string.IsNullOrEmpty(reader["Type"]))
                        {
                            Type posType = Type.GetType(reader["Type"]);
                            // A name that does not resolve makes Type.GetType return null, which
                            // IsAssignableFrom rejects, so it also takes the single-read branch.
                            if (typeof(GoogleControlPosition).IsAssignableFrom(posType))
                                this.Position = (GoogleControlPosition)new System.Xml.Serialization.XmlSerializer(posType).Deserialize(reader.ReadSubtree());
                            else
                                reader.Read();
                        }
                        else
                            reader.Read();
                    }
                    else
                        reader.Read();
                }
                else
                    reader.Read();
            }
            // The reader is closed at the end, so nothing more is read from it.
            reader.Close();
        }

        void System.Xml.Serialization.IXmlSerializable.WriteXml(System.Xml.XmlWriter writer)
        {
            writer.WriteAttributeString("Type", GetType().AssemblyQualifiedName);

            writer.WriteElementString("ID", this.ID);
            // A null position is left out; on read, its absence leaves Position as it was.
            if (this.Position != null)
                new System.Xml.Serialization.XmlSerializer(this.Position.GetType()).Serialize(writer, this.Position);
        }
    }
}
