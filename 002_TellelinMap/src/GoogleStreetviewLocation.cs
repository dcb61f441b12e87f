using System.Web.UI;

namespace Tellelin.Map
{
    /// <summary>
    /// Structure used to capture streetview location data fired during the click event of the streetview overlay.
    /// </summary>
    public class GoogleStreetviewLocation
    {
        /// <summary>
        /// Latitude and longitude of object.
        /// </summary>
        public GoogleLatLng Latlng;
        /// <summary>
        /// Pov is Point of View.  It carries data relating to the orientation of the camera.
        /// </summary>
        public GooglePov Pov;
        /// <summary>
        /// Point of interest Description.
        /// </summary>
        public string Description;
        /// <summary>
        /// Google unique ID of the pano
        /// </summary>
        public string PanoId;
        /// <summary>
        /// ID for street in which pano is located.
        /// </summary>
        public string StreetRange;
    }
}
