/*
 * Represents a width and height clamped to 0..360 and 0..180, built directly or from the longitude
 * and latitude extent of a bounds. It formats as a comma-separated pair and round-trips through
 * XML, where zero values are omitted.
 */
using System.Web;
using System.Web.UI;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using System;
using Tellelin.Map;
using Tellelin.Map.Accessories;

namespace Tellelin.Map
{
    [Serializable()]
    public class GoogleSpan : IXmlSerializable
    {
        double _width;
        double _height;

        public GoogleSpan()
        { }

        public GoogleSpan(double width, double height)
            : this()
        {
            this.Width = width;
            this.Height = height;
        }

        /// <summary>
        /// Width is the longitude extent and height the latitude extent, both passed through the
        /// clamping setters. Bounds from longitude -10 to 20 give a width of 30, and a maximum
        /// below the minimum gives 0 instead of a negative size.
        /// </summary>
        public GoogleSpan(GoogleBounds bounds)
        {
            this.Width = bounds.MaxLongitude - bounds.MinLongitude;
            this.Height = bounds.MaxLatitude - bounds.MinLatitude;
        }

        [PersistenceMode(PersistenceMode.Attribute)]
        public double Width
        {
            get { return _width; }
            // Out-of-range values are clamped, not rejected: 400 becomes 360 and -5 becomes 0.
            set
            {
                if (value > 360)
                {
                    _width = 360;
                }
                else if (value < 0)
                {
                    _width = 0;
                }
                else
                {
                    _width = value;
                }
            }
        }

        [PersistenceMode(PersistenceMode.Attribute)]
        public double Height
        {
            get { return _height; }
            set
            {
                // Clamped the same way against 180, so 200 becomes 180.
                if (value > 180)
                {
                    _height = 180;
                }
                else if (value < 0)
                {
                    _height = 0;
                }
                else
                {
                    _height = value;
                }
            }
        }

        public string ToString(string format, IFormatProvider formatProvider)
        {
            // Both branches give width,height formatted with the supplied provider, for example
            // 30,12.5. The format string does not change the output.
            switch (format)
            {
                case "C":
                    return string.Format("{0},{1}", _width.ToString(formatProvider), _height.ToString(formatProvider));
                default:
                    return string.Format("{0},{1}", _width.ToString(formatProvider), _height.ToString(formatProvider));

            }
        }

        public string ToString(string format)
        {
            // Uses MapUtils.GoogleCulture as the provider rather than the thread's current
            // culture.
            return ToString(format, MapUtils.GoogleCulture);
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
                // Reads Width and Height from non-empty depth-1 elements; a missing element leaves
                // that dimension unchanged.
                if (reader.IsStartElement() && reader.Depth == 1 && !reader.IsEmptyElement)
                {
                    switch (reader.Name)
                    {
                        case "Width":
                            _width = reader.ReadElementContentAsDouble();
                            break;
                        case "Height":
                            _height = reader.ReadElementContentAsDouble();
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
            writer.WriteAttributeString("Type", this.GetType().AssemblyQualifiedName);
            // Zero dimensions are omitted, matching the zero values a new instance already has
            // before ReadXml runs.
            if (_width != 0)
            {
                writer.WriteStartElement("Width");
                writer.WriteValue(_width);
                writer.WriteEndElement();
            }
            if (_height != 0)
            {
                writer.WriteStartElement("Height");
                writer.WriteValue(_height);
                writer.WriteEndElement();
            }
        }
        #endregion
    }
}
