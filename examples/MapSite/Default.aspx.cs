using System;
using System.Collections.Generic;
using System.Configuration;
using System.Drawing;
using System.Web.UI;
using System.Web.UI.WebControls;
using Tellelin.Map;
using Tellelin.Map.Controls;
using Tellelin.Map.CustomMaps;
using Tellelin.Map.Static;
using Tellelin.WebControls;

namespace MapSite
{
    /// <summary>
    /// The example page: a map with markers, a line, an area, controls and a WMS layer, a static map,
    /// a sidebar and a street view panorama. Clicks and drags reach the server over callbacks and are
    /// answered with script that writes into the status line.
    /// </summary>
    public class DefaultPage : Page
    {
        protected GoogleMap map;
        protected Sidebar side;
        protected GoogleStaticMap staticmap;
        protected GoogleStreetviewPanorama pano;
        protected Literal status;

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            map.Click += MapClick;
            map.OverlayClick += OverlayClick;
            map.MarkerDragEnd += MarkerDragEnd;
            staticmap.Click += StaticMapClick;
            side.Click += delegate(GoogleOverlay o) { return o is GoogleMarker ? map.PanTo(((GoogleMarker)o).Point) : string.Empty; };
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Settings that no hidden field keeps across a postback.
            map.GoogleKey = staticmap.GoogleKey = pano.GoogleKey = "standin";
            staticmap.ZoomToMarkers = false;
            pano.Center = new GoogleLatLng(40.7127, -74.0059);
            staticmap.Overlays.Add(new GoogleStaticMarker("hall", new GoogleLatLng(40.7127, -74.0059), Color.Red, 'H', GoogleStaticMarkerSize.Mid));
            if (IsPostBack)
            {
                if (!IsCallback)
                    status.Text = "Posted back: centre " + map.Center.ToString("C") + ", zoom " + map.Zoom + ", " + map.Overlays.Count + " overlays.";
                return;
            }
            map.Center = new GoogleLatLng(40.7128, -74.006);
            map.Zoom = 13;

            GoogleMarker hall = new GoogleMarker("hall", 40.7127, -74.0059);
            hall.Options.Name = "City Hall";
            hall.ClientSideHandlers.OnClick = GoogleMarker.OpenInfoWindowHTML("<b>City Hall</b><br/>New York");
            map.Overlays.Add(hall);
            GoogleMarker pier = new GoogleMarker("pier", 40.7033, -74.017);
            pier.Options.Name = "Battery pier (drag me)";
            pier.Options.Draggable = true;
            pier.Options.UpdateAfterDrag = true;
            map.Overlays.Add(pier);
            map.Overlays.Add(new GooglePolyline("route", new List<GoogleLatLng> { hall.Point, new GoogleLatLng(40.708, -74.012), pier.Point }, Color.Blue, 4, 0.8));
            map.Overlays.Add(new GooglePolygon("park", new List<GoogleLatLng> { new GoogleLatLng(40.716, -73.999), new GoogleLatLng(40.72, -73.99), new GoogleLatLng(40.712, -73.985), new GoogleLatLng(40.716, -73.999) },
                Color.DarkGreen, 2, 0.9, Color.LightGreen, 0.5));

            map.MapControls.Add(new GoogleLargeMapControl("large"));
            map.MapControls.Add(new GoogleNormalMapTypeControl("types"));

            // A map type drawing the WMS server's layer over the normal map's tiles.
            WMSTileLayer wms = new WMSTileLayer("wms");
            wms.Layers = "streets";
            wms.BaseUrls.Add(ConfigurationManager.AppSettings["WmsUrl"]);
            wms.Opacity = 0.6;
            GoogleMapType wmsType = new CustomMapType("wms", new List<GoogleTileLayer> { new NormalMapTileLayer("normal"), wms },
                new MercatorProjection("merc", 18), "WMS", new GoogleMapTypeOptions());
            map.Options.MapTypes.Add(wmsType);
            map.DefaultMap = wmsType;

            staticmap.Center = map.Center;
            staticmap.Zoom = 12;

            status.Text = "Click the map, drag the pier marker or click the static map.";
        }

        private void MapClick(object sender, CoordinatesEventArgs e)
        {
            GoogleMarker added = new GoogleMarker("click" + map.Overlays.Count, e.Point);
            // Kept with the map's overlays: the answer then also brings their hidden field and the sidebar up to date.
            map.Overlays.StateChanged = true;
            e.MapCommand = map.AddOverlay(added, true) + Status("Server got a click at " + e.Point.ToString("C") + " and added marker " + added.ID + ".");
        }

        private void OverlayClick(object sender, OverlayEventArgs e)
        {
            e.MapCommand = Status(e.Overlay is UndefinedOverlay
                ? "Server knows no overlay " + e.Overlay.ID + "."
                : "Server got a click on " + e.Overlay.ID + ".");
        }

        private void MarkerDragEnd(object sender, MarkerDraggedEventArgs e)
        {
            e.MapCommand = Status("Server moved " + e.Marker.ID + " from " + e.From.ToString("C") + " to " + e.To.ToString("C") + ".");
        }

        private void StaticMapClick(object sender, StaticMapClickEventArgs e)
        {
            status.Text = "Static map clicked " + e.PointClicked.X + "," + e.PointClicked.Y + " px from its centre " + e.Center.ToString("C") + ".";
        }

        private static string Status(string text)
        {
            return "document.getElementById('status').innerHTML = '" + text + "'; ";
        }
    }
}
