using System;
using System.Collections.Generic;
using System.Text;
using System.Web.UI;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Tellelin.Map
{
    /// <summary>
    /// Client-side script run on the map's events. Each handler is the body of a function bound
    /// with GEvent.addListener; it is stored in the map's hidden field under the event's name.
    /// </summary>
    [Serializable]
    [PersistenceMode(PersistenceMode.Attribute)]
    public sealed class MapClientSideHandlers : IXmlSerializable
    {
        /// <summary>
        /// Handler script by client event name, in the order the events are bound.
        /// </summary>
        private static readonly string[] events = { "click", "dblclick", "movestart", "move", "moveend", "zoomend",
            "maptypechanged", "infowindowopen", "infowindowclose", "mouseover", "mouseout", "mousemove",
            "dragstart", "drag", "dragend", "load" };
        private Dictionary<string, string> handlers = new Dictionary<string, string>();

        public MapClientSideHandlers()
        {
        }

        private string Get(string Event)
        {
            string s;
            return handlers.TryGetValue(Event, out s) && !string.IsNullOrEmpty(s) ? s : string.Empty;
        }

        [PersistenceMode(PersistenceMode.Attribute)]
        public string OnClick { get { return Get("click"); } set { handlers["click"] = value; } }
        [PersistenceMode(PersistenceMode.Attribute)]
        public string OnDoubleClick { get { return Get("dblclick"); } set { handlers["dblclick"] = value; } }
        [PersistenceMode(PersistenceMode.Attribute)]
        public string OnMoveStart { get { return Get("movestart"); } set { handlers["movestart"] = value; } }
        [PersistenceMode(PersistenceMode.Attribute)]
        public string OnMove { get { return Get("move"); } set { handlers["move"] = value; } }
        [PersistenceMode(PersistenceMode.Attribute)]
        public string OnMoveEnd { get { return Get("moveend"); } set { handlers["moveend"] = value; } }
        [PersistenceMode(PersistenceMode.Attribute)]
        public string OnZoomEnd { get { return Get("zoomend"); } set { handlers["zoomend"] = value; } }
        [PersistenceMode(PersistenceMode.Attribute)]
        public string OnMapTypeChanged { get { return Get("maptypechanged"); } set { handlers["maptypechanged"] = value; } }
        [PersistenceMode(PersistenceMode.Attribute)]
        public string OnInfoWindowOpen { get { return Get("infowindowopen"); } set { handlers["infowindowopen"] = value; } }
        [PersistenceMode(PersistenceMode.Attribute)]
        public string OnInfoWindowClose { get { return Get("infowindowclose"); } set { handlers["infowindowclose"] = value; } }
        [PersistenceMode(PersistenceMode.Attribute)]
        public string OnMouseOver { get { return Get("mouseover"); } set { handlers["mouseover"] = value; } }
        [PersistenceMode(PersistenceMode.Attribute)]
        public string OnMouseOut { get { return Get("mouseout"); } set { handlers["mouseout"] = value; } }
        [PersistenceMode(PersistenceMode.Attribute)]
        public string OnMouseMove { get { return Get("mousemove"); } set { handlers["mousemove"] = value; } }
        [PersistenceMode(PersistenceMode.Attribute)]
        public string OnDragStart { get { return Get("dragstart"); } set { handlers["dragstart"] = value; } }
        [PersistenceMode(PersistenceMode.Attribute)]
        public string OnDrag { get { return Get("drag"); } set { handlers["drag"] = value; } }
        [PersistenceMode(PersistenceMode.Attribute)]
        public string OnDragEnd { get { return Get("dragend"); } set { handlers["dragend"] = value; } }
        [PersistenceMode(PersistenceMode.Attribute)]
        public string OnLoad { get { return Get("load"); } set { handlers["load"] = value; } }

        /// <summary>
        /// Script that binds each handler that is set to the map's event.
        /// </summary>
        public string RenderString(GoogleMap Map)
        {
            StringBuilder sb = new StringBuilder();
            foreach (string e in events)
            {
                if (!string.IsNullOrEmpty(Get(e)))
                    sb.AppendFormat("GEvent.addListener({0}, \"{1}\", function() {{ {2} }}); ", Map.ClientSideID, e, Get(e));
            }
            return sb.ToString();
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
                if (reader.IsStartElement() && reader.Depth == 1 && !reader.IsEmptyElement && Array.IndexOf(events, reader.Name) >= 0)
                    handlers[reader.Name] = reader.ReadElementContentAsString();
                else
                    reader.Read();
            }
            reader.Close();
        }

        void IXmlSerializable.WriteXml(XmlWriter writer)
        {
            writer.WriteAttributeString("Type", GetType().AssemblyQualifiedName);
            foreach (string e in events)
            {
                if (!string.IsNullOrEmpty(Get(e)))
                    writer.WriteElementString(e, Get(e));
            }
        }

        #endregion
    }
}
