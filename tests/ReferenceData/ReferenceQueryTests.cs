using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Text.RegularExpressions;
using Microsoft.SqlServer.Types;
using VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses.Lines.LastLines;
using VALREREL.ZenneLor.Common.Addresses;
using VALREREL.ZenneLor.Common.GeographicFeatures.AddressPoints;
using VALREREL.ZenneLor.Common.GeographicFeatures.Streets;
using VALREREL.ZenneLor.Common.Geometries.Lines;
using VALREREL.ZenneLor.Common.Geometries.Points;
using VALREREL.ZenneLor.Common.Utils.Databases.TableDefinitions;
using VALREREL.ZenneLor.Geocoding.ReferenceData.DataStructure;
using Xunit;

namespace VALREREL.ZenneLor.Tests.ReferenceData
{
    /// <summary>
    /// The SQL that creates the reference tables and finds reference rows, and the features filled
    /// from the rows found.
    /// </summary>
    public class ReferenceQueryTests
    {
        private static ReferenceDataConfiguration Configuration(TableMultiplicityModes mode)
        {
            ReferenceDataConfiguration configuration = new ReferenceDataConfiguration();
            configuration.TableBaseName = "Streets";
            configuration.TableMultiplicityMode = mode;
            configuration.Mapping = new ReferenceDataMappingTable();
            configuration.Mapping.AddRange(new[] { new TableColumn { Name = "NAME" }, new TableColumn { Name = "WKT" } });
            configuration.Mapping.FieldList[0].MappedColumns.Add("StreetName");
            configuration.Mapping.FieldList[1].MappedColumns.Add("GeometryWKT");
            return configuration;
        }

        [Fact]
        public void CreateTableQueriesFollowTheConfiguration()
        {
            ReferenceDataRowNickleStreet row = new ReferenceDataRowNickleStreet();

            string[] single = row.GetCreateTableQuery(Configuration(TableMultiplicityModes.SingleTable), false);
            Assert.Single(single);
            Assert.StartsWith("IF OBJECT_ID(N'[Streets]', N'U') IS NULL CREATE TABLE [Streets] ([UID] int IDENTITY(1,1) PRIMARY KEY, [shape] geography, [City] nvarchar(255)", single[0]);
            Assert.Contains("[Soundex_StreetName] nvarchar(255), [ORG_NAME] nvarchar(500));", single[0]);
            // The geometry source field is read as the shape, not kept as an ORG_ column.
            Assert.DoesNotContain("ORG_WKT", single[0]);

            // Alternative-name tables hold the main row's UID in [shape] and the alternative row's
            // columns, which have no county.
            string alt = row.GetCreateTableQuery(Configuration(TableMultiplicityModes.SingleTable), true)[0];
            Assert.Contains("CREATE TABLE [Streets_Alt] ([UID] int IDENTITY(1,1) PRIMARY KEY, [shape] int, [City] nvarchar(255), [NumberFrom]", alt);
            Assert.DoesNotContain("[County]", alt);

            string[] perState = row.GetCreateTableQuery(Configuration(TableMultiplicityModes.OneTablePerState), true);
            Assert.Equal(StateUtils.STATE_SYNS.Count, perState.Length);
            Assert.Contains(perState, q => q.Contains("CREATE TABLE [Streets_CA_Alt]"));
        }

        [Fact]
        public void AllTableQueryJoinsAlternativeNamesToTheirMainRows()
        {
            string[] queries = new ReferenceDataRowSingleAddress().GetCreateViewQuery(Configuration(TableMultiplicityModes.SingleTable));

            Assert.Single(queries);
            Assert.Contains("INTO [Streets_All] FROM [Streets]", queries[0]);
            Assert.Contains("FROM [Streets_Alt] a JOIN [Streets] m ON m.[UID] = a.[shape]", queries[0]);
            Assert.DoesNotContain("#NAME#", queries[0]);
        }

        private static StreetAddress Address(string state)
        {
            return new StreetAddress("3620", "S", "Vermont", "AVE", null, "Los Angeles", state, "90089");
        }

        [Fact]
        public void SelectCommandsLookUpTheAllTableBySoundexZipAndState()
        {
            SqlCommand nickle = new ReferenceDataRowNickleStreet().GetSelectCommand(Configuration(TableMultiplicityModes.OneTablePerState), Address("CA"));
            Assert.StartsWith("select * from [Streets_CA_All] v where (v.[Soundex_StreetName] = @param2)", nickle.CommandText);
            Assert.Equal("V655", nickle.Parameters["param2"].Value);
            Assert.Equal("L252", nickle.Parameters["param3"].Value);

            SqlCommand single = new ReferenceDataRowSingleAddress().GetSelectCommand(Configuration(TableMultiplicityModes.SingleTable), Address("CA"));
            Assert.Contains(" from Streets_All v where v.[Zip] = @param4", single.CommandText);
            Assert.Contains("v.[Number] = @param1", single.CommandText);
            Assert.Equal("3620", single.Parameters["param1"].Value);

            // The state becomes part of the table name, so only letters, digits and '_' pass.
            Assert.Throws<ArgumentException>(() => new ReferenceDataRowSingleAddress().GetSelectCommand(Configuration(TableMultiplicityModes.OneTablePerState), Address("CA]; drop table x")));
        }

        [Fact]
        public void StreetFeatureIsFilledFromItsAllTableRow()
        {
            DataTable table = new DataTable();
            table.Columns.Add("UID", typeof(object));
            table.Columns.Add("shape", typeof(object));
            foreach (string name in ReferenceDataRowNickleStreet.MappingColumnNames)
            {
                table.Columns.Add(name);
            }
            DataRow dr = table.NewRow();
            dr[0] = 7;
            dr[1] = SqlGeography.STGeomFromText(new SqlChars("LINESTRING(-118.28 34.02, -118.275 34.025, -118.27 34.03)"), 4326);
            dr[ReferenceDataRowNickleStreetColumnNames.NumberFrom] = "101";
            dr[ReferenceDataRowNickleStreetColumnNames.NumberTo] = "199";
            dr[ReferenceDataRowNickleStreetColumnNames.Side] = "Right";
            dr[ReferenceDataRowNickleStreetColumnNames.StreetName] = "MAIN";

            NickleStreet street = new NickleStreet();
            new ReferenceDataRowNickleStreet().GetFeaturesFromRawDataRow(street, dr);

            Assert.Equal("7", street.StreetId);
            Assert.Equal(StreetSide.Right, street.StreetSide);
            Assert.Equal("101", street.AddressRangeMajor.FromAddress);
            Assert.Equal("MAIN", street.StreetName);
            PolyLine line = (PolyLine)street.Geometry;
            Assert.Equal(3, line.Points.Count);
            Assert.Equal(-118.275, line.Points[1].X);
            Assert.Equal(34.025, line.Points[1].Y);
        }

        [Fact]
        public void AddressPointIsFilledFromItsAllTableRow()
        {
            DataTable table = new DataTable();
            table.Columns.Add("UID", typeof(object));
            table.Columns.Add("shape", typeof(object));
            foreach (string name in new ReferenceDataRowSingleAddress().GetColumnNamesAsCSV())
            {
                table.Columns.Add(name);
            }
            DataRow dr = table.NewRow();
            dr[0] = 3;
            // A parcel of 0.001 by 0.001 degrees: about 92 m by 111 m at this latitude.
            dr[1] = SqlGeography.STGeomFromText(new SqlChars("POLYGON((-118.286 34.022, -118.285 34.022, -118.285 34.023, -118.286 34.023, -118.286 34.022))"), 4326);
            dr["Number"] = "3620";
            dr["ZIPPlus4"] = "0911";

            PennyAddressPoint point = new PennyAddressPoint();
            new ReferenceDataRowSingleAddress().GetFeaturesFromRawDataRow(point, dr);

            Assert.Equal("3", point.StreetId);
            Assert.Equal("3620", point.Number);
            Assert.Equal("0911", point.ZIPPlus4);
            Point centre = (Point)point.Geometry;
            Assert.Equal(-118.2855, centre.X, 4);
            Assert.Equal(34.0225, centre.Y, 4);
            Assert.InRange(centre.Area, 0.95 * 92.2 * 111.2, 1.05 * 92.2 * 111.2);
        }
    }
}
