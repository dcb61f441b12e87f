/*
 * Holds the layout settings for a sidebar table: direction, grid lines, row and column limits,
 * cell padding and spacing, alignment, header text, background image, map name and three optional
 * styles. It saves and restores them as XML. The fields are internal, so other code in the
 * assembly reads and sets them directly. WriteXml leaves out every value equal to its initial
 * value, and ReadXml keeps the initial value for any element it does not find. Enums are stored as
 * their integer values. Styles are nested SidebarStyle documents handled by XmlSerializer, and an
 * "Error" element makes reading throw.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Xml.Serialization;
using System.Xml;
using System.Xml.Schema;

namespace Tellelin.WebControls {
    public class SidebarConfiguration : IXmlSerializable {

        #region Fields
        internal string strBackImgeUrl = String.Empty;
        internal GridLines glLines = GridLines.Both;
        /// <summary>
        /// The defaults of 1 column and 10 rows are repeated as literals in WriteXml; keep the two
        /// in step.
        /// </summary>
        internal int intMaxColumns = 1;
        internal int intMaxRows = 10;
        internal RepeatDirection dirRepeat = RepeatDirection.Horizontal;
        internal string strHeaderText = String.Empty;
        /// <summary>
        /// The three style fields stay null until set, and WriteXml writes no element for a null
        /// style.
        /// </summary>
        internal UI.SidebarStyle headerStyle;
        internal UI.SidebarStyle itemStyle;
        internal UI.SidebarStyle alternatingItemStyle;
        internal bool boolShowHeader = true;
        internal int intCellPad;
        internal int intCellSpace;
        internal string strMap = String.Empty;
        internal HorizontalAlign haAlign = HorizontalAlign.NotSet;
        #endregion
        XmlSchema IXmlSerializable.GetSchema() {
            return null;
        }

        void IXmlSerializable.ReadXml(XmlReader reader) {
            while(!reader.EOF) {
                if(reader.IsStartElement() && reader.Depth == 1 && !reader.IsEmptyElement) {
                    switch(reader.Name) {
                        case "RepeatDirection":
                            // The integer is cast without a check, so a number that matches no
                            // RepeatDirection member is still stored.
                            dirRepeat = (RepeatDirection)reader.ReadElementContentAsInt();
                            break;
                        case "HeaderStyle":
                            // The subtree reader covers only the HeaderStyle element. Inside it,
                            // any element named SidebarStyle is deserialized, and if several
                            // appear, the last one wins.
                            XmlReader styleReader2 = reader.ReadSubtree();
                            while(!styleReader2.EOF) {
                                if(styleReader2.IsStartElement() && styleReader2.Name == "SidebarStyle") {
                                    XmlSerializer styleSerializer2 = new XmlSerializer(typeof(UI.SidebarStyle));
                                    headerStyle = (UI.SidebarStyle)styleSerializer2.Deserialize(styleReader2.ReadSubtree());
                                } else {
                                    styleReader2.Read();
                                }
                            }
                            // Closing the subtree reader leaves the outer reader on the end tag of
                            // HeaderStyle, and the outer loop's next Read moves past it.
                            styleReader2.Close();
                            break;
                        case "ItemStyle":
                            XmlReader styleReader3 = reader.ReadSubtree();
                            while(!styleReader3.EOF) {
                                if(styleReader3.IsStartElement() && styleReader3.Name == "SidebarStyle") {
                                    XmlSerializer styleSerializer3 = new XmlSerializer(typeof(UI.SidebarStyle));
                                    itemStyle = (UI.SidebarStyle)styleSerializer3.Deserialize(styleReader3.ReadSubtree());
                                } else {
                                    styleReader3.Read();
                                }
                            }
                            styleReader3.Close();
                            break;
                        case "AlternatingItemStyle":
                            XmlReader styleReader4 = reader.ReadSubtree();
                            while(!styleReader4.EOF) {
                                if(styleReader4.IsStartElement() && styleReader4.Name == "SidebarStyle") {
                                    XmlSerializer styleSerializer4 = new XmlSerializer(typeof(UI.SidebarStyle));
                                    alternatingItemStyle = (UI.SidebarStyle)styleSerializer4.Deserialize(styleReader4.ReadSubtree());
                                } else {
                                    styleReader4.Read();
                                }
                            }
                            styleReader4.Close();
                            break;
                        case "BackImageUrl":
                            strBackImgeUrl = reader.ReadElementContentAsString();
                            break;
                        case "HeaderText":
                            strHeaderText = reader.ReadElementContentAsString();
                            break;
                        case "Map":
                            strMap = reader.ReadElementContentAsString();
                            break;
                        case "CellPadding":
                            intCellPad = reader.ReadElementContentAsInt();
                            break;
                        case "CellSpacing":
                            intCellSpace = reader.ReadElementContentAsInt();
                            break;
                        case "MaxRows":
                            intMaxRows = reader.ReadElementContentAsInt();
                            break;
                        case "MaxColumns":
                            intMaxColumns = reader.ReadElementContentAsInt();
                            break;
                        case "GridLines":
                            // Same unchecked integer cast as RepeatDirection.
                            glLines = (GridLines)reader.ReadElementContentAsInt();
                            break;
                        case "HorizontalAlignment":
                            haAlign = (HorizontalAlign)reader.ReadElementContentAsInt();
                            break;
                        case "ShowHeader":
                            // Accepts the xsd boolean forms "true", "false", "1" and "0".
                            boolShowHeader = reader.ReadElementContentAsBoolean();
                            break;
                        case "Error":
                            // Throws a plain Exception carrying the element's text and stops
                            // reading. Fields read before this element keep their new values.
                            throw new Exception(reader.ReadElementContentAsString());
                        default:
                            reader.Read();
                            break;
                    }
                } else {
                    reader.Read();
                }
            }
            // The reader passed in is closed once EOF is reached.
            reader.Close();
        }

        void IXmlSerializable.WriteXml(System.Xml.XmlWriter writer) {
            // The Type attribute records the assembly-qualified runtime class on the wrapping
            // element.
            writer.WriteAttributeString("Type", GetType().AssemblyQualifiedName);
            if(dirRepeat != RepeatDirection.Horizontal) {
                writer.WriteStartElement("RepeatDirection");
                // Written as an integer, matching the cast back in ReadXml.
                writer.WriteValue((int)dirRepeat);
                writer.WriteEndElement();
            }
            if(headerStyle != null) {
                writer.WriteStartElement("HeaderStyle");
                // Each style is wrapped in its own named element so ReadXml can tell the three
                // apart before it looks for the nested SidebarStyle.
                XmlSerializer styleSerializer2 = new XmlSerializer(typeof(UI.SidebarStyle));
                styleSerializer2.Serialize(writer, headerStyle);
                writer.WriteEndElement();
            }
            if(itemStyle != null) {
                writer.WriteStartElement("ItemStyle");
                XmlSerializer styleSerializer2 = new XmlSerializer(typeof(UI.SidebarStyle));
                styleSerializer2.Serialize(writer, itemStyle);
                writer.WriteEndElement();
            }
            if(alternatingItemStyle != null) {
                writer.WriteStartElement("AlternatingItemStyle");
                XmlSerializer styleSerializer2 = new XmlSerializer(typeof(UI.SidebarStyle));
                styleSerializer2.Serialize(writer, alternatingItemStyle);
                writer.WriteEndElement();
            }
            if(!String.IsNullOrEmpty(strBackImgeUrl)) {
                writer.WriteElementString("BackImageUrl", strBackImgeUrl);
            }
            if(!String.IsNullOrEmpty(strHeaderText)) {
                writer.WriteElementString("HeaderText", strHeaderText);
            }
            if(!String.IsNullOrEmpty(strMap)) {
                writer.WriteElementString("Map", strMap);
            }
            if(intCellPad != 0) {
                writer.WriteStartElement("CellPadding");
                writer.WriteValue(intCellPad);
                writer.WriteEndElement();
            }
            if(intCellSpace != 0) {
                writer.WriteStartElement("CellSpacing");
                writer.WriteValue(intCellSpace);
                writer.WriteEndElement();
            }
            if(intMaxRows != 10) {
                writer.WriteStartElement("MaxRows");
                writer.WriteValue(intMaxRows);
                writer.WriteEndElement();
            }
            if(intMaxColumns != 1) {
                writer.WriteStartElement("MaxColumns");
                writer.WriteValue(intMaxColumns);
                writer.WriteEndElement();
            }
            // Only false is written, because true is the default and is restored when the element
            // is missing.
            if(!boolShowHeader) {
                writer.WriteStartElement("ShowHeader");
                writer.WriteValue(boolShowHeader);
                writer.WriteEndElement();
            }
            if(glLines != GridLines.Both) {
                writer.WriteStartElement("GridLines");
                writer.WriteValue((int)glLines);
                writer.WriteEndElement();
            }
            if(haAlign != HorizontalAlign.NotSet) {
                writer.WriteStartElement("HorizontalAlignment");
                writer.WriteValue((int)haAlign);
                writer.WriteEndElement();
            }
        }
    }
}
