using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Text.RegularExpressions;
using System.Web.UI;
using System.Xml;
using System.Xml.Serialization;
using Tellelin.Map;
using Tellelin.Map.Controls;
using Tellelin.Map.CustomMaps;
using Xunit;

namespace VALREREL.ZenneLor.Tests.Map
{
    /// <summary>
    /// The map's server events, raised by the client over ASP.NET callbacks, and its state kept
    /// across a postback in hidden fields.
    /// </summary>
    public class GoogleMapCallbackTests
    {
        private static GoogleMap NewMap()
        {
            GoogleMap map = new GoogleMap("key");
            map.ID = "map";
            return map;
        }

        private static string Callback(GoogleMap map, string argument)
        {
            ICallbackEventHandler handler = map;
            handler.RaiseCallbackEvent(argument);
            return handler.GetCallbackResult();
        }

        [Fact]
        public void ClickMoveZoomLoadAndRightClickEventsGetTheirValues()
        {
            GoogleMap map = NewMap();
            List<string> seen = new List<string>();
            map.Click += (s, e) => { seen.Add("click " + e.Point.ToString("C")); e.MapCommand = "a(); "; };
            map.MoveEnd += (s, e) => seen.Add("move " + e.Point.ToString("C") + " " + e.Bounds.ToString());
            map.ZoomChanged += (s, e) => seen.Add("zoom " + e.OldZoom + ">" + e.NewZoom + " " + e.Bounds.MaxLongitude);
            map.MapLoaded += (s, e) => seen.Add("load " + e.Point.ToString("C"));
            map.RightClick += (s, e) => seen.Add("right " + e.Pixel.X + "," + e.Pixel.Y + " " + e.Point.ToString("C"));
            map.MoveStart += (s, e) => seen.Add("start " + e.Point.ToString("C"));
            map.MapTypeChanged += (s, e) => seen.Add("type");
            map.Zooming += (s, e) => seen.Add("zooming");

            Assert.Equal("a(); ", Callback(map, "01|10.5|-20.25"));
            Callback(map, "03|1|2|0|1|2|3");
            Callback(map, "04|1|2");
            Callback(map, "05|3|4|0|1|2|3");
            Callback(map, "06");
            Callback(map, "12|0|0|2|4");
            Callback(map, "13");
            Callback(map, "16|15|25|1.5|2.5");

            Assert.Equal(new[] { "click 10.5,-20.25", "move 1,2 GLatLngBounds(new GLatLng(0, 1), new GLatLng(2, 3))", "start 1,2",
                "zoom 3>4 3", "type", "load 1,2", "zooming", "right 15,25 1.5,2.5" }, seen);
        }

        [Fact]
        public void OverlayEventsFindTheOverlayByItsClientSideID()
        {
            GoogleMap map = NewMap();
            GoogleMarker marker = new GoogleMarker("m1", 1, 2);
            map.Overlays.Add(marker);
            List<GoogleOverlay> clicked = new List<GoogleOverlay>();
            List<string> info = new List<string>();
            map.OverlayClick += (s, e) => clicked.Add(e.Overlay);
            map.OverlayAdded += (s, e) => info.Add("added " + e.OverlayID + " " + e.OverlayInfo);
            map.OverlayRemoved += (s, e) => info.Add("removed " + e.OverlayID);
            map.OverlaysCleared += (s, e) => info.Add("cleared");

            Callback(map, "02|mapmarkerm1");
            Callback(map, "02|other");
            Callback(map, "09|x|a|b");
            Callback(map, "10|x");
            Callback(map, "11");

            Assert.Same(marker, clicked[0]);
            Assert.IsType<UndefinedOverlay>(clicked[1]);
            Assert.Equal("other", clicked[1].ID);
            Assert.Equal(new[] { "added x ab", "removed x", "cleared" }, info);
        }

        [Fact]
        public void DraggedMarkerMovesAndTheNewStateIsSentBack()
        {
            GoogleMap map = NewMap();
            GoogleMarker marker = new GoogleMarker("m1", 1, 2);
            map.Overlays.Add(marker);
            MarkerDraggedEventArgs dragged = null;
            map.MarkerDragEnd += (s, e) => dragged = e;

            string result = Callback(map, "15|mapmarkerm1|3.5|4.5");

            Assert.Equal("1,2", dragged.From.ToString("C"));
            Assert.Equal("3.5,4.5", dragged.To.ToString("C"));
            Assert.Equal("3.5,4.5", marker.Point.ToString("C"));
            Assert.StartsWith("docGet('mapmapoverlays').value = '", result);
        }

        [Fact]
        public void ExternalCallbackReturnsTheHandlersResultAndUnknownCodesGiveOne()
        {
            GoogleMap map = NewMap();
            map.ExternalCallback += delegate(string argument, ref string result) { result = "got " + argument; };

            Assert.Equal("got hello", Callback(map, "14|hello"));
            Assert.Equal("got a|b|", Callback(map, "14|a|b|"));
            Assert.Equal("got |b", Callback(map, "14||b"));
            Assert.Equal("1", Callback(map, "99"));
        }

        [Fact]
        public void ApostrophesInCallbackScriptStayInsideTheirStrings()
        {
            GoogleMap map = NewMap();
            map.Click += (s, e) => e.MapCommand = GoogleLog.Write("Joe's") + map.OpenInfoWindowHTML(e.Point, "hi", new GoogleInfoWindowOptions { MaxTitle = "Joe's" });

            string result = Callback(map, "01|1|2");

            Assert.StartsWith("GLog.write('Joe\\u0027s'); ", result);
            Assert.Contains("\"maxTitle\" : 'Joe\\u0027s', ", result);
        }

        [Fact]
        public void StreetviewPovsAndHandlersReadBackOneAfterAnother()
        {
            GooglePov[] povs = (GooglePov[])ReadBack(new[] { new GooglePov(10, 5, 1), new GooglePov(20, 6, 2) });
            StreetviewPanoramaClientSideHandlers[] handlers = (StreetviewPanoramaClientSideHandlers[])ReadBack(new[] {
                new StreetviewPanoramaClientSideHandlers { OnError = "a();" }, new StreetviewPanoramaClientSideHandlers { OnError = "b();" } });

            Assert.Equal(new[] { 10.0, 20.0 }, new[] { povs[0].Yaw, povs[1].Yaw });
            Assert.Equal(new[] { "a();", "b();" }, new[] { handlers[0].OnError, handlers[1].OnError });
        }

        private static object ReadBack(object value)
        {
            XmlSerializer serializer = new XmlSerializer(value.GetType());
            StringWriter xml = new StringWriter();
            using (XmlWriter writer = XmlWriter.Create(xml, new XmlWriterSettings { Indent = true }))
                serializer.Serialize(writer, value);
            using (XmlReader reader = XmlReader.Create(new StringReader(xml.ToString())))
                return serializer.Deserialize(reader);
        }

        [Fact]
        public void PostbackRestoresOverlaysControlsOptionsAndHandlers()
        {
            GoogleMap map = NewMap();
            map.Latitude = 48.5;
            map.Longitude = 11.25;
            map.Zoom = 7;
            map.Overlays.Add(new GoogleMarker("m1", 1.5, 2.5) { MarkerText = "hi" });
            map.Overlays.Add(new GooglePolyline("p1", new List<GoogleLatLng> { new GoogleLatLng(1, 2), new GoogleLatLng(3, 4) }));
            map.Overlays.Add(new GooglePolygon("g1", new List<GoogleLatLng> { new GoogleLatLng(0, 0), new GoogleLatLng(0, 1), new GoogleLatLng(1, 1) }));
            map.MapControls.Add(new GoogleSmallZoomControl("zoom", new GoogleControlPosition(GoogleControlAnchor.G_ANCHOR_BOTTOM_LEFT, new GoogleSize(5, 6))));
            map.Options.Size = new GoogleSize(300, 200);
            map.Options.MapTypes.Add(new GoogleSkyMap());
            map.DefaultMap = map.Options.MapTypes[3];
            map.ClientSideHandlers.OnClick = "alert(1);";

            string html = MapPage.Render(map);
            NameValueCollection post = new NameValueCollection();
            foreach (Match m in Regex.Matches(html, "<input name=\"([^\"]*)\" id=\"[^\"]*\" type=\"hidden\" value=\"([^\"]*)\""))
                post[m.Groups[1].Value] = m.Groups[2].Value;
            post["mapmapdata"] = "Changed";

            GoogleMap back = NewMap();
            bool changed = false;
            back.DataChanged += () => changed = true;
            IPostBackDataHandler handler = back;
            Assert.True(handler.LoadPostData("map", post));
            handler.RaisePostDataChangedEvent();

            Assert.True(changed);
            Assert.Equal("48.5,11.25", back.Center.ToString("C"));
            Assert.Equal(7, back.Zoom);
            Assert.Equal(3, back.Overlays.Count);
            GoogleMarker marker = Assert.IsType<GoogleMarker>(back.Overlays[0]);
            Assert.Equal("1.5,2.5", marker.Point.ToString("C"));
            Assert.Equal("hi", marker.MarkerText);
            Assert.Equal("3,4", Assert.IsType<GooglePolyline>(back.Overlays[1]).Points[1].ToString("C"));
            Assert.Equal(3, Assert.IsType<GooglePolygon>(back.Overlays[2]).Points.Count);
            GoogleSmallZoomControl control = Assert.IsType<GoogleSmallZoomControl>(back.MapControls[0]);
            Assert.Equal("GControlPosition(G_ANCHOR_BOTTOM_LEFT, new GSize(5, 6))", control.Position.ToString());
            Assert.Equal("GSize(300, 200)", back.Options.Size.ToString());
            Assert.Equal(4, back.Options.MapTypes.Count);
            Assert.IsType<GoogleSkyMap>(back.Options.MapTypes[3]);
            Assert.IsType<GoogleSkyMap>(back.DefaultMap);
            Assert.Equal("alert(1);", back.ClientSideHandlers.OnClick);
        }
    }
}
