// Stand-in for the geocoder web service that the batch geocoder's SOAP proxy
// (GeocoderService_V04_01) and its HTTP client (HttpGeocodeClient) call (it can't be had). It
// answers GeocodeAddressParsed and GeocodeAddressParsedAdvanced in SOAP 1.1 document/literal
// (in the XML namespace of the request, which must match its SOAPAction), and their plain HTTP
// form: a GET with the same parameters in the query string, answered by the same result set
// as XML without envelope or namespace. The answers are computed over reference.csv.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml.Linq;

namespace GeocoderService
{
    /// <summary>
    /// The service on http://127.0.0.1:port/: any path, SOAP by POST, the HTTP form by GET.
    /// </summary>
    public class GeocoderServiceHost : IDisposable
    {
        private static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/";
        private static readonly XNamespace Gml = "http://www.opengis.net/gml";

        private readonly HttpListener listener = new HttpListener();
        private readonly StreetSegments reference;
        private readonly string apiKey;
        private readonly Thread thread;

        public string Url { get; private set; }

        /// <summary>
        /// Starts listening; only the given API key is accepted.
        /// </summary>
        public GeocoderServiceHost(int port, string apiKey, string referencePath)
        {
            this.apiKey = apiKey;
            reference = new StreetSegments(referencePath);
            Url = "http://127.0.0.1:" + port + "/";
            listener.Prefixes.Add(Url);
            listener.Start();
            thread = new Thread(Serve) { IsBackground = true };
            thread.Start();
        }

        /// <summary>
        /// reference.csv beside this program.
        /// </summary>
        public static string DefaultReferencePath
        {
            get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "reference.csv"); }
        }

        public void Dispose()
        {
            listener.Close();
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
                    Write(context.Response, 500, "text/plain", e.Message);
                }
            }
        }

        private void Answer(HttpListenerContext context)
        {
            HttpListenerRequest request = context.Request;
            if (request.HttpMethod == "GET")
            {
                NameValueCollection query = request.QueryString;
                Dictionary<string, string> parameters = query.AllKeys.Where(k => k != null).ToDictionary(k => k, k => query[k]);
                XElement set = Geocode(parameters, XNamespace.None);
                Write(context.Response, 200, "text/xml; charset=utf-8", new XDocument(set).ToString());
                return;
            }

            XDocument envelope;
            using (StreamReader reader = new StreamReader(request.InputStream, Encoding.UTF8))
            {
                envelope = XDocument.Parse(reader.ReadToEnd());
            }
            XElement operation = envelope.Root.Element(Soap + "Body").Elements().First();
            XNamespace ns = operation.Name.Namespace;
            string action = (request.Headers["SOAPAction"] ?? "").Trim('"');
            string name = operation.Name.LocalName;
            if (action != ns.NamespaceName + name || (name != "GeocodeAddressParsed" && name != "GeocodeAddressParsedAdvanced"))
            {
                XElement fault = new XElement(Soap + "Fault", new XElement("faultcode", "soap:Client"), new XElement("faultstring", "Unknown operation or SOAPAction: " + action));
                Write(context.Response, 500, "text/xml; charset=utf-8", Envelope(fault).ToString());
                return;
            }
            Dictionary<string, string> values = operation.Elements().ToDictionary(e => e.Name.LocalName, e => e.Value);
            XElement result = Geocode(values, ns);
            result.Name = ns + (name + "Result");
            Write(context.Response, 200, "text/xml; charset=utf-8", Envelope(new XElement(ns + (name + "Response"), result)).ToString());
        }

        private static XDocument Envelope(XElement body)
        {
            return new XDocument(new XDeclaration("1.0", "utf-8", null),
                new XElement(Soap + "Envelope", new XAttribute(XNamespace.Xmlns + "soap", Soap.NamespaceName), new XElement(Soap + "Body", body)));
        }

        private static void Write(HttpListenerResponse response, int status, string contentType, string text)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(text);
            response.StatusCode = status;
            response.ContentType = contentType;
            response.ContentLength64 = bytes.Length;
            response.OutputStream.Write(bytes, 0, bytes.Length);
            response.Close();
        }

        /// <summary>
        /// The result set for one request: a wrong API key gets status 500 and its message; an
        /// address with no segment gets 404; else the segment's point with status 200.
        /// </summary>
        private XElement Geocode(Dictionary<string, string> p, XNamespace ns)
        {
            DateTime start = DateTime.Now;
            Func<string, string> v = n => p.ContainsKey(n) ? p[n] : "";
            string version = String.IsNullOrEmpty(v("version")) ? "0" : v("version");
            string transactionId = Guid.NewGuid().ToString();

            List<object> result = new List<object>
            {
                E(ns, "Version", version), E(ns, "TransactionId", transactionId),
                E(ns, "PNumber", v("number")), E(ns, "PPreDirectional", v("preDirectional")), E(ns, "PName", v("name")),
                E(ns, "PSuffix", v("suffix")), E(ns, "PPostDirectional", v("postDirectional")), E(ns, "PSuiteType", v("suiteType")),
                E(ns, "PSuiteNumber", v("suiteNumber")), E(ns, "PCity", v("city")), E(ns, "PState", v("state")), E(ns, "PZip", v("zip")),
            };

            int status;
            string statusName, error = "";
            SegmentMatch match = null;
            if (v("apiKey") != apiKey)
            {
                status = 500;
                statusName = "ERROR";
                error = "The API key is not valid";
            }
            else
            {
                match = reference.Find(v("number"), v("preDirectional"), v("name"), v("suffix"), v("postDirectional"), v("city"), v("state"), v("zip"));
                status = match != null ? 200 : 404;
                statusName = match != null ? "MATCH" : "NO_MATCH";
            }

            if (match == null)
            {
                result.Add(new object[]
                {
                    E(ns, "QueryStatusCodeValue", status), E(ns, "ErrorMessage", error), E(ns, "Latitude", 0), E(ns, "Longitude", 0), E(ns, "MatchScore", 0),
                    E(ns, "FeatureMatchingResultCount", 0), E(ns, "FeatureMatchingResultType", error == "" ? "Unmatchable" : "ExceptionOccurred"),
                });
            }
            else
            {
                StreetSegment s = match.Segment;
                string length = Text(Math.Round(s.LengthInMeters(), 1));
                result.Add(new object[]
                {
                    E(ns, "QueryStatusCodeValue", status), E(ns, "ErrorMessage", ""),
                    E(ns, "Latitude", match.Latitude), E(ns, "Longitude", match.Longitude), E(ns, "MatchScore", match.Score),
                    E(ns, "MatchType", match.Score == 100 ? "Exact" : "Relaxed"), E(ns, "MatchedLocationType", "LOCATION_TYPE_STREET_ADDRESS"),
                    E(ns, "GeocodeQualityType", "AddressRangeInterpolation"),
                    E(ns, "FeatureMatchingResultCount", match.TieCount), E(ns, "FeatureMatchingGeographyType", "StreetSegment"),
                    E(ns, "FeatureMatchingResultType", match.TieCount > 1 ? "BrokenTie" : "Success"),
                    E(ns, "TieHandlingStrategyType", match.TieCount > 1 ? "FlipACoin" : "Unknown"),
                    E(ns, "FeatureMatchingResultTypeTieBreakingNotes", match.TieCount > 1 ? match.TieCount + " segments scored " + Text(match.Score) + "; the first was taken" : ""),
                    E(ns, "InterpolationType", "LinearInterpolation"), E(ns, "InterpolationSubType", "LinearInterpolationAddressRange"),
                    E(ns, "RegionSize", length), E(ns, "RegionSizeUnits", "Meters"),
                    E(ns, "NAACCRGISCoordinateQualityCode", "03"), E(ns, "NAACCRGISCoordinateQualityName", "StreetSegmentInterpolation"),
                    E(ns, "MNumber", v("number")), E(ns, "MPreDirectional", s.PreDirectional), E(ns, "MName", s.Name), E(ns, "MSuffix", s.Suffix),
                    E(ns, "MPostDirectional", s.PostDirectional), E(ns, "MCity", s.City), E(ns, "MState", s.State), E(ns, "MZip", s.Zip),
                    E(ns, "FNumber", s.FromAddress + "-" + s.ToAddress), E(ns, "FPreDirectional", s.PreDirectional), E(ns, "FName", s.Name),
                    E(ns, "FSuffix", s.Suffix), E(ns, "FPostDirectional", s.PostDirectional), E(ns, "FCity", s.City), E(ns, "FState", s.State),
                    E(ns, "FZip", s.Zip), E(ns, "FPrimaryIdField", "Id"), E(ns, "FPrimaryIdValue", s.Id), E(ns, "FSource", "SOURCE_REFERENCE_CSV"),
                    E(ns, "FArea", length), E(ns, "FAreaType", "Meters"),
                });
                if (v("shouldReturnReferenceGeometry") == "true")
                {
                    XElement line = new XElement(Gml + "LineString", new XAttribute(XNamespace.Xmlns + "gml", Gml.NamespaceName),
                        new XElement(Gml + "posList", String.Join(" ", new[] { s.FromLongitude, s.FromLatitude, s.ToLongitude, s.ToLatitude }.Select(Text))));
                    result.Add(new object[] { E(ns, "FGeometrySRID", 4269), E(ns, "FGeometry", line.ToString(SaveOptions.DisableFormatting)) });
                }
                string year = v("censusYear");
                if (v("shouldCalculateCensus") == "true" && (year == "Year2010" || year == "Unknown" || year == ""))
                {
                    object[] codes =
                    {
                        E(ns, "CensusStateFips", s.StateFips), E(ns, "CensusCountyFips", s.CountyFips), E(ns, "CensusTract", s.Tract),
                        E(ns, "CensusBlockGroup", s.BlockGroup), E(ns, "CensusBlock", s.Block),
                    };
                    result.Add(new object[]
                    {
                        E(ns, "CensusYear", "Year2010"), codes,
                        E(ns, "CensusRecords", new XElement(ns + "CensusOutputRecord", E(ns, "CensusYear", "Year2010"), codes)),
                        E(ns, "NAACCRCensusTractCertaintyCode", "1"), E(ns, "NAACCRCensusTractCertaintyName", "ResidenceStreetAddress"),
                    });
                }
            }
            string seconds = Text((DateTime.Now - start).TotalSeconds);
            result.Add(E(ns, "TimeTaken", seconds));

            return new XElement(ns + "WebServiceGeocodeQueryResultSet",
                E(ns, "Version", version), E(ns, "TransactionId", transactionId), E(ns, "QueryStatusCodes", statusName),
                E(ns, "WebServiceGeocodeQueryResults", new XElement(ns + "WebServiceGeocodeQueryResult", result)),
                E(ns, "QueryStatusCodeName", statusName), E(ns, "QueryStatusCodeValue", status), E(ns, "TimeTaken", seconds),
                E(ns, "ExceptionOccurred", error != "" ? "true" : "false"), E(ns, "ErrorMessage", error),
                E(ns, "FeatureMatchingResultType", match == null ? (error == "" ? "Unmatchable" : "ExceptionOccurred") : (match.TieCount > 1 ? "BrokenTie" : "Success")),
                E(ns, "FeatureMatchingResultCount", match == null ? 0 : match.TieCount));
        }

        private static XElement E(XNamespace ns, string name, object value)
        {
            if (value is double)
            {
                value = Text((double)value);
            }
            return new XElement(ns + name, value);
        }

        private static string Text(double value)
        {
            return value.ToString("R", CultureInfo.InvariantCulture);
        }
    }
}
