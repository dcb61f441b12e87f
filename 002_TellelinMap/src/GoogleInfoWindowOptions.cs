using System;
using System.Text;
using System.Web;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.Xml;
using Tellelin.Map.CustomMaps;

namespace Tellelin.Map
{
	/// <summary>
	/// Information window options.  Used to customize the appearance of the maximized window.
	/// </summary>
	[Serializable]
    public class GoogleInfoWindowOptions : IXmlSerializable
    {
        private GoogleMapType map;
        private int intTab = 0;
        private string strOpen = String.Empty;
        private string strClose = String.Empty;
        /// <summary>
        /// A zoom of -1 means "not set". RenderString emits zoom only when it is 0 or more, and
        /// WriteXml skips it only when it is exactly -1.
        /// </summary>
        private int intZoom = -1;
        /// <summary>
        /// A width of 0 means "use the default". RenderString then emits a maxWidth of 180.
        /// </summary>
        private int intWidth = 0;
        private int intHeight = 0;
        private bool boolNoPan = false;
        private bool boolNoClose = false;
        private string strMaxTitle = String.Empty;
        private string strMaxContent = String.Empty;

        /// <summary>
        /// Intializes a new instance of GoogleInfoWindowOptions.
        /// </summary>
        public GoogleInfoWindowOptions()
        {
        }

        /// <summary>
        /// Intializes a new instance of GoogleInfoWindowOptions using the specified values.
        /// </summary>
        public GoogleInfoWindowOptions(string MaxContent)
        {
            this.MaxContent = MaxContent;
        }

        /// <summary>
        /// Intializes a new instance of GoogleInfoWindowOptions using the specified values.
        /// </summary>
        public GoogleInfoWindowOptions(string MaxContent, bool SuppressMapPan)
        {
            // This constructor sets the field directly. The single-argument form goes through the
            // MaxContent property instead, and both have the same effect.
            strMaxContent = MaxContent;
            boolNoPan = SuppressMapPan;
        }


        /// <summary>
        /// Intializes a new instance of GoogleInfoWindowOptions using the specified values.
        /// </summary>
        public GoogleInfoWindowOptions(string MaxContent, bool SuppressMapPan, int Width)
        {
            strMaxContent = MaxContent;
            boolNoPan = SuppressMapPan;
            intWidth = Width;
        }

        /// <summary>
        /// Intializes a new instance of GoogleInfoWindowOptions using the specified values.
        /// </summary>
        public GoogleInfoWindowOptions(int Width, string MaxContent)
        {
            strMaxContent = MaxContent;
            intWidth = Width;
        }


        /// <summary>
        /// Intializes a new instance of GoogleInfoWindowOptions using the specified values.
        /// </summary>
        public GoogleInfoWindowOptions(GoogleMapType MapType)
        {
            map = MapType;
        }

        /// <summary>
        /// Intializes a new instance of GoogleInfoWindowOptions using the specified values.
        /// </summary>
        public GoogleInfoWindowOptions(GoogleMapType MapType, string OpenFunction, string CloseFunction)
        {
            map = MapType;
            strOpen = OpenFunction;
            strClose = CloseFunction;

        }

        /// <summary>
        /// Intializes a new instance of GoogleInfoWindowOptions using the specified values.
        /// </summary>
        public GoogleInfoWindowOptions(int Width)
        {
            intWidth = Width;
        }

        /// <summary>
        /// Intializes a new instance of GoogleInfoWindowOptions using the specified values.
        /// </summary>
        public GoogleInfoWindowOptions(string OpenFunction, string CloseFunction,  int Width)
        {
            intWidth = Width;
            strOpen = OpenFunction;
            strClose = CloseFunction;
        }

        /// <summary>
        /// Intializes a new instance of GoogleInfoWindowOptions using the specified values.
        /// </summary>
        public GoogleInfoWindowOptions(int SelectedTab, int Width)
        {
            intTab = SelectedTab;
            intWidth = Width;
        }

        /// <summary>
        /// Intializes a new instance of GoogleInfoWindowOptions using the specified values.
        /// </summary>
        public GoogleInfoWindowOptions(int SelectedTab, string OpenFunction, string CloseFunction, int Width)
        {
            intTab = SelectedTab;
            intWidth = Width;
            strOpen = OpenFunction;
            strClose = CloseFunction;
        }

        /// <summary>
        /// Intializes a new instance of GoogleInfoWindowOptions using the specified values.
        /// </summary>
        public GoogleInfoWindowOptions(GoogleMapType MapType, int Zoom)
        {
            map = MapType;
            intZoom = Zoom;
        }

        /// <summary>
        /// Intializes a new instance of GoogleInfoWindowOptions using the specified values.
        /// </summary>
        public GoogleInfoWindowOptions(GoogleMapType MapType, int Zoom, string OpenFunction, string CloseFunction)
        {
            map = MapType;
            intZoom = Zoom;
            strOpen = OpenFunction;
            strClose = CloseFunction;
        }

        /// <summary>
        /// Intializes a new instance of GoogleInfoWindowOptions using the specified values.
        /// </summary>
        public GoogleInfoWindowOptions(GoogleMapType MapType, int Zoom, int Width)
        {
            map = MapType;
            intZoom = Zoom;
            intWidth = Width;
        }


        /// <summary>
        /// Intializes a new instance of GoogleInfoWindowOptions using the specified values.
        /// </summary>
        public GoogleInfoWindowOptions(GoogleMapType MapType, int Zoom, string OpenFunction, string CloseFunction,  int Width)
        {
            map = MapType;
            intZoom = Zoom;
            intWidth = Width;
            strOpen = OpenFunction;
            strClose = CloseFunction;
        }

        /// <summary>
        /// Intializes a new instance of GoogleInfoWindowOptions using the specified values.
        /// </summary>
        public GoogleInfoWindowOptions(bool SuppressMapPan)
        {
            boolNoPan = SuppressMapPan;
        }

        /// <summary>
        /// Intializes a new instance of GoogleInfoWindowOptions using the specified values.
        /// </summary>
        public GoogleInfoWindowOptions(GoogleMapType MapType, bool SuppressMapPan)
        {
            map = MapType;
            boolNoPan = SuppressMapPan;
        }

        /// <summary>
        /// Determines whether the info window will close if the user clicks anywhere on the map.
        /// </summary>
        bool NoCloseOnClick
        {
            get
            {
                return boolNoClose;
            }
            set
            {
                boolNoClose = value;
            }
        }

        /// <summary>
        /// Content property that is displayed when the info window is opened maximized.
        /// </summary>
        public string MaxContent
        {
            get
            {
                return strMaxContent;
            }
            set
            {
                strMaxContent = value;
            }
        }

        public string MaxTitle
        {
            get
            {
                return strMaxTitle;
            }
            set
            {
                strMaxTitle = value;
            }
        }

        /// <summary>
        /// Controls the type of map that is applied when the info window is opened maximized.
        /// </summary>
        public GoogleMapType MapType
        {
            get
            {
                return map;
            }
            set
            {
                map = value;
            }
        }

        /// <summary>
        /// Controls the zoom level that is applied when the info window is opened maximized.
        /// </summary>
        public int ZoomLevel
        {
            get
            {
                return intZoom;
            }
            set
            {
                intZoom = value;
            }
        }

        /// <summary>
        /// Controls the tab that will be displayed when the details are listes.  Zero based.
        /// </summary>
        public int SelectedTab
        {
            get
            {
                return intTab;
            }
            set
            {
                intTab = value;
            }
        }

        /// <summary>
        /// Controls the width of the maximized version of the window (in pixels).
        /// </summary>
        public int Width
        {
            get
            {
                return intWidth;
            }
            set
            {
                intWidth = value;
            }
        }

        /// <summary>
        /// Controls the height of the maximized version of the window (in pixels).
        /// </summary>
        public int Height
        {
            get
            {
                return intHeight;
            }
            set
            {
                intHeight = value;
            }
        }

        /// <summary>
        /// Determines whether the map will center on the info window when opened.
        /// </summary>
        public bool SuppressMapPan
        {
            get
            {
                return boolNoPan;
            }
            set
            {
                boolNoPan = value;
            }
        }

        /// <summary>
        /// Gets or sets the open function.
        /// </summary>
        public string OpenFunction
        {
            get
            {
                return strOpen;
            }
            set
            {
                strOpen = value;
            }
        }

        /// <summary>
        /// Gets or sets the close function.
        /// </summary>
        public string CloseFunction
        {
            get
            {
                return strClose;
            }
            set
            {
                strClose = value;
            }
        }

        #region internal methods
        /// <summary>
        /// Gets the client script of these instance.
        /// </summary>
        internal string RenderString(GoogleMap Map)
        {
            // The object literal is built by hand. Every optional entry ends in ", " so the
            // maxWidth entry, which is always present, can close the literal without a trailing
            // comma.
            StringBuilder script = new StringBuilder();
            script.Append("{ ");
            if (intTab != 0)
            {
                script.Append("\"selectedTab\": " + intTab.ToString() + ", ");
            }
            if (!String.IsNullOrEmpty(strMaxContent))
            {
                // Content and title go inside single quotes, escaped so that quotes and line
                // breaks in the text stay inside the string.
                script.Append(String.Format("\"maxContent\": '{0}', ", HttpUtility.JavaScriptStringEncode(strMaxContent)));
            }
            if (!String.IsNullOrEmpty(strMaxTitle))
            {
                script.Append(String.Format("\"maxTitle\" : '{0}', ", HttpUtility.JavaScriptStringEncode(strMaxTitle)));
            }

            // The map type is emitted only when both the rendering map and a map type are present.
            // Its client ID is inserted as a bare identifier.
            if (Map != null && map != null)
            {
                script.Append("\"mapType\": " + map.ClientSideID(Map) + ", ");
            }
            // A zoom of 0 is valid and is emitted. Only negative values are left out.
            if (intZoom >= 0)
            {
                script.Append("\"zoomLevel\": " + intZoom.ToString() + ", ");
            }
            if (!String.IsNullOrEmpty(strOpen))
            {
                // The open and close functions are written as raw script, such as a function name
                // or a literal, not as quoted strings.
                script.Append("\"onOpenFn\": " + strOpen + ", ");
            }
            if (!String.IsNullOrEmpty(strClose))
            {
                script.Append("\"onCloseFn\": " + strClose + ", ");
            }
            if (SuppressMapPan)
            {
                script.Append("\"suppressMapPan\": true, ");
            }
            if (intHeight > 0)
            {
                // The height entry also turns on autoScroll and ends with a comma, so the maxWidth
                // entry that follows still gives a valid literal.
                script.Append(String.Format("\"maxHeight\": {0}, \"autoScroll\": true,", intHeight.ToString()));
            }
            if (intWidth > 0)
            {
                // Width has no trailing comma because it is always the last entry. For example,
                // Width 300 gives "\"maxWidth\": 300 }", and Width 0 gives 180.
                script.Append("\"maxWidth\": " + intWidth.ToString());
            }
            else
            {
                script.Append("\"maxWidth\": 180");
            }
            script.Append(" }");
            return script.ToString();
        }
        #endregion

        #region IXmlSerializable Members

        System.Xml.Schema.XmlSchema IXmlSerializable.GetSchema()
        {
            return null;
        }

        /// <summary>
        /// Reads the specified information into this instance from an XML reader.
        /// </summary>
        void IXmlSerializable.ReadXml(System.Xml.XmlReader reader)
        {
            // The loop walks to the end of the stream and only takes direct children at depth 1.
            // This assumes the reader starts on this object's own element at depth 0.
            while (!reader.EOF)
            {
                if (reader.IsStartElement())
                {
                    // Nested elements, such as the contents of a serialized map type, are skipped
                    // one node at a time. The map type itself is read back by its Type attribute.
                    if (reader.Depth == 1)
                    {
                        if (!reader.IsEmptyElement)
                        {
                            switch (reader.Name)
                            {
                                case "Tab":
                                    // ReadElementContentAs* moves the reader past the element's
                                    // end, so these cases must not call Read again, or a sibling
                                    // would be skipped.
                                    intTab = reader.ReadElementContentAsInt();
                                    break;
                                case "Zoom":
                                    intZoom = reader.ReadElementContentAsInt();
                                    break;
                                case "Width":
                                    intWidth = reader.ReadElementContentAsInt();
                                    break;
                                case "Height":
                                    intHeight = reader.ReadElementContentAsInt();
                                    break;
                                case "NoPan":
                                    boolNoPan = reader.ReadElementContentAsBoolean();
                                    break;
                                case "Open":
                                    strOpen = reader.ReadElementContentAsString();
                                    break;
                                case "Close":
                                    strClose = reader.ReadElementContentAsString();
                                    break;
                                case "MaxTitle":
                                    strMaxTitle = reader.ReadElementContentAsString();
                                    break;
                                case "MaxContent":
                                    strMaxContent = reader.ReadElementContentAsString();
                                    break;
                                case "NoClose":
                                    boolNoClose = reader.ReadElementContentAsBoolean();
                                    break;
                                default:
                                    // The map type is written under its own class's element
                                    // name, with a Type attribute naming that class.
                                    Type type = string.IsNullOrEmpty(reader["Type"]) ? null : Type.GetType(reader["Type"]);
                                    if (type != null && typeof(GoogleMapType).IsAssignableFrom(type))
                                    {
                                        map = (GoogleMapType)new XmlSerializer(type).Deserialize(reader.ReadSubtree());
                                    }
                                    // Unknown elements are stepped into, not skipped as a whole.
                                    // Their children sit deeper than depth 1, so they are passed
                                    // over without being read.
                                    reader.Read();
                                    break;
                            }
                        }
                        else
                        {
                            // Empty elements keep their default values, so an empty element is not
                            // the same as false or 0.
                            reader.Read();
                        }
                    }
                    else
                    {
                        reader.Read();
                    }
                }
                else
                {
                    reader.Read();
                }
            }
            // The whole reader is closed here, so it cannot be used for anything after this object
            // is read.
            reader.Close();
        }

        /// <summary>
        /// Converts this instance into an XML representation via an XML writer.
        /// </summary>
        void IXmlSerializable.WriteXml(System.Xml.XmlWriter writer)
        {
            // The type attribute has to come before any child element, because attributes can only
            // be written while the start tag is still open.
            writer.WriteAttributeString("Type", this.GetType().AssemblyQualifiedName);

            if (map != null)
            {
                // The map type is serialized using its own runtime type, so each built-in type
                // writes its own Type attribute and ID.
                XmlSerializer serializer = new XmlSerializer(this.map.GetType());
                serializer.Serialize(writer, this.map);
            }

            if (intTab != 0)
            {
                writer.WriteStartElement("Tab");
                writer.WriteValue(intTab);
                writer.WriteEndElement();
            }
            // Zoom is written only when it differs from the -1 "not set" value, so reading it back
            // restores the same state.
            if (intZoom != -1)
            {
                writer.WriteStartElement("Zoom");
                writer.WriteValue(intZoom);
                writer.WriteEndElement();
            }
            if (intWidth != 0)
            {
                writer.WriteStartElement("Width");
                writer.WriteValue(intWidth);
                writer.WriteEndElement();
            }
            if (intHeight != 0)
            {
                writer.WriteStartElement("Height");
                writer.WriteValue(intHeight);
                writer.WriteEndElement();
            }

            if (boolNoClose)
            {
                writer.WriteStartElement("NoClose");
                writer.WriteValue(boolNoClose);
                writer.WriteEndElement();
            }

            // NoPan is always written, even when false, unlike the other settings, which are left
            // out at their defaults.
            writer.WriteStartElement("NoPan");
            writer.WriteValue(boolNoPan);
            writer.WriteEndElement();

            // Null and empty strings are both left out. When read back, either one becomes an
            // empty string.
            if (!String.IsNullOrEmpty(strOpen))
            {
                writer.WriteElementString("Open", strOpen);
            }
            if (!String.IsNullOrEmpty(strClose))
            {
                writer.WriteElementString("Close", strClose);
            }

            if (!String.IsNullOrEmpty(strMaxTitle))
            {
                writer.WriteElementString("MaxTitle", strMaxTitle);
            }
            if (!String.IsNullOrEmpty(strMaxContent))
            {
                writer.WriteElementString("MaxContent", strMaxContent);
            }
        }
        #endregion
    }
}
