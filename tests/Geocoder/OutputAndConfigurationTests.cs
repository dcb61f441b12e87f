using System;
using System.Collections.Generic;
using System.IO;
using VALREREL.ZenneLor.Common.Census;
using VALREREL.ZenneLor.Common.Census.PointIntersecters;
using VALREREL.ZenneLor.Common.Census.Tiger1990.PointIntersecters;
using VALREREL.ZenneLor.Common.Census.Tiger2010.PointIntersecters;
using VALREREL.ZenneLor.Common.Core.Databases;
using VALREREL.ZenneLor.Common.Core.Geocoders.GeocodingQueries.Options;
using VALREREL.ZenneLor.Common.Geometries.Points;
using VALREREL.ZenneLor.Geocoding.Core.Algorithms.BestMatchMethods.Implementations;
using VALREREL.ZenneLor.Geocoding.Core.Configurations;
using VALREREL.ZenneLor.Geocoding.Core.Metadata.FeatureMatchingResults;
using VALREREL.ZenneLor.Geocoding.Core.OutputData;
using Xunit;

namespace VALREREL.ZenneLor.Tests.Geocoder
{
    public class OutputAndConfigurationTests
    {
        [Fact]
        public void ConfigurationSavesAndLoadsAsXml()
        {
            GeocoderConfiguration configuration = new GeocoderConfiguration();
            configuration.SetDefaults();
            configuration.FeatureMatchingConfiguration.MinimumMatchScore = 75;
            configuration.ReferenceDatasetConfiguration.ShouldUseNavteq2012 = false;
            configuration.ServerConfiguration.LocalServerPath = "127.0.0.1";
            configuration.CensusConfiguration.CensusYearConfiguration.CensusYear = CensusYear.Year2000;
            configuration.OptimizationConfiguration.ShouldUseDataReader = true;
            configuration.CensusConfiguration.CensusPointIntersector = new Census2010PointIntersector(3.01, DataProviderType.SqlServer, DatabaseType.SqlServer, "a", "b", "c");
            string path = Path.Combine(Path.GetTempPath(), "geocoder-" + Guid.NewGuid().ToString("N") + ".xml");
            try
            {
                configuration.SaveToFile(path);
                GeocoderConfiguration loaded = GeocoderConfiguration.LoadFromFile(path, false);

                Assert.Equal(GeocoderConfiguration.DefaultVersion, loaded.Version);
                Assert.Equal(75, loaded.FeatureMatchingConfiguration.MinimumMatchScore);
                Assert.Equal(20, loaded.FeatureMatchingConfiguration.AttributeWeightingScheme.WeightNumber);
                Assert.False(loaded.ReferenceDatasetConfiguration.ShouldUseNavteq2012);
                Assert.Equal("127.0.0.1", loaded.ServerConfiguration.LocalServerPath);
                Assert.Equal(CensusYear.Year2000, loaded.CensusConfiguration.CensusYearConfiguration.CensusYear);
                Assert.True(loaded.OptimizationConfiguration.ShouldUseDataReader);
                Assert.Null(loaded.CensusConfiguration.CensusPointIntersector);
            }
            finally
            {
                File.Delete(path);
            }

            Assert.Equal(GeocoderConfiguration.DefaultVersion, GeocoderConfiguration.LoadFromFile(path, true).Version);
            Assert.Throws<Exception>(() => GeocoderConfiguration.LoadFromFile(path, false));
        }

        [Fact]
        public void BestMatchTakesTheFirstValidThenTheFirstAttempted()
        {
            Geocode attempted = new Geocode(3.01) { Attempted = true };
            Geocode validUnknownRadius = new Geocode(3.01) { Valid = true, Attempted = true };
            Geocode valid = new Geocode(3.01) { Valid = true, Attempted = true };
            valid.GeocodedError.ErrorBounds = 5;
            GeocodeResultSet set = new GeocodeResultSet { RecordId = "7" };
            set.AddGeocode(attempted);
            set.AddGeocode(validUnknownRadius);
            set.AddGeocode(valid);

            Assert.Same(valid, set.GetBestMatch(new GeocoderConfiguration()));
            Assert.Equal("7", valid.RecordId);

            set.GeocodeCollection.Geocodes.Remove(valid);
            Assert.Same(attempted, new FeatureHierarchyBestMatchMethod().GetBestMatch(set));

            Geocode none = new GeocodeResultSet().GetBestMatch(new GeocoderConfiguration());
            Assert.Equal(2.94, none.Version);
            Assert.Equal(FeatureMatchingSelectionMethod.FeatureClassBased, none.FM_SelectionMethod);
        }

        [Fact]
        public void VerboseOutputColumnsFollowTheOptions()
        {
            Geocode geocode = new Geocode(3.01) { RecordId = "12", Valid = true, Geometry = new Point(-118.4, 34.0), MatchScore = 97.5, ErrorMessage = "a, \"b\"" };
            geocode.MatchedAddress.StreetName = "MAIN";
            geocode.CensusRecords = new List<VALREREL.ZenneLor.Common.Census.OutputData.CensusRecords.CensusOutputRecord>();
            geocode.CensusTract = "224700";
            BatchOptions options = new BatchOptions();

            string[] header = Geocode.AsHeaderStringVerbose_V03_01(",", 3.01, options).Split(',');
            string line = geocode.AsStringVerbose_V03_01(",", 3.01, options);

            Assert.Equal(new[] { "RecordId", "TransactionId", "Version", "QueryStatusCode", "Latitude", "Longitude", "MatchScore" }, new List<string>(header).GetRange(0, 7));
            Assert.StartsWith("12,,3.01,0,34,-118.4,97.5,", line);
            Assert.Contains(",\"a, \"\"b\"\"\",", line);
            Assert.Equal("MAIN", line.Split(',')[Array.IndexOf(header, "MName") + 1]);
            Assert.DoesNotContain("CensusTract", header);
            Assert.DoesNotContain("FGeometry", header);

            options.ShouldOutputCensusFields = true;
            options.ShouldOutputReferenceFeatureGeometry = true;
            string[] fullHeader = Geocode.AsHeaderStringVerbose_V03_01("\t", 3.01, options).Split('\t');
            string[] fullLine = geocode.AsStringVerbose_V03_01("\t", 3.01, options).Split('\t');
            Assert.Equal(fullHeader.Length, fullLine.Length);
            Assert.Equal(header.Length + 16, fullHeader.Length);
            Assert.Equal("224700", fullLine[Array.IndexOf(fullHeader, "CensusTract")]);
        }

        [Fact]
        public void CensusIntersectorsQueryThePointInEachYearsTables()
        {
            Census2010PointIntersector census2010 = new Census2010PointIntersector(3.01, DataProviderType.SqlServer, DatabaseType.SqlServer, "Data Source=127.0.0.1;Initial Catalog=Census2010BlockFiles", "s", "c");
            List<CensusQuery> queries = census2010.BuildQueries(34.02, -118.28, "ca");

            Assert.Equal(new[] { CensusDatabase.Point, CensusDatabase.State, CensusDatabase.State, CensusDatabase.Country, CensusDatabase.Country }, queries.ConvertAll(q => q.CensusDatabase).ToArray());
            Assert.Equal("SELECT TOP 1 stateFp10 AS CensusStateFips, countyFp10 AS CensusCountyFips, tractCe10 AS CensusTract, LEFT(blockCe10, 1) AS CensusBlockGroup, blockCe10 AS CensusBlock FROM [CA_tabblock10] WHERE shapeGeog.STIntersects(geography::Point(@latitude, @longitude, 4269)) = 1", queries[0].SqlCommand.CommandText);
            Assert.Equal(34.02, queries[0].SqlCommand.Parameters["latitude"].Value);
            Assert.Equal(-118.28, queries[0].SqlCommand.Parameters["longitude"].Value);
            Assert.Contains("FROM us_metdiv10", queries[4].SqlCommand.CommandText);

            // Per-state tables need a two-letter state; the nation-wide queries still run.
            Assert.Equal(2, census2010.BuildQueries(34.02, -118.28, "CA'; DROP").Count);

            List<CensusQuery> queries1990 = new Census1990PointIntersector(3.01, DataProviderType.SqlServer, DatabaseType.SqlServer, "t", "s", "c").BuildQueries(34.02, -118.28, "CA");
            Assert.Contains("FROM [CA_tract90]", queries1990[0].SqlCommand.CommandText);
            Assert.Contains("FROM us_msa00", queries1990[3].SqlCommand.CommandText);
        }
    }
}
