using System;
using System.Collections.Specialized;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

namespace VALREREL.ZenneLor.Tests.MapHost
{
    /// <summary>
    /// Starts the example site (examples/MapSite/start.sh: nginx and mono-fastcgi-server4) unless it is
    /// already running, and stops it afterwards if it started it.
    /// </summary>
    public sealed class MapSiteHost : IDisposable
    {
        public const string Url = "http://127.0.0.1:8117/Default.aspx";
        private readonly string site;
        private readonly bool started;

        public MapSiteHost()
        {
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(dir, "VALREREL.ZenneLor.sln")))
                dir = Path.GetDirectoryName(dir);
            site = Path.Combine(dir, "examples", "MapSite");
            if (!Answers())
            {
                Run("start.sh");
                started = true;
            }
        }

        private static bool Answers()
        {
            try
            {
                using (System.Net.Sockets.TcpClient client = new System.Net.Sockets.TcpClient())
                {
                    client.Connect("127.0.0.1", 8117);
                    return true;
                }
            }
            catch (System.Net.Sockets.SocketException)
            {
                return false;
            }
        }

        private void Run(string script)
        {
            using (Process p = Process.Start(new ProcessStartInfo("bash", Path.Combine(site, script)) { UseShellExecute = false }))
                p.WaitForExit();
        }

        /// <summary>
        /// Sends a GET, or a POST of the form given, and returns the answer.
        /// </summary>
        public string Send(string url, NameValueCollection form = null)
        {
            using (WebClient client = new WebClient())
            {
                client.Encoding = Encoding.UTF8;
                return form == null ? client.DownloadString(url) : Encoding.UTF8.GetString(client.UploadValues(url, form));
            }
        }

        public void Dispose()
        {
            if (started)
                Run("stop.sh");
        }
    }

    /// <summary>
    /// The example site's page, fetched from the running host.
    /// </summary>
    public class MapSiteTests : IClassFixture<MapSiteHost>
    {
        private readonly MapSiteHost host;

        public MapSiteTests(MapSiteHost Host)
        {
            host = Host;
        }

        [Fact]
        public void PageHoldsTheMapsMarkupStartupScriptAndClientScript()
        {
            string html = host.Send(MapSiteHost.Url);

            Assert.Contains("<div id=\"map\" style=\"width:640px;height:400px;\">", html);
            Assert.Contains("id=\"mapmapoverlays\" type=\"hidden\"", html);
            Assert.Contains("tellelin.map.map = new GMap2(docGet('map'), ", html);
            Assert.Contains("var mapmarkerpier = new GMarker(new GLatLng(40.7033, -74.017), { \"draggable\": true", html);
            Assert.Contains("mappolylineroute = new GPolyline(", html);
            Assert.Contains("onclick=\"tellelin.map.map.panTo(new GLatLng(40.7127, -74.0059)); \">City Hall</td>", html);
            Assert.Contains("src=\"http://maps.google.com/staticmap?center=40.7128,-74.006&amp;zoom=12&amp;size=300x150", html);

            // The include the map registers for its own client script is served from the assembly.
            Match include = Regex.Match(html, "<script src=\"(/WebResource\\.axd\\?[^\"]+)\" type=\"text/javascript\"></script>\\s*<script src=\"http://maps\\.google\\.com/maps");
            Assert.True(include.Success);
            string script = host.Send("http://127.0.0.1:8117" + WebUtility.HtmlDecode(include.Groups[1].Value));
            Assert.Contains("tellelin.map.getServerData = function", script);
        }

        private static NameValueCollection HiddenFields(string html)
        {
            NameValueCollection form = new NameValueCollection();
            foreach (Match m in Regex.Matches(html, "<input (?:name=\"([^\"]+)\" id=\"[^\"]*\" type=\"hidden\"|type=\"hidden\" name=\"([^\"]+)\" id=\"[^\"]*\") value=\"([^\"]*)\""))
                form[m.Groups[1].Value + m.Groups[2].Value] = WebUtility.HtmlDecode(m.Groups[3].Value);
            return form;
        }

        [Fact]
        public void ClickCallbackIsAnsweredWithScript()
        {
            NameValueCollection form = HiddenFields(host.Send(MapSiteHost.Url));
            form["__CALLBACKID"] = "map";
            form["__CALLBACKPARAM"] = "01|40.7|-74";

            string answer = host.Send(MapSiteHost.Url, form);

            Assert.StartsWith("0|var mapmarkerclick4 = new GMarker(new GLatLng(40.7, -74)); ", answer);
            Assert.Contains("document.getElementById('status').innerHTML = 'Server got a click at 40.7,-74 and added marker click4.'; ", answer);
            Assert.Contains("docGet('mapmapoverlays').value = '", answer);
        }

        [Fact]
        public void PostbackKeepsTheStaticMapsMarker()
        {
            NameValueCollection form = HiddenFields(host.Send(MapSiteHost.Url));
            form["post"] = "Post back";

            string html = host.Send(MapSiteHost.Url, form);

            Assert.Contains("Posted back: centre 40.7128,-74.006", html);
            Assert.Contains("&amp;size=300x150&amp;markers=40.7127,-74.0059,midredh&amp;", html);
        }
    }
}
