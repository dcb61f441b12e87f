using System;
using System.Web.UI;

namespace Tellelin.Map
{
    /// <summary>
    /// Client-side script run when a street view client's lookups return; the result is in the
    /// variable "result".
    /// </summary>
    [Serializable]
    [PersistenceMode(PersistenceMode.Attribute)]
    public sealed class StreetviewClientClientSideHandlers
    {
        private string strNearest;
        private string strById;
        private string strNearestLatLng;

        [PersistenceMode(PersistenceMode.Attribute)]
        public string OnNearestPanoramaResult { get { return strNearest; } set { strNearest = value; } }
        [PersistenceMode(PersistenceMode.Attribute)]
        public string OnPanoramaByIdResult { get { return strById; } set { strById = value; } }
        [PersistenceMode(PersistenceMode.Attribute)]
        public string OnNearestPanoramaLatLngResult { get { return strNearestLatLng; } set { strNearestLatLng = value; } }
    }
}
