using System;
using GeocoderService;
using VALREREL.ZenneLor.Applications.Geocoding.BatchGeocoder.Runners;
using VALREREL.ZenneLor.Applications.Geocoding.BatchGeocoder.VALRERELWebGISWebServices;
using VALREREL.ZenneLor.Common.Addresses;
using VALREREL.ZenneLor.Common.Census;
using VALREREL.ZenneLor.Common.Core.Geocoders.GeocodingQueries.Options;
using VALREREL.ZenneLor.Geocoding.Core.Runners.Databases;
using VALREREL.ZenneLor.Common.Geographics.Units;
using VALREREL.ZenneLor.Geocoding.Core.Configurations;
using VALREREL.ZenneLor.Geocoding.Core.Metadata.FeatureMatchingResults;
using VALREREL.ZenneLor.Geocoding.Core.OutputData;
using Xunit;

namespace VALREREL.ZenneLor.Tests.Remote
{
    /// <summary>
    /// The remote runners against the geocoder web service stand-in (stubs/GeocoderService),
    /// started here on a free port of 127.0.0.1 with the key "demo".
    /// </summary>
    public class RemoteGeocodingTests : IDisposable
    {
        private readonly GeocoderServiceHost host;

        public RemoteGeocodingTests()
        {
            int port = TestSettings.FreePort();
            host = new GeocoderServiceHost(port, "demo", GeocoderServiceHost.DefaultReferencePath);
        }

        public void Dispose()
        {
            host.Dispose();
        }

        private BatchNonParsed Options(string apiKey, bool census)
        {
            GeocoderConfiguration configuration = new GeocoderConfiguration();
            configuration.SetDefaults();
            configuration.ServerConfiguration.ApiSoapUrl = host.Url + "GeocoderService_V04_01.asmx";
            configuration.ServerConfiguration.ApiHttpUrl = host.Url + "GeocoderService_V04_01.aspx";
            configuration.ServerConfiguration.ApiKey = apiKey;
            return new BatchNonParsed { GeocoderConfiguration = configuration, Version = configuration.Version, ShouldOutputCensusFields = census, ShouldOutputReferenceFeatureGeometry = true };
        }

        private static NonParsedGeocoderDatabaseRunner Runner(bool soap, BatchNonParsed options)
        {
            NonParsedGeocoderDatabaseRunner runner = soap ? (NonParsedGeocoderDatabaseRunner)new NonParsedRemoteSoapGeocoderDatabaseRunner() : new NonParsedRemoteHttpGeocoderDatabaseRunner();
            runner.BatchDatabaseOptions = options;
            return runner;
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void ProcessRecordGivesThePointTheServiceInterpolatesAndNoMatchForAnUnknownStreet(bool soap)
        {
            BatchNonParsed options = Options("demo", true);

            // 150 Main St lies on the segment 100-198, from -149.898 to -149.896 at 61.2.
            GeocodeResultSet matched = (GeocodeResultSet)Runner(soap, options).ProcessRecord(7, new StreetAddress("150", "", "MAIN", "ST", "", "ANYTOWN", "AK", "99999"));
            Geocode geocode = Assert.Single(matched.GeocodeCollection.Geocodes);
            Assert.True(geocode.Valid);
            Assert.Equal(QueryStatusCodes.MATCH, geocode.QueryStatusCodes);
            Assert.Equal("7", geocode.RecordId);
            Assert.Equal(-149.898 + 0.002 * 50 / 98, geocode.Longitude, 9);
            Assert.Equal(61.2, geocode.Latitude, 9);
            Assert.Equal(100, geocode.MatchScore);
            Assert.Equal(107.1, geocode.GeocodedError.ErrorBounds);
            Assert.Equal(FeatureMatchingResultType.Success, geocode.FM_ResultType);
            Assert.Equal("2", geocode.MatchedFeature.PrimaryIdValue);
            Assert.Equal("000100", geocode.CensusTract);
            Assert.Equal(CensusYear.Year2010, Assert.Single(geocode.CensusRecords).CensusYear);
            Assert.Equal("1001", geocode.CensusRecords[0].CensusBlock);
            Assert.False(geocode.MatchedFeature.MatchedReferenceFeature.StreetAddressableGeographicFeature.Geometry.SqlGeometry.IsNull);

            GeocodeResultSet unmatched = (GeocodeResultSet)Runner(soap, options).ProcessRecord(8, new StreetAddress("150", "", "NOWHERE", "RD", "", "ANYTOWN", "AK", "99999"));
            Geocode none = Assert.Single(unmatched.GeocodeCollection.Geocodes);
            Assert.False(none.Valid);
            Assert.Equal(QueryStatusCodes.NO_MATCH, none.QueryStatusCodes);
            Assert.Equal(FeatureMatchingResultType.Unmatchable, none.FM_ResultType);
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void AWrongApiKeyGetsTheServiceErrorAndNoPoint(bool soap)
        {
            GeocodeResultSet result = (GeocodeResultSet)Runner(soap, Options("wrong", true)).ProcessRecord(1, new StreetAddress("150", "", "MAIN", "ST", "", "ANYTOWN", "AK", "99999"));

            Geocode geocode = Assert.Single(result.GeocodeCollection.Geocodes);
            Assert.False(geocode.Valid);
            Assert.True(geocode.ExceptionOccurred);
            Assert.Equal(QueryStatusCodes.ERROR, geocode.QueryStatusCodes);
            Assert.Equal("The API key is not valid", geocode.ErrorMessage);
        }

        [Fact]
        public void TheSoapRunnerAsksForCensusOnlyWhenCensusFieldsAreOutput()
        {
            GeocodeResultSet result = (GeocodeResultSet)Runner(true, Options("demo", false)).ProcessRecord(1, new StreetAddress("150", "", "MAIN", "ST", "", "ANYTOWN", "AK", "99999"));

            Geocode geocode = Assert.Single(result.GeocodeCollection.Geocodes);
            Assert.True(geocode.Valid);
            Assert.Null(geocode.CensusRecords);
            Assert.Null(geocode.CensusTract);
        }

        [Fact]
        public void ConvertToGeocodeMapsAFullServiceResult()
        {
            WebServiceGeocodeQueryResult result = new WebServiceGeocodeQueryResult
            {
                Version = 3.01, TransactionId = "t1", TimeTaken = "0.25", QueryStatusCodeValue = 200, Latitude = 34.02, Longitude = -118.286,
                MatchScore = 90, MatchType = "Relaxed", MatchedLocationType = "LOCATION_TYPE_STREET_ADDRESS", FeatureMatchingResultCount = "2",
                FeatureMatchingResultType = FeatureMatchingResultType.BrokenTie, TieHandlingStrategyType = TieHandlingStrategyType.FlipACoin,
                CensusYear = CensusYear.Year2010, CensusTract = "221900", CensusCountyFips = "037",
                MName = "36TH", MSuffix = "PL", PName = "36th", PNumber = "850", FName = "36TH", FNumber = "800-898", FCity = "LOS ANGELES", FZip = "90089",
                FPrimaryIdField = "Id", FPrimaryIdValue = "6", FSource = "SOURCE_REFERENCE_CSV", FArea = "184.2", FAreaType = "Meters", FGeometrySRID = 4269,
                FGeometry = "<gml:LineString xmlns:gml=\"http://www.opengis.net/gml\"><gml:posList>-118.287 34.02 -118.285 34.02</gml:posList></gml:LineString>",
            };

            Geocode geocode = NonParsedRemoteSoapGeocoderDatabaseRunner.ConvertToGeocode(result);

            Assert.True(geocode.Valid);
            Assert.Equal(-118.286, geocode.Longitude);
            Assert.Equal(34.02, geocode.Latitude);
            Assert.Equal(2, geocode.FM_ResultCount);
            Assert.Equal(TimeSpan.FromSeconds(0.25), geocode.TimeTaken);
            Assert.Equal("221900", geocode.CensusTract);
            Assert.Equal(CensusYear.Year2010, geocode.CensusYear);
            Assert.Equal("36TH", geocode.MatchedAddress.StreetName);
            Assert.Equal("850", geocode.ParsedAddress.Number);
            Assert.Equal("800-898", geocode.MatchedFeatureAddress.Number);
            Assert.Equal("6", geocode.MatchedFeature.PrimaryIdValue);
            Assert.Equal(184.2, geocode.GeocodedError.ErrorBounds);
            Assert.Equal(LinearUnitTypes.Meters, geocode.GeocodedError.ErrorBoundsUnit);
            var geometry = geocode.MatchedFeature.MatchedReferenceFeature.StreetAddressableGeographicFeature.Geometry;
            Assert.Null(geometry.Error);
            Assert.Equal(4269, geometry.SRID);
            Assert.Equal("LINESTRING (-118.287 34.02, -118.285 34.02)", geometry.SqlGeometry.STAsText().ToSqlString().Value);
            Assert.False(geometry.SqlGeography.IsNull);
        }
    }
}
