using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web.UI.WebControls;
using Tellelin.Map;
using Tellelin.Map.Accessories;
using Tellelin.WebControls;
using Tellelin.WebControls.UI;
using Xunit;

namespace VALREREL.ZenneLor.Tests.Map
{
    /// <summary>
    /// The sidebar listing a map's overlays on the same page.
    /// </summary>
    public class SidebarTests
    {
        [Fact]
        public void SidebarListsTheMapsOverlaysWithTheirScript()
        {
            GoogleMap map = new GoogleMap("key");
            map.ID = "map";
            GoogleMarker named = new GoogleMarker("m1", 1, 2);
            named.Options.Name = "Home";
            map.Overlays.Add(named);
            map.Overlays.Add(new GoogleMarker("m2", 3, 4));
            Sidebar sidebar = new Sidebar();
            sidebar.ID = "side";
            sidebar.Map = "map";
            sidebar.Click += o => map.SetCenter(((GoogleMarker)o).Point);

            string html = new MapPage(map, sidebar).Get();

            Assert.Contains("<input name=\"sidedata\" id=\"sidedata\" type=\"hidden\"", html);
            Assert.Contains("<div id=\"side\">", html);
            Assert.Contains("<td title=\"Home\" onclick=\"tellelin.map.map.setCenter(new GLatLng(1, 2)); \">Home</td>", html);
            Assert.Contains("onclick=\"tellelin.map.map.setCenter(new GLatLng(3, 4)); \">m2</td>", html);
        }

        [Fact]
        public void ItemStyleKeepsPixelSizesAndNoWrapInItsSavedState()
        {
            SidebarStyle style = new SidebarStyle();
            style.Width = Unit.Pixel(120);
            style.Wrap = false;

            SidebarStyle back = (SidebarStyle)MapUtils.DeSerialize(MapUtils.Serialize(style, typeof(SidebarStyle)), typeof(SidebarStyle));

            Assert.Equal(Unit.Pixel(120), back.Width);
            Assert.False(back.Wrap);
        }

        [Fact]
        public void SidebarPastMaxRowsPagesThroughFunctionsItsScriptDefines()
        {
            GoogleMap map = new GoogleMap("key");
            map.ID = "map";
            for (int i = 0; i < 3; i++)
                map.Overlays.Add(new GoogleMarker("m" + i, i, i));
            Sidebar sidebar = new Sidebar("side", "map");
            sidebar.MaxRows = 2;

            string html = new MapPage(map, sidebar).Get();

            Assert.Matches("<tr style=\"display:none;\">\\s*<td title=\"m2\">", html);
            MatchCollection calls = Regex.Matches(html, "javascript:(\\w+)\\('sidetable',2,true\\)");
            Assert.Equal(new[] { "pageBack", "pageForward" }, calls.Cast<Match>().Select(m => m.Groups[1].Value));
            using (StreamReader script = new StreamReader(typeof(Sidebar).Assembly.GetManifestResourceStream("Tellelin.Map.mapscripts.js")))
            {
                string text = script.ReadToEnd();
                foreach (Match call in calls)
                    Assert.Contains("function " + call.Groups[1].Value + "(tableId, maxRows, showHeader)", text);
            }
        }
    }
}
