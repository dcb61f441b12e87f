/*
 * Saves and loads a sidebar's table cell style as XML by hand. WriteXml writes only properties
 * that differ from their defaults: colors as ARGB integers, enums as their integer values, and
 * each Unit as a separate type element and value element. ReadXml walks the root's children and
 * sets each property it finds. It keeps unit types in locals until the matching value element
 * arrives, so a type element has to come before its value, which is the order WriteXml uses. Any
 * property that was not written stays at the style's default after reading.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Xml.Serialization;
using System.Xml;

namespace Tellelin.WebControls.UI
{
    public class SidebarStyle : TableItemStyle, IXmlSerializable
    {
        #region IXmlSerializable Members

        System.Xml.Schema.XmlSchema System.Xml.Serialization.IXmlSerializable.GetSchema()
        {
            return null;
        }

        void System.Xml.Serialization.IXmlSerializable.ReadXml(System.Xml.XmlReader reader)
        {
            // Unit types default to Pixel, so a "...Value" element without its "...Type" element
            // pairs with the default unit of its property.
            UnitType BorderType = UnitType.Pixel; //Needs to be same as default for BorderWidth
            UnitType FontType = UnitType.Pixel; //Needs to be the same as default for Font.Size
            UnitType HeightType = UnitType.Pixel; //Needs to be the same as default for Height
            UnitType WidthType = UnitType.Pixel; //Needs to be the same as default for Width
            
            while (!reader.EOF)
            {
                // Only children of the root (depth 1) are handled. Each ReadElementContentAs* call
                // consumes its element, and every other path calls Read, so the loop reaches EOF.
                if (reader.IsStartElement() && reader.Depth == 1)
                {
                    if (!reader.IsEmptyElement)
                    {
                        switch (reader.Name)
                        {
                            case "BackColor":
                                // The integer is the ARGB value that WriteXml took from ToArgb, so
                                // the color comes back with the same alpha, red, green and blue
                                // components.
                                this.BackColor = System.Drawing.Color.FromArgb(reader.ReadElementContentAsInt());
                                break;
                            case "BorderColor":
                                this.BorderColor = System.Drawing.Color.FromArgb(reader.ReadElementContentAsInt());
                                break;
                            case "BorderStyle":
                                // Enum values are stored as integers, and the number read is cast
                                // to the enum as it is.
                                this.BorderStyle = (BorderStyle)reader.ReadElementContentAsInt();
                                break;
                            case "BorderWidthType":
                                // Only records the unit. BorderWidth itself is set when
                                // BorderWidthValue arrives, using whichever unit was read last.
                                BorderType = (UnitType)reader.ReadElementContentAsInt();
                                break;
                            case "BorderWidthValue":
                                // Uses the unit read so far. A width of 2 points arrives as
                                // BorderWidthType and then BorderWidthValue, which gives new
                                // Unit(2, Point). A value with no type element before it falls
                                // back to Pixel.
                                this.BorderWidth = new Unit(reader.ReadElementContentAsDouble(), BorderType);
                                break;
                            case "CssClass":
                                this.CssClass = reader.ReadElementContentAsString();
                                break;
                            case "FontBold":
                                this.Font.Bold = reader.ReadElementContentAsBoolean();
                                break;
                            case "FontItalic":
                                this.Font.Italic = reader.ReadElementContentAsBoolean();
                                break;
                            case "FontName":
                                this.Font.Name = reader.ReadElementContentAsString();
                                break;
                            case "FontOverline":
                                this.Font.Overline = reader.ReadElementContentAsBoolean();
                                break;
                            case "FontSizeType":
                                // Sets Font.Size from a named size. If unit elements follow,
                                // FontSizeUnitValue replaces Font.Size again, and WriteXml always
                                // writes them after this element.
                                this.Font.Size = new FontUnit((FontSize)reader.ReadElementContentAsInt());
                                break;
                            case "FontSizeUnitType":
                                FontType = (UnitType)reader.ReadElementContentAsInt();
                                break;
                            case "FontSizeUnitValue":
                                this.Font.Size = new FontUnit(reader.ReadElementContentAsDouble(), FontType);
                                break;
                            case "FontStikeout":
                                this.Font.Strikeout = reader.ReadElementContentAsBoolean();
                                break;
                            case "FontUnderline":
                                this.Font.Underline = reader.ReadElementContentAsBoolean();
                                break;
                            case "ForeColor":
                                this.ForeColor = System.Drawing.Color.FromArgb(reader.ReadElementContentAsInt());
                                break;
                            case "HeightType":
                                HeightType = (UnitType)reader.ReadElementContentAsInt();
                                break;
                            case "HeightValue":
                                this.Height = new Unit(reader.ReadElementContentAsDouble(), HeightType);
                                break;
                            case "HorizontalAlign":
                                this.HorizontalAlign = (HorizontalAlign)reader.ReadElementContentAsInt();
                                break;
                            case "VerticalAlign":
                                this.VerticalAlign = (VerticalAlign)reader.ReadElementContentAsInt();
                                break;
                            case "WidthType":
                                WidthType = (UnitType)reader.ReadElementContentAsInt();
                                break;
                            case "WidthValue":
                                // For a width of 50%, WidthType has already set the local to
                                // Percentage, so this builds new Unit(50, Percentage).
                                this.Width = new Unit(reader.ReadElementContentAsDouble(), WidthType);
                                break;
                            case "Wrap":
                                // WriteXml writes Wrap only when it is false, so a missing element
                                // leaves Wrap at its default.
                                this.Wrap = reader.ReadElementContentAsBoolean();
                                break;
                            default:
                                reader.Read();
                                break;
                        }
                    }
                    else
                    {
                        // An empty element is passed over, so it leaves its property unchanged.
                        reader.Read();
                    }
                }
                else
                {
                    reader.Read();
                }
            }
            reader.Close();
        }

        void System.Xml.Serialization.IXmlSerializable.WriteXml(System.Xml.XmlWriter writer)
        {
            writer.WriteAttributeString("Type", this.GetType().AssemblyQualifiedName);

            // Colors are compared by ARGB with Color.Empty, whose ARGB value is 0. Any color whose
            // ARGB is also 0 is therefore left out and reads back as the default.
            if (this.BackColor.ToArgb() != System.Drawing.Color.Empty.ToArgb())
            {
                writer.WriteStartElement("BackColor");
                writer.WriteValue(this.BackColor.ToArgb());
                writer.WriteEndElement();
            }

            if (this.BorderColor.ToArgb() != System.Drawing.Color.Empty.ToArgb())
            {
                writer.WriteStartElement("BorderColor");
                writer.WriteValue(this.BorderColor.ToArgb());
                writer.WriteEndElement();
            }

            if (this.BorderStyle != BorderStyle.NotSet)
            {
                writer.WriteStartElement("BorderStyle");
                writer.WriteValue((int)this.BorderStyle);
                writer.WriteEndElement();
            }

            // A value of 0 in any unit is left out; ReadXml then keeps the property at its default.
            if (this.BorderWidth.Value != 0)
            {
                // The type is written before the value because ReadXml builds the Unit from the
                // latest type when the value element arrives.
                writer.WriteStartElement("BorderWidthType");
                writer.WriteValue((int)this.BorderWidth.Type);
                writer.WriteEndElement();

                writer.WriteStartElement("BorderWidthValue");
                writer.WriteValue(this.BorderWidth.Value);
                writer.WriteEndElement();
            }

            if (!string.IsNullOrEmpty(this.CssClass))
            {
                writer.WriteElementString("CssClass", this.CssClass);
            }

            // Boolean font flags are written only when true; the default false needs no element.
            if (this.Font.Bold)
            {
                writer.WriteStartElement("FontBold");
                writer.WriteValue(this.Font.Bold);
                writer.WriteEndElement();
            }

            if (this.Font.Italic)
            {
                writer.WriteStartElement("FontItalic");
                writer.WriteValue(this.Font.Italic);
                writer.WriteEndElement();
            }

            if (!string.IsNullOrEmpty(this.Font.Name))
            {
                writer.WriteElementString("FontName", this.Font.Name);
            }

            if (this.Font.Overline)
            {
                writer.WriteStartElement("FontOverline");
                writer.WriteValue(this.Font.Overline);
                writer.WriteEndElement();
            }

            // FontSize.NotSet is 0, so a font size that was never set writes no FontSizeType
            // element.
            if (this.Font.Size.Type != 0)
            {
                writer.WriteStartElement("FontSizeType");
                writer.WriteValue((int)this.Font.Size.Type);
                writer.WriteEndElement();
            }

            // For an explicit size such as 12pt, FontSizeType comes first, then the unit type,
            // then 12. ReadXml applies them in that order, so the explicit size is what remains.
            if (this.Font.Size.Unit.Value != 0)
            {
                writer.WriteStartElement("FontSizeUnitType");
                writer.WriteValue((int)this.Font.Size.Unit.Type);
                writer.WriteEndElement();

                writer.WriteStartElement("FontSizeUnitValue");
                writer.WriteValue(this.Font.Size.Unit.Value);
                writer.WriteEndElement();
            }

            if (this.Font.Strikeout)
            {
                writer.WriteStartElement("FontStikeout");
                writer.WriteValue(this.Font.Strikeout);
                writer.WriteEndElement();
            }

            if (this.Font.Underline)
            {
                writer.WriteStartElement("FontUnderline");
                writer.WriteValue(this.Font.Underline);
                writer.WriteEndElement();
            }

            if (this.ForeColor.ToArgb() != System.Drawing.Color.Empty.ToArgb())
            {
                writer.WriteStartElement("ForeColor");
                writer.WriteValue(this.ForeColor.ToArgb());
                writer.WriteEndElement();
            }

            if (this.Height.Value != 0)
            {
                writer.WriteStartElement("HeightType");
                writer.WriteValue((int)this.Height.Type);
                writer.WriteEndElement();

                writer.WriteStartElement("HeightValue");
                writer.WriteValue(this.Height.Value);
                writer.WriteEndElement();
            }

            if (this.HorizontalAlign != HorizontalAlign.NotSet)
            {
                writer.WriteStartElement("HorizontalAlign");
                writer.WriteValue((int)this.HorizontalAlign);
                writer.WriteEndElement();
            }

            if (this.VerticalAlign != VerticalAlign.NotSet)
            {
                writer.WriteStartElement("VerticalAlign");
                writer.WriteValue((int)this.VerticalAlign);
                writer.WriteEndElement();
            }

            if (this.Width.Value != 0)
            {
                writer.WriteStartElement("WidthType");
                writer.WriteValue((int)this.Width.Type);
                writer.WriteEndElement();

                writer.WriteStartElement("WidthValue");
                writer.WriteValue(this.Width.Value);
                writer.WriteEndElement();
            }

            // Wrap is written only when false; on reading, a missing element means Wrap keeps its
            // default.
            if (!this.Wrap)
            {
                writer.WriteStartElement("Wrap");
                writer.WriteValue(this.Wrap);
                writer.WriteEndElement();
            }
        }

        #endregion
    }
}
