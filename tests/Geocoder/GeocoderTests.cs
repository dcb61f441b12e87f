using System;
using System.Collections.Generic;
using System.Data;
using VALREREL.ZenneLor.Common.Addresses;
using VALREREL.ZenneLor.Common.Census;
using VALREREL.ZenneLor.Common.Census.PointIntersecters;
using VALREREL.ZenneLor.Common.Census.Tiger2010.PointIntersecters;
using VALREREL.ZenneLor.Common.Core.Databases;
using VALREREL.ZenneLor.Common.Core.Geocoders.GeocodingQueries;
using VALREREL.ZenneLor.Common.Core.Geocoders.GeocodingQueries.Options;
using VALREREL.ZenneLor.Common.Core.Geocoders.ReferenceDatasets.Sources.AbstractClasses;
using VALREREL.ZenneLor.Common.Databases.QueryManagers;
using VALREREL.ZenneLor.Geocoding.Core;
using VALREREL.ZenneLor.Geocoding.Core.Configurations;
using VALREREL.ZenneLor.Geocoding.Core.ExternalGeocoders;
using VALREREL.ZenneLor.Geocoding.Core.ExternalGeocoders.Google;
using VALREREL.ZenneLor.Geocoding.Core.Geocoders;
using VALREREL.ZenneLor.Geocoding.Core.Metadata.FeatureInterpolationResults;
using VALREREL.ZenneLor.Geocoding.Core.Metadata.FeatureMatchingResults;
using VALREREL.ZenneLor.Geocoding.Core.Metadata.Qualities;
using VALREREL.ZenneLor.Geocoding.Core.Metadata.ReferenceSources;
using VALREREL.ZenneLor.Geocoding.Core.OutputData;
using Xunit;

namespace VALREREL.ZenneLor.Tests.Geocoder
{
    public class GeocoderTests
    {
        private static readonly object[] LosAngeles = { "0644000", "02410863", "Los Angeles", 1.2e9, -118.4, 34.0 };

        private static GeocoderConfiguration Configuration()
        {
            GeocoderConfiguration configuration = new GeocoderConfiguration();
            configuration.SetDefaults();
            configuration.ServerConfiguration.LocalServerPath = "127.0.0.1";
            configuration.ReferenceDatasetConfiguration = new Geocoding.Core.Configurations.ReferenceDatasets.ReferenceDatasetConfiguration();
            configuration.ReferenceDatasetConfiguration.SetReferenceSources("Census2010States,Census2010Places");
            return configuration;
        }

        private static LocalGeocoder Geocoder(GeocoderConfiguration configuration, params AbstractFeatureSource[] sources)
        {
            LocalGeocoder geocoder = (LocalGeocoder)configuration.BuildGeocoder();
            geocoder.Sources = new List<AbstractFeatureSource>(sources);
            return geocoder;
        }

        private static GeocodeResultSet Geocode(LocalGeocoder geocoder, string city, bool census = false)
        {
            BaseOptions options = new BaseOptions { GeocoderConfiguration = geocoder.GeocoderConfiguration, Version = geocoder.GeocoderConfiguration.Version, ShouldOutputCensusFields = census };
            // As the normalizer gives it: in USPS Publication 28 form.
            StreetAddress address = new StreetAddress("123", "", "MAIN", "ST", "", city, "CA", "90089");
            address.AddressFormatType = AddressFormatType.USPS;
            return geocoder.Geocode(new GeocodingQuery(address, options));
        }

        [Fact]
        public void BuildGeocoderGivesTheLocalEngineOverTheConfiguredSourcesInOrder()
        {
            GeocoderConfiguration configuration = Configuration();

            LocalGeocoder geocoder = Assert.IsType<LocalGeocoder>(configuration.BuildGeocoder());

            Assert.Equal(new[] { "Census2010Places", "Census2010States" }, geocoder.Sources.ConvertAll(s => s.Name));
            Assert.Contains("Initial Catalog=Census2010StateFiles", geocoder.Sources[0].QueryManager.ConnectionString, StringComparison.OrdinalIgnoreCase);
            Assert.Empty(geocoder.UnavailableSources);

            configuration.ShouldUseExternalGeocoder = true;
            configuration.ExternalGeocoderType = ExternalGeocoderType.Google;
            Assert.IsType<ExternalGoogleGeocoder>(configuration.BuildGeocoder());
        }

        [Fact]
        public void GeocodeOneAddressToThePlaceCentroid()
        {
            TestPlaces places = new TestPlaces(q => AreaRows.Rows(LosAngeles));
            TestStates states = new TestStates();
            LocalGeocoder geocoder = Geocoder(Configuration(), places, states);

            GeocodeResultSet result = Geocode(geocoder, "LOS ANGELES");

            // The first source gives a point, so the second is not asked.
            Geocode geocode = Assert.Single(result.GeocodeCollection.Geocodes);
            Assert.Empty(states.Queries);
            Assert.True(geocode.Valid);
            Assert.Equal(34.0, geocode.Latitude);
            Assert.Equal(-118.4, geocode.Longitude);
            Assert.Equal(100, geocode.MatchScore);
            Assert.Equal("Exact", geocode.MatchType);
            Assert.Equal(GeocodeQualityType.CityCentroid, geocode.GeocodeQualityType);
            Assert.Equal(InterpolationType.ArealInterpolation, geocode.InterpolationType);
            Assert.Equal(QueryStatusCodes.MATCH, geocode.QueryStatusCodes);
            Assert.Equal("0644000", geocode.MatchedFeature.PrimaryIdValue);
            Assert.Equal(Math.Sqrt(1.2e9 / Math.PI), geocode.GeocodedError.ErrorBounds, 6);
            Assert.Equal("LocalGeocoder", result.GeocoderName);

            Geocode best = result.GetBestMatch(geocoder.GeocoderConfiguration);
            Assert.Same(geocode, best);
            Assert.Equal(FeatureMatchingSelectionMethod.FeatureClassBased, best.FM_SelectionMethod);
        }

        [Fact]
        public void ASourceWithoutACandidateOrOutOfCoverageFallsBackToTheNext()
        {
            TestPlaces places = new TestPlaces(q => AreaRows.Rows());
            LocalGeocoder geocoder = Geocoder(Configuration(), places, new TestStates());

            GeocodeResultSet result = Geocode(geocoder, "LOS ANGELES");

            Assert.Equal(2, result.GeocodeCollection.Geocodes.Count);
            Geocode placeGeocode = result.GeocodeCollection.Geocodes[0];
            Assert.False(placeGeocode.Valid);
            Assert.True(placeGeocode.Attempted);
            Assert.Equal(FeatureMatchingResultType.Unmatchable, placeGeocode.FM_ResultType);
            Geocode best = result.GetBestMatch(geocoder.GeocoderConfiguration);
            Assert.Equal("Census2010States", best.SourceType);
            Assert.Equal(GeocodeQualityType.StateCentroid, best.GeocodeQualityType);
            Assert.Equal(37.2, best.Latitude);

            // A source restricted to other states is not asked at all.
            places = new TestPlaces(q => AreaRows.Rows(LosAngeles));
            places.HasCoverageRestrictions = true;
            places.CoverageRestrictions = new[] { "NY" };
            geocoder = Geocoder(Configuration(), places, new TestStates());
            result = Geocode(geocoder, "LOS ANGELES");
            Assert.Empty(places.Queries);
            Assert.Equal("Census2010States", Assert.Single(result.GeocodeCollection.Geocodes).SourceType);
        }

        [Fact]
        public void RelaxationLeavesOutOneMoreAttributeEachStep()
        {
            // The reference data has no suffix: only the query without it finds the place.
            TestPlaces places = new TestPlaces(q => q.ParameterSet.StreetAddress.Suffix == null ? AreaRows.Rows(LosAngeles) : AreaRows.Rows());
            LocalGeocoder geocoder = Geocoder(Configuration(), places);

            Geocode geocode = Assert.Single(Geocode(geocoder, "LOS ANGELES").GeocodeCollection.Geocodes);

            Assert.Equal(2, places.Queries.Count);
            Assert.Empty(places.Queries[0].ParameterSet.RelaxableStreetAddress.RelaxedAttributes);
            Assert.Equal(new List<AddressComponents> { AddressComponents.Suffix }, places.Queries[1].ParameterSet.RelaxableStreetAddress.RelaxedAttributes);
            Assert.True(geocode.Valid);
            Assert.Equal("Relaxed", geocode.MatchType);
            Assert.StartsWith("Relaxed: ", geocode.FM_Notes);

            // Without relaxation the source gives nothing.
            GeocoderConfiguration strict = Configuration();
            strict.FeatureMatchingConfiguration.ShouldUseAttributeRelaxation = false;
            places = new TestPlaces(places.Answer);
            Geocode unmatched = Assert.Single(Geocode(Geocoder(strict, places), "LOS ANGELES").GeocodeCollection.Geocodes);
            Assert.Single(places.Queries);
            Assert.False(unmatched.Valid);
        }

        [Fact]
        public void SoundexForgivesTheSpellingOfANameThatSoundsAlike()
        {
            TestPlaces places = new TestPlaces(q => AreaRows.Rows(LosAngeles));
            LocalGeocoder geocoder = Geocoder(Configuration(), places);

            Geocode geocode = Assert.Single(Geocode(geocoder, "LAS ANJELES").GeocodeCollection.Geocodes);

            // Exact and the suffix relaxed ran; relaxing the city fails the source's validation.
            Assert.Equal(2, places.Queries.Count);
            Assert.True(geocode.Valid);
            Assert.Equal("Soundex", geocode.MatchType);
            Assert.Equal(100, geocode.MatchScore);
            Assert.Contains("Soundex: City", geocode.FM_Notes);

            GeocoderConfiguration noSoundex = Configuration();
            noSoundex.FeatureMatchingConfiguration.ShouldUseSoundex = false;
            Geocode below = Assert.Single(Geocode(Geocoder(noSoundex, new TestPlaces(places.Answer)), "LAS ANJELES").GeocodeCollection.Geocodes);
            Assert.False(below.Valid);
            Assert.Equal(FeatureMatchingResultType.LessThanMinimumScore, below.FM_ResultType);
            Assert.Equal(100 - 100.0 * 2 / 11, below.MatchScore, 6);
        }

        [Fact]
        public void ATieTakesTheFirstCandidateAndSaysSo()
        {
            // Two places one letter off the input: equal scores, different addresses.
            TestPlaces places = new TestPlaces(q => AreaRows.Rows(new object[] { "0644001", "1", "Los Angelez", 1.0e6, -117.0, 33.0 }, new object[] { "0644002", "2", "Los Angelea", 1.0e6, -116.0, 32.0 }));
            Geocode geocode = Assert.Single(Geocode(Geocoder(Configuration(), places), "LOS ANGELES").GeocodeCollection.Geocodes);

            Assert.Equal(FeatureMatchingResultType.BrokenTie, geocode.FM_ResultType);
            Assert.Equal(TieHandlingStrategyType.FlipACoin, geocode.FM_TieStrategy);
            Assert.Equal(2, geocode.FM_ResultCount);
            Assert.Equal("0644001", geocode.MatchedFeature.PrimaryIdValue);
        }

        private class TestCensus2010 : Census2010PointIntersector
        {
            public TestCensus2010()
                : base(3.01, DataProviderType.SqlServer, DatabaseType.SqlServer, AreaRows.ConnectionString, AreaRows.ConnectionString, AreaRows.ConnectionString)
            {
            }

            protected override DataTable ExecuteQuery(QueryManager queryManager, System.Data.SqlClient.SqlCommand command)
            {
                DataTable table = new DataTable();
                if (command.CommandText.Contains("tabblock10"))
                {
                    table.Columns.Add("CensusStateFips");
                    table.Columns.Add("CensusTract");
                    table.Columns.Add("CensusBlock");
                    table.Rows.Add("06", "224700", "1001");
                }
                return table;
            }
        }

        [Fact]
        public void ValidGeocodesArePlacedInTheCensusGeographiesOfTheirState()
        {
            GeocoderConfiguration configuration = Configuration();
            configuration.CensusConfiguration.CensusPointIntersector = new TestCensus2010();
            LocalGeocoder geocoder = Geocoder(configuration, new TestPlaces(q => AreaRows.Rows(LosAngeles)));

            Geocode geocode = Assert.Single(Geocode(geocoder, "LOS ANGELES", true).GeocodeCollection.Geocodes);

            Assert.Equal(CensusYear.Year2010, geocode.CensusYear);
            Assert.Equal("224700", geocode.CensusTract);
            Assert.Equal("1001", geocode.CensusBlock);
            Assert.Null(geocode.CensusPlaceFips);
            Assert.Equal("224700", Assert.Single(geocode.CensusRecords).CensusTract);
        }
    }
}
