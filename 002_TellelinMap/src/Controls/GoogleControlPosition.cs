using System;
using System.Web.UI;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Tellelin.Map.Controls
{
    /// <summary>
    /// A control's place on the map: a corner and an offset from it, rendered as the body of a
    /// client-side GControlPosition constructor.
    /// </summary>
    [Serializable]
    public class GoogleControlPosition : IXmlSerializable
    {
        private GoogleControlAnchor ancAnchor;
        private GoogleSize sizOffset = new GoogleSize();

        public GoogleControlPosition()
        {
        }

        public GoogleControlPosition(GoogleControlAnchor Anchor, GoogleSize Offset)
        {
            this.ancAnchor = Anchor;
            this.sizOffset = Offset;
        }

        [PersistenceMode(PersistenceMode.Attribute)]
        public GoogleControlAnchor Anchor
        {
            get { return ancAnchor; }
            set { ancAnchor = value; }
        }

        [PersistenceMode(PersistenceMode.InnerProperty)]
        public GoogleSize Offset
        {
            get { return sizOffset; }
            set { sizOffset = value; }
        }

        public override string ToString()
        {
            return string.Format("GControlPosition({0}, new {1})", ancAnchor, sizOffset);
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
                    if (reader.Name == "Anchor")
                        ancAnchor = (GoogleControlAnchor)Enum.Parse(typeof(GoogleControlAnchor), reader.ReadElementContentAsString());
                    else if (reader.Name == "GoogleSize")
                        sizOffset = (GoogleSize)new XmlSerializer(typeof(GoogleSize)).Deserialize(reader.ReadSubtree());
                    else
                        reader.Read();
                }
                else
                    reader.Read();
            }
            reader.Close();
        }

        void IXmlSerializable.WriteXml(XmlWriter writer)
        {
            writer.WriteAttributeString("Type", GetType().AssemblyQualifiedName);
            writer.WriteElementString("Anchor", ancAnchor.ToString());
            new XmlSerializer(typeof(GoogleSize)).Serialize(writer, sizOffset);
        }

        #endregion
    }
}
