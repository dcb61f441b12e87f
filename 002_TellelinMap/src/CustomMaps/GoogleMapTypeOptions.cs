/*
 * Holds the options for a custom map type, renders them as a JavaScript object literal through
 * ToString, and saves and restores them as XML. The defaults are a max resolution of 21, a tile
 * size of 256, black text and a link color of #7777cc. ToString and WriteXml both leave out values
 * equal to their defaults, so a missing XML element keeps the field's initial value. The setters
 * clamp the numbers and strip quotes from ShortName, and colors go to XML as ARGB integers.
 */
using System;
using System.Drawing;
using System.Drawing.Design;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Xml.Serialization;
using System.Xml;
using System.Xml.Schema;

namespace Tellelin.Map.CustomMaps {
    [Serializable]
    public class GoogleMapTypeOptions : IXmlSerializable {

        private String strShortName;
        private String strUrlArg;
        /// <summary>
        /// 21 also appears as a literal in ToString and WriteXml, so changing this default means
        /// changing those comparisons as well.
        /// </summary>
        private int intMaxRes = 21;
        private int intMinRes;
        /// <summary>
        /// 256 is likewise repeated in ToString and WriteXml.
        /// </summary>
        private int intTileSize = 256;
        private Color colTextColor = Color.Black;
        /// <summary>
        /// WriteXml compares against a freshly parsed "#7777cc" to decide whether to write
        /// LinkColor.
        /// </summary>
        private Color colLinkColor = System.Drawing.ColorTranslator.FromHtml("#7777cc");
        private String strErrorMessage;

        public GoogleMapTypeOptions() {
        }

        [PersistenceMode(PersistenceMode.Attribute)]
        public String ShortName {
            get { return strShortName; }
            // Single quotes are removed because ToString wraps ShortName in single quotes without
            // encoding it, unlike UrlArg and ErrorMessage. Example: "O'Hare" is stored as "OHare".
            set { strShortName = value.Replace("'", ""); }
        }
        [PersistenceMode(PersistenceMode.Attribute)]
        public String UrlArg {
            get { return strUrlArg; }
            set { strUrlArg = value; }
        }
        [PersistenceMode(PersistenceMode.Attribute)]
        public String ErrorMessage {
            get { return strErrorMessage; }
            set { strErrorMessage = value; }
        }
        [PersistenceMode(PersistenceMode.Attribute)]
        public int MaxResolution {
            get { return intMaxRes; }
            set {
                // Negative values become 0. There is no upper bound and no check against
                // MinResolution.
                if(value < 0) value = 0;
                intMaxRes = value;
            }
        }

        [PersistenceMode(PersistenceMode.Attribute)]
        public int MinResolution {
            get { return intMinRes; }
            set {
                if(value < 0) value = 0;
                intMinRes = value;
            }
        }
        [PersistenceMode(PersistenceMode.Attribute)]
        public int TileSize {
            get { return intTileSize; }
            set {
                // Values below 1 become 1, so the tile size is never zero or negative.
                if(value < 1) value = 1;
                intTileSize = value;
            }
        }
        [PersistenceMode(PersistenceMode.Attribute)]
        public Color TextColor {
            get { return colTextColor; }
            set { colTextColor = value; }
        }
        [PersistenceMode(PersistenceMode.Attribute)]
        public Color LinkColor {
            get { return colLinkColor; }
            set { colLinkColor = value; }
        }

        /// <summary>
        /// Every optional entry ends in ", ", and linkColor is always appended last with no comma,
        /// so the literal never has a trailing comma. Example: only ShortName "Topo" and TileSize
        /// 512 set gives { "shortName": 'Topo', "tileSize": 512, "linkColor": '...'}.
        /// </summary>
        public override string ToString() {
            StringBuilder sb = new StringBuilder();
            sb.Append("{ ");
            if(!String.IsNullOrEmpty(ShortName)) {
                sb.Append(String.Format("\"shortName\": '{0}', ", ShortName));
            }
            if(!String.IsNullOrEmpty(UrlArg)) {
                // These two values sit inside single quotes, so they are escaped with
                // JavaScriptStringEncode.
                sb.Append(String.Format("\"urlArg\": '{0}', ", HttpUtility.JavaScriptStringEncode(UrlArg)));
            }
            if(!String.IsNullOrEmpty(ErrorMessage)) {
                sb.Append(String.Format("\"errorMessage\": '{0}', ", HttpUtility.JavaScriptStringEncode(ErrorMessage)));
            }
            if(MaxResolution != 21) {
                sb.Append(String.Format("\"maxResolution\": {0}, ", MaxResolution.ToString()));
            }
            if(MaxResolution != 0) {
                sb.Append(String.Format("\"minResolution\": {0}, ", MinResolution.ToString()));
            }
            if(TileSize != 256) {
                sb.Append(String.Format("\"tileSize\": {0}, ", TileSize.ToString()));
            }
            if(TextColor != Color.Black) {
                // ColorTranslator.ToHtml returns a color name for named colors and a "#RRGGBB" hex
                // string for others, and either form is quoted here.
                sb.Append(String.Format("\"textColor\": '{0}', ", ColorTranslator.ToHtml(TextColor)));
            }
            sb.Append(String.Format("\"linkColor\": '{0}'", ColorTranslator.ToHtml(LinkColor)));
            sb.Append("}");
            return sb.ToString();
        }

        #region Custom Serializer
        XmlSchema IXmlSerializable.GetSchema() {
            return null;
        }

        /// <summary>
        /// Values are assigned to the fields directly, so the property setters do not run and
        /// negative numbers are kept; ShortName goes through its setter, so quotes are stripped.
        /// </summary>
        void IXmlSerializable.ReadXml(XmlReader reader) {
            // Same pattern as the other readers: only non-empty start elements at depth 1 are
            // handled. ReadElementContentAsInt throws if a number element holds text that is not
            // an integer.
            while(!reader.EOF) {
                if(reader.IsStartElement() && reader.Depth == 1 && !reader.IsEmptyElement) {
                    switch(reader.Name) {
                        case "ShortName":
                            ShortName = reader.ReadElementContentAsString();
                            break;
                        case "UrlArg":
                            strUrlArg = reader.ReadElementContentAsString();
                            break;
                        case "ErrorMessage":
                            strErrorMessage = reader.ReadElementContentAsString();
                            break;
                        case "MaxRes":
                            intMaxRes = reader.ReadElementContentAsInt();
                            break;
                        case "MinRes":
                            intMinRes = reader.ReadElementContentAsInt();
                            break;
                        case "TileSize":
                            intTileSize = reader.ReadElementContentAsInt();
                            break;
                        case "TextColor":
                            // Reverses the ToArgb value written by WriteXml, so the alpha channel
                            // survives the round trip.
                            colTextColor = Color.FromArgb(reader.ReadElementContentAsInt());
                            break;
                        case "LinkColor":
                            colLinkColor = Color.FromArgb(reader.ReadElementContentAsInt());
                            break;
                        default:
                            reader.Read();
                            break;
                    }
                }else {
                    reader.Read();
                }
            }
            reader.Close();
        }

        void IXmlSerializable.WriteXml(XmlWriter writer) {
            writer.WriteAttributeString("Type", this.GetType().AssemblyQualifiedName);
            if(!String.IsNullOrEmpty(strShortName)) {
                writer.WriteElementString("ShortName", strShortName);
            }
            if(!String.IsNullOrEmpty(strUrlArg)) {
                writer.WriteElementString("UrlArg", strUrlArg);
            }
            if(!String.IsNullOrEmpty(strErrorMessage)) {
                writer.WriteElementString("ErrorMessage", strErrorMessage);
            }
            if(intMaxRes != 21) {
                writer.WriteStartElement("MaxRes");
                writer.WriteValue(intMaxRes);
                writer.WriteEndElement();
            }
            // MinRes is written only when positive; the default of 0 is left out.
            if(intMinRes > 0) {
                writer.WriteStartElement("MinRes");
                writer.WriteValue(intMinRes);
                writer.WriteEndElement();
            }
            if(intTileSize != 256) {
                writer.WriteStartElement("TileSize");
                writer.WriteValue(intTileSize);
                writer.WriteEndElement();
            }
            if(colTextColor != Color.Black) {
                writer.WriteStartElement("TextColor");
                writer.WriteValue(colTextColor.ToArgb());
                writer.WriteEndElement();
            }
            // Unlike the other fields, the link color is compared with a parsed color rather than
            // a stored constant.
            if(colLinkColor != System.Drawing.ColorTranslator.FromHtml("#7777cc")) {
                writer.WriteStartElement("LinkColor");
                writer.WriteValue(colLinkColor.ToArgb());
                writer.WriteEndElement();
            }
        }
        #endregion
    }
}
