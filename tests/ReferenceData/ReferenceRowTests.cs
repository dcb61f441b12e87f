using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlTypes;
using System.Diagnostics;
using System.IO;
using System.Text.RegularExpressions;
using Microsoft.SqlServer.Types;
using NetTopologySuite.Features;
using NetTopologySuite.Geometries;
using Tellelin.Esri;
using VALREREL.ZenneLor.Common.Addresses;
using VALREREL.ZenneLor.Common.GeographicFeatures.AddressPoints;
using VALREREL.ZenneLor.Common.GeographicFeatures.Streets;
using VALREREL.ZenneLor.Common.Geometries.Lines;
using VALREREL.ZenneLor.Common.Utils.Databases.TableDefinitions;
using VALREREL.ZenneLor.Geocoding.ReferenceData.DatabaseManager;
using VALREREL.ZenneLor.Geocoding.ReferenceData.DataStructure;
using Xunit;

namespace VALREREL.ZenneLor.Tests.ReferenceData
{
    /// <summary>
    /// Reference rows filled from a shapefile the test writes, read through the Tellelin.Esri
    /// stand-in, and the SQL each row type builds.
    /// </summary>
    public class ReferenceRowTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "refrows_" + Guid.NewGuid().ToString("N"));

        public ReferenceRowTests()
        {
            Directory.CreateDirectory(folder);
        }

        public void Dispose()
        {
            Directory.Delete(folder, true);
        }

        /// <summary>
        /// Writes one feature with the given shape and attributes and reads its record back.
        /// </summary>
        private ShapefileRecord WriteAndRead(Geometry shape, string[] names, object[] values)
        {
            AttributesTable attributes = new AttributesTable();
            for (int i = 0; i < names.Length; i++)
            {
                attributes.Add(names[i], values[i]);
            }
            string path = Path.Combine(folder, "f" + Directory.GetFiles(folder).Length + ".shp");
            NetTopologySuite.IO.Esri.Shapefile.WriteAllFeatures(new[] { new Feature(shape, attributes) }, path);

            Shapefile shapefile = new Shapefile(path);
            ShapefileRecord record = shapefile.NextFeature();
            Assert.Null(shapefile.NextFeature());
            shapefile.CloseStream();
            return record;
        }

        private static ReferenceDataMappingTable Mapping(AbstractReferenceDataRow row, string[] fields, string[] mapped)
        {
            ReferenceDataMappingTable mapping = new ReferenceDataMappingTable(row.StandardColumnNames);
            foreach (string field in fields)
            {
                mapping.AddRange(new[] { new TableColumn { Name = field } });
            }
            for (int i = 0; i < mapped.Length; i++)
            {
                if (mapped[i] != null)
                {
                    mapping.FieldList[i].MappedColumns.Add(mapped[i]);
                }
            }
            mapping.UIDFieldIndex = 0;
            return mapping;
        }

        /// <summary>
        /// The column names and the values of one INSERT statement, quotes taken off.
        /// </summary>
        private static Dictionary<string, string> Insert(string sql, out int columnCount, out int valueCount)
        {
            Match m = Regex.Match(sql, @"^INSERT INTO \[[^\]]*\]\s*\((.*?)\)\s*VALUES \((.*)\);", RegexOptions.Singleline);
            Assert.True(m.Success, sql);
            List<string> columns = new List<string>();
            foreach (Match c in Regex.Matches(m.Groups[1].Value, @"\[([^\]]*)\]"))
            {
                columns.Add(c.Groups[1].Value);
            }
            List<string> values = Values(m.Groups[2].Value);
            columnCount = columns.Count;
            valueCount = values.Count;
            Dictionary<string, string> ret = new Dictionary<string, string>();
            for (int i = 0; i < Math.Min(columns.Count, values.Count); i++)
            {
                ret[columns[i]] = values[i];
            }
            return ret;
        }

        private static List<string> Values(string valueList)
        {
            List<string> values = new List<string>();
            foreach (Match v in Regex.Matches(valueList, @"'((?:[^']|'')*)'|@shape|-?\d+"))
            {
                values.Add(v.Groups[1].Success ? v.Groups[1].Value.Replace("''", "'") : v.Value);
            }
            return values;
        }

        private static ReferenceDataConfiguration Configuration(AddressTypes type, ReferenceDataMappingTable mapping, ReferenceDataMappingTable alternativeMapping)
        {
            ReferenceDataConfiguration configuration = new ReferenceDataConfiguration();
            configuration.TableBaseName = "Streets";
            configuration.AddressType = type;
            configuration.Mapping = mapping;
            configuration.AlternativeMapping = alternativeMapping;
            return configuration;
        }

        private static UIDMatcherTable NoDatabaseMatcher()
        {
            return new UIDMatcherTable(string.Empty, new TraceSource("ReferenceRowTests"), "Streets_LocalUID");
        }

        private static readonly string[] StreetFields = { "ID", "NAME", "TYPE", "CITY", "ZIP", "STATE", "FROM", "TO", "SIDE" };

        private ShapefileRecord StreetRecord()
        {
            LineString line = new LineString(new[] { new Coordinate(-118.28, 34.02), new Coordinate(-118.27, 34.03) });
            return WriteAndRead(line, StreetFields, new object[] { "17", "Main", "Street", "Los Angeles", "90089", "California", "100", "198", "L" });
        }

        [Fact]
        public void NickleStreetRowInsertsEveryMappedValueInItsColumn()
        {
            ShapefileRecord record = StreetRecord();
            ReferenceDataRowNickleStreet row = new ReferenceDataRowNickleStreet();
            ReferenceDataMappingTable mapping = Mapping(row, StreetFields, new[] { null, "StreetName", "Suffix", "City", "ZIP", "State", "NumberFrom", "NumberTo", "Side" });

            row.Populate(record.DataArray, mapping, new object[] { record.Shape.ToUnionSqlGeography("Shape") });
            string sql = row.GetAsInsertQuery("Streets", 0, false, Configuration(AddressTypes.RangeAddressNickle, mapping, null));

            int columns, values;
            Dictionary<string, string> inserted = Insert(sql, out columns, out values);
            Assert.Equal(columns, values);
            Assert.Equal("@shape", inserted["shape"]);
            Assert.Equal("MAIN", inserted["StreetName"].ToUpperInvariant());
            Assert.Equal("ST", inserted["Suffix"]);
            Assert.Equal("CA", inserted["State"]);
            Assert.Equal("90089", inserted["ZIP"]);
            Assert.Equal("100", inserted["NumberFrom"]);
            Assert.Equal("198", inserted["NumberTo"]);
            Assert.Equal("Left", inserted["Side"]);
            Assert.Equal("M500", inserted["Soundex_StreetName"]);
            Assert.Equal("Street", inserted["ORG_TYPE"]);
            Assert.Contains("'17' as Local_ID, 0 as [File_ID]", sql);
            Assert.Equal("LINESTRING (-118.28 34.02, -118.27 34.03)", row.Shape.STAsText().ToSqlString().Value);
        }

        [Fact]
        public void AlternativeStreetRowInsertsUnderTheMainRowsId()
        {
            ShapefileRecord record = StreetRecord();
            ReferenceDataRowNickleStreetAlt row = new ReferenceDataRowNickleStreetAlt();
            ReferenceDataMappingTable mapping = Mapping(row, StreetFields, new[] { null, "StreetName", null, "City", "ZIP", null, "NumberFrom", "NumberTo", "Side" });

            // Without a database the UID lookup answers -1, the id written for an unknown key.
            row.Populate(record.DataArray, mapping, new object[] { NoDatabaseMatcher(), 0 });
            string sql = row.GetAsInsertQuery("Streets_Alt", -1, true, Configuration(AddressTypes.RangeAddressNickle, null, mapping));

            int columns, values;
            Dictionary<string, string> inserted = Insert(sql, out columns, out values);
            Assert.Equal(columns, values);
            Assert.Equal("-1", inserted["shape"]);
            Assert.Equal("Left", inserted["Side"]);
            Assert.Equal("100", inserted["NumberFrom"]);
            Assert.Equal("California", inserted["ORG_STATE"]);
            Assert.DoesNotContain("SCOPE_IDENTITY", sql);
        }

        [Fact]
        public void DimeStreetRowsFillEveryColumnOfTheirTablesOnBothSides()
        {
            string[] fields = { "ID", "NAME", "CITY", "ZIP", "FROML", "TOL", "FROMR", "TOR" };
            LineString line = new LineString(new[] { new Coordinate(-118.28, 34.02), new Coordinate(-118.27, 34.03) });
            ShapefileRecord record = WriteAndRead(line, fields, new object[] { "5", "Oak", "Pasadena", "91101", "101", "199", "100", "198" });
            string[] mapped = { null, "StreetName", "City", "ZIP", "NumberFromL", "NumberToL", "NumberFromR", "NumberToR" };

            ReferenceDataRowDimeStreet main = new ReferenceDataRowDimeStreet();
            ReferenceDataMappingTable mapping = Mapping(main, fields, mapped);
            ReferenceDataConfiguration configuration = Configuration(AddressTypes.RangeAddressDime, mapping, mapping);
            main.Populate(record.DataArray, mapping, new object[] { record.Shape.ToUnionSqlGeography("Shape") });
            ReferenceDataRowDimeStreetAlt alt = new ReferenceDataRowDimeStreetAlt();
            alt.Populate(record.DataArray, mapping, new object[] { NoDatabaseMatcher(), 0 });

            // Both insert without a column list: each side's values must fill the table's columns
            // after the identity, in order.
            string[] inserts = { main.GetAsInsertQuery("Streets", 0, false, configuration), alt.GetAsInsertQuery("Streets_Alt", -1, true, configuration) };
            string[] tables = { main.GetCreateTableQuery(configuration, false)[0], main.GetCreateTableQuery(configuration, true)[0] };
            for (int t = 0; t < 2; t++)
            {
                MatchCollection rows = Regex.Matches(inserts[t], @"VALUES \((.*?)\);");
                Assert.Equal(2, rows.Count);
                int tableColumns = Regex.Matches(tables[t], @"\[[^\]]+\] (int|geography|nvarchar)").Count - 1;
                List<string> left = Values(rows[0].Groups[1].Value);
                List<string> right = Values(rows[1].Groups[1].Value);
                Assert.Equal(tableColumns, left.Count);
                Assert.Equal(tableColumns, right.Count);
                Assert.Contains("Left", left);
                Assert.Contains("Right", right);
                Assert.Contains("101", left);
                Assert.Contains("100", right);
            }
            Assert.Contains("'+5' as Local_ID", inserts[0]);
        }

        private static readonly string[] PointFields = { "ID", "NUM", "NAME", "SUFFIX", "CITY", "ZIP", "PLUS4", "STATE" };

        private ShapefileRecord PointRecord()
        {
            return WriteAndRead(new NetTopologySuite.Geometries.Point(-118.285, 34.022), PointFields, new object[] { "9", "3620", "Vermont", "Ave", "Los Angeles", "90089", "0911", "CA" });
        }

        [Fact]
        public void SingleAddressRowInsertsEveryMappedValueInItsColumn()
        {
            ShapefileRecord record = PointRecord();
            ReferenceDataRowSingleAddress row = new ReferenceDataRowSingleAddress();
            ReferenceDataMappingTable mapping = Mapping(row, PointFields, new[] { null, "Number", "StreetName", "Suffix", "City", "Zip", "ZIPPlus4", "State" });

            row.Populate(record.DataArray, mapping, new object[] { record.Shape.ToUnionSqlGeography("Shape") });
            string sql = row.GetAsInsertQuery("Points", 0, false, Configuration(AddressTypes.SingleAddress, mapping, null));

            int columns, values;
            Dictionary<string, string> inserted = Insert(sql, out columns, out values);
            Assert.Equal(columns, values);
            Assert.Equal("3620", inserted["Number"]);
            Assert.Equal("AVE", inserted["Suffix"]);
            Assert.Equal("90089", inserted["ZIP"]);
            Assert.Equal("0911", inserted["ZIPPlus4"]);
            Assert.Equal("Vermont", inserted["ORG_NAME"]);
            Assert.Equal(-118.285, row.Shape.Long.Value, 6);
        }

        [Fact]
        public void AlternativeAddressRowInsertsItsZipColumns()
        {
            ShapefileRecord record = PointRecord();
            ReferenceDataRowSingleAddressAlt row = new ReferenceDataRowSingleAddressAlt();
            ReferenceDataMappingTable mapping = Mapping(row, PointFields, new[] { null, null, "StreetName", "Suffix", "City", "ZIP", "ZIPPlus4", null });

            row.Populate(record.DataArray, mapping, new object[] { NoDatabaseMatcher(), 0 });
            string sql = row.GetAsInsertQuery("Points_Alt", -1, true, Configuration(AddressTypes.SingleAddress, null, mapping));

            int columns, values;
            Dictionary<string, string> inserted = Insert(sql, out columns, out values);
            Assert.Equal(columns, values);
            Assert.Equal("90089", inserted["ZIP"]);
            Assert.Equal("0911", inserted["ZIPPlus4"]);
            Assert.Equal("AVE", inserted["Suffix"]);
        }
    }
}
