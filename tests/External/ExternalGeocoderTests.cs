using System;
using System.ComponentModel;
using System.Diagnostics;
using ExternalGeocoders;
using VALREREL.ZenneLor.Common.Addresses;
using VALREREL.ZenneLor.Common.Core.Geocoders.GeocodingQueries;
using VALREREL.ZenneLor.Common.Core.Geocoders.GeocodingQueries.Options;
using VALREREL.ZenneLor.Geocoding.Core;
using VALREREL.ZenneLor.Geocoding.Core.Configurations;
using VALREREL.ZenneLor.Geocoding.Core.Configurations.ExternalGeocoderConfigurations;
using VALREREL.ZenneLor.Geocoding.Core.ExternalGeocoders;
using VALREREL.ZenneLor.Geocoding.Core.Metadata.FeatureMatchingResults;
using VALREREL.ZenneLor.Geocoding.Core.Metadata.Qualities;
using VALREREL.ZenneLor.Geocoding.Core.OutputData;
using VALREREL.ZenneLor.Geocoding.Core.Runners.Databases;
using Xunit;

namespace VALREREL.ZenneLor.Tests.External
{
    /// <summary>
    /// The stand-in of the outside geocoding services on a free port of 127.0.0.1, for the tests
    /// of one class.
    /// </summary>
    public class StandInServices : IDisposable
    {
        public GeocodingServices Services { get; private set; }

        public StandInServices()
        {
            int port = TestSettings.FreePort();
            Services = new GeocodingServices(GeocodingServices.BuiltInReference(), port);
            Services.Start();
        }

        /// <summary>
        /// A default configuration whose services are the stand-in's.
        /// </summary>
        public GeocoderConfiguration Configuration(ExternalGeocoderType type)
        {
            GeocoderConfiguration configuration = new GeocoderConfiguration();
            configuration.SetDefaults();
            PointAt(configuration.ExternalGeocoderConfiguration, Services.BaseUrl);
            configuration.ShouldUseExternalGeocoder = true;
            configuration.ExternalGeocoderType = type;
            return configuration;
        }

        public static void PointAt(ExternalGeocoderConfiguration c, string baseUrl)
        {
            c.GoogleUrl = c.GoogleUrl.Replace("http://maps.googleapis.com/", baseUrl);
            c.GoogleSearchApiUrl = c.GoogleSearchApiUrl.Replace("http://ajax.googleapis.com/", baseUrl);
            c.YahooUrl = c.YahooUrl.Replace("http://local.yahooapis.com/", baseUrl);
            c.YahooSearchApiUrl = c.YahooSearchApiUrl.Replace("http://where.yahooapis.com/", baseUrl);
            c.BingUrl = c.BingUrl.Replace("http://dev.virtualearth.net/", baseUrl);
            c.MapquestSearchApiUrl = c.MapquestSearchApiUrl.Replace("http://www.mapquestapi.com/", baseUrl);
        }

        public void Dispose()
        {
            Services.Stop();
        }
    }

    public class ExternalGeocoderTests : IClassFixture<StandInServices>
    {
        private readonly StandInServices standIn;

        public ExternalGeocoderTests(StandInServices standIn)
        {
            this.standIn = standIn;
        }

        // As the normalizer gives them; 150 is half way along the 100-198 segment.
        private static StreetAddress Known()
        {
            return new StreetAddress("150", "S", "MAIN", "ST", "", "LOS ANGELES", "CA", "90012");
        }

        private static StreetAddress Unknown()
        {
            return new StreetAddress("9", "", "ELM", "ST", "", "LOS ANGELES", "CA", "90012");
        }

        private static void AssertKnown(GeocodeResultSet result)
        {
            Geocode geocode = Assert.Single(result.GeocodeCollection.Geocodes);
            Assert.True(geocode.Valid, geocode.ErrorMessage);
            Assert.Equal(34.05190 + 50.0 / 98 * (34.05080 - 34.05190), geocode.Latitude, 5);
            Assert.Equal(-118.24530 + 50.0 / 98 * (-118.24400 + 118.24530), geocode.Longitude, 5);
            Assert.Equal(GeocodeQualityType.AddressRangeInterpolation, geocode.GeocodeQualityType);
            Assert.Equal(FeatureMatchingResultType.Success, geocode.FM_ResultType);
            Assert.Equal("150", geocode.MatchedAddress.Number);
            Assert.Equal("MAIN", geocode.MatchedAddress.StreetName.ToUpperInvariant());
            Assert.Equal("Los Angeles", geocode.MatchedAddress.City);
            Assert.Equal("90012", geocode.MatchedAddress.ZIP);
        }

        [Theory]
        [InlineData(ExternalGeocoderType.Google)]
        [InlineData(ExternalGeocoderType.GoogleSearchApi)]
        [InlineData(ExternalGeocoderType.Yahoo)]
        [InlineData(ExternalGeocoderType.YahooApi)]
        [InlineData(ExternalGeocoderType.Bing)]
        [InlineData(ExternalGeocoderType.MapquestApi)]
        public void EachServiceGivesTheInterpolatedPointOfAKnownAddressAndNoneForAnUnknownOne(ExternalGeocoderType type)
        {
            GeocoderConfiguration configuration = standIn.Configuration(type);
            IGeocoder geocoder = configuration.BuildGeocoder();
            BaseOptions options = new BaseOptions { GeocoderConfiguration = configuration, Version = configuration.Version };

            AssertKnown(geocoder.Geocode(new GeocodingQuery(Known(), options)));

            Geocode none = Assert.Single(geocoder.Geocode(new GeocodingQuery(Unknown(), options)).GeocodeCollection.Geocodes);
            Assert.True(none.Attempted);
            Assert.False(none.Valid);
            Assert.Equal(FeatureMatchingResultType.Unmatchable, none.FM_ResultType);
            Assert.Equal(QueryStatusCodes.NO_MATCH, none.QueryStatusCodes);
        }

        [Theory]
        [InlineData(ExternalGeocoderType.Google, ExternalGeocoderType.GoogleWebService)]
        [InlineData(ExternalGeocoderType.Yahoo, ExternalGeocoderType.YahooWebService)]
        [InlineData(ExternalGeocoderType.YahooApi, ExternalGeocoderType.YahooSearchApi)]
        [InlineData(ExternalGeocoderType.MapquestApi, ExternalGeocoderType.MapquestSearchApi)]
        public void TheSinglePanelsNameAndTheBatchPanelsNameOfAServiceBuildTheSameClient(ExternalGeocoderType single, ExternalGeocoderType batch)
        {
            Type client = standIn.Configuration(single).BuildGeocoder().GetType();

            Assert.Equal(client, standIn.Configuration(batch).BuildGeocoder().GetType());
            Assert.NotEqual(typeof(Geocoding.Core.Geocoders.LocalGeocoder), client);
        }

        private static AbstractGeocoderDatabaseRunner Runner(string name)
        {
            BackgroundWorker worker = new BackgroundWorker();
            TraceSource trace = new TraceSource("ExternalGeocoderTests");
            switch (name)
            {
                case "Google": return new GoogleGeocoderDatabaseRunner(worker, trace);
                case "GoogleSearchApi": return new GoogleSearchApiGeocoderDatabaseRunner(worker, trace);
                case "Yahoo": return new YahooGeocoderDatabaseRunner(worker, trace);
                case "YahooSearchApi": return new YahooSearchApiGeocoderDatabaseRunner(worker, trace);
                case "Bing": return new BingGeocoderDatabaseRunner(worker, trace);
                default: return new MapquestSearchApiGeocoderDatabaseRunner(worker, trace);
            }
        }

        [Theory]
        [InlineData("Google")]
        [InlineData("GoogleSearchApi")]
        [InlineData("Yahoo")]
        [InlineData("YahooSearchApi")]
        [InlineData("Bing")]
        [InlineData("MapquestSearchApi")]
        public void EachRunnerGeocodesARecordThroughItsService(string name)
        {
            AbstractGeocoderDatabaseRunner runner = Runner(name);
            GeocoderConfiguration configuration = standIn.Configuration(ExternalGeocoderType.None);
            runner.BatchDatabaseOptions = new BatchNonParsed { GeocoderConfiguration = configuration, Version = configuration.Version };

            GeocodeResultSet result = (GeocodeResultSet)runner.ProcessRecord("1", Known());

            AssertKnown(result);
            Assert.False(String.IsNullOrEmpty(result.TransactionId));
            Assert.Equal(name, runner.RunnerName);
        }

        [Fact]
        public void ARunnerCountsAServiceThatCannotBeReachedOrStopsOnItWithAbortOnError()
        {
            AbstractGeocoderDatabaseRunner runner = Runner("Bing");
            GeocoderConfiguration configuration = standIn.Configuration(ExternalGeocoderType.None);
            configuration.ExternalGeocoderConfiguration.BingUrl = standIn.Services.BaseUrl + "no/such/service";
            BatchNonParsed options = new BatchNonParsed { GeocoderConfiguration = configuration, Version = configuration.Version };
            runner.BatchDatabaseOptions = options;

            GeocodeResultSet result = (GeocodeResultSet)runner.ProcessRecord("1", Known());
            Assert.Empty(result.GeocodeCollection.Geocodes);
            Assert.Equal(1, runner.ErrorCount);

            options.AbortOnError = true;
            Exception e = Assert.Throws<Exception>(() => runner.ProcessRecord("2", Known()));
            Assert.Contains("record: 2", e.Message);
        }
    }
}
