using System.Text;

namespace Tellelin.Map
{
    /// <summary>
    /// Event arguments specific to the Marker Dragged event.
    /// </summary>
    public class MarkerDraggedEventArgs : MapEventArgs
    {
        /// <summary>
        /// Immutable data for a marker drag: the marker together with its start and end positions.
        /// </summary>
        GoogleMarker gmDragged;
        GoogleLatLng gllFrom;
        GoogleLatLng gllTo;
        /// <summary>
        /// Shows the marker that was dragged.
        /// </summary>
        public GoogleMarker Marker
        {
            get { return gmDragged; }
        }

        /// <summary>
        /// Shows the original LatLng of the Marker.
        /// </summary>
        public GoogleLatLng From
        {
            get { return gllFrom; }
        }
        /// <summary>
        /// Shows the final LatLng of the Marker.
        /// </summary>
        public GoogleLatLng To
        {
            get { return gllTo; }
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public MarkerDraggedEventArgs(GoogleMap map, GoogleMarker marker, GoogleLatLng from, GoogleLatLng to, StringBuilder mapCommand)
            : base(map, mapCommand)
        {
            gmDragged = marker;
            gllFrom = from;
            gllTo = to;
        }
    }

}
