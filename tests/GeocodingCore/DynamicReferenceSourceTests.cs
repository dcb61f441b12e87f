using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlTypes;
using System.IO;
using Microsoft.SqlServer.Types;
using VALREREL.ZenneLor.Common.Addresses;
using VALREREL.ZenneLor.Common.Core.Geocoders.GeocodingQueries;
using VALREREL.ZenneLor.Common.Core.Geocoders.GeocodingQueries.Options;
using VALREREL.ZenneLor.Common.Core.Geocoders.ReferenceDatasets.Sources.AbstractClasses;
using VALREREL.ZenneLor.Geocoding.Core.Configurations;
using VALREREL.ZenneLor.Geocoding.Core.Configurations.ReferenceDatasets;
using VALREREL.ZenneLor.Geocoding.Core.Geocoders;
using VALREREL.ZenneLor.Geocoding.Core.Metadata.Qualities;
using VALREREL.ZenneLor.Geocoding.Core.OutputData;
using VALREREL.ZenneLor.Geocoding.Core.Queries.Parameters;
using VALREREL.ZenneLor.Geocoding.Core.ReferenceDatasets.ReferenceSourceQueries;
using VALREREL.ZenneLor.Geocoding.Core.ReferenceDatasets.Sources.Implementations;
using VALREREL.ZenneLor.Geocoding.ReferenceData.DataStructure;
using Xunit;

namespace VALREREL.ZenneLor.Tests.GeocodingCore
{
    /// <summary>
    /// The sources over imported reference data (the dynamic references): the query each builds
    /// from its configuration, and the rows of that query geocoded as its row type reads them.
    /// </summary>
    public class DynamicReferenceSourceTests
    {
        /// <summary>
        /// The source whose query step answers with one row shaped as the row type's SELECT gives
        /// it ([UID], [shape], then the row type's columns; "" where not given).
        /// </summary>
        private class TestSource : DynamicReferenceSource
        {
            public List<ReferenceSourceQuery> Queries = new List<ReferenceSourceQuery>();
            private readonly object[] row;

            public TestSource(AddressTypes addressType, TableMultiplicityModes mode, params object[] row)
                : base(new ReferenceDataConfiguration { TableBaseName = "Streets", AddressType = addressType, TableMultiplicityMode = mode })
            {
                this.row = row;
            }

            protected override DataTable ExecuteQuery(ReferenceSourceQuery query)
            {
                Queries.Add(query);
                DataTable table = new DataTable();
                table.Columns.Add("UID", typeof(object));
                table.Columns.Add("shape", typeof(object));
                foreach (string column in Row.GetColumnNamesAsCSV())
                {
                    table.Columns.Add(column, typeof(object));
                }
                DataRow dr = table.NewRow();
                foreach (DataColumn column in table.Columns)
                {
                    dr[column] = "";
                }
                for (int i = 0; i < row.Length; i += 2)
                {
                    dr[(string)row[i]] = row[i + 1];
                }
                table.Rows.Add(dr);
                return table;
            }
        }

        private static GeocoderConfiguration Configuration()
        {
            GeocoderConfiguration configuration = new GeocoderConfiguration();
            configuration.FeatureMatchingConfiguration.SetDefaults();
            configuration.ReferenceDatasetConfiguration = new ReferenceDatasetConfiguration();
            return configuration;
        }

        private static Geocode Geocode(LocalGeocoder geocoder)
        {
            BaseOptions options = new BaseOptions { GeocoderConfiguration = geocoder.GeocoderConfiguration, Version = 3.01 };
            StreetAddress address = new StreetAddress("123", "", "Main", "Street", "", "Los Angeles", "CA", "90089");
            address.AddressFormatType = AddressFormatType.USPS;
            return Assert.Single(geocoder.Geocode(new GeocodingQuery(address, options)).GeocodeCollection.Geocodes);
        }

        private static Geocode Geocode(TestSource source)
        {
            LocalGeocoder geocoder = new LocalGeocoder(Configuration());
            geocoder.Sources = new List<AbstractFeatureSource> { source };
            return Geocode(geocoder);
        }

        private static SqlGeography Shape(string wkt)
        {
            return SqlGeography.STGeomFromText(new SqlChars(wkt), 4326);
        }

        [Fact]
        public void AStreetSegmentTableGeocodesAlongTheSegmentsAddressRange()
        {
            TestSource source = new TestSource(AddressTypes.RangeAddressNickle, TableMultiplicityModes.SingleTable, "UID", 7, "shape", Shape("LINESTRING(-118.30 34.02, -118.29 34.02)"),
                "NumberFrom", "101", "NumberTo", "199", "Side", "Left", "StreetName", "MAIN", "Suffix", "ST", "City", "LOS ANGELES", "State", "CA", "ZIP", "90089");

            Geocode geocode = Geocode(source);

            // The input is written as the importer stored the rows: upper case, the suffix abbreviated.
            ReferenceSourceQuery query = Assert.Single(source.Queries);
            Assert.StartsWith("select * from [Streets_All] v where", query.Sql);
            Assert.Equal(new object[] { "M500", "L252", "90089", "CA" }, Array.ConvertAll(new[] { "param2", "param3", "param4", "param5" }, p => query.SqlCommand.Parameters[p].Value));
            Assert.True(geocode.Valid);
            Assert.Equal("Streets", geocode.SourceType);
            Assert.Equal(100, geocode.MatchScore);
            Assert.Equal("Exact", geocode.MatchType);
            Assert.Equal(GeocodeQualityType.AddressRangeInterpolation, geocode.GeocodeQualityType);
            Assert.Equal("7", geocode.MatchedFeature.PrimaryIdValue);
            Assert.Equal("123", geocode.MatchedFeatureAddress.Number);
            Assert.Equal(-118.30 + 0.01 * 22 / 98, geocode.Longitude, 9);
            Assert.Equal(34.02, geocode.Latitude, 9);
        }

        [Fact]
        public void AnAddressPointTableGeocodesToThePoint()
        {
            TestSource source = new TestSource(AddressTypes.SingleAddress, TableMultiplicityModes.OneTablePerState, "UID", 3, "shape", Shape("POINT(-118.285 34.025)"),
                "Number", "123", "StreetName", "MAIN", "Suffix", "ST", "City", "LOS ANGELES", "State", "CA", "ZIP", "90089");

            Geocode geocode = Geocode(source);

            ReferenceSourceQuery query = Assert.Single(source.Queries);
            Assert.Contains(" from Streets_CA_All v where", query.Sql);
            Assert.Equal(new object[] { "M500", "L252", "90089", "CA" }, Array.ConvertAll(new[] { "param2", "param3", "param4", "param5" }, p => query.SqlCommand.Parameters[p].Value));
            Assert.True(geocode.Valid);
            Assert.Equal(100, geocode.MatchScore);
            Assert.Equal(GeocodeQualityType.ExactParcelCentroidPoint, geocode.GeocodeQualityType);
            Assert.Equal("3", geocode.MatchedFeature.PrimaryIdValue);
            Assert.Equal(-118.285, geocode.Longitude, 9);
            Assert.Equal(34.025, geocode.Latitude, 9);
        }

        [Fact]
        public void TheDynamicReferencesFolderGivesOneSourcePerReadableConfiguration()
        {
            string folder = Path.Combine(Path.GetTempPath(), "georefconf_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            try
            {
                string example = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "..", "examples", "ImportShapefile", "streets.georefconf"));
                File.WriteAllText(Path.Combine(folder, "streets.georefconf"), example);
                File.WriteAllText(Path.Combine(folder, "dime.georefconf"), example.Replace("RangeAddressNickle", "RangeAddressDime").Replace(">Streets<", ">Dime<"));
                GeocoderConfiguration configuration = Configuration();
                configuration.ReferenceDatasetConfiguration.DynamicReferencesFolder = folder;
                Assert.Empty(new LocalGeocoder(configuration).Sources);

                configuration.ReferenceDatasetConfiguration.ShouldUseDynamicReferences = true;
                LocalGeocoder geocoder = new LocalGeocoder(configuration);

                DynamicReferenceSource source = Assert.IsType<DynamicReferenceSource>(Assert.Single(geocoder.Sources));
                Assert.Contains("Initial Catalog=ReferenceData", source.QueryManager.ConnectionString, StringComparison.OrdinalIgnoreCase);
                Assert.Contains("Dime: the rows of RangeAddressDime reference data cannot be read", Assert.Single(geocoder.UnavailableSources));
                // Without SQL Server the source answers with its connection error.
                Geocode geocode = Geocode(geocoder);
                Assert.Equal("Streets", geocode.SourceType);
                Assert.False(geocode.Valid);
                Assert.StartsWith("Error querying source Streets: ", geocode.ErrorMessage);
                ParameterSet parameters = new ParameterSet(new StreetAddress("123", "", "MAIN", "ST", "", "LOS ANGELES", "CA", "90089"), configuration);
                Assert.StartsWith("select * from [Streets_All] v where", Assert.Single(source.BuildExactSoundexQueries(parameters)).Sql);
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }
    }
}
