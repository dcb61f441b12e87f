using System.Collections.Generic;
using System.Drawing;
using Tellelin.Map;
using Tellelin.Map.Controls;
using Tellelin.Map.CustomMaps;
using Xunit;

namespace VALREREL.ZenneLor.Tests.Map
{
    /// <summary>
    /// The map control on a page: its HTML, its start-up script and the script-builder calls.
    /// </summary>
    public class GoogleMapRenderTests
    {
        /// <summary>
        /// A KML layer that, while active, stands in for the marker it covers.
        /// </summary>
        public sealed class KmlGroup : GoogleGeoXml, IGroupOverlay
        {
            private readonly GoogleOverlay covered;
            public KmlGroup() { }
            public KmlGroup(string ID, string URL, GoogleOverlay Covered) : base(ID, URL) { covered = Covered; }
            public bool Active { get { return true; } }
            public GoogleOverlay Coverage { get { return covered; } }
        }

        [Fact]
        public void PageRendersTheMapsFieldsAndStartupScript()
        {
            GoogleMap map = new GoogleMap("key");
            map.ID = "map";
            map.Options.MapTypes.Add(new GoogleSkyMap());
            map.Overlays.Add(new GoogleMarker("m1", 48.14, 11.58));
            map.Overlays.Add(new GooglePolyline("p1", new List<GoogleLatLng> { new GoogleLatLng(1, 2), new GoogleLatLng(3, 4) }, Color.Red, 2));
            map.MapControls.Add(new GoogleLargeMapControl("large"));
            map.MapControls.Add(new GoogleSmallZoomControl("zoom", new GoogleControlPosition(GoogleControlAnchor.G_ANCHOR_TOP_LEFT, new GoogleSize(5, 6))));
            map.Icons.Add(new GoogleIcon("pin", "pin.png", new GoogleSize(20, 34), new GooglePoint(10, 34), new GooglePoint(10, 2)));

            string html = new MapPage(map).Get();

            Assert.Contains("<div id=\"map\" style=\"width:256px;height:256px;\">", html);
            foreach (string field in new[] { "lat", "lng", "zoom", "maptype", "mapoverlays", "options", "icons", "controls" })
                Assert.Contains("id=\"map" + field + "\" type=\"hidden\"", html);
            Assert.Contains("tellelin.map.map = new GMap2(docGet('map'), { \"logoPassive\": true, \"mapTypes\": [G_NORMAL_MAP, G_SATELLITE_MAP, G_HYBRID_MAP, G_SKY_VISIBLE_MAP] });", html);
            Assert.DoesNotContain("var G_SKY_VISIBLE_MAP", html);
            Assert.Contains("var mapmarkerm1 = new GMarker(new GLatLng(48.14, 11.58)); mapmarkerm1.ID = \"mapmarkerm1\"; maparrOv.push(mapmarkerm1); tellelin.map.map.addOverlay(mapmarkerm1);", html);
            Assert.Contains("var mappolylinep1 = new GPolyline([new GLatLng(1, 2), new GLatLng(3, 4)], \"#FF0000\", 2, 0.5);", html);
            Assert.Contains("tellelin.map.map.addControl(mapctrllarge);", html);
            Assert.Contains("tellelin.map.map.addControl(mapctrlzoom, new GControlPosition(G_ANCHOR_TOP_LEFT, new GSize(5, 6)));", html);
            Assert.Contains("maparrIc.push(", html);
            Assert.Contains("function mapCallServer(arg, context)", html);
        }

        [Fact]
        public void AjaxLoadingStartsTheLoaderForEveryMapAndAsksForVersion2()
        {
            GoogleMap map = new GoogleMap("key");
            map.ID = "map";
            GoogleMap current = new GoogleMap("key");
            current.ID = "current";
            current.Options.Version = CodeVersion.Current;

            string html = new MapPage(map, current).Get();

            Assert.Contains("function maploadMaps() { google.load(\"maps\", \"2\", { \"callback\" : mapRenderMap }); }", html);
            Assert.Contains("function currentloadMaps() { google.load(\"maps\", \"2.x\", { \"callback\" : currentRenderMap }); }", html);
            Assert.Contains("tellelin.map.initLoader(\"http://www.google.com/jsapi?key=key&callback=maploadMaps\")", html);
            Assert.Contains("tellelin.map.initLoader(\"http://www.google.com/jsapi?key=key&callback=currentloadMaps\")", html);
        }

        [Fact]
        public void CustomMapTypeRendersItsTileLayersAndCopyrights()
        {
            GoogleMap map = new GoogleMap("key");
            map.ID = "map";
            GoogleTileLayer tiles = new GoogleTileLayer("t", new List<string> { "http://127.0.0.1/tiles/" });
            GoogleCopyrightCollection copyrights = new GoogleCopyrightCollection();
            copyrights.ID = "cr";
            copyrights.Copyrights.Add(new GoogleCopyright { ID = 1, MinZoom = 2, Bounds = new GoogleBounds(-90, -180, 90, 180), CopyrightText = "(c) me" });
            tiles.Copyrights = copyrights;
            map.Options.MapTypes.Add(new CustomMapType("mine", new List<GoogleTileLayer> { tiles }, new MercatorProjection("mp", 21), "Mine", new GoogleMapTypeOptions()));

            string html = new MapPage(map).Get();

            Assert.Contains("var mapcmmine = null;", html);
            Assert.Contains("var cr = new GCopyrightCollection(''); cr.addCopyright(new GCopyright(1, 2, new GLatLngBounds(new GLatLng(-90, -180), new GLatLng(90, 180)), '(c) me')); ", html);
            Assert.Contains("mapcmmine = new GMapType([", html);
            Assert.Contains("\"mapTypes\": [G_NORMAL_MAP, G_SATELLITE_MAP, G_HYBRID_MAP, mapcmmine]", html);
        }

        [Fact]
        public void ActiveGroupOverlayIsAddedAsScriptInsteadOfWhatItCovers()
        {
            GoogleMap map = new GoogleMap("key");
            map.ID = "map";
            GoogleMarker covered = new GoogleMarker("m1", 1, 2);
            map.Overlays.Add(covered);
            map.Overlays.Add(new GoogleMarker("m2", 3, 4));
            map.Overlays.Add(new KmlGroup("k", "http://127.0.0.1/a.kml", covered));

            string html = new MapPage(map).Get();

            Assert.Contains("var mapggxk = new GGeoXml('http://127.0.0.1/a.kml'); mapggxk.ID = \"mapggxk\"; maparrOv.push(mapggxk); tellelin.map.map.addOverlay(mapggxk);", html);
            Assert.Contains("tellelin.map.map.addOverlay(mapmarkerm2);", html);
            Assert.DoesNotContain("addOverlay(mapmarkerm1)", html);
        }

        [Fact]
        public void ScriptBuildersGiveClientCalls()
        {
            GoogleMap map = new GoogleMap("key");
            map.ID = "map";
            GoogleMarker marker = new GoogleMarker("m1", 1.5, 2.5);
            GoogleLatLng here = new GoogleLatLng(10.25, -20.5);

            Assert.Equal("var mapmarkerm1 = new GMarker(new GLatLng(1.5, 2.5)); mapmarkerm1.ID = \"mapmarkerm1\"; maparrOv.push(mapmarkerm1); tellelin.map.map.addOverlay(mapmarkerm1); ", map.AddOverlay(marker, true));
            Assert.Same(marker, map.Overlays[0]);
            Assert.Equal("tellelin.map.map.setCenter(new GLatLng(10.25, -20.5)); ", map.SetCenter(here));
            Assert.Equal("tellelin.map.map.openInfoWindow(new GLatLng(10.25, -20.5), 'info'); ", map.OpenInfoWindow(here, "info"));
            Assert.Equal("tellelin.map.map.openInfoWindowTabs(new GLatLng(10.25, -20.5),[new GInfoWindowTab('One', 'It\\'s one'),new GInfoWindowTab('Two', 'b')]); ",
                map.OpenInfoWindowTabs(here, new[] { new GoogleInfoWindowTab("One", "It's one"), new GoogleInfoWindowTab("Two", "b") }));
            Assert.Equal("tellelin.map.map.panBy(new GSize(3, -4)); ", map.PanBy(3, -4));
            Assert.Equal("tellelin.map.map.setCenter(new GLatLng(1, 3), tellelin.map.map.getCurrentMapType().getBoundsZoomLevel(new GLatLngBounds(new GLatLng(0, 2), new GLatLng(2, 4)), tellelin.map.map.getSize())); ",
                map.ZoomToBounds(new GoogleBounds(0, 2, 2, 4)));
            Assert.Equal("tellelin.map.getItem('mapggxk', maparrOv).show(); ", new GoogleGeoXml("k", "a.kml").Show(map));
            Assert.Equal("mapCallServer('14|' + x,this); ", map.CreateMapCallback("x;", true));
        }

        public class MapHolder
        {
            public GoogleNormalMap Map = new GoogleNormalMap();
            public string After;
        }

        public class FlatProjection : MercatorProjection
        {
            public override string ToString() { return "FlatProjection()"; }
        }

        [Fact]
        public void MapTypesAndIconsComeBackFromTheirXml()
        {
            GoogleMap map = new GoogleMap("key");
            map.ID = "map";
            CustomMapType type = new CustomMapType("mine", new List<GoogleTileLayer>(), new MercatorProjection("mp", 18), "Mine", new GoogleMapTypeOptions());
            GoogleIcon icon = new GoogleIcon("pin", "pin.png", new GoogleSize(20, 34), new GooglePoint(10, 34), new GooglePoint(10, 2));
            icon.ImageMap = new[] { 0, 0, 20, 34 };
            MapHolder holder = new MapHolder { After = "after" };

            Assert.Contains("new GMercatorProjection(18), 'Mine'", RoundTrip(type).RenderString(map));
            Assert.Equal("mine", ((CustomMapType)Load("<CustomMapType><ID>mine</ID><MercatorProjection><ID>mp</ID></MercatorProjection></CustomMapType>", typeof(CustomMapType))).ID);
            Assert.Equal(icon.ImageMap, RoundTrip(icon).ImageMap);
            System.Xml.Serialization.XmlSerializer holderXml = new System.Xml.Serialization.XmlSerializer(typeof(MapHolder));
            System.IO.StringWriter written = new System.IO.StringWriter();
            holderXml.Serialize(written, holder);
            Assert.Equal("after", ((MapHolder)holderXml.Deserialize(new System.IO.StringReader(written.ToString()))).After);
        }

        [Fact]
        public void SettingsAtOtherThanTheirDefaultsComeBackFromTheirXml()
        {
            GooglePolygon shape = new GooglePolygon("g", new List<GoogleLatLng> { new GoogleLatLng(0, 0), new GoogleLatLng(0, 1), new GoogleLatLng(1, 1) });
            shape.BorderWidth = 3;

            Assert.Equal(3, RoundTrip(shape).BorderWidth);
            Assert.Equal(0, RoundTrip(new GooglePolygon("g")).BorderWidth);
            GoogleInfoWindowOptions options = RoundTrip(new GoogleInfoWindowOptions(new GoogleSatelliteMap(), 5));
            Assert.IsType<GoogleSatelliteMap>(options.MapType);
            Assert.Equal(5, options.ZoomLevel);
            CustomMapType type = new CustomMapType("mine", new List<GoogleTileLayer>(), new FlatProjection { NumZoomLevels = 5 }, "Mine", new GoogleMapTypeOptions());
            Assert.Equal(5, Assert.IsType<FlatProjection>(RoundTrip(type).Projection).NumZoomLevels);
        }

        [Fact]
        public void IconAddedIsRaisedOnceForANewIconAndOnceForAReplacedOne()
        {
            GoogleIconCollection icons = new GoogleIconCollection();
            List<string> added = new List<string>();
            icons.IconAdded += delegate(GoogleIcon icon) { added.Add(icon.ID); };

            icons.Add(new GoogleIcon { ID = "pin", Image = "pin.png" });
            icons.Add(new GoogleIcon { ID = "pin", Image = "other.png" });

            Assert.Equal(new[] { "pin", "pin" }, added.ToArray());
        }

        private static T RoundTrip<T>(T value)
        {
            return (T)Tellelin.Map.Accessories.MapUtils.DeSerialize(Tellelin.Map.Accessories.MapUtils.Serialize(value, typeof(T)), typeof(T));
        }

        [Fact]
        public void TextWithAnApostropheStaysInsideItsScriptString()
        {
            GoogleMap map = new GoogleMap("key");
            map.ID = "map";
            CustomMapType loaded = (CustomMapType)Load("<CustomMapType><ID>mine</ID><Name>Bob's</Name></CustomMapType>", typeof(CustomMapType));

            Assert.Contains("new GMercatorProjection(21), 'Bobs', {", loaded.RenderString(map));
            Assert.Contains("\"errorMessage\": 'Can\\u0027t load', ", new GoogleMapTypeOptions { ErrorMessage = "Can't load" }.ToString());
            Assert.StartsWith("var mapggxk = new GGeoXml('http://127.0.0.1/it\\u0027s.kml');", new GoogleGeoXml("k", "http://127.0.0.1/it's.kml").RenderString(map));
        }

        private static object Load(string xml, System.Type type)
        {
            System.Threading.Tasks.Task<object> read = System.Threading.Tasks.Task.Run(() =>
                Tellelin.Map.Accessories.MapUtils.DeSerialize(System.Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(xml)), type));
            Assert.True(read.Wait(10000), type.Name + " does not finish reading");
            return read.Result;
        }

        [Fact]
        public void SmallControlsPassOverAPositionWithoutAKnownType()
        {
            foreach (System.Type type in new[] { typeof(GoogleSmallMapControl), typeof(GoogleSmallZoomControl) })
                foreach (string attribute in new[] { "", " Type=\"Nowhere.Position\"" })
                {
                    GoogleControl control = (GoogleControl)Load("<" + type.Name + "><ID>c</ID><GoogleControlPosition" + attribute + "><Anchor>G_ANCHOR_TOP_LEFT</Anchor></GoogleControlPosition></" + type.Name + ">", type);
                    Assert.Equal("c", control.ID);
                    Assert.Null(control.Position);
                }
        }
    }
}
