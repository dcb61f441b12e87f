using System;
using System.Data;
using System.Data.SqlTypes;
using System.Linq;
using System.Text.RegularExpressions;
using Microsoft.SqlServer.Types;
using VALREREL.ZenneLor.Common.Addresses;
using VALREREL.ZenneLor.Common.Census;
using VALREREL.ZenneLor.Common.Core.Databases;
using VALREREL.ZenneLor.Common.Core.Geocoders.FeatureMatching;
using VALREREL.ZenneLor.Common.GeographicFeatures.Streets;
using VALREREL.ZenneLor.Common.Geometries.Points;
using VALREREL.ZenneLor.Geocoding.Core.Algorithms.FeatureMatchingMethods;
using VALREREL.ZenneLor.Geocoding.Core.Algorithms.FeatureMatchScorers.MatchScoreResults;
using VALREREL.ZenneLor.Geocoding.Core.Configurations;
using VALREREL.ZenneLor.Geocoding.Core.Queries.Parameters;
using VALREREL.ZenneLor.Geocoding.Core.ReferenceDatasets.ReferenceSourceQueries;
using VALREREL.ZenneLor.Geocoding.Core.ReferenceDatasets.Sources.AbstractClasses.LineSources.TigerLineSources;
using VALREREL.ZenneLor.Geocoding.Core.ReferenceDatasets.Sources.Implementations;
using Xunit;

namespace VALREREL.ZenneLor.Tests.GeocodingCore
{
    /// <summary>
    /// The street segment sources: the queries each builds for "123 MAIN ST, LOS ANGELES CA 90089",
    /// and the rows of its SELECT read into candidates that are scored and interpolated.
    /// </summary>
    public class StreetSourceTests
    {
        private const string ConnectionString = "Data Source=127.0.0.1;Initial Catalog=streets;User ID=zenne;Password=zenne";

        private static ParameterSet Parameters(string number, string name)
        {
            GeocoderConfiguration configuration = new GeocoderConfiguration();
            configuration.FeatureMatchingConfiguration.SetDefaults();
            return new ParameterSet(new StreetAddress(number, "", name, "ST", "", "LOS ANGELES", "CA", "90089"), configuration);
        }

        /// <summary>
        /// A table with the columns of the query's select list (the alias after "as", else the
        /// column; a name repeated in other case gets a number, as a data adapter names it) and one
        /// row per array of name/value pairs; other columns hold "", the shapes DBNull.
        /// </summary>
        private static DataTable Rows(string sql, params object[][] rows)
        {
            DataTable table = new DataTable();
            string select = Regex.Match(sql, @"select\s+(.*?)\s+from\s", RegexOptions.IgnoreCase | RegexOptions.Singleline).Groups[1].Value;
            foreach (string item in select.Split(','))
            {
                Match alias = Regex.Match(item.Trim(), @"\bas\s+(\w+)$", RegexOptions.IgnoreCase);
                string name = alias.Success ? alias.Groups[1].Value : item.Trim().Split('.').Last();
                table.Columns.Add(table.Columns.Contains(name) ? name + "1" : name, typeof(object));
            }
            foreach (object[] values in rows)
            {
                DataRow row = table.NewRow();
                foreach (DataColumn column in table.Columns)
                {
                    row[column] = column.ColumnName.StartsWith("shape", StringComparison.OrdinalIgnoreCase) ? DBNull.Value : (object)"";
                }
                for (int i = 0; i < values.Length; i += 2)
                {
                    row[(string)values[i]] = values[i + 1];
                }
                table.Rows.Add(row);
            }
            return table;
        }

        private static ReferenceSourceQueryResult Read(AbstractTigerLineSource source, ParameterSet parameters, ReferenceSourceQuery query, DataTable rows)
        {
            ReferenceSourceQueryResult result = new ReferenceSourceQueryResult(parameters, query.SqlCommand, query.FeatureMatchType);
            result.Side = query.Side;
            source.AddMatchedFeatures(parameters, result, rows.Rows);
            return result;
        }

        /// <summary>
        /// The top candidate scores 100 as an exact match at the input's number, and lies the
        /// share (123 - 101) / 98 of the way from (-118.30, 34.02) to (-118.29, 34.02).
        /// </summary>
        private static void AssertExactAlongTheSegment(AbstractTigerLineSource source, ReferenceSourceQueryResult result)
        {
            MatchedFeature top = result.GetTopCandidate();
            Assert.Equal(100, result.GetTopCandidateScore());
            Assert.Equal(FeatureMatchTypes.Exact, top.FeatureMatchTypes);
            Assert.Equal("123", top.MatchedFeatureAddress.Number);
            Point point = (Point)source.InterpolationMethods[0].Interpolate(top).Geometry;
            Assert.Equal(-118.30 + 0.01 * 22 / 98, point.X, 9);
            Assert.Equal(34.02, point.Y, 9);
        }

        private static MatchScoreNumberPenaltyResult NumberPenalty(MatchedFeature candidate)
        {
            return (MatchScoreNumberPenaltyResult)candidate.MatchScoreResult.GetMatchScorePenaltyResult(AddressComponents.Number);
        }

        [Fact]
        public void TigerLines2010QueriesEachSideAndScoresRangeAndParity()
        {
            TigerLines2010 source = new TigerLines2010(DataProviderType.SqlServer, DatabaseType.SqlServer, ConnectionString);
            ParameterSet parameters = Parameters("123", "MAIN");
            parameters.GeocoderConfiguration.FeatureMatchingConfiguration.AttributeWeightingScheme.WeightNumberParity = 10;
            parameters.GeocoderConfiguration.FeatureMatchingConfiguration.ShouldUseStreetFullnameAlias = true;

            ReferenceSourceQuery[] queries = source.BuildExactSoundexQueries(parameters);
            Assert.Equal(new[] { "Left", "Right" }, queries.Select(q => q.Side));
            Assert.Contains("from [streets].[dbo].[CA_Left]", queries[0].Sql);
            Assert.Contains("fromHn_Number_Even = 0", queries[0].Sql);
            Assert.Equal("M500", queries[0].SqlCommand.Parameters["param1"].Value);
            Assert.Equal("L252", queries[0].SqlCommand.Parameters["param3"].Value);
            Assert.Equal(123, queries[0].SqlCommand.Parameters["param8"].Value);

            object[] segment = { "featurePrimaryId", "1001", "tlid", "1001", "fromLon", -118.30, "fromLat", 34.02, "toLon", -118.29, "toLat", 34.02,
                "name", "MAIN", "sufTypAbrv", "ST", "lFromAdd_Number", "101", "lToAdd_Number", "199", "lfromHN_Number", "101", "ltoHN_Number", "199",
                "lZip", "90089", "lplaceName10", "LOS ANGELES", "edges_fullname", "N BROADWAY AVE" };
            object[] evenSide = segment.Select(v => v as string == "1001" ? "1002" : v as string == "101" ? "100" : v as string == "199" ? "198" : v).ToArray();
            object[] pastRange = segment.Select(v => v as string == "1001" ? "1003" : v as string == "101" ? "201" : v as string == "199" ? "299" : v).ToArray();
            ReferenceSourceQueryResult result = Read(source, parameters, queries[0], Rows(queries[0].Sql, pastRange, evenSide, segment));

            AssertExactAlongTheSegment(source, result);
            NickleStreet street = (NickleStreet)result.GetTopCandidate().MatchedReferenceFeature.StreetAddressableGeographicFeature;
            Assert.Equal(new[] { "N", "BROADWAY", "AVE", "" }, new[] { street.AliasPreDirectional, street.AliasName, street.AliasSuffix, street.AliasSuiteNumber });
            Assert.Equal(3, result.MatchedFeatureCandidateSet.MatchedFeatures.Count);
            MatchedFeature even = result.MatchedFeatureCandidateSet.MatchedFeatures.Single(m => m.PrimaryIdValue == "1002");
            MatchedFeature past = result.MatchedFeatureCandidateSet.MatchedFeatures.Single(m => m.PrimaryIdValue == "1003");
            Assert.True(NumberPenalty(even).PenaltyParityValue > 0 && NumberPenalty(even).PenaltyRangeValue == 0);
            Assert.True(NumberPenalty(past).PenaltyRangeValue > 0 && NumberPenalty(past).PenaltyParityValue == 0);
        }

        [Fact]
        public void NearbyMatchesKeepSegmentsFewerBlocksAwayThanTheLimit()
        {
            TigerLines2010 source = new TigerLines2010(DataProviderType.SqlServer, DatabaseType.SqlServer, ConnectionString);
            ParameterSet parameters = Parameters("123", "MAIN");
            parameters.ShouldAllowNearbyMatches = true;
            parameters.GeocoderConfiguration.FeatureMatchingConfiguration.ShouldAllowNearbyMatches = true;

            ReferenceSourceQuery query = source.BuildExactSoundexQueries(parameters)[0];
            Assert.Contains("zip like @param2", query.Sql);
            Assert.DoesNotContain("fromHn_Number >=", query.Sql);
            Assert.Equal("900%", query.SqlCommand.Parameters["param2"].Value);

            // Segments of about 922 m: 201-299 lies 78 numbers (3.7 blocks of 200 m) away, 2001-2099 about 88 blocks.
            Func<string, string, string, object[]> segment = (id, from, to) => new object[] { "featurePrimaryId", id, "tlid", id,
                "fromLon", -118.30, "fromLat", 34.02, "toLon", -118.29, "toLat", 34.02, "name", "MAIN", "sufTypAbrv", "ST",
                "lFromAdd_Number", from, "lToAdd_Number", to, "lfromHN_Number", from, "ltoHN_Number", to, "lZip", "90089", "lplaceName10", "LOS ANGELES" };
            ReferenceSourceQueryResult result = Read(source, parameters, query, Rows(query.Sql, segment("1", "101", "199"), segment("2", "201", "299"), segment("3", "2001", "2099")));

            Assert.Equal(new[] { "1", "2" }, result.MatchedFeatureCandidateSet.MatchedFeatures.Select(m => m.PrimaryIdValue));
            Assert.Equal(1, result.NumberOfInValidCandidates);
            NickleStreet near = (NickleStreet)result.MatchedFeatureCandidateSet.MatchedFeatures[1].MatchedReferenceFeature.StreetAddressableGeographicFeature;
            Assert.Equal(3.7, near.GetMinBlocksAway(parameters.StreetAddress, 200), 1);
        }

        [Fact]
        public void TigerLines2008AsTablesReadsThe2000PlaceColumns()
        {
            TigerLines2008AsTables source = new TigerLines2008AsTables(DataProviderType.SqlServer, DatabaseType.SqlServer, ConnectionString);
            ParameterSet parameters = Parameters("123", "MAIN");
            parameters.GeocoderConfiguration.FeatureMatchingConfiguration.ShouldUseStreetFullnameAlias = true;

            ReferenceSourceQuery[] queries = source.BuildExactSoundexQueries(parameters);
            Assert.Equal(new[] { "Left", "Right" }, queries.Select(q => q.Side));
            Assert.Contains("from [streets].[dbo].[CA_Right]", queries[1].Sql);
            Assert.Contains("placeName00_Soundex=@param3", queries[1].Sql);
            Assert.Equal("L252", queries[1].SqlCommand.Parameters["param3"].Value);

            ReferenceSourceQueryResult result = Read(source, parameters, queries[1], Rows(queries[1].Sql, new object[] {
                "featurePrimaryId", "2001", "tlid", "2001", "fromLon", -118.30, "fromLat", 34.02, "toLon", -118.29, "toLat", 34.02,
                "name", "MAIN", "sufTypAbrv", "ST", "rFromAdd_Number", "101", "rToAdd_Number", "199", "rfromHN_Number", "101", "rtoHN_Number", "199", "rZip", "90089",
                "rplaceName00", "LOS ANGELES", "rtractCe00", "207400", "edges_fullname", "N BROADWAY AVE" }));

            AssertExactAlongTheSegment(source, result);
            NickleStreet street = (NickleStreet)result.GetTopCandidate().MatchedReferenceFeature.StreetAddressableGeographicFeature;
            Assert.Equal(StreetSide.Right, street.StreetSide);
            Assert.Equal("207400", street.CensusTract);
            // The alias is parsed as the street of the input address.
            Assert.Equal(new[] { "N", "BROADWAY", "AVE", "" }, new[] { street.AliasPreDirectional, street.AliasName, street.AliasSuffix, street.AliasSuiteNumber });
        }

        [Fact]
        public void TigerLines2005QueriesItsStateTableAndReadsTheSideWithTheNumbersParity()
        {
            TigerLines2005 source = new TigerLines2005(DataProviderType.SqlServer, DatabaseType.SqlServer, ConnectionString);
            ParameterSet parameters = Parameters("123", "MAIN");

            ReferenceSourceQuery[] queries = source.BuildExactSoundexQueries(parameters);
            Assert.Equal(new[] { "Left", "Right" }, queries.Select(q => q.Side));
            Assert.Contains("from  tigerlinesCA t", queries[0].Sql);
            Assert.Contains("convert(int,fraddl)%2 = 1", queries[0].Sql);
            Assert.Equal("M500", queries[0].SqlCommand.Parameters["param1"].Value);
            Assert.Equal("LOS ANGELES", queries[0].SqlCommand.Parameters["param3"].Value);
            // A numbered street is also searched by its name in words, soundexed once.
            Assert.Equal("F130", source.BuildExactSoundexQueries(Parameters("123", "5TH"))[1].SqlCommand.Parameters["param9"].Value);

            // Coordinates in millionths of a degree; the left side has the odd range of 123, the right an even one.
            ReferenceSourceQueryResult result = Read(source, parameters, queries[0], Rows(queries[0].Sql, new object[] {
                "featurePrimaryId", "3001", "tlid", "3001", "frlat", 34020000, "frlong", -118300000, "tolat", 34020000, "tolong", -118290000,
                "fraddl", "101", "toaddl", "199", "zipl", "90089", "fraddr", "100", "toaddr", "198", "zipr", "90007", "fename", "MAIN", "fetype", "ST", "cfcc", "A41",
                "PLACELNAME", "LOS ANGELES city", "TRACTL", "207400" }));

            AssertExactAlongTheSegment(source, result);
            NickleStreet street = (NickleStreet)result.GetTopCandidate().MatchedReferenceFeature.StreetAddressableGeographicFeature;
            Assert.Equal(StreetSide.Left, street.StreetSide);
            Assert.Equal("207400", street.CensusTract);
            Assert.Equal(2, street.NumberOfLanes);
        }

        [Fact]
        public void Navteq2008And2012QueryByAddressSchemeAndReadMergedRanges()
        {
            ParameterSet parameters = Parameters("123", "MAIN");
            ParameterSet nearbyParameters = Parameters("123", "MAIN");
            nearbyParameters.ShouldAllowNearbyMatches = true;
            foreach (AbstractTigerLineSource source in new AbstractTigerLineSource[] {
                new Navteq2008(DataProviderType.SqlServer, DatabaseType.SqlServer, ConnectionString),
                new Navteq2012(DataProviderType.SqlServer, DatabaseType.SqlServer, ConnectionString) })
            {
                ReferenceSourceQuery[] queries = source.BuildExactSoundexQueries(parameters);
                Assert.Equal(new[] { "Left", "Right" }, queries.Select(q => q.Side));
                Assert.Contains("from [streets].[dbo].[CA_Left]", queries[0].Sql);
                Assert.Contains("L_ADDRSCH = 'O'", queries[0].Sql);
                Assert.Equal("M500", queries[0].SqlCommand.Parameters["param1"].Value);
                Assert.Equal("90089", queries[0].SqlCommand.Parameters["param2"].Value);

                // Without the number filter, the ZIP and city are still the side's own columns.
                string nearby = source.BuildExactSoundexQueries(nearbyParameters)[1].Sql;
                Assert.Contains("R_POSTCODE like @param2", nearby);
                Assert.Contains("cityNameRight_Soundex=@param3", nearby);

                ReferenceSourceQueryResult result = Read(source, parameters, queries[0], Rows(queries[0].Sql, new object[] {
                    "featurePrimaryId", "4001", "featureSecondaryId", "1", "tlid", "4001", "fromLon", -118.30, "fromLat", 34.02, "toLon", -118.29, "toLat", 34.02,
                    "name", "MAIN", "sufTypAbrv", "ST", "lFromAdd", "101", "lToAdd", "199", "lFromAddOrig", "101", "lToAddOrig", "199",
                    "lZip", "90089", "lplaceName10", "LOS ANGELES" }));

                AssertExactAlongTheSegment(source, result);
            }
        }

        [Fact]
        public void RangeOrderQueriesKeepAscendingRangesForFromLessThanTo()
        {
            ParameterSet parameters = Parameters("150", "MAIN");
            ReferenceSourceQuery[] ascending = {
                new TigerLines2010(DataProviderType.SqlServer, DatabaseType.SqlServer, ConnectionString).BuildExactSoundexQueryByPlaceAndAddressRangeOrder(parameters, "Left", PlaceTypes.Zip, StreetNumberRangeOrderType.FromLessThanTo),
                new TigerLines2008AsTables(DataProviderType.SqlServer, DatabaseType.SqlServer, ConnectionString).BuildExactSoundexQueryByPlaceAndAddressRangeOrder(parameters, "Left", PlaceTypes.Zip, StreetNumberRangeOrderType.ToFrom),
                new Navteq2008(DataProviderType.SqlServer, DatabaseType.SqlServer, ConnectionString).BuildExactSoundexQueryByPlaceAndAddressRangeOrder(parameters, "Left", PlaceTypes.Zip, StreetNumberRangeOrderType.Ascending),
                new Navteq2012(DataProviderType.SqlServer, DatabaseType.SqlServer, ConnectionString).BuildExactSoundexQueryByPlaceAndAddressRangeOrder(parameters, "Left", PlaceTypes.Zip, StreetNumberRangeOrderType.High) };
            // A 100 to 198 segment holds 150 when from <= 150 <= to.
            Assert.All(ascending, q => Assert.Contains("fromHn_Number <= 150 and toHn_Number >= 150", q.Sql));
            Assert.Contains("fromHn_Number >= 150 and toHn_Number <= 150", new TigerLines2010(DataProviderType.SqlServer, DatabaseType.SqlServer, ConnectionString)
                .BuildExactSoundexQueryByPlaceAndAddressRangeOrder(parameters, "Left", PlaceTypes.Zip, StreetNumberRangeOrderType.FromGreaterThanTo).Sql);
        }

        [Fact]
        public void EsriCallsTheStateProcedureAndReadsEveryNamedSide()
        {
            ESRIStreetMapNorthAmerica source = new ESRIStreetMapNorthAmerica(DataProviderType.SqlServer, DatabaseType.SqlServer, ConnectionString);
            ParameterSet parameters = Parameters("123", "MAIN");

            ReferenceSourceQuery query = Assert.Single(source.BuildExactSoundexQueries(parameters));
            // "M500" ends in 0: the short-name procedure, searched by "M5%".
            Assert.Equal(CommandType.StoredProcedure, query.SqlCommand.CommandType);
            Assert.Equal("CA_QueryShortName", query.SqlCommand.CommandText);
            Assert.Equal("90%", query.SqlCommand.Parameters["param7"].Value);
            Assert.Equal("L252", query.SqlCommand.Parameters["param9"].Value);
            Assert.Equal("M5%", query.SqlCommand.Parameters["param41"].Value);

            // The procedure returns the source's select list; the main name and one other name.
            SqlGeography line = SqlGeography.STGeomFromText(new SqlChars("LINESTRING(-118.30 34.02, -118.29 34.02)"), 4326);
            ReferenceSourceQueryResult result = Read(source, parameters, query, Rows(source.baseSelectClause + " from x", new object[] {
                "featurePrimaryId", "5001", "ObjectID", "5001", "L_F_ADD", "101", "L_T_ADD", "199", "NAME", "MAIN", "TYPE", "AVE",
                "NAME1", "MAIN", "TYPE1", "ST", "POSTAL_L", "90089", "GEONAME_L", "LOS ANGELES", "shapeGeog", line }));

            Assert.Equal(2, result.MatchedFeatureCandidateSet.MatchedFeatures.Count);
            AssertExactAlongTheSegment(source, result);
            Assert.Equal(4326, result.GetTopCandidate().MatchedReferenceFeature.StreetAddressableGeographicFeature.Geometry.SRID);
        }
    }
}
