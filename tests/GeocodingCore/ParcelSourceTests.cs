using System;
using System.Data;
using System.Data.SqlTypes;
using Microsoft.SqlServer.Types;
using VALREREL.ZenneLor.Common.Addresses;
using VALREREL.ZenneLor.Common.Core.Databases;
using VALREREL.ZenneLor.Common.Core.Geocoders.FeatureMatching;
using VALREREL.ZenneLor.Common.GeographicFeatures.AddressPoints;
using VALREREL.ZenneLor.Common.Geometries.Points;
using VALREREL.ZenneLor.Geocoding.Core.Algorithms.FeatureInterpolationMethods;
using VALREREL.ZenneLor.Geocoding.Core.Algorithms.FeatureInterpolationMethods.Implementations;
using VALREREL.ZenneLor.Geocoding.Core.Algorithms.FeatureMatchingMethods;
using VALREREL.ZenneLor.Geocoding.Core.Configurations;
using VALREREL.ZenneLor.Geocoding.Core.Queries.Parameters;
using VALREREL.ZenneLor.Geocoding.Core.ReferenceDatasets.ReferenceSourceQueries;
using VALREREL.ZenneLor.Geocoding.Core.ReferenceDatasets.Sources.Implementations;
using Xunit;

namespace VALREREL.ZenneLor.Tests.GeocodingCore
{
    public class ParcelSourceTests
    {
        private const string ConnectionString = "Data Source=127.0.0.1;Initial Catalog=parcels;User ID=zenne;Password=zenne";

        private static ParameterSet Parameters(string name)
        {
            GeocoderConfiguration configuration = new GeocoderConfiguration();
            configuration.FeatureMatchingConfiguration.SetDefaults();
            return new ParameterSet(new StreetAddress("123", "", name, "ST", "", "LOS ANGELES", "CA", "90089"), configuration);
        }

        private static DataTable Table(params string[] columns)
        {
            DataTable table = new DataTable();
            foreach (string column in columns)
            {
                table.Columns.Add(column, typeof(object));
            }
            return table;
        }

        /// <summary>
        /// A row as the Parcels query returns it: the parcel's address joined to its cached shape.
        /// </summary>
        private static DataTable ParcelRows(object geometryType)
        {
            DataTable table = Table("featurePrimaryId", "id", "hasmultipleassessorids", "assessorid", "number", "name", "suffix", "pre", "post", "zip", "city",
                "centerLat", "centerLon", "coordinates", "geometryType");
            table.Rows.Add("5037012019", 7, 0, "5037012019", "123", "MAIN", "ST", "", "", "90089", "LOS ANGELES",
                34.025, -118.285, "-118.29,34.02 -118.28,34.02 -118.28,34.03 -118.29,34.03", geometryType);
            return table;
        }

        /// <summary>
        /// Rows as the Boundary Solutions query returns them.
        /// </summary>
        private static DataTable CentroidRows(params object[][] rows)
        {
            DataTable table = Table("featurePrimaryId", "featureSecondaryId", "number", "name", "suffix", "pre", "post", "zip", "zipPlus4", "city", "state",
                "centroidX", "centroidY", "area", "shapeGeog", "shapeGeom", "areaUnits");
            foreach (object[] row in rows)
            {
                table.Rows.Add("P" + row[0], "APN" + row[0], "123", "MAIN", "ST", "", "", "90089", "1234", "LOS ANGELES", "CA",
                    row[1], row[2], 600.0, DBNull.Value, row[3], "meters");
            }
            return table;
        }

        [Fact]
        public void ParcelsQueryTheAssessorCacheAndGeocodeToTheParcel()
        {
            Parcels source = new Parcels(DataProviderType.SqlServer, DatabaseType.SqlServer, ConnectionString);
            ParameterSet parameters = Parameters("MAIN");

            ReferenceSourceQuery query = Assert.Single(source.BuildExactQueries(parameters));
            Assert.StartsWith("  select   assessorid as featurePrimaryId,    p.id,", query.Sql);
            Assert.Contains("from  la_assessor_cache_parcels p,  la_assessor_cache_geometries g   where       p.assessorid=g.ain", query.Sql);
            Assert.EndsWith("number=@param1       and    (    Name=@param2   )       and    (       city=@param3      OR       zip=@param4   )       and       State=@param5", query.Sql);
            Assert.Equal(new object[] { "123", "MAIN", "LOS ANGELES", "90089", "CA" },
                new object[] { query.SqlCommand.Parameters["param1"].Value, query.SqlCommand.Parameters["param2"].Value, query.SqlCommand.Parameters["param3"].Value,
                    query.SqlCommand.Parameters["param4"].Value, query.SqlCommand.Parameters["param5"].Value });

            ReferenceSourceQueryResult result = new ReferenceSourceQueryResult(parameters, query.SqlCommand, query.FeatureMatchType);
            source.AddMatchedFeatures(parameters, result, ParcelRows(5).Rows);

            MatchedFeature top = result.GetTopCandidate();
            Assert.Equal(100, result.GetTopCandidateScore());
            Assert.Equal("5037012019", top.PrimaryIdValue);
            Assert.Equal("LOS ANGELES", top.MatchedFeatureAddress.City);

            FeatureInterpolationResult point = Assert.IsType<ActualGeometryMethod>(source.InterpolationMethods[0]).Interpolate(top);
            Assert.Equal(-118.285, ((Point)point.Geometry).X);
            Assert.Equal(34.025, ((Point)point.Geometry).Y);
            // The cached outline is about 920 m by 1110 m: its area on the earth sets the error radius.
            Assert.InRange(point.GeocodedError.ErrorBounds, 560, 590);
        }

        [Fact]
        public void ParcelsReadOnlyPolygonShapes()
        {
            Parcels source = new Parcels(DataProviderType.SqlServer, DatabaseType.SqlServer, ConnectionString);
            ParameterSet parameters = Parameters("MAIN");
            ReferenceSourceQueryResult result = new ReferenceSourceQueryResult(parameters, null, FeatureMatchTypes.Exact);

            source.AddMatchedFeatures(parameters, result, ParcelRows(1).Rows);

            // The address point is kept, with the shape's error on it and no shape.
            MatchedFeature top = result.GetTopCandidate();
            Assert.Contains("GeometryType in goemetry Cache is not yet supported: 1", ((PennyAddressPoint)top.MatchedReferenceFeature.StreetAddressableGeographicFeature).Error);
        }

        [Fact]
        public void BoundarySolutionsQueryTheStateTableBySoundexAndGeocodeToTheCentroid()
        {
            BoundarySolutionsParcelCentroids source = new BoundarySolutionsParcelCentroids(DataProviderType.SqlServer, DatabaseType.SqlServer, ConnectionString);
            ParameterSet parameters = Parameters("MAIN");

            ReferenceSourceQuery query = Assert.Single(source.BuildExactSoundexQueries(parameters));
            Assert.StartsWith("  select   UniqueId as featurePrimaryId,   APN as featureSecondaryId,    p.SIT_HSE_NU as number,", query.Sql);
            Assert.Contains("from  [CA] p   where       p.SIT_HSE_NU=@param1       and    (    p.SIT_STR_NA_Soundex=@param2   )       and       ( p.SIT_CITY_Soundex=@param3      OR       p.SIT_ZIP=@param4      ) ", query.Sql);
            Assert.Equal(new object[] { "123", "M500", "L252", "90089" },
                new object[] { query.SqlCommand.Parameters["param1"].Value, query.SqlCommand.Parameters["param2"].Value, query.SqlCommand.Parameters["param3"].Value,
                    query.SqlCommand.Parameters["param4"].Value });
            Assert.Equal("M500", query.AttemptedStreetAddress.StreetName);

            ReferenceSourceQueryResult result = new ReferenceSourceQueryResult(parameters, query.SqlCommand, query.FeatureMatchType);
            source.AddMatchedFeatures(parameters, result, CentroidRows(new object[] { 1, -118.285, 34.025, DBNull.Value }).Rows);

            MatchedFeature top = result.GetTopCandidate();
            Assert.Equal(100, result.GetTopCandidateScore());
            Assert.Equal("APN1", top.SecondaryIdValue);
            Assert.Equal("1234", top.MatchedFeatureAddress.ZIPPlus4);

            FeatureInterpolationResult point = Assert.IsType<ParcelCentroidPointInterplationMethod>(source.InterpolationMethods[0]).Interpolate(top);
            Assert.Equal(-118.285, ((Point)point.Geometry).X);
            Assert.Equal(34.025, ((Point)point.Geometry).Y);
        }

        [Fact]
        public void BoundarySolutionsFallBackToTheShapeCentroidAndDropRowsWithoutAPoint()
        {
            BoundarySolutionsParcelCentroids source = new BoundarySolutionsParcelCentroids(DataProviderType.SqlServer, DatabaseType.SqlServer, ConnectionString);
            ParameterSet parameters = Parameters("MAIN");
            ReferenceSourceQuery query = Assert.Single(source.BuildExactSoundexQueries(parameters));
            ReferenceSourceQueryResult result = new ReferenceSourceQueryResult(parameters, query.SqlCommand, query.FeatureMatchType);
            SqlGeometry shape = SqlGeometry.STGeomFromText(new SqlChars("POLYGON ((-118.29 34.02, -118.28 34.02, -118.28 34.04, -118.29 34.04, -118.29 34.02))"), 4269);

            source.AddMatchedFeatures(parameters, result, CentroidRows(
                new object[] { 1, 0.0, 0.0, shape },
                new object[] { 2, DBNull.Value, DBNull.Value, DBNull.Value }).Rows);

            MatchedFeature top = Assert.Single(result.MatchedFeatureCandidateSet.MatchedFeatures);
            Assert.Equal(1, result.NumberOfInValidCandidates);
            Point point = (Point)new ParcelCentroidPointInterplationMethod(source).Interpolate(top).Geometry;
            Assert.Equal(-118.285, point.X, 9);
            Assert.Equal(34.03, point.Y, 9);
            Assert.Equal(4269, point.SRID);
        }

        [Fact]
        public void BothSourcesRefuseAMissingOrUnknownState()
        {
            Parcels parcels = new Parcels(DataProviderType.SqlServer, DatabaseType.SqlServer, ConnectionString);
            BoundarySolutionsParcelCentroids centroids = new BoundarySolutionsParcelCentroids(DataProviderType.SqlServer, DatabaseType.SqlServer, ConnectionString);
            StreetAddress valid = new StreetAddress("123", "", "MAIN", "ST", "", "LOS ANGELES", "CA", "90089");
            StreetAddress unknownState = new StreetAddress("123", "", "MAIN", "ST", "", "LOS ANGELES", "ZZ", "90089");
            StreetAddress noState = new StreetAddress("123", "", "MAIN", "ST", "", "LOS ANGELES", "", "90089");

            Assert.True(parcels.ValidateParameters(valid, false));
            Assert.True(centroids.ValidateParameters(valid, false));
            Assert.False(parcels.ValidateParameters(unknownState, false));
            Assert.False(centroids.ValidateParameters(unknownState, false));
            Assert.False(parcels.ValidateParameters(noState, false));
            Assert.False(centroids.ValidateParameters(noState, false));
            // Refused before any query is built.
            Assert.Contains("failed validation", centroids.GetFeaturesWithScoring(new ParameterSet(unknownState, new GeocoderConfiguration())).ErrorMessage);
        }

        [Fact]
        public void NumberedStreetsAlsoMatchTheirOtherSpelling()
        {
            Parcels parcels = new Parcels(DataProviderType.SqlServer, DatabaseType.SqlServer, ConnectionString);
            BoundarySolutionsParcelCentroids centroids = new BoundarySolutionsParcelCentroids(DataProviderType.SqlServer, DatabaseType.SqlServer, ConnectionString);

            // Parcels compare plain names: "21ST" also as words, "TWENTY FIRST" also as "21ST".
            ReferenceSourceQuery abbreviation = parcels.BuildExactQueries(Parameters("21ST"))[0];
            Assert.Contains("Name=@param2   OR    Name=@param6", abbreviation.Sql);
            Assert.Equal("TWENTY FIRST", abbreviation.SqlCommand.Parameters["param6"].Value);
            ReferenceSourceQuery words = parcels.BuildExactQueries(Parameters("TWENTY FIRST"))[0];
            Assert.Contains("Name=@param2   OR    Name=@param7", words.Sql);
            Assert.Equal("21ST", words.SqlCommand.Parameters["param7"].Value);

            // Boundary Solutions compare soundex codes, each encoded once.
            ReferenceSourceQuery soundex = centroids.BuildExactSoundexQueries(Parameters("21ST"))[0];
            Assert.Contains("p.SIT_STR_NA_Soundex=@param2   OR    p.SIT_STR_NA_Soundex=@param5", soundex.Sql);
            Assert.Equal("T531", soundex.SqlCommand.Parameters["param5"].Value);
        }
    }
}
