/*
 * Holds script snippets for marker events and turns each non-empty one into a GEvent.addListener
 * call bound to the marker's script variable. Each property stores raw script text and reads back
 * an empty string when unset, so callers never see null. The IXmlSerializable members store each
 * non-empty snippet as its own element and leave unset ones out, so a snippet that is empty or
 * missing comes back unset.
 */
using System;
using System.Text;

namespace Tellelin.Map
{
    [Serializable]
    [System.Web.UI.PersistenceMode(System.Web.UI.PersistenceMode.Attribute)]
    public sealed class MarkerClientSideHandlers : System.Xml.Serialization.IXmlSerializable
    {
        public MarkerClientSideHandlers()
        { }

        /// <summary>
        /// Twelve handler texts, each null until set; RenderString and WriteXml read these fields
        /// directly and treat null and empty alike.
        /// </summary>
        private string strClick;
        private string strDblClick;
        private string strDragStart;
        private string strDragEnd;
        private string strDrag;
        private string strMouseOver;
        private string strMouseOut;
        private string strMouseUp;
        private string strMouseDown;
        private string strIWOpen;
        private string strIWClose;
        private string strRemove;

        /// <summary>
        /// Script for the marker's dragstart event, stored in XML as DragStart.
        /// </summary>
        [System.Web.UI.PersistenceMode(System.Web.UI.PersistenceMode.Attribute)]
        public string OnDragStart
        {
            get
            {
                // Null and empty both read back as string.Empty; every getter in this class
                // applies the same check.
                if(!string.IsNullOrEmpty(strDragStart))
                {
                    return strDragStart;
                }
                return string.Empty;
            }
            set
            {
                strDragStart = value;
            }
        }
        /// <summary>
        /// Script for the click event, stored as Click; the text is used as the body of a
        /// parameterless function, so it should be statements such as alert(1);.
        /// </summary>
        [System.Web.UI.PersistenceMode(System.Web.UI.PersistenceMode.Attribute)]
        public string OnClick
        {
            get
            {
                if(!string.IsNullOrEmpty(strClick))
                {
                    return strClick;
                }
                return string.Empty;
            }
            set
            {
                strClick = value;
            }
        }
        /// <summary>
        /// Script for the dblclick event, stored as DblClick.
        /// </summary>
        [System.Web.UI.PersistenceMode(System.Web.UI.PersistenceMode.Attribute)]
        public string OnDoubleClick
        {
            get
            {
                if(!string.IsNullOrEmpty(strDblClick))
                {
                    return strDblClick;
                }
                return string.Empty;
            }
            set
            {
                strDblClick = value;
            }
        }
        /// <summary>
        /// Script for the drag event, fired while the marker moves, stored as Drag.
        /// </summary>
        [System.Web.UI.PersistenceMode(System.Web.UI.PersistenceMode.Attribute)]
        public string OnDrag
        {
            get
            {
                if(!string.IsNullOrEmpty(strDrag))
                {
                    return strDrag;
                }
                return string.Empty;
            }
            set
            {
                strDrag = value;
            }
        }
        /// <summary>
        /// Script for the dragend event, stored as DragEnd.
        /// </summary>
        [System.Web.UI.PersistenceMode(System.Web.UI.PersistenceMode.Attribute)]
        public string OnDragEnd
        {
            get
            {
                if(!string.IsNullOrEmpty(strDragEnd))
                {
                    return strDragEnd;
                }
                return string.Empty;
            }
            set
            {
                strDragEnd = value;
            }
        }
        /// <summary>
        /// Script for the mouseover event, stored as MouseOver.
        /// </summary>
        [System.Web.UI.PersistenceMode(System.Web.UI.PersistenceMode.Attribute)]
        public string OnMouseOver
        {
            get
            {
                if(!string.IsNullOrEmpty(strMouseOver))
                {
                    return strMouseOver;
                }
                return string.Empty;
            }
            set
            {
                strMouseOver = value;
            }
        }
        /// <summary>
        /// Script for the mouseout event, stored as MouseOut.
        /// </summary>
        [System.Web.UI.PersistenceMode(System.Web.UI.PersistenceMode.Attribute)]
        public string OnMouseOut
        {
            get
            {
                if(!string.IsNullOrEmpty(strMouseOut))
                {
                    return strMouseOut;
                }
                return string.Empty;
            }
            set
            {
                strMouseOut = value;
            }
        }
        /// <summary>
        /// Script for the mouseup event, stored as MouseUp.
        /// </summary>
        [System.Web.UI.PersistenceMode(System.Web.UI.PersistenceMode.Attribute)]
        public string OnMouseUp
        {
            get
            {
                if(!string.IsNullOrEmpty(strMouseUp))
                {
                    return strMouseUp;
                }
                return string.Empty;
            }
            set
            {
                strMouseUp = value;
            }
        }
        /// <summary>
        /// Script for the mousedown event, stored as MouseDown.
        /// </summary>
        [System.Web.UI.PersistenceMode(System.Web.UI.PersistenceMode.Attribute)]
        public string OnMouseDown
        {
            get
            {
                if(!string.IsNullOrEmpty(strMouseDown))
                {
                    return strMouseDown;
                }
                return string.Empty;
            }
            set
            {
                strMouseDown = value;
            }
        }
        /// <summary>
        /// Script for the remove event, stored as Remove.
        /// </summary>
        [System.Web.UI.PersistenceMode(System.Web.UI.PersistenceMode.Attribute)]
        public string OnRemove
        {
            get
            {
                if(!string.IsNullOrEmpty(strRemove))
                {
                    return strRemove;
                }
                return string.Empty;
            }
            set
            {
                strRemove = value;
            }
        }
        /// <summary>
        /// Script for the infowindowopen event, stored under the shorter name IWOpen.
        /// </summary>
        [System.Web.UI.PersistenceMode(System.Web.UI.PersistenceMode.Attribute)]
        public string OnInfoWindowOpen
        {
            get
            {
                if(!string.IsNullOrEmpty(strIWOpen))
                {
                    return strIWOpen;
                }
                return string.Empty;
            }
            set
            {
                strIWOpen = value;
            }
        }
        /// <summary>
        /// Script for the infowindowclose event, stored under the shorter name IWClose.
        /// </summary>
        [System.Web.UI.PersistenceMode(System.Web.UI.PersistenceMode.Attribute)]
        public string OnInfoWindowClose
        {
            get
            {
                if(!string.IsNullOrEmpty(strIWClose))
                {
                    return strIWClose;
                }
                return string.Empty;
            }
            set
            {
                strIWClose = value;
            }
        }

        public string RenderString(GoogleMap Map, GoogleMarker Marker)
        {
            // Listeners are added in a fixed order: click, dblclick, dragstart, dragend, drag,
            // mouseover, mouseout, mouseup, mousedown, infowindowopen, infowindowclose, remove.
            // With none set, the result is an empty string.
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            if (!string.IsNullOrEmpty(strClick))
                    sb.Append(string.Format("GEvent.addListener({0}, \"click\", function() {{ {1} }}); ", Marker.ClientSideID(Map), strClick));
            if (!string.IsNullOrEmpty(strDblClick))
                    sb.Append(string.Format("GEvent.addListener({0}, \"dblclick\", function() {{ {1} }}); ", Marker.ClientSideID(Map), strDblClick));
            if (!string.IsNullOrEmpty(strDragStart))
                    sb.Append(string.Format("GEvent.addListener({0}, \"dragstart\", function() {{ {1} }}); ", Marker.ClientSideID(Map), strDragStart));
            if (!string.IsNullOrEmpty(strDragEnd))
                    sb.Append(string.Format("GEvent.addListener({0}, \"dragend\", function() {{ {1} }}); ", Marker.ClientSideID(Map), strDragEnd));
            if (!string.IsNullOrEmpty(strDrag))
                    sb.Append(string.Format("GEvent.addListener({0}, \"drag\", function() {{ {1} }}); ", Marker.ClientSideID(Map), strDrag));
            if (!string.IsNullOrEmpty(strMouseOver))
                    sb.Append(string.Format("GEvent.addListener({0}, \"mouseover\", function() {{ {1} }}); ", Marker.ClientSideID(Map), strMouseOver));
            if (!string.IsNullOrEmpty(strMouseOut))
                    sb.Append(string.Format("GEvent.addListener({0}, \"mouseout\", function() {{ {1} }}); ", Marker.ClientSideID(Map), strMouseOut));
            if (!string.IsNullOrEmpty(strMouseUp))
                    sb.Append(string.Format("GEvent.addListener({0}, \"mouseup\", function() {{ {1} }}); ", Marker.ClientSideID(Map), strMouseUp));
            if (!string.IsNullOrEmpty(strMouseDown))
                    sb.Append(string.Format("GEvent.addListener({0}, \"mousedown\", function() {{ {1} }}); ", Marker.ClientSideID(Map), strMouseDown));
            if (!string.IsNullOrEmpty(strIWOpen))
                    sb.Append(string.Format("GEvent.addListener({0}, \"infowindowopen\", function() {{ {1} }}); ", Marker.ClientSideID(Map), strIWOpen));
            if (!string.IsNullOrEmpty(strIWClose))
                    sb.Append(string.Format("GEvent.addListener({0}, \"infowindowclose\", function() {{ {1} }}); ", Marker.ClientSideID(Map), strIWClose));
            if (!string.IsNullOrEmpty(strRemove))
                    sb.Append(string.Format("GEvent.addListener({0}, \"remove\", function() {{ {1} }}); ", Marker.ClientSideID(Map), strRemove));
            return sb.ToString();
        }

        System.Xml.Schema.XmlSchema System.Xml.Serialization.IXmlSerializable.GetSchema()
        {
            return null;
        }

        void System.Xml.Serialization.IXmlSerializable.ReadXml(System.Xml.XmlReader reader)
        {
            while(!reader.EOF)
            {
                // Empty elements are passed over, so a self-closed Click element leaves strClick
                // as it was; non-empty direct children are read by name, and anything else is
                // stepped over one node at a time.
                if(reader.IsStartElement() && reader.Depth == 1 && !reader.IsEmptyElement)
                {
                    switch(reader.Name)
                    {
                        case "Click":
                            strClick = reader.ReadElementContentAsString();
                            break;
                        case "DblClick":
                            strDblClick = reader.ReadElementContentAsString();
                            break;
                        case "DragStart":
                            strDragStart = reader.ReadElementContentAsString();
                            break;
                        case "DragEnd":
                            strDragEnd = reader.ReadElementContentAsString();
                            break;
                        case "Drag":
                            strDrag = reader.ReadElementContentAsString();
                            break;
                        case "MouseOver":
                            strMouseOver = reader.ReadElementContentAsString();
                            break;
                        case "MouseOut":
                            strMouseOut = reader.ReadElementContentAsString();
                            break;
                        case "MouseUp":
                            strMouseUp = reader.ReadElementContentAsString();
                            break;
                        case "MouseDown":
                            strMouseDown = reader.ReadElementContentAsString();
                            break;
                        // IWOpen and IWClose feed the info window open and close handlers,
                        // matching the names WriteXml uses.
                        case "IWOpen":
                            strIWOpen = reader.ReadElementContentAsString();
                            break;
                        case "IWClose":
                            strIWClose = reader.ReadElementContentAsString();
                            break;
                        case "Remove":
                            strRemove = reader.ReadElementContentAsString();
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
            // The reader is closed at the end, so nothing further is read from it.
            reader.Close();
        }

        void System.Xml.Serialization.IXmlSerializable.WriteXml(System.Xml.XmlWriter writer)
        {
            // The Type attribute records the assembly-qualified class name on the element being
            // written.
            writer.WriteAttributeString("Type", GetType().AssemblyQualifiedName);
            
            // Unset handlers are left out, which matches the reader leaving absent elements unset.
            if (!string.IsNullOrEmpty(strClick))
                writer.WriteElementString("Click", strClick);
            if (!string.IsNullOrEmpty(strDblClick))
                writer.WriteElementString("DblClick", strDblClick);
            if (!string.IsNullOrEmpty(strDragStart))
                writer.WriteElementString("DragStart", strDragStart);
            if (!string.IsNullOrEmpty(strDragEnd))
                writer.WriteElementString("DragEnd", strDragEnd);
            if (!string.IsNullOrEmpty(strDrag))
                writer.WriteElementString("Drag", strDrag);
            if (!string.IsNullOrEmpty(strMouseOver))
                writer.WriteElementString("MouseOver", strMouseOver);
            if (!string.IsNullOrEmpty(strMouseOut))
                writer.WriteElementString("MouseOut", strMouseOut);
            if (!string.IsNullOrEmpty(strMouseUp))
                writer.WriteElementString("MouseUp", strMouseUp);
            if (!string.IsNullOrEmpty(strMouseDown))
                writer.WriteElementString("MouseDown", strMouseDown);
            if (!string.IsNullOrEmpty(strIWOpen))
                writer.WriteElementString("IWOpen", strIWOpen);
            if (!string.IsNullOrEmpty(strIWClose))
                writer.WriteElementString("IWClose", strIWClose);
            if (!string.IsNullOrEmpty(strRemove))
                writer.WriteElementString("Remove", strRemove);
        }
    }
}
