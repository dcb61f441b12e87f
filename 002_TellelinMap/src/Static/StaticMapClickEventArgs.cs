using System;

namespace Tellelin.Map.Static
{
    /// <summary>
    /// Event data of a click on a static map: the pixel clicked, as an offset from the image's
    /// centre, and the map's centre and zoom when it was clicked.
    /// </summary>
    public class StaticMapClickEventArgs : EventArgs
    {
        private GooglePoint gpClicked;
        private GoogleLatLng gllCenter;
        private int intZoom;

        public StaticMapClickEventArgs(GooglePoint pointClicked, GoogleLatLng center, int zoom)
        {
            gpClicked = pointClicked;
            gllCenter = center;
            intZoom = zoom;
        }

        public GooglePoint PointClicked
        {
            get { return gpClicked; }
        }

        public GoogleLatLng Center
        {
            get { return gllCenter; }
        }

        public int Zoom
        {
            get { return intZoom; }
        }
    }

    public delegate void StaticMapClickEventHandler(object sender, StaticMapClickEventArgs e);
}
