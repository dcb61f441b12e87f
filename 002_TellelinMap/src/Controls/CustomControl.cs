/*
 * Builds a map control from free HTML. Markup written through ControlContent gathers in one
 * StringBuilder. RenderString wraps that markup in script that defines a GControl subclass per
 * control, whose initialize puts the markup in a div on the map's container. Position falls back
 * to bottom right with a 10 by 10 offset, and Selectable and Printable both start true. The
 * IXmlSerializable members save and restore the ID, the HTML text, both flags and the position.
 */
using System;
using System.Text;
using System.IO;
using System.Web.UI;

namespace Tellelin.Map.Controls
{
    [Serializable]
    public class CustomControl : GoogleControl, System.Xml.Serialization.IXmlSerializable
    {
        /// <summary>
        /// Backing buffer for ControlContent; each constructor wraps it in sw and hw, so whatever
        /// is written through hw becomes the HTML that RenderString and WriteXml read back.
        /// </summary>
        private StringBuilder sbHtml = new StringBuilder();
        private StringWriter sw;
        private HtmlTextWriter hw;
        private bool sel = true;
        private bool pr = true;

        [System.Web.UI.PersistenceMode(System.Web.UI.PersistenceMode.Attribute)]
        public bool Selectable
        {
            get
            {
                return sel;
            }
            set
            {
                sel = value;
            }
        }
        [System.Web.UI.PersistenceMode(System.Web.UI.PersistenceMode.Attribute)]
        public bool Printable
        {
            get
            {
                return pr;
            }
            set
            {
                pr = value;
            }
        }
        /// <summary>
        /// Write markup here before RenderString is called; the buffer is never reset, so writes
        /// from several places pile up in order.
        /// </summary>
        public HtmlTextWriter ControlContent
        {
            get
            {
                return hw;
            }
        }
        [System.Web.UI.PersistenceMode(System.Web.UI.PersistenceMode.Attribute)]
        public override GoogleControlPosition Position
        {
            get
            {
                // A missing position is replaced by a fresh default on every read rather than
                // stored, so base.Position stays null and WriteXml always has a position to write.
                if (base.Position == null)
                    return new GoogleControlPosition(GoogleControlAnchor.G_ANCHOR_BOTTOM_RIGHT, new GoogleSize(10, 10));
                else
                    return base.Position;
            }
            set
            {
                base.Position = value;
            }
        }

        public CustomControl()
        {
            sw = new StringWriter(sbHtml);
            hw = new HtmlTextWriter(sw);
        }
        public CustomControl(string ID)
        {
            sw = new StringWriter(sbHtml);
            hw = new HtmlTextWriter(sw);
            this.ID = ID;
        }
        public CustomControl(string ID, GoogleControlPosition Position)
        {
            sw = new StringWriter(sbHtml);
            hw = new HtmlTextWriter(sw);
            this.ID = ID;
            this.Position = Position;
        }

        public override string RenderString(GoogleMap Map)
        {
            // Placeholders: {0} is the ID naming the script class, {1} the map's client id, {2}
            // the HTML, {3} the position script, {4} the variable name, and {5} and {6} the
            // lowercased printable and selectable flags. Braces meant for the script are doubled
            // so string.Format leaves them. The HTML sits inside single quotes, so single quotes
            // are escaped and CR and LF dropped; <b>it's</b> followed by a line break becomes
            // <b>it\'s</b>.
            return string.Format("function tellelincctrl{0}() {{ }}; tellelincctrl{0}.prototype = new GControl({5}, {6}); " +
                "tellelincctrl{0}.prototype.initialize = function(a) {{ var container = document.createElement(\"div\"); container.innerHTML = '{2}'; {1}.getContainer().appendChild(container); return container; }}; " +
                "tellelincctrl{0}.prototype.getDefaultPosition = function() {{ return new {3}; }}; " +
                "var {4} = new tellelincctrl{0}();",
                ID, Map.ClientSideID, sbHtml.ToString().Replace("'", "\\'").Replace("\r", "").Replace("\n", ""), Position.ToString(), ClientSideID(Map), Printable.ToString().ToLowerInvariant(), Selectable.ToString().ToLowerInvariant());
        }

        public override string ClientSideID(GoogleMap Map)
        {
            // The cctrl infix differs from the ctrl used by GoogleSmallZoomControl, so a custom
            // and a built-in control with the same ID get distinct script names on one map.
            return Map.ClientID + "cctrl" + ID;
        }

        System.Xml.Schema.XmlSchema System.Xml.Serialization.IXmlSerializable.GetSchema()
        {
            return null;
        }

        void System.Xml.Serialization.IXmlSerializable.ReadXml(System.Xml.XmlReader reader)
        {
            // Only non-empty direct children at depth 1 are taken; ReadElementContentAs calls move
            // past the whole element, while every other node is stepped over with one Read until
            // EOF.
            while (!reader.EOF)
            {
                if (reader.IsStartElement() && reader.Depth == 1 && !reader.IsEmptyElement)
                {
                    switch (reader.Name)
                    {
                        case "ID":
                            this.ID = reader.ReadElementContentAsString();
                            break;
                        case "HTML":
                            // Appends rather than replaces, so HTML already in the buffer stays in
                            // front of the stored text.
                            sbHtml.Append(reader.ReadElementContentAsString());
                            break;
                        case "GoogleControlPosition":
                            if (!string.IsNullOrEmpty(reader["Type"]))
                            {
                                // A Type attribute that does not resolve gives null and is passed
                                // over like a missing one.
                                Type posType = Type.GetType(reader["Type"]);
                                if (posType != null && typeof(GoogleControlPosition).IsAssignableFrom(posType))
                                    this.Position = (GoogleControlPosition)new System.Xml.Serialization.XmlSerializer(posType).Deserialize(reader.ReadSubtree());
                                else
                                    reader.Read();
                            }
                            else
                                reader.Read();
                            break;
                        case "Selectable":
                            sel = reader.ReadElementContentAsBoolean();
                            break;
                        case "Printable":
                            pr = reader.ReadElementContentAsBoolean();
                            break;
                        default:
                            reader.Read();
                            break;
                    }
                }
                else
                    reader.Read();
            }
            // The reader is closed when done, so nothing more can be read from it afterwards.
            reader.Close();
        }

        void System.Xml.Serialization.IXmlSerializable.WriteXml(System.Xml.XmlWriter writer)
        {
            writer.WriteAttributeString("Type", GetType().AssemblyQualifiedName);
            writer.WriteElementString("ID", this.ID);
            if (!string.IsNullOrEmpty(sbHtml.ToString()))
                writer.WriteElementString("HTML", sbHtml.ToString());
            // Both flags default to true, so only a false value is written; on read, a missing
            // element leaves true in place.
            if (sel == false)
            {
                writer.WriteStartElement("Selectable");
                writer.WriteValue(sel);
                writer.WriteEndElement();
            }
            if (pr == false)
            {
                writer.WriteStartElement("Printable");
                writer.WriteValue(pr);
                writer.WriteEndElement();
            }
            // The position is always written, using the default from Position when none was set,
            // with a serializer built for the base position type.
            new System.Xml.Serialization.XmlSerializer(typeof(GoogleControlPosition)).Serialize(writer, Position);
        }
    }
}
