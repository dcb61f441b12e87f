using System;
using System.Web.UI;

namespace Tellelin.Map.Controls
{
    /// <summary>
    /// The base of the controls shown on a map (zoom, map type, overview and custom controls).
    /// </summary>
    [Serializable]
    public abstract class GoogleControl
    {
        private string strID;
        private GoogleControlPosition posPosition;

        [PersistenceMode(PersistenceMode.Attribute)]
        public string ID
        {
            get { return strID; }
            set { strID = value; }
        }

        /// <summary>
        /// Where the control sits on the map; null leaves it at the control's default place.
        /// </summary>
        [PersistenceMode(PersistenceMode.InnerProperty)]
        public virtual GoogleControlPosition Position
        {
            get { return posPosition; }
            set { posPosition = value; }
        }

        public abstract string ClientSideID(GoogleMap Map);
        public abstract string RenderString(GoogleMap Map);
    }
}
