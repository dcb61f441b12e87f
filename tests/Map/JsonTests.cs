using System.Globalization;
using System.Threading;
using System.Web.UI;
using Tellelin.Map;
using Tellelin.Map.Accessories;
using Tellelin.Map.Geocoding;
using Xunit;

namespace VALREREL.ZenneLor.Tests.Map
{
    /// <summary>
    /// JSON to and from the geocoding and street view types, through the serializer the library
    /// registers its converters with, and the street view callbacks that read it.
    /// </summary>
    public class JsonTests
    {
        private const string Geocoded = "{\"name\":\"1600 Amphitheatre Pkwy\",\"Status\":{\"code\":200,\"request\":\"geocode\"},\"Placemark\":[{\"id\":\"p1\","
            + "\"address\":\"1600 Amphitheatre Pkwy, Mountain View, CA 94043, USA\",\"AddressDetails\":{\"Accuracy\":8,\"Country\":{\"CountryNameCode\":\"US\","
            + "\"AdministrativeArea\":{\"AdministrativeAreaName\":\"CA\",\"SubAdministrativeArea\":{\"SubAdministrativeAreaName\":\"Santa Clara\","
            + "\"Locality\":{\"LocalityName\":\"Mountain View\",\"Thoroughfare\":{\"ThoroughfareName\":\"1600 Amphitheatre Pkwy\"},"
            + "\"PostalCode\":{\"PostalCodeNumber\":\"94043\"}}}}}},\"Point\":{\"coordinates\":[-122.083739,37.423021,0]}}]}";

        private static void AssertGoogleplex(GoogleResult result)
        {
            Assert.Equal(GeocodeStatus.G_GEO_SUCCESS, result.Status);
            Assert.Equal(RequestType.Geocode, result.Request);
            Location l = Assert.Single(result.Locations);
            Assert.Equal("p1", l.Id);
            Assert.Equal(GeocodeAccuracy.Address, l.Accuracy);
            Assert.Equal("37.423021,-122.083739", l.Point.ToString("C"));
            Assert.Equal(new[] { "1600 Amphitheatre Pkwy", "94043", "Mountain View", "Santa Clara", "CA", "US" },
                new[] { l.Address.Street, l.Address.Zip, l.Address.City, l.Address.AdministrativeArea, l.Address.Region, l.Address.Country });
        }

        [Fact]
        public void GeocodeResultReadsFromJsonAndRoundTrips()
        {
            GoogleResult result = MapUtils.JsonSerializer.Deserialize<GoogleResult>(Geocoded);
            AssertGoogleplex(result);

            string json = MapUtils.JsonSerializer.Serialize(result);
            AssertGoogleplex(MapUtils.JsonSerializer.Deserialize<GoogleResult>(json));
        }

        [Fact]
        public void BoundsReadBackTheirOwnJson()
        {
            string json = MapUtils.JsonSerializer.Serialize(new GoogleBounds(40.5, -74, 41, -73.25));

            GoogleBounds bounds = MapUtils.JsonSerializer.Deserialize<GoogleBounds>(json);

            Assert.Equal(new[] { 40.5, -74, 41, -73.25 }, new[] { bounds.MinLatitude, bounds.MinLongitude, bounds.MaxLatitude, bounds.MaxLongitude });
        }

        [Fact]
        public void StreetviewCallbacksReadTheirJsonAndNumbersInAnyCulture()
        {
            GoogleStreetviewClient client = new GoogleStreetviewClient();
            client.ID = "sv";
            GoogleStreetviewData data = null;
            GoogleLatLng nearest = null;
            client.NearestPanoramaResult += (s, e) => data = e.GoogleStreetviewData;
            client.NearestPanoramaLatLngResult += (s, e) => nearest = e.Point;
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = CultureInfo.GetCultureInfo("de-DE");
            try
            {
                ICallbackEventHandler handler = client;
                handler.RaiseCallbackEvent("01|{\"code\":200,\"Data\":{\"copyright\":\"(c) 2008\"},\"Location\":{\"lat\":51.5,\"lng\":-0.125,"
                    + "\"panoId\":\"abc\",\"description\":\"Strand\",\"pov\":{\"yaw\":90,\"pitch\":5,\"zoom\":1}},"
                    + "\"Links\":[{\"yaw\":180,\"description\":\"Strand\",\"panoId\":\"def\"}]}");
                handler.RaiseCallbackEvent("03|51.5|-0.125");
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }

            Assert.Equal(ReturnValues.SUCCESS, data.Code);
            Assert.Equal("(c) 2008", data.Copyright);
            Assert.Equal("abc", data.Location.PanoId);
            Assert.Equal("51.5,-0.125", data.Location.Latlng.ToString("C"));
            Assert.Equal("def", Assert.Single(data.Links).PanoId);
            Assert.Equal("51.5,-0.125", nearest.ToString("C"));
        }
    }
}
