using Tellelin.Map;
using Tellelin.WebControls;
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
    }
}
