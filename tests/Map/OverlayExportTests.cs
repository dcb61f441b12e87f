using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using Tellelin.Map;
using Tellelin.Map.Accessories;
using Xunit;

namespace VALREREL.ZenneLor.Tests.Map
{
    /// <summary>
    /// Overlays written as KML, WKT and GPX, KML read back from a URL, circles and encoded
    /// polylines, and the bounds rules.
    /// </summary>
    public class OverlayExportTests
    {
        private static GoogleOverlayCollection Overlays()
        {
            GoogleOverlayCollection overlays = new GoogleOverlayCollection();
            overlays.Add(new GoogleMarker("m1", 48.14, 11.58) { MarkerText = "Munich" });
            overlays.Add(new GooglePolyline("p1", new List<GoogleLatLng> { new GoogleLatLng(1, 2), new GoogleLatLng(3, 4) }));
            overlays.Add(new GooglePolygon("g1", new List<GoogleLatLng> { new GoogleLatLng(0, 0), new GoogleLatLng(0, 1), new GoogleLatLng(1, 1) }));
            return overlays;
        }

        [Fact]
        public void OverlaysExportAsKmlWktAndGpx()
        {
            GoogleOverlayCollection overlays = Overlays();
            GoogleMarker marker = (GoogleMarker)overlays[0];
            GooglePolyline line = (GooglePolyline)overlays[1];

            XmlDocument kml = new XmlDocument();
            kml.LoadXml(overlays.ToKML("Trip"));
            XmlNamespaceManager ns = new XmlNamespaceManager(kml.NameTable);
            ns.AddNamespace("k", "http://earth.google.com/kml/2.0");
            Assert.Equal("Trip", kml.SelectSingleNode("/k:kml/k:Folder/k:name", ns).InnerText);
            Assert.Equal(3, kml.SelectNodes("//k:Placemark", ns).Count);
            Assert.Equal("11.58,48.14,0", kml.SelectSingleNode("//k:Point/k:coordinates", ns).InnerText);
            Assert.Equal("2,1,0 4,3,0", kml.SelectSingleNode("//k:LineString/k:coordinates", ns).InnerText.Trim());

            Assert.Equal("POINT(11.58 48.14)", marker.ToWKT2D("m1", true));
            Assert.Equal("LINESTRING(2 1,4 3)", line.ToWKT2D("p1", true));
            Assert.Equal("LINESTRING(4 3,2 1)", line.ToWKT2DReversed("p1", true));
            Assert.Contains("<wpt lat=\"48.14\" lon=\"11.58\"><name>m1</name><desc>Munich</desc></wpt>", marker.ToGPX(true));
            Assert.Contains("<rte><name>p1</name><rtept lat=\"1\" lon=\"2\" /><rtept lat=\"3\" lon=\"4\" /></rte>", line.ToGPX(true));
        }

        [Fact]
        public void ApostrophesInOverlayNamesStayInsideTheirScriptStrings()
        {
            GoogleMap map = new GoogleMap("key");
            map.ID = "map";
            GoogleMarker marker = new GoogleMarker("m1", 1, 2);
            marker.Options.Name = "Joe's";
            marker.Options.Description = "Joe's place";
            GooglePolyline line = new GooglePolyline("p1", new List<GoogleLatLng> { new GoogleLatLng(1, 2), new GoogleLatLng(3, 4) });
            line.Options.Name = "Joe's way";

            Assert.Contains("\"description\": 'Joe\\u0027s place', \"name\": 'Joe\\u0027s', ", marker.RenderString(map));
            Assert.Contains("\"name\": 'Joe\\u0027s way',", line.RenderString(map));
        }

        [Fact]
        public void KmlColoursGoAlphaBlueGreenRed()
        {
            GooglePolyline line = new GooglePolyline("p", new List<GoogleLatLng> { new GoogleLatLng(1, 2), new GoogleLatLng(3, 4) }, System.Drawing.Color.Blue, 2, 1);
            GooglePolygon shape = new GooglePolygon("g", new List<GoogleLatLng> { new GoogleLatLng(0, 0), new GoogleLatLng(0, 1), new GoogleLatLng(1, 1) });
            shape.BorderColor = System.Drawing.Color.Blue;
            shape.FillColor = System.Drawing.Color.Red;
            shape.BorderOpacity = 1;
            shape.FillOpacity = 1;

            Assert.Contains("<color>ffff0000</color>", line.ToKML("p", false));
            Assert.Contains("<LineStyle><color>ffff0000</color>", shape.ToKML("g", false));
            Assert.Contains("<PolyStyle><color>ff0000ff</color>", shape.ToKML("g", false));
        }

        [Fact]
        public void KmlIsLoadedBackFromAUrl()
        {
            string path = Path.Combine(Path.GetTempPath(), "tellelin-" + Guid.NewGuid().ToString("N") + ".kml");
            File.WriteAllText(path, Overlays().ToKML("Trip"));
            try
            {
                string url = new Uri(path).AbsoluteUri;
                GoogleOverlayCollection loaded = new GoogleOverlayCollection(url, true);

                Assert.Equal(3, loaded.Count);
                Assert.Equal("48.14,11.58", Assert.IsType<GoogleMarker>(loaded[0]).Point.ToString("C"));
                Assert.Equal("3,4", Assert.IsType<GooglePolyline>(loaded[1]).Points[1].ToString("C"));
                Assert.Equal("1,1", Assert.IsType<GooglePolygon>(loaded[2]).Points[2].ToString("C"));
                Assert.Equal(3, System.Text.RegularExpressions.Regex.Matches(new GoogleGeoXml("k", url).ToKML("Trip", false), "<Placemark>").Count);
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void CirclePointsLieAtTheRadiusAndCloseTheRing()
        {
            GoogleLatLng center = new GoogleLatLng(48, 11);
            List<GoogleLatLng> circle = GooglePolygon.DrawCircle(center, 10, Units.Kilometers, 8);

            Assert.Equal(9, circle.Count);
            Assert.Equal(circle[0].ToString("C"), circle[8].ToString("C"));
            Assert.True(circle[0].Latitude > 48 && Math.Abs(circle[0].Longitude - 11) < 1e-9);
            Assert.True(circle[2].Longitude > 11 && Math.Abs(circle[2].Latitude - 48) < 0.01);
            foreach (GoogleLatLng p in circle)
                Assert.Equal(10, Distance(center, p), 6);
            Assert.Equal(10, Distance(center, GooglePolyline.DrawCircle(center, 10, Units.Miles, 4)[1]) / 1.609344, 3);
        }

        private static double Distance(GoogleLatLng a, GoogleLatLng b)
        {
            double r = Math.PI / 180;
            double h = Math.Pow(Math.Sin((b.Latitude - a.Latitude) * r / 2), 2)
                + Math.Cos(a.Latitude * r) * Math.Cos(b.Latitude * r) * Math.Pow(Math.Sin((b.Longitude - a.Longitude) * r / 2), 2);
            return 2 * 6371.0088 * Math.Asin(Math.Sqrt(h));
        }

        [Fact]
        public void EncodedPolylineHasTheKnownFormAndDecodesBack()
        {
            GooglePolyline line = new GooglePolyline("e", new List<GoogleLatLng> { new GoogleLatLng(38.5, -120.2), new GoogleLatLng(40.7, -120.95), new GoogleLatLng(43.252, -126.453) });

            string encoded = line.ToEncodedString();
            List<GoogleLatLng> back = GooglePolyline.ParseEncodedString(encoded);

            Assert.Equal("_p~iF~ps|U_ulLnnqC_mqNvxq`@", encoded);
            Assert.Equal(new[] { "38.5,-120.2", "40.7,-120.95", "43.252,-126.453" }, back.ConvertAll(p => p.ToString("C")).ToArray());
        }

        [Fact]
        public void BoundsGrowToTakeInPointsAndContainWhatLiesInside()
        {
            GoogleBounds bounds = GoogleBounds.EmptyBounds();
            bounds.Add(new GoogleLatLng(1, 5));
            bounds.Add(new GoogleLatLng(-2, 3));
            bounds.Add(new GoogleLatLng(0, 4));

            Assert.Equal("GLatLngBounds(new GLatLng(-2, 3), new GLatLng(1, 5))", bounds.ToString());
            Assert.Equal("-0.5,4", bounds.Center.ToString("C"));
            Assert.True(bounds.Contains(new GoogleMarker("in", -2, 5)));
            Assert.False(bounds.Contains(new GoogleMarker("out", 2, 4)));
            Assert.True(bounds.Contains(new GoogleBounds(0, 3.5, 1, 4)));
            Assert.False(bounds.Contains(new GoogleBounds(0, 3.5, 1, 6)));
            Assert.Equal("GLatLngBounds(new GLatLng(1, 2), new GLatLng(3, 4))", new GooglePolyline("p", new List<GoogleLatLng> { new GoogleLatLng(3, 2), new GoogleLatLng(1, 4) }).Bounds.ToString());
        }

        [Fact]
        public void MarkerLongitudeWrapsPast180()
        {
            Assert.Equal(-160, new GoogleMarker("m", 0, 200).Point.Longitude);
            Assert.Equal(170, new GoogleMarker("m", 0, -190).Point.Longitude);
            Assert.Equal(90, new GoogleMarker("m", 95, 0).Point.Latitude);
        }
    }
}
