using System;
using System.Web.UI;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Tellelin.Map
{
    /// <summary>
    /// A size in pixels, rendered as the body of a client-side GSize constructor.
    /// </summary>
    [Serializable]
    public class GoogleSize : IXmlSerializable
    {
        private int intWidth;
        private int intHeight;

        public GoogleSize()
        {
        }

        public GoogleSize(int Width, int Height)
        {
            this.intWidth = Width;
            this.intHeight = Height;
        }

        [PersistenceMode(PersistenceMode.Attribute)]
        public int Width
        {
            get { return intWidth; }
            set { intWidth = value; }
        }

        [PersistenceMode(PersistenceMode.Attribute)]
        public int Height
        {
            get { return intHeight; }
            set { intHeight = value; }
        }

        public override string ToString()
        {
            return string.Format("GSize({0}, {1})", intWidth, intHeight);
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
                        case "Width":
                            intWidth = reader.ReadElementContentAsInt();
                            break;
                        case "Height":
                            intHeight = reader.ReadElementContentAsInt();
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
            writer.WriteStartElement("Width");
            writer.WriteValue(intWidth);
            writer.WriteEndElement();
            writer.WriteStartElement("Height");
            writer.WriteValue(intHeight);
            writer.WriteEndElement();
        }

        #endregion
    }
}
