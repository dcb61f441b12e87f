using System;
using System.Text;
using System.Web.UI;

namespace Tellelin.Map
{
    /// <summary>
    /// Client-side script run on the events of a polyline or polygon. Each handler is the body of
    /// a function bound with GEvent.addListener.
    /// </summary>
    [Serializable]
    [PersistenceMode(PersistenceMode.Attribute)]
    public sealed class PolylineClientSideHandlers
    {
        private string strClick;
        private string strLineUpdated;
        private string strEndLine;
        private string strCancelLine;
        private string strMouseOver;
        private string strMouseOut;
        private string strRemove;
        private string strVisibility;

        [PersistenceMode(PersistenceMode.Attribute)]
        public string OnClick { get { return strClick ?? string.Empty; } set { strClick = value; } }
        [PersistenceMode(PersistenceMode.Attribute)]
        public string OnLineUpdated { get { return strLineUpdated ?? string.Empty; } set { strLineUpdated = value; } }
        [PersistenceMode(PersistenceMode.Attribute)]
        public string OnEndLine { get { return strEndLine ?? string.Empty; } set { strEndLine = value; } }
        [PersistenceMode(PersistenceMode.Attribute)]
        public string OnCancelLine { get { return strCancelLine ?? string.Empty; } set { strCancelLine = value; } }
        [PersistenceMode(PersistenceMode.Attribute)]
        public string OnMouseOver { get { return strMouseOver ?? string.Empty; } set { strMouseOver = value; } }
        [PersistenceMode(PersistenceMode.Attribute)]
        public string OnMouseOut { get { return strMouseOut ?? string.Empty; } set { strMouseOut = value; } }
        [PersistenceMode(PersistenceMode.Attribute)]
        public string OnRemove { get { return strRemove ?? string.Empty; } set { strRemove = value; } }
        [PersistenceMode(PersistenceMode.Attribute)]
        public string OnVisibilityChanged { get { return strVisibility ?? string.Empty; } set { strVisibility = value; } }

        /// <summary>
        /// Script that binds each handler that is set to the overlay's event.
        /// </summary>
        public string RenderString(GoogleMap Map, GoogleOverlay Overlay)
        {
            StringBuilder sb = new StringBuilder();
            string id = Overlay.ClientSideID(Map);
            Bind(sb, id, "click", strClick);
            Bind(sb, id, "lineupdated", strLineUpdated);
            Bind(sb, id, "endline", strEndLine);
            Bind(sb, id, "cancelline", strCancelLine);
            Bind(sb, id, "mouseover", strMouseOver);
            Bind(sb, id, "mouseout", strMouseOut);
            Bind(sb, id, "remove", strRemove);
            Bind(sb, id, "visibilitychanged", strVisibility);
            return sb.ToString();
        }

        private static void Bind(StringBuilder sb, string ID, string Event, string Script)
        {
            if (!string.IsNullOrEmpty(Script))
                sb.AppendFormat("GEvent.addListener({0}, \"{1}\", function() {{ {2} }}); ", ID, Event, Script);
        }
    }
}
