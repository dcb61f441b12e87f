/*
 * Holds the options for a client-side marker, renders them as a JavaScript object literal, and
 * saves and restores them through custom XML. ToString(GoogleMap) and WriteXml both leave out
 * values equal to their defaults, such as a bounce gravity of 1 and a bounce timeout of 30, though
 * ToString always writes the clickable entry. Several XML element names differ from the property
 * names: Click, Bounce, Drag, DragUpdate, Gravity and TimeOut. The property setters clamp a
 * negative gravity or timeout to zero and strip apostrophes from the title, while ReadXml assigns
 * the fields directly.
 */
namespace Tellelin.Map
{
    using Tellelin.Map.Accessories;
    using System;
    using System.ComponentModel;
    using System.ComponentModel.Design.Serialization;
    using System.Runtime.CompilerServices;
    using System.Text;
    using System.Web;
    using System.Web.UI;
    using System.Xml;
    using System.Xml.Schema;
    using System.Xml.Serialization;

    [Serializable]
    public class GoogleMarkerOptions : IXmlSerializable
    {
        private Tellelin.Map.GoogleIcon gicIcon;
        private bool boolBounce;
        private bool boolDrag;
        private bool boolDragUpdate;
        private bool boolDragCrossMove;
        /// <summary>
        /// Kept free of apostrophes when set through Title, because ToString places it unencoded in
        /// a single-quoted literal.
        /// </summary>
        private string strTitle = string.Empty;
        /// <summary>
        /// Clickable by default; WriteXml writes Click only when this is false.
        /// </summary>
        private bool boolClick = true;
        /// <summary>
        /// Default bounce gravity of 1; ToString and WriteXml skip the value while it stays 1.
        /// </summary>
        private float flGrav = 1f;
        /// <summary>
        /// Default bounce timeout of 30; ToString and WriteXml skip the value while it stays 30.
        /// </summary>
        private int intTO = 30;
        /// <summary>
        /// An empty description or name is left out by both ToString and WriteXml.
        /// </summary>
        private string strDesc = string.Empty;
        private string strName = string.Empty;

        public GoogleMarkerOptions()
        {
        }

        public GoogleMarkerOptions(bool Draggable, bool Bouncy)
        {
            this.Bouncy = Bouncy;
            this.Draggable = Draggable;
        }

        public GoogleMarkerOptions(bool Draggable, bool UpateAfterDrag, bool Bouncy)
        {
            this.Draggable = Draggable;
            this.UpdateAfterDrag = UpateAfterDrag;
            this.Bouncy = Bouncy;
        }

        /// <summary>
        /// Constructors that take a Title pass it through the setter, so a null title throws there.
        /// </summary>
        public GoogleMarkerOptions(string Title, bool Draggable, bool Bouncy)
        {
            this.Bouncy = Bouncy;
            this.Draggable = Draggable;
            this.Title = Title;
        }

        public GoogleMarkerOptions(bool Draggable, bool Bouncy, float Gravity)
        {
            this.Bouncy = Bouncy;
            this.Draggable = Draggable;
            this.BounceGravity = Gravity;
        }

        /// <summary>
        /// Assigns through the property setters, so a negative gravity or timeout becomes 0 and
        /// apostrophes are removed from the title.
        /// </summary>
        public GoogleMarkerOptions(string Title, Tellelin.Map.GoogleIcon Icon, bool Clickable, bool Draggable, bool Bouncy, float Gravity, int BounceTimeout)
        {
            this.BounceGravity = Gravity;
            this.BounceTimeOut = BounceTimeout;
            this.Bouncy = Bouncy;
            this.Clickable = Clickable;
            this.Draggable = Draggable;
            this.Icon = Icon;
            this.Title = Title;
        }

        public GoogleMarkerOptions(string Title, bool Clickable, Tellelin.Map.GoogleIcon Icon)
        {
            this.Title = Title;
            this.Clickable = Clickable;
            this.Icon = Icon;
        }

        public GoogleMarkerOptions(string Title, bool Clickable)
        {
            this.Title = Title;
            this.Clickable = Clickable;
        }

        public GoogleMarkerOptions(bool Clickable, Tellelin.Map.GoogleIcon Icon)
        {
            this.Clickable = Clickable;
            this.Icon = Icon;
        }

        public GoogleMarkerOptions(string Title, Tellelin.Map.GoogleIcon Icon)
        {
            this.Title = Title;
            this.Icon = Icon;
        }

        public GoogleMarkerOptions(bool Clickable)
        {
            this.Clickable = Clickable;
        }

        public GoogleMarkerOptions(Tellelin.Map.GoogleIcon Icon)
        {
            this.Icon = Icon;
        }

        public GoogleMarkerOptions(string Title)
        {
            this.Title = Title;
        }

        [PersistenceMode(PersistenceMode.Attribute)]
        public bool UpdateAfterDrag
        {
            get
            {
                return this.boolDragUpdate;
            }
            set
            {
                this.boolDragUpdate = value;
            }
        }

        [PersistenceMode(PersistenceMode.Attribute)]
        public string Description
        {
            get
            {
                return this.strDesc;
            }
            set
            {
                this.strDesc = value;
            }
        }

        [PersistenceMode(PersistenceMode.Attribute)]
        public string Name
        {
            get
            {
                return this.strName;
            }
            set
            {
                this.strName = value;
            }
        }

        [PersistenceMode(PersistenceMode.Attribute)]
        public bool DragCrossMove
        {
            get
            {
                return this.boolDragCrossMove;
            }
            set
            {
                this.boolDragCrossMove = value;
            }
        }

        [PersistenceMode(PersistenceMode.Attribute)]
        public string Title
        {
            get
            {
                return this.strTitle;
            }
            set
            {
                // Every apostrophe is removed, so "it's" becomes "its"; a null title throws
                // because Replace is called on it.
                this.strTitle = value.Replace("'", "");
            }
        }

        [PersistenceMode(PersistenceMode.Attribute)]
        public bool Clickable
        {
            get
            {
                return this.boolClick;
            }
            set
            {
                this.boolClick = value;
            }
        }

        [PersistenceMode(PersistenceMode.InnerProperty)]
        public Tellelin.Map.GoogleIcon Icon
        {
            get
            {
                return this.gicIcon;
            }
            set
            {
                this.gicIcon = value;
            }
        }

        [PersistenceMode(PersistenceMode.Attribute)]
        public bool Draggable
        {
            get
            {
                return this.boolDrag;
            }
            set
            {
                this.boolDrag = value;
            }
        }

        [PersistenceMode(PersistenceMode.Attribute)]
        public bool Bouncy
        {
            get
            {
                return this.boolBounce;
            }
            set
            {
                this.boolBounce = value;
            }
        }

        [PersistenceMode(PersistenceMode.Attribute)]
        public float BounceGravity
        {
            get
            {
                return this.flGrav;
            }
            set
            {
                // A negative value such as -0.5 is stored as 0.
                if (value < 0f)
                {
                    value = 0f;
                }
                this.flGrav = value;
            }
        }

        [PersistenceMode(PersistenceMode.Attribute)]
        public int BounceTimeOut
        {
            get
            {
                return this.intTO;
            }
            set
            {
                // A negative value such as -5 is stored as 0.
                if (value < 0)
                {
                    value = 0;
                }
                this.intTO = value;
            }
        }

        /// <summary>
        /// Builds the marker options object. Each optional entry ends with ", " and the clickable
        /// entry always comes last, so no stray comma comes before the closing brace. With every
        /// option at its default, the result is { "clickable": true }. A draggable marker titled A
        /// with a timeout of 10 gives { "title": 'A', "draggable": true, "bounceTimeout": 10,
        /// "clickable": true }.
        /// </summary>
        public string ToString(GoogleMap Map)
        {
            StringBuilder builder = new StringBuilder();
            builder.Append("{ ");
            if (this.gicIcon != null)
            {
                // The icon text from GoogleIcon.GetIcon is inserted without quotes.
                builder.AppendFormat("\"icon\": {0}, ", Tellelin.Map.GoogleIcon.GetIcon(Map, this.gicIcon));
            }
            if (!string.IsNullOrEmpty(this.strTitle))
            {
                // The title is not encoded here; its apostrophes were already stripped if it was
                // assigned through Title.
                builder.AppendFormat("\"title\": '{0}', ", this.strTitle);
            }
            if (this.Draggable)
            {
                builder.Append("\"draggable\": true, ");
            }
            if (this.Bouncy)
            {
                builder.Append("\"bouncy\": true, ");
            }
            if (this.BounceGravity != 1f)
            {
                // Formatted with MapUtils.GoogleCulture rather than the current culture; a gravity
                // of exactly 1 is left out.
                builder.AppendFormat("\"bounceGravity\": {0}, ", this.BounceGravity.ToString(MapUtils.GoogleCulture));
            }
            if (this.BounceTimeOut != 30)
            {
                builder.AppendFormat("\"bounceTimeout\": {0}, ", this.BounceTimeOut.ToString(MapUtils.GoogleCulture));
            }
            if (this.DragCrossMove)
            {
                builder.Append("\"dragCrossMove\": true, ");
            }
            if (!string.IsNullOrEmpty(this.Description))
            {
                // Description and name are JavaScript-encoded because they sit inside
                // single-quoted literals.
                builder.AppendFormat("\"description\": '{0}', ", HttpUtility.JavaScriptStringEncode(this.Description));
            }
            if (!string.IsNullOrEmpty(this.Name))
            {
                builder.Append(string.Format("\"name\": '{0}', ", HttpUtility.JavaScriptStringEncode(this.Name)));
            }
            // Exactly one of the two clickable entries is appended, so the object always ends with
            // it.
            if (this.boolClick)
            {
                builder.Append("\"clickable\": true");
            }
            if (!this.boolClick)
            {
                builder.Append("\"clickable\": false");
            }
            builder.Append(" }");
            return builder.ToString();
        }

        XmlSchema IXmlSerializable.GetSchema()
        {
            return null;
        }

        void IXmlSerializable.ReadXml(XmlReader reader)
        {
            // Known elements use continue, because the ReadElementContentAs calls move the reader
            // past the element. Empty elements, unknown names and nodes that are not direct
            // children fall through to a Read.
            while (!reader.EOF)
            {
                if (reader.IsStartElement() && (reader.Depth == 1))
                {
                    // Empty elements are skipped entirely, so an empty Title element leaves the
                    // current title in place.
                    if (!reader.IsEmptyElement)
                    {
                        string name = reader.Name;
                        if (name != null)
                        {
                            switch (name)
                            {
                                case "Title":
                                    {
                                        // Assigned directly, so apostrophes in the XML value are
                                        // kept.
                                        this.strTitle = reader.ReadElementContentAsString();
                                        continue;
                                    }
                                case "Description":
                                    {
                                        this.strDesc = reader.ReadElementContentAsString();
                                        continue;
                                    }
                                case "Name":
                                    {
                                        this.strName = reader.ReadElementContentAsString();
                                        continue;
                                    }
                                case "Click":
                                    {
                                        this.boolClick = reader.ReadElementContentAsBoolean();
                                        continue;
                                    }
                                case "Bounce":
                                    {
                                        this.boolBounce = reader.ReadElementContentAsBoolean();
                                        continue;
                                    }
                                case "Drag":
                                    {
                                        this.boolDrag = reader.ReadElementContentAsBoolean();
                                        continue;
                                    }
                                case "DragUpdate":
                                    {
                                        this.boolDragUpdate = reader.ReadElementContentAsBoolean();
                                        continue;
                                    }
                                case "DragCrossMove":
                                    {
                                        this.boolDragCrossMove = reader.ReadElementContentAsBoolean();
                                        continue;
                                    }
                                case "Gravity":
                                    {
                                        // Gravity and TimeOut are assigned directly, bypassing the
                                        // clamping in the property setters.
                                        this.flGrav = reader.ReadElementContentAsFloat();
                                        continue;
                                    }
                                case "TimeOut":
                                    {
                                        this.intTO = reader.ReadElementContentAsInt();
                                        continue;
                                    }
                                case "GoogleIcon":
                                    {
                                        // The GoogleIcon element is read with a serializer for the
                                        // GoogleIcon type itself, not for a type named in an
                                        // attribute.
                                        this.gicIcon = (Tellelin.Map.GoogleIcon) new XmlSerializer(typeof(Tellelin.Map.GoogleIcon)).Deserialize(reader.ReadSubtree());
                                        continue;
                                    }
                            }
                        }
                    }
                    reader.Read();
                    continue;
                }
                reader.Read();
            }
            // Closes the supplied reader once the loop has reached its end.
            reader.Close();
        }

        void IXmlSerializable.WriteXml(XmlWriter writer)
        {
            // Written before any element, since attributes belong to the still-open start tag.
            writer.WriteAttributeString("Type", base.GetType().AssemblyQualifiedName);
            if (!string.IsNullOrEmpty(this.strTitle))
            {
                writer.WriteElementString("Title", this.strTitle);
            }
            if (!string.IsNullOrEmpty(this.strDesc))
            {
                writer.WriteElementString("Description", this.strDesc);
            }
            if (!string.IsNullOrEmpty(this.strName))
            {
                writer.WriteElementString("Name", this.strName);
            }
            // Only false is written; a missing Click element leaves the true default in place when
            // read back.
            if (!this.boolClick)
            {
                writer.WriteStartElement("Click");
                writer.WriteValue(this.boolClick);
                writer.WriteEndElement();
            }
            // Bounce, Drag, DragUpdate and DragCrossMove are written only when true, since false
            // is their default.
            if (this.boolBounce)
            {
                writer.WriteStartElement("Bounce");
                writer.WriteValue(this.boolBounce);
                writer.WriteEndElement();
            }
            if (this.boolDrag)
            {
                writer.WriteStartElement("Drag");
                writer.WriteValue(this.boolDrag);
                writer.WriteEndElement();
            }
            if (this.boolDragUpdate)
            {
                writer.WriteStartElement("DragUpdate");
                writer.WriteValue(this.boolDragUpdate);
                writer.WriteEndElement();
            }
            // Written only when not 1, matching the default that stays in place when the element
            // is absent.
            if (this.flGrav != 1f)
            {
                writer.WriteStartElement("Gravity");
                writer.WriteValue(this.flGrav);
                writer.WriteEndElement();
            }
            // Written only when not 30, for the same reason.
            if (this.intTO != 30)
            {
                writer.WriteStartElement("TimeOut");
                writer.WriteValue(this.intTO);
                writer.WriteEndElement();
            }
            if (this.boolDragCrossMove)
            {
                writer.WriteStartElement("DragCrossMove");
                writer.WriteValue(this.boolDragCrossMove);
                writer.WriteEndElement();
            }
            if (this.gicIcon != null)
            {
                // Serialized with a GoogleIcon serializer; ReadXml looks for an element named
                // GoogleIcon to read it back.
                new XmlSerializer(typeof(Tellelin.Map.GoogleIcon)).Serialize(writer, this.gicIcon);
            }
        }
    }
}
