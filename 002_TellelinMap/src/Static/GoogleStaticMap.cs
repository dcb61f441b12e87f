namespace Tellelin.Map.Static
{
	#region using

	using System;
	using System.Web;
	using System.Drawing;
	using System.Xml;
	using System.Xml.Schema;
	using System.Xml.Serialization;
	using System.Collections.Specialized;
	using System.Globalization;
	using System.Web.UI;
	using System.Web.UI.HtmlControls;
	using System.ComponentModel;
	using System.Web.UI.Design;

	using Tellelin.Map.Accessories;

	#endregion

	/// <summary>
    /// Represents a Google Static Map control
	/// </summary>
    [Serializable]
    [ParseChildren(true)]
    [PersistChildren(false)]
    [ToolboxData("<{0}:GoogleStaticMap runat=\"server\" />")]
    [ToolboxBitmap(typeof(GoogleMap))]
    public class GoogleStaticMap: Control, IPostBackDataHandler, IXmlSerializable
    {
        #region Fields

        private string strGKey = String.Empty;
        /// <summary>
        /// The default is 256 x 256 pixels. The Width and Height setters keep both values within 0
        /// to 512.
        /// </summary>
        private int intHeight = 256;
        private int intWidth = 256;
        private GoogleLatLng gllCenter = new GoogleLatLng();
        private bool boolZoomTo = true;
        /// <summary>
        /// The language defaults to the thread's UI culture at the time of construction.
        /// </summary>
        private CultureInfo langDisp = CultureInfo.CurrentUICulture;
        /// <summary>
        /// This is the last click, stored as an offset from the image center. It is filled by
        /// LoadPostData.
        /// </summary>
        private GooglePoint ptClicked = new GooglePoint(0, 0);

        #endregion

        #region Events

        /// <summary>
        /// Overlay click event handler.
        /// </summary>
        public event StaticMapClickEventHandler Click;

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        public GoogleStaticMap() { }

        #endregion

        #region Simple Properties

        /// <summary>
        /// Gets or sets the key to display the Google Map
        /// </summary>
        [Category("Data")]
        [Browsable(true)]
        [Description("Google Map Key")]
        [PersistenceMode(PersistenceMode.Attribute)]
        public string GoogleKey
        {
            get
            {
                // An empty key is replaced by placeholder text, so the URL always ends with some
                // key value.
                if (String.IsNullOrEmpty(strGKey))
                    return "No Key set";

                return strGKey;
            }
            set
            {
                strGKey = value;
            }
        }

        /// <summary>
        /// Gets or sets the height of the Google Map in pixels
        /// </summary>
        [Category("Layout")]
        [Browsable(true)]
        [Description("Height")]
        [PersistenceMode(PersistenceMode.Attribute)]
        public int Height
        {
            get
            {
                return intHeight;
            }
            set
            {
                // Out-of-range values are clamped, not rejected: 600 becomes 512 and -5 becomes 0.
                if (value < 0)
                    value = 0;

                if (value > 512)
                    value = 512;

                intHeight = value;
            }
        }

        /// <summary>
        /// Gets or sets the width of the Google Map in pixels
        /// </summary>
        [Category("Layout")]
        [Browsable(true)]
        [Description("Width")]
        [PersistenceMode(PersistenceMode.Attribute)]
        public int Width
        {
            get
            {
                return intWidth;
            }
            set
            {
                // Out-of-range values are clamped, not rejected: 600 becomes 512 and -5 becomes 0.
                if (value < 0)
                    value = 0;

                if (value > 512)
                    value = 512;

                intWidth = value;
            }
        }

        /// <summary>
        /// Gets or sets the center of the Google Map
        /// </summary>
        [Category("Layout")]
        [Browsable(true)]
        [Description("Map Center Coordinates")]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        public GoogleLatLng Center
        {
            get { return gllCenter; }
            set { gllCenter = value; }
        }

        /// <summary>
        /// Zoom has no range check. A value of 0 or less makes GetMapURL send the span instead.
        /// </summary>
        private int intZoom;
        /// <summary>
        /// Gets or sets the zoomlevel of the map
        /// </summary>
        [Category("Layout")]
        [Browsable(true)]
        [Description("Map Zoom Level")]
        [PersistenceMode(PersistenceMode.Attribute)]
        public int Zoom
        {
            get { return intZoom; }
            set { intZoom = value; }
        }

        private GoogleSpan gsSpan;
        /// <summary>
        /// Get or Sets the span of the map.
        /// It is only rendered when no zoomlevel is set.
        /// </summary>
        [Category("Layout")]
        [Browsable(true)]
        [Description("Map Viewport")]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        public GoogleSpan Span
        {
            get
            {
                // The span is created lazily, so the getter never returns null. WriteXml checks
                // the field, so a span that was only read is still written.
                if(gsSpan == null)
                    gsSpan = new GoogleSpan();

                return gsSpan;
            }
            set
            {
                gsSpan = value;
            }
        }

        /// <summary>
        /// Gets and sets the CssClass value for the control.
        /// </summary>
        [Category("Layout")]
        [Browsable(true)]
        [Description("Sets the CSS class for the control.")]
        [PersistenceMode(PersistenceMode.Attribute)]
        public string CssClass
        {
            get
            {
                // CssClass and AlternateText live in ViewState. The other properties live in
                // fields and travel through the hidden state input.
                if (ViewState["gmCssClass"] != null)
                    return (string)ViewState["gmCssClass"];

                return String.Empty;
            }
            set
            {
                ViewState["gmCssClass"] = value;
            }
        }

        /// <summary>
        /// Sets the alternate text to be displayed instead of the map
        /// </summary>
        [Category("Layout")]
        [Browsable(true)]
        [Description("Sets the alternate text for the control.")]
        [PersistenceMode(PersistenceMode.Attribute)]
        public string AlternateText
        {
            get
            {
                if (ViewState["gmAltText"] != null)
                    return (string)ViewState["gmAltText"];

                return "Google Static Map";
            }
            set
            {
                ViewState["gmAltText"] = value;
            }
        }

        private GoogleStaticOverlayCollection gmcMarkers;
        /// <summary>
        /// Gets and sets the GoogleStaticOverlayCollection
        /// </summary>
        [Category("Data")]
        [Browsable(true)]
        [Description("Collection holding the overlays.")]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        public GoogleStaticOverlayCollection Overlays
        {
            get
            {
                // The collection is created lazily, so Overlays never returns null.
                if (gmcMarkers == null)
                    gmcMarkers = new GoogleStaticOverlayCollection();

                return gmcMarkers;
            }
            set
            {
                gmcMarkers = value;
            }
        }

        /// <summary>
        /// Gets or sets whether the control should automatically zoom to display all markers.
        /// </summary>
        [Category("Layout")]
        [Browsable(true)]
        [Description("Gets or sets whether to automatically zoom to displayed markers.")]
        [PersistenceMode(PersistenceMode.Attribute)]
        public bool ZoomToMarkers
        {
            get
            {
                return boolZoomTo;
            }
            set
            {
                boolZoomTo = value;
            }
        }

        /// <summary>
        /// Gets or Sets the language of the map.
        /// </summary>
        [Category("Layout")]
        [Browsable(true)]
        [Description("Gets or sets the language of the map text.")]
        public CultureInfo DisplayLanguage
        {
            get { return langDisp; }
            set { langDisp = value; }
        }

        private GoogleImageType imageFormat;
        /// <summary>
        /// Gets and Sets the ImageFormat for the map.
        /// </summary>
        [Category("Layout")]
        [Browsable(true)]
        [Description("Gets or sets the image format.")]
        [PersistenceMode(PersistenceMode.Attribute)]
        public GoogleImageType ImageFormat
        {
            get { return imageFormat; }
            set { imageFormat = value; }
        }

        private GoogleStaticMapType typeMap;
        /// <summary>
        /// Gets and Sets the Maptype for the map.
        /// </summary>
        [Category("Layout")]
        [Browsable(true)]
        [Description("Gets or sets the maptype")]
        [PersistenceMode(PersistenceMode.Attribute)]
        public GoogleStaticMapType MapType
        {
            get { return typeMap; }
            set { typeMap = value; }
        }

        private bool boolState;
        /// <summary>
        /// Gets or Sets wether the control should render the state information in order
        /// to preserve state accross page views.
        /// </summary>
        [Category("Data")]
        [Browsable(true)]
        [Description("Sets whether the control should render state information in order to preserve state across page views.")]
        [PersistenceMode(PersistenceMode.Attribute)]
        public bool PreserveState
        {
            get
            {
                return boolState;
            }
            set
            {
                boolState = value;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Gets the URL of the rendered map image.
        /// </summary>
        /// <returns></returns>
        public string GetMapURL()
        {
            // With ZoomToMarkers set, center and zoom are left empty. The span is sent only when
            // Zoom is 0 or less. The overlay string may contain "&path=" parts, which become
            // separate query parameters. The whole query is lower-cased before the key is
            // appended, so the key keeps its case. Example: ZoomToMarkers false, Zoom 5, 256 x 256
            // gives "...&zoom=5&size=256x256&...&span=&key=" followed by the key.
            return String.Format(
                "http://maps.google.com/staticmap?"
                + "center={0}"                      //coords 
                + "&zoom={1}"                       //zoomlevel
                + "&size={2}x{3}"                   //size
                + "&markers={4}"                    //markers
                + "&hl={5}"                         //language
                + "&format={6}"                     //format
                + "&maptype={7}"                    //maptype
                + "&span={8}"                       //span
                + "&key=",
                this.ZoomToMarkers ? String.Empty : this.Center.ToString("C"),
                this.ZoomToMarkers ? String.Empty : this.Zoom.ToString(),
                this.Width,
                this.Height,
                this.Overlays.RenderString(),
                this.langDisp.TwoLetterISOLanguageName.ToLowerInvariant(),
                this.imageFormat.ToString(),
                this.typeMap.ToString(),
                this.Zoom > 0 ? String.Empty : this.Span.ToString("C")
                ).ToLower() + this.GoogleKey;
        }

        #endregion

        #region Event Handling

        /// <summary>
        /// Simulates a click on the map on the specified point
        /// </summary>
        /// <param name="pointClicked"></param>
        public void DoClick(GooglePoint pointClicked)
        {
            // The event receives the current Center and Zoom. After a postback these were restored
            // from state in LoadPostData.
            if (Click != null)
                Click(this, new StaticMapClickEventArgs(pointClicked, Center, Zoom));
        }

        #endregion

        #region Lifecycle

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            // Initialization fails when ViewState is disabled on this control. CssClass and
            // AlternateText persist across postbacks only through ViewState.
            if (!this.EnableViewState)
                throw new Exception("Control requires ViewState to be enabled.");
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);

            // Registration happens on every request. An image input posts "name.x" and "name.y",
            // never the plain control key, so without it LoadPostData would not be called.
            Page.RegisterRequiresPostBack(this);
        }

        protected override void Render(HtmlTextWriter writer)
        {
            string url = this.GetMapURL();

            if (!String.IsNullOrEmpty(url))
            {
                // LoadPostData reads ClientID + "img.x" and ".y", so this name must stay in step
                // with those keys.
                writer.AddAttribute(HtmlTextWriterAttribute.Id, ClientID + "img");
                writer.AddAttribute(HtmlTextWriterAttribute.Name, ClientID + "img");
                writer.AddStyleAttribute("width", this.Width.ToString());
                writer.AddStyleAttribute("height", this.Height.ToString());
                writer.AddAttribute(HtmlTextWriterAttribute.Class, this.CssClass);
                writer.AddAttribute(HtmlTextWriterAttribute.Alt, this.AlternateText);
                writer.AddAttribute(HtmlTextWriterAttribute.Src, url);

                // The page renders an image input only when a Click handler exists, so clicks post
                // back coordinates. Otherwise it renders a plain img that never posts.
                if (Click != null)
                {
                    writer.AddAttribute(HtmlTextWriterAttribute.Type, "image");
                    writer.RenderBeginTag(HtmlTextWriterTag.Input);
                }
                else
                {
                    writer.RenderBeginTag(HtmlTextWriterTag.Img);
                }
                writer.RenderEndTag();

                // The hidden input carries the serialized control under ClientID + "state".
                // LoadPostData reads it by that name.
                if (boolState)
                {
                    writer.AddAttribute(HtmlTextWriterAttribute.Type, "hidden");
                    writer.AddAttribute(HtmlTextWriterAttribute.Id, ClientID + "state");
                    writer.AddAttribute(HtmlTextWriterAttribute.Name, ClientID + "state");
                    writer.AddAttribute(HtmlTextWriterAttribute.Value, MapUtils.Serialize(this, typeof(GoogleStaticMap)));
                    writer.RenderBeginTag(HtmlTextWriterTag.Input);
                    writer.RenderEndTag();
                }
            }
        }

        #endregion

        #region IPostBackDataHandler Members

        /// <summary>
        /// Gets coordinates if the map has been clicked
        /// </summary>
        /// <param name="postDataKey"></param>
        /// <param name="postCollection"></param>
        /// <returns></returns>
        public bool LoadPostData(string postDataKey, NameValueCollection postCollection)
        {
            int x;
            // A missing or malformed value leaves 0, which is treated as "no click".
            int.TryParse(postCollection[ClientID + "img.x"], out x);

            int y;
            int.TryParse(postCollection[ClientID + "img.y"], out y);

            // A click counts only when both coordinates are nonzero. For example, on a 256 x 256
            // map a click at (200, 50) is stored as (72, -78).
            if (x != 0 && y != 0)
                this.ptClicked = new GooglePoint(x - this.Width / 2, y - this.Height / 2);

            // Center and Zoom come back from the posted state before the Click event fires, so
            // handlers see the view the user clicked on.
            string state = postCollection[ClientID + "state"];
            if (!String.IsNullOrEmpty(state))
            {
                GoogleStaticMap oldMap = (GoogleStaticMap)MapUtils.DeSerialize(state, typeof(GoogleStaticMap));

                this.Center = oldMap.Center;
                this.Zoom = oldMap.Zoom;

                // When state is present, the result compares against the deserialized map's
                // ptClicked instead of using the nonzero check below.
                return oldMap.ptClicked.X != x && oldMap.ptClicked.Y != y;
            }

            // Without posted state, data counts as changed only when both coordinates are nonzero.
            return x != 0 && y != 0;
        }

        /// <summary>
        /// Fires click event when the map was clicked
        /// </summary>
        public void RaisePostDataChangedEvent()
        {
            DoClick(ptClicked);
        }

        #endregion

        #region AJax compatibility

        XmlSchema IXmlSerializable.GetSchema()
        {
            return null;
        }

        void IXmlSerializable.ReadXml(XmlReader reader)
        {
            // The ReadElementContentAs calls move past their element themselves. Only the default
            // branch and non-start nodes need an explicit Read to advance. Empty elements are
            // skipped, so those fields keep their defaults.
            while (!reader.EOF)
            {
                if (reader.IsStartElement() && !reader.IsEmptyElement)
                {
                    switch (reader.Name)
                    {
                        case "Coords":
                            // This uses the same "C" format that WriteXml produces.
                            gllCenter = GoogleLatLng.Parse(reader.ReadElementContentAsString());
                            break;
                        case "Zoom":
                            intZoom = reader.ReadElementContentAsInt();
                            break;
                        case "Span":
                            // Only a depth-1 child whose Type attribute names GoogleSpan or a
                            // subclass is deserialized. Other children are skipped.
                            XmlReader spanReader = reader.ReadSubtree();
                            while (!spanReader.EOF)
                            {
                                if (spanReader.IsStartElement() && spanReader.Depth == 1 && !spanReader.IsEmptyElement)
                                {
                                    if (!String.IsNullOrEmpty(spanReader["Type"]))
                                    {
                                        Type type = Type.GetType(spanReader["Type"]);
                                        if (type != null && typeof(GoogleSpan).IsAssignableFrom(type))
                                            gsSpan = (GoogleSpan)new XmlSerializer(type).Deserialize(spanReader.ReadSubtree());
                                        else
                                            spanReader.Read();
                                    }
                                    else
                                        spanReader.Read();
                                }
                                else
                                    spanReader.Read();
                            }
                            break;
                        case "ZoomTo":
                            boolZoomTo = reader.ReadElementContentAsBoolean();
                            break;
                        case "Width":
                            // Width and Height are assigned to the fields directly, so stored
                            // values bypass the 0 to 512 clamp.
                            intWidth = reader.ReadElementContentAsInt();
                            break;
                        case "Height":
                            intHeight = reader.ReadElementContentAsInt();
                            break;
                        case "Culture":
                            // The culture name is the one written from langDisp.Name. An unknown
                            // name makes GetCultureInfo throw.
                            langDisp = CultureInfo.GetCultureInfo(reader.ReadElementContentAsString());
                            break;
                        case "Format":
                            // Enums are stored as their byte value, matching the casts in
                            // WriteXml. Reordering enum members changes the meaning of saved
                            // state.
                            imageFormat = (GoogleImageType)(byte)reader.ReadElementContentAsInt();
                            break;
                        case "MapType":
                            typeMap = (GoogleStaticMapType)(byte)reader.ReadElementContentAsInt();
                            break;
                        case "State":
                            boolState = reader.ReadElementContentAsBoolean();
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
            return;
        }

        void IXmlSerializable.WriteXml(XmlWriter writer)
        {
            // The Type attribute carries the assembly-qualified name so readers can look up the
            // concrete type.
            writer.WriteAttributeString("Type", this.GetType().AssemblyQualifiedName);

            writer.WriteElementString("Coords", gllCenter.ToString("C"));
            writer.WriteStartElement("Zoom");
            writer.WriteValue(intZoom);
            writer.WriteEndElement();

            // Span is written only when it was set or read. After reading, a missing Span leaves
            // the field null, and the getter then creates a default.
            if (gsSpan != null)
            {
                writer.WriteStartElement("Span");
                new XmlSerializer(typeof(GoogleSpan)).Serialize(writer, gsSpan);
                writer.WriteEndElement();
            }

            writer.WriteStartElement("ZoomTo");
            writer.WriteValue(boolZoomTo);
            writer.WriteEndElement();

            writer.WriteStartElement("Width");
            writer.WriteValue(intWidth);
            writer.WriteEndElement();

            writer.WriteStartElement("Height");
            writer.WriteValue(intHeight);
            writer.WriteEndElement();

            writer.WriteElementString("Culture", langDisp.Name);
            writer.WriteStartElement("Format");
            writer.WriteValue((byte)imageFormat);
            writer.WriteEndElement();

            writer.WriteStartElement("MapType");
            writer.WriteValue((byte)typeMap);
            writer.WriteEndElement();

            writer.WriteStartElement("State");
            writer.WriteValue(boolState);
            writer.WriteEndElement();
        }

        #endregion
    }
}
