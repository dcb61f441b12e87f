// Stand-in for the outside geocoding services: answers each service's request, at the path of its
// public address, in that service's public response format, computed from the reference segments.
// Google geocoding (XML), Google AJAX local search (JSON), Yahoo maps geocoding V1 (XML), Yahoo
// PlaceFinder (XML), Bing Maps REST locations (XML), MapQuest geocoding (XML). Keys are not checked.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Web.Script.Serialization;
using System.Xml.Linq;

namespace ExternalGeocoders
{
    public class GeocodingServices
    {
        public const string YahooMaps = "urn:yahoo:maps";
        public const string YahooApi = "urn:yahoo:api";
        public const string BingRest = "http://schemas.microsoft.com/search/local/ws/rest/v1";

        private readonly HttpListener listener = new HttpListener();
        public ReferenceSegments Reference { get; private set; }
        public string BaseUrl { get; private set; }

        public GeocodingServices(ReferenceSegments reference, int port)
        {
            Reference = reference;
            BaseUrl = "http://127.0.0.1:" + port + "/";
            listener.Prefixes.Add(BaseUrl);
        }

        /// <summary>
        /// The segments built into the stand-in.
        /// </summary>
        public static ReferenceSegments BuiltInReference()
        {
            using (StreamReader reader = new StreamReader(typeof(GeocodingServices).Assembly.GetManifestResourceStream("segments.csv")))
            {
                return new ReferenceSegments(reader);
            }
        }

        public void Start()
        {
            listener.Start();
            Thread thread = new Thread(Serve);
            thread.IsBackground = true;
            thread.Start();
        }

        public void Stop()
        {
            listener.Stop();
        }

        private void Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                try
                {
                    Answer(context);
                }
                catch (Exception e)
                {
                    Write(context.Response, 500, "text/plain", e.ToString());
                }
            }
        }

        private void Answer(HttpListenerContext context)
        {
            NameValueCollection q = context.Request.QueryString;
            string path = context.Request.Url.AbsolutePath.TrimEnd('/');
            Console.WriteLine(DateTime.Now.ToString("HH:mm:ss") + " " + context.Request.Url.PathAndQuery);
            switch (path)
            {
                case "/maps/api/geocode/xml":
                    Write(context.Response, 200, "text/xml", Google(Reference.FindOneLine(q["address"])));
                    break;
                case "/ajax/services/search/local":
                    Write(context.Response, 200, "application/json", GoogleSearch(Reference.FindOneLine(q["q"])));
                    break;
                case "/MapsService/V1/geocode":
                    Match yahoo = Reference.Find(q["street"], q["city"], q["state"], q["zip"]);
                    Write(context.Response, yahoo != null ? 200 : 400, "text/xml", Yahoo(yahoo));
                    break;
                case "/geocode":
                    Write(context.Response, 200, "text/xml", PlaceFinder(Reference.FindOneLine(q["q"])));
                    break;
                case "/REST/v1/Locations":
                    Write(context.Response, 200, "text/xml", Bing(Reference.Find(q["addressLine"], q["locality"], q["adminDistrict"], q["postalCode"])));
                    break;
                case "/geocoding/v1/address":
                    Write(context.Response, 200, "text/xml", Mapquest(Reference.Find(q["street"], q["city"], q["state"], q["postalCode"]), q));
                    break;
                default:
                    Write(context.Response, 404, "text/plain", "Not found: " + path);
                    break;
            }
        }

        private static void Write(HttpListenerResponse response, int status, string contentType, string body)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(body);
            response.StatusCode = status;
            response.ContentType = contentType + "; charset=UTF-8";
            response.ContentLength64 = bytes.Length;
            response.OutputStream.Write(bytes, 0, bytes.Length);
            response.OutputStream.Close();
        }

        private static string Xml(XElement root)
        {
            return new XDeclaration("1.0", "UTF-8", null) + Environment.NewLine + root;
        }

        private static string Formatted(Match m)
        {
            return m.StreetLine + ", " + m.City + ", " + m.Segment.State + " " + m.Segment.Zip;
        }

        #region Google geocoding web service

        public static string Google(Match m)
        {
            XElement root = new XElement("GeocodeResponse", new XElement("status", m != null ? "OK" : "ZERO_RESULTS"));
            if (m != null)
            {
                Segment s = m.Segment;
                root.Add(new XElement("result",
                    new XElement("type", "street_address"),
                    new XElement("formatted_address", Formatted(m) + ", USA"),
                    Component(m.Number.ToString(), m.Number.ToString(), "street_number"),
                    Component(ReferenceSegments.TitleCase(s.Street), ReferenceSegments.TitleCase(s.Street), "route"),
                    Component(m.City, m.City, "locality", "political"),
                    Component(s.County, s.County, "administrative_area_level_2", "political"),
                    Component(s.StateName, s.State, "administrative_area_level_1", "political"),
                    Component("United States", "US", "country", "political"),
                    Component(s.Zip, s.Zip, "postal_code"),
                    new XElement("geometry",
                        new XElement("location", new XElement("lat", m.Lat), new XElement("lng", m.Lon)),
                        new XElement("location_type", "RANGE_INTERPOLATED"))));
            }
            return Xml(root);
        }

        private static XElement Component(string longName, string shortName, params string[] types)
        {
            XElement e = new XElement("address_component", new XElement("long_name", longName), new XElement("short_name", shortName));
            foreach (string type in types)
            {
                e.Add(new XElement("type", type));
            }
            return e;
        }

        #endregion

        #region Google AJAX local search

        public static string GoogleSearch(Match m)
        {
            List<object> results = new List<object>();
            if (m != null)
            {
                results.Add(new Dictionary<string, object>
                {
                    { "GsearchResultClass", "GlocalSearch" },
                    { "lat", m.Lat }, { "lng", m.Lon },
                    { "title", m.StreetLine }, { "titleNoFormatting", m.StreetLine },
                    { "streetAddress", m.StreetLine }, { "city", m.City }, { "region", m.Segment.State }, { "country", "United States" },
                    { "addressLines", new[] { m.StreetLine, m.City + ", " + m.Segment.State + " " + m.Segment.Zip } },
                    { "accuracy", "8" }, { "listingType", "local" },
                });
            }
            Dictionary<string, object> answer = new Dictionary<string, object>
            {
                { "responseData", new Dictionary<string, object> { { "results", results }, { "cursor", new Dictionary<string, object>() } } },
                { "responseDetails", null },
                { "responseStatus", 200 },
            };
            return new JavaScriptSerializer().Serialize(answer);
        }

        #endregion

        #region Yahoo maps geocoding V1 and PlaceFinder

        public static string Yahoo(Match m)
        {
            if (m == null)
            {
                XNamespace api = YahooApi;
                return Xml(new XElement(api + "Error", "The following errors were detected:", new XElement(api + "Message", "unable to parse location")));
            }
            XNamespace y = YahooMaps;
            return Xml(new XElement(y + "ResultSet",
                new XElement(y + "Result", new XAttribute("precision", "address"),
                    new XElement(y + "Latitude", m.Lat), new XElement(y + "Longitude", m.Lon),
                    new XElement(y + "Address", m.StreetLine), new XElement(y + "City", m.City),
                    new XElement(y + "State", m.Segment.State), new XElement(y + "Zip", m.Segment.Zip), new XElement(y + "Country", "US"))));
        }

        public static string PlaceFinder(Match m)
        {
            XElement root = new XElement("ResultSet", new XAttribute("version", "1.0"),
                new XElement("Error", "0"), new XElement("ErrorMessage", "No error"), new XElement("Locale", "us_US"),
                new XElement("Quality", m != null ? "87" : "0"), new XElement("Found", m != null ? "1" : "0"));
            if (m != null)
            {
                Segment s = m.Segment;
                root.Add(new XElement("Result",
                    new XElement("quality", "87"), new XElement("latitude", m.Lat), new XElement("longitude", m.Lon),
                    new XElement("radius", "500"), new XElement("name"),
                    new XElement("line1", m.StreetLine), new XElement("line2", m.City + ", " + s.State + " " + s.Zip), new XElement("line3"), new XElement("line4", "United States"),
                    new XElement("house", m.Number), new XElement("street", ReferenceSegments.TitleCase(s.Street)),
                    new XElement("postal", s.Zip), new XElement("city", m.City), new XElement("county", s.County),
                    new XElement("state", s.StateName), new XElement("country", "United States"), new XElement("countrycode", "US"),
                    new XElement("statecode", s.State), new XElement("uzip", s.Zip)));
            }
            return Xml(root);
        }

        #endregion

        #region Bing Maps REST locations

        public static string Bing(Match m)
        {
            XNamespace b = BingRest;
            XElement resources = new XElement(b + "Resources");
            if (m != null)
            {
                Segment s = m.Segment;
                resources.Add(new XElement(b + "Location",
                    new XElement(b + "Name", Formatted(m)),
                    new XElement(b + "Point", new XElement(b + "Latitude", m.Lat), new XElement(b + "Longitude", m.Lon)),
                    new XElement(b + "EntityType", "Address"),
                    new XElement(b + "Address",
                        new XElement(b + "AddressLine", m.StreetLine), new XElement(b + "AdminDistrict", s.State),
                        new XElement(b + "AdminDistrict2", s.County), new XElement(b + "CountryRegion", "United States"),
                        new XElement(b + "FormattedAddress", Formatted(m)), new XElement(b + "Locality", m.City), new XElement(b + "PostalCode", s.Zip)),
                    new XElement(b + "Confidence", "High"), new XElement(b + "MatchCode", "Good"),
                    new XElement(b + "GeocodePoint", new XElement(b + "Latitude", m.Lat), new XElement(b + "Longitude", m.Lon),
                        new XElement(b + "CalculationMethod", "Interpolation"), new XElement(b + "UsageType", "Display"))));
            }
            return Xml(new XElement(b + "Response",
                new XElement(b + "StatusCode", "200"), new XElement(b + "StatusDescription", "OK"),
                new XElement(b + "AuthenticationResultCode", "ValidCredentials"),
                new XElement(b + "ResourceSets", new XElement(b + "ResourceSet",
                    new XElement(b + "EstimatedTotal", m != null ? "1" : "0"), resources))));
        }

        #endregion

        #region MapQuest geocoding

        public static string Mapquest(Match m, NameValueCollection q)
        {
            XElement locations = new XElement("locations");
            if (m != null)
            {
                Segment s = m.Segment;
                locations.Add(new XElement("location",
                    new XElement("street", m.StreetLine),
                    new XElement("adminArea5", new XAttribute("type", "City"), m.City),
                    new XElement("adminArea4", new XAttribute("type", "County"), s.County),
                    new XElement("adminArea3", new XAttribute("type", "State"), s.State),
                    new XElement("adminArea1", new XAttribute("type", "Country"), "US"),
                    new XElement("postalCode", s.Zip),
                    new XElement("geocodeQuality", "ADDRESS"), new XElement("geocodeQualityCode", "L1AAA"),
                    new XElement("dragPoint", "false"), new XElement("sideOfStreet", m.Number % 2 == 0 ? "L" : "R"),
                    new XElement("type", "s"),
                    new XElement("latLng", new XElement("lat", m.Lat), new XElement("lng", m.Lon)),
                    new XElement("displayLatLng", new XElement("latLng", new XElement("lat", m.Lat), new XElement("lng", m.Lon)))));
            }
            return Xml(new XElement("response",
                new XElement("info", new XElement("statusCode", "0"), new XElement("messages")),
                new XElement("results", new XElement("result",
                    new XElement("providedLocation", new XElement("street", q["street"]), new XElement("city", q["city"]), new XElement("state", q["state"]), new XElement("postalCode", q["postalCode"])),
                    locations))));
        }

        #endregion
    }
}
