using System.Collections.Generic;
using System.Collections.Specialized;
using System.Drawing;
using System.Globalization;
using System.Text.RegularExpressions;
using Tellelin.Map;
using Tellelin.Map.Accessories;
using Tellelin.Map.Static;
using Xunit;

namespace VALREREL.ZenneLor.Tests.Map
{
    /// <summary>
    /// The static map control: the image URL it builds and the click it posts back.
    /// </summary>
    public class StaticMapTests
    {
        [Fact]
        public void UrlCarriesCenterSizeMarkersPathsAndOptions()
        {
            GoogleStaticMap map = new GoogleStaticMap();
            map.GoogleKey = "KEY";
            map.ZoomToMarkers = false;
            map.Center = new GoogleLatLng(48.1, 11.5);
            map.Zoom = 10;
            map.Width = 400;
            map.Height = 300;
            map.DisplayLanguage = CultureInfo.GetCultureInfo("de-DE");
            map.ImageFormat = GoogleImageType.Png8;
            map.MapType = GoogleStaticMapType.Terrain;
            map.Overlays.Add(new GoogleStaticMarker("a", new GoogleLatLng(48.1, 11.5), Color.Red, 'A', GoogleStaticMarkerSize.Mid));
            map.Overlays.Add((GoogleStaticPolyline)new GooglePolyline("p", new List<GoogleLatLng> { new GoogleLatLng(1, 2), new GoogleLatLng(3, 4) }, Color.Red, 3, 1));

            Assert.Equal("http://maps.google.com/staticmap?center=48.1,11.5&zoom=10&size=400x300&markers=48.1,11.5,midreda"
                + "&path=rgba:0xff0000ff,weight:3|1,2|3,4&hl=de&format=png8&maptype=terrain&span=&key=KEY", map.GetMapURL());
        }

        [Fact]
        public void MarkerKeepsItsColourThroughXml()
        {
            GoogleStaticMarker marker = new GoogleStaticMarker("a", new GoogleLatLng(1, 2), Color.Blue, 'B');

            GoogleStaticMarker back = (GoogleStaticMarker)MapUtils.DeSerialize(MapUtils.Serialize(marker, typeof(GoogleStaticMarker)), typeof(GoogleStaticMarker));

            Assert.Equal(Color.Blue.ToArgb(), back.MarkerColor.ToArgb());
        }

        [Fact]
        public void ClickPostbackGivesTheOffsetFromTheCentreAndTheSavedView()
        {
            GoogleStaticMap map = new GoogleStaticMap();
            map.ID = "smap";
            map.Width = 200;
            map.Height = 100;
            map.Center = new GoogleLatLng(10, 20);
            map.Zoom = 5;
            map.PreserveState = true;
            StaticMapClickEventArgs clicked = null;
            map.Click += (s, e) => clicked = e;
            string html = MapPage.Render(map);
            Assert.Contains("<input id=\"smapimg\" name=\"smapimg\"", html);
            Assert.Contains("type=\"image\"", html);

            GoogleStaticMap back = new GoogleStaticMap();
            back.ID = "smap";
            back.Width = 200;
            back.Height = 100;
            back.Click += (s, e) => clicked = e;
            NameValueCollection post = new NameValueCollection();
            post["smapimg.x"] = "150";
            post["smapimg.y"] = "20";
            post["smapstate"] = Regex.Match(html, "name=\"smapstate\" value=\"([^\"]*)\"").Groups[1].Value;

            Assert.True(back.LoadPostData("smap", post));
            back.RaisePostDataChangedEvent();

            Assert.Equal(50, clicked.PointClicked.X);
            Assert.Equal(-30, clicked.PointClicked.Y);
            Assert.Equal("10,20", clicked.Center.ToString("C"));
            Assert.Equal(5, clicked.Zoom);
        }
    }
}
