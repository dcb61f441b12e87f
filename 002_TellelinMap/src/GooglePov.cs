/*
 * Holds a point of view made of yaw, pitch and zoom. Yaw is shifted and pitch is clamped when they
 * are set through the properties or the constructors. ToString renders the values as brace-wrapped
 * key:value text using invariant-culture numbers. The XML members write and read each value as a
 * child element, and the reader assigns the fields directly.
 */
using System.Globalization;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace Tellelin.Map
{
    /// <exclude />
    [System.Serializable]
    public class GooglePov : IXmlSerializable
    {
        private double dblYaw;
        private double dblPitch;
        private int intZoom;

        public double Yaw
        {
            get { return this.dblYaw; }
            set
            {
                // The value is shifted by 360 only once, not taken modulo 360: 400 becomes 40, 800
                // becomes 440 and -400 becomes -40, while values from -360 to 360 are kept as
                // given.
                if (value > 360.0)
                    this.dblYaw = value - 360.0;
                else if (value < -360.0)
                    this.dblYaw = value + 360.0;
                else this.dblYaw = value;

            }
        }

        public double Pitch
        {
            get { return this.dblPitch; }
            set
            {
                // Out-of-range pitch is clamped, not wrapped: 120 is stored as 90 and -95 as -90.
                if (value > 90.0)
                {
                    this.dblPitch = 90.0;
                }
                else if (value < -90.0)
                {
                    this.dblPitch = -90.0;
                }
                else
                {
                    this.dblPitch = value;
                }
            }
        }

        public int Zoom
        {
            get { return this.intZoom; }
            set { intZoom = value; }
        }

        public GooglePov() { }
        /// <summary>
        /// The constructors assign through the properties, so the yaw and pitch rules apply here as
        /// well.
        /// </summary>
        public GooglePov(double Yaw) { this.Yaw = Yaw; }
        public GooglePov(double Yaw, double Pitch) { this.Yaw = Yaw; this.Pitch = Pitch; }
        public GooglePov(double Yaw, double Pitch, int Zoom) { this.Yaw = Yaw; this.Pitch = Pitch; this.Zoom = Zoom; }

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();

            sb.Append("{");
            sb.AppendFormat(CultureInfo.InvariantCulture, "yaw:{0}", this.Yaw);
            // The builder already holds the opening brace, so this test always passes and a comma
            // always follows. For yaw 10, pitch -5 and zoom 1 the result is
            // {yaw:10,pitch:-5,zoom:1}.
            if (!string.IsNullOrEmpty(sb.ToString())) sb.Append(",");
            sb.AppendFormat(CultureInfo.InvariantCulture, "pitch:{0}", this.Pitch);
            if (!string.IsNullOrEmpty(sb.ToString())) sb.Append(",");
            sb.AppendFormat(CultureInfo.InvariantCulture, "zoom:{0}", this.Zoom);
            sb.Append("}");

            return sb.ToString();
        }


        #region IXmlSerializable Members

        System.Xml.Schema.XmlSchema IXmlSerializable.GetSchema()
        {
            return null;
        }

        void IXmlSerializable.ReadXml(System.Xml.XmlReader reader)
        {
            reader.MoveToContent();
            // The start element's depth decides when the loop ends. Only the end tag at this same
            // depth stops it, and only children exactly one level deeper are read as values.
            int depth = reader.Depth;
            bool isEmpty = reader.IsEmptyElement;
            reader.Read();
            while (!isEmpty && !reader.EOF && !(reader.MoveToContent() == XmlNodeType.EndElement && reader.Depth == depth))
            {
                if (reader.IsStartElement() && reader.Depth == depth + 1)
                {
                    if (reader.Name == "Yaw")
                    {
                        // The fields are set directly, so a stored yaw of 400 reads back as 400
                        // without the setter's shift. ReadElementContentAsDouble also moves past
                        // the element, so no extra Read is needed.
                        this.dblYaw = reader.ReadElementContentAsDouble();
                    }
                    else if (reader.Name == "Pitch")
                    {
                        this.dblPitch = reader.ReadElementContentAsDouble();
                    }
                    else if (reader.Name == "Zoom")
                    {
                        this.intZoom = reader.ReadElementContentAsInt();
                    }
                    else
                        reader.Read();
                }
                else
                {
                    reader.Read();
                }
            }
            // An empty element has no end tag, so the end tag is consumed only when the element is
            // non-empty.
            if (!isEmpty) reader.ReadEndElement();
        }

        void IXmlSerializable.WriteXml(System.Xml.XmlWriter writer)
        {
            // The attribute has to be written before the child elements, because XmlWriter accepts
            // attributes only ahead of an element's content.
            writer.WriteAttributeString("Type", this.GetType().AssemblyQualifiedName);

            writer.WriteStartElement("Yaw");
            writer.WriteValue(this.dblYaw);
            writer.WriteEndElement();

            writer.WriteStartElement("Pitch");
            writer.WriteValue(this.dblPitch);
            writer.WriteEndElement();

            writer.WriteStartElement("Zoom");
            writer.WriteValue(this.intZoom);
            writer.WriteEndElement();
        }

        #endregion
    }
}
