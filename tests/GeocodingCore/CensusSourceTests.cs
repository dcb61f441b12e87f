using System;
using System.Data;
using VALREREL.ZenneLor.Common.Addresses;
using VALREREL.ZenneLor.Common.Core.Databases;
using VALREREL.ZenneLor.Common.Geometries.Points;
using VALREREL.ZenneLor.Geocoding.Core.Configurations;
using VALREREL.ZenneLor.Geocoding.Core.Queries.Parameters;
using VALREREL.ZenneLor.Geocoding.Core.ReferenceDatasets.ReferenceSourceQueries;
using VALREREL.ZenneLor.Geocoding.Core.ReferenceDatasets.Sources.Implementations;
using Xunit;

namespace VALREREL.ZenneLor.Tests.GeocodingCore
{
    public class CensusSourceTests
    {
        private const string ConnectionString = "Data Source=127.0.0.1;Initial Catalog=census;User ID=zenne;Password=zenne";

        /// <summary>
        /// Rows shaped as the polygon queries return them.
        /// </summary>
        private static DataTable Rows(string nameColumn, params object[][] rows)
        {
            DataTable table = new DataTable();
            foreach (string column in new[] { "featurePrimaryId", "featureSecondaryId", nameColumn, "shapeGeog", "shapeGeom", "area", "centroidX", "centroidY" })
            {
                table.Columns.Add(column, column.StartsWith("shape") ? typeof(object) : column == "area" || column.StartsWith("centroid") ? typeof(double) : typeof(string));
            }
            foreach (object[] row in rows)
            {
                table.Rows.Add(row[0], row[1], row[2], DBNull.Value, DBNull.Value, row[3], row[4], row[5]);
            }
            return table;
        }

        private static ParameterSet Parameters(StreetAddress address)
        {
            GeocoderConfiguration configuration = new GeocoderConfiguration();
            configuration.FeatureMatchingConfiguration.SetDefaults();
            return new ParameterSet(address, configuration);
        }

        [Fact]
        public void StatesQueryByAbbreviationAndGeocodeToTheCentroid()
        {
            Census2010States source = new Census2010States(DataProviderType.SqlServer, DatabaseType.SqlServer, ConnectionString);
            ParameterSet parameters = Parameters(new StreetAddress("123", "", "MAIN", "ST", "", "LOS ANGELES", "CA", "90089"));

            Assert.True(source.ValidateParameters(parameters.StreetAddress, false));
            Assert.False(source.ValidateParameters(new StreetAddress(), false));
            ReferenceSourceQuery query = Assert.Single(source.BuildExactSoundexQueries(parameters));
            Assert.Contains("FROM  us_state10", query.Sql);
            Assert.EndsWith("stUsPs10=@param1", query.Sql);
            Assert.Equal("CA", query.SqlCommand.Parameters["param1"].Value);

            ReferenceSourceQueryResult result = new ReferenceSourceQueryResult(parameters, query.SqlCommand, query.FeatureMatchType);
            source.AddMatchedFeatures(parameters, result, Rows("name10", new object[] { "06", "01779778", "California", 4.2e11, -119.6, 37.2 }).Rows);

            // Only the state is weighted, so the state's polygon scores full marks.
            Assert.Equal(100, result.GetTopCandidateScore());
            Point point = (Point)source.InterpolationMethods[0].Interpolate(result.GetTopCandidate()).Geometry;
            Assert.Equal(-119.6, point.X);
            Assert.Equal(37.2, point.Y);
            Assert.Equal("06", result.GetTopCandidate().PrimaryIdValue);
        }

        [Fact]
        public void PlacesQueryBySoundexAndScoreBySpelling()
        {
            Census2010Places source = new Census2010Places(DataProviderType.SqlServer, DatabaseType.SqlServer, ConnectionString);
            ParameterSet parameters = Parameters(new StreetAddress("123", "", "MAIN", "ST", "", "LOS ANGELES", "CA", "90089"));

            ReferenceSourceQuery query = Assert.Single(source.BuildExactSoundexQueries(parameters));
            Assert.Contains("FROM  CA_place10", query.Sql);
            Assert.Equal("L252", query.SqlCommand.Parameters["param1"].Value);
            Assert.Equal(new Census2008States(DataProviderType.SqlServer, DatabaseType.SqlServer, ConnectionString).Name, "Census2008States");

            ReferenceSourceQueryResult result = new ReferenceSourceQueryResult(parameters, query.SqlCommand, query.FeatureMatchType);
            DataTable rows = Rows("name10",
                new object[] { "0644574", "02410877", "Lakewood", 2.5e7, -118.1, 33.8 },
                new object[] { "0644000", "02410863", "Los Angeles", 1.2e9, -118.4, 34.0 });
            source.AddMatchedFeatures(parameters, result, rows.Rows);

            Assert.Equal(2, result.MatchedFeatureCandidateSet.MatchedFeatures.Count);
            Assert.Equal("Los Angeles", result.GetTopCandidate().MatchedFeatureAddress.City);
            Assert.Equal(100, result.GetTopCandidateScore());
        }
    }
}
