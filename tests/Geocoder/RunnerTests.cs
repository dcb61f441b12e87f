using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using GeocoderService;
using MySql.Data.MySqlClient;
using VALREREL.ZenneLor.Applications.Geocoding.BatchGeocoder.Runners;
using VALREREL.ZenneLor.Common.Census.Metadata.OutputFields;
using VALREREL.ZenneLor.Common.Core.Databases;
using VALREREL.ZenneLor.Common.Core.Geocoders.GeocodingQueries;
using VALREREL.ZenneLor.Common.Core.Geocoders.GeocodingQueries.Options;
using VALREREL.ZenneLor.Common.Core.Geocoders.ReferenceDatasets.Sources.AbstractClasses;
using VALREREL.ZenneLor.Common.Databases.ConnectionStringManagers;
using VALREREL.ZenneLor.Common.Databases.FieldMappings;
using VALREREL.ZenneLor.Common.Databases.Runners.Metadata.OutputFields;
using VALREREL.ZenneLor.Geocoding.Core;
using VALREREL.ZenneLor.Geocoding.Core.Configurations;
using VALREREL.ZenneLor.Geocoding.Core.Geocoders;
using VALREREL.ZenneLor.Geocoding.Core.Metadata.OutputFields;
using VALREREL.ZenneLor.Geocoding.Core.OutputData;
using VALREREL.ZenneLor.Geocoding.Core.Runners.Databases;
using Xunit;

namespace VALREREL.ZenneLor.Tests.Geocoder
{
    /// <summary>
    /// The batch runner on a MariaDB table (the MySQL plug-in; .ci/mariadb-start), with the
    /// Census 2010 places source answering from rows, or over the geocoder service stand-in.
    /// </summary>
    public class RunnerTests : IDisposable
    {
        private const string Server = "127.0.0.1:33061";
        private readonly string Database = "geo_" + Guid.NewGuid().ToString("N").Substring(0, 8);
        private readonly string TextPath = Path.Combine(Path.GetTempPath(), "geocodes-" + Guid.NewGuid().ToString("N") + ".csv");

        private static string ConnectionString(string database)
        {
            return ConnectionStringManagerFactory.GetConnectionString(AppDomain.CurrentDomain.BaseDirectory, DatabaseType.MySql, Server, database, "zenne", "zenne", null, DataProviderType.MySql);
        }

        private void Execute(string database, string sql)
        {
            using (MySqlConnection connection = new MySqlConnection(ConnectionString(database)))
            {
                connection.Open();
                new MySqlCommand(sql, connection).ExecuteNonQuery();
            }
        }

        private DataTable Select(string sql)
        {
            DataTable table = new DataTable();
            new MySqlDataAdapter(sql, ConnectionString(Database)).Fill(table);
            return table;
        }

        public RunnerTests()
        {
            Execute(null, "CREATE DATABASE `" + Database + "`");
            string columns = "id INT PRIMARY KEY, address VARCHAR(100), city VARCHAR(50), state VARCHAR(2), zip VARCHAR(10)";
            foreach (DatabaseFieldMapping field in OutputGeocodeFields.GetOutputFields())
            {
                columns += ", `" + field.Name + "` " + (field.Type == VALREREL.ZenneLor.Common.Databases.TypeConverters.DatabaseSuperDataType.Decimal ? "DECIMAL(18,8)" : "TEXT");
            }
            columns += ", TimeTaken DECIMAL(18,4), Processed INT, Source VARCHAR(50), Version VARCHAR(10), TransactionId VARCHAR(50), ErrorMessage TEXT";
            foreach (DatabaseFieldMapping field in OutputReferenceFeatureFields.GetOutputFields())
            {
                columns += ", `M_" + field.Name + "` TEXT";
            }
            foreach (DatabaseFieldMapping field in OutputCensusFields.GetOutputFields())
            {
                columns += ", `" + field.Name + "` TEXT";
            }
            Execute(Database, "CREATE TABLE addresses (" + columns + ")");
            Execute(Database, "INSERT INTO addresses (id, address, city, state, zip) VALUES (1, '123 Main St', 'Los Angeles', 'CA', '90089'), (2, '9 Elm Ave', 'San Diego', 'CA', '92101'), (3, '5 Oak St', 'Los Angeles', 'CA', '90012')");
        }

        public void Dispose()
        {
            Execute(null, "DROP DATABASE `" + Database + "`");
            File.Delete(TextPath);
        }

        private static OutputDatabaseFieldMappings Mappings(List<DatabaseFieldMapping> fields, string prefix, bool enabled)
        {
            foreach (DatabaseFieldMapping field in fields)
            {
                field.Value = prefix + field.Name;
            }
            return new OutputDatabaseFieldMappings(fields) { Enabled = enabled };
        }

        private BatchNonParsed Options()
        {
            GeocoderConfiguration configuration = new GeocoderConfiguration();
            configuration.SetDefaults();
            return new BatchNonParsed
            {
                GeocoderConfiguration = configuration,
                Version = configuration.Version,
                DataProviderType = DataProviderType.MySql,
                DatabaseType = DatabaseType.MySql,
                DatabaseConnectionString = ConnectionString(Database),
                Table = "addresses",
                FieldId = "id",
                FieldAddress = "address",
                FieldCity = "city",
                FieldState = "state",
                FieldZip = "zip",
                ShouldOrderWorkByIdField = true,
                OutputGeocodeFieldMappings = Mappings(OutputGeocodeFields.GetOutputFields(), "", true),
                OutputBookKeepingFieldMappings = Mappings(OutputBookKeepingFields.GetOutputFields(), "", true),
                OutputMatchedAddressFieldMappings = Mappings(OutputReferenceFeatureFields.GetOutputFields(), "M_", true),
                OutputCensusFieldMappings = Mappings(OutputCensusFields.GetOutputFields(), "", false),
                OutputInputAddressFieldMappings = Mappings(new List<DatabaseFieldMapping>(), "", false),
                OutputParsedAddressFieldMappings = Mappings(new List<DatabaseFieldMapping>(), "", false),
                OutputReferenceFeatureFieldMappings = Mappings(new List<DatabaseFieldMapping>(), "", false),
            };
        }

        private static LocalGeocoder PlacesGeocoder(BatchNonParsed options, TestPlaces places)
        {
            LocalGeocoder geocoder = new LocalGeocoder(options.GeocoderConfiguration);
            geocoder.Sources = new List<AbstractFeatureSource> { places };
            return geocoder;
        }

        private static TestPlaces LosAngelesOnly()
        {
            return new TestPlaces(q => "L252".Equals(q.SqlCommand.Parameters["param1"].Value)
                ? AreaRows.Rows(new object[] { "0644000", "02410863", "Los Angeles", 1.2e9, -118.4, 34.0 })
                : AreaRows.Rows());
        }

        [Fact]
        public void BatchGeocodeATableIntoItsColumnsAndATextFile()
        {
            BatchNonParsed options = Options();
            NonParsedGeocoderDatabaseRunner runner = new NonParsedGeocoderDatabaseRunner();
            runner.BatchDatabaseOptions = options;
            runner.Geocoder = PlacesGeocoder(options, LosAngelesOnly());
            runner.ShouldOutputToDatabase = true;
            runner.ShouldOutputToTextFile = true;
            runner.OutputTextFilePath = TextPath;
            DoWorkEventArgs e = new DoWorkEventArgs(options);

            runner.Run(e);

            Assert.Null(runner.Exception);
            Assert.Equal(true, e.Result);
            DataTable rows = Select("SELECT * FROM addresses ORDER BY id");
            Assert.Equal(34.0m, rows.Rows[0]["Latitude"]);
            Assert.Equal(-118.4m, rows.Rows[0]["Longitude"]);
            Assert.Equal("Exact", rows.Rows[0]["MatchType"]);
            Assert.Equal("CityCentroid", rows.Rows[0]["GeocodeQualityType"]);
            Assert.Equal("FeatureClassBased", rows.Rows[0]["FM_SelectionMethod"]);
            Assert.Equal("Meters", rows.Rows[0]["RegionSizeUnits"]);
            Assert.Equal(1, rows.Rows[0]["Processed"]);
            Assert.Equal("VALRERELGeocoder", rows.Rows[0]["Source"]);
            Assert.Equal("LOS ANGELES", rows.Rows[0]["M_City"]);
            Assert.Equal("MAIN", rows.Rows[0]["M_Name"]);
            Assert.Equal("", rows.Rows[0]["M_County"]);
            // San Diego has no place row: written as not matched.
            Assert.Equal(0m, rows.Rows[1]["Latitude"]);
            Assert.Equal("Unmatchable", rows.Rows[1]["FM_ResultType"]);
            Assert.Equal(1, rows.Rows[1]["Processed"]);

            string[] lines = File.ReadAllLines(TextPath);
            Assert.Equal(4, lines.Length);
            Assert.StartsWith("RecordId,TransactionId,Version,", lines[0]);
            Assert.StartsWith("1,", lines[1]);
        }

        [Fact]
        public void CensusFieldsOfTheServiceAreWrittenForEveryRow()
        {
            Execute(Database, "UPDATE addresses SET address = CONCAT(id * 50 + 100, ' Main St'), city = 'Anytown', state = 'AK', zip = '99999'");
            int port = TestSettings.FreePort();
            BatchNonParsed options = Options();
            options.ShouldOutputCensusFields = options.OutputCensusFieldMappings.Enabled = options.AbortOnError = true;
            options.GeocoderConfiguration.ServerConfiguration.ApiKey = "demo";
            DoWorkEventArgs e = new DoWorkEventArgs(options);
            using (GeocoderServiceHost host = new GeocoderServiceHost(port, "demo", GeocoderServiceHost.DefaultReferencePath))
            {
                options.GeocoderConfiguration.ServerConfiguration.ApiHttpUrl = host.Url + "GeocoderService_V04_01.aspx";
                new NonParsedRemoteHttpGeocoderDatabaseRunner { BatchDatabaseOptions = options, ShouldOutputToDatabase = true }.Run(e);
            }

            Assert.Equal(true, e.Result);
            DataTable rows = Select("SELECT * FROM addresses ORDER BY id");
            Assert.All(rows.Rows.Cast<DataRow>(), row => Assert.Equal("000100", row["Tract"]));
            Assert.Equal("1001", rows.Rows[0]["Block"]);
            Assert.Equal("2000", rows.Rows[2]["Block"]);
            Assert.Equal("1", rows.Rows[0]["NaaccrCertCode"]);
            Assert.Equal("ResidenceStreetAddress", rows.Rows[0]["NaaccrCertType"]);
        }

        [Fact]
        public void CancelStopsBeforeTheRecordIsWritten()
        {
            BatchNonParsed options = Options();
            BackgroundWorker worker = new BackgroundWorker { WorkerReportsProgress = true, WorkerSupportsCancellation = true };
            NonParsedGeocoderDatabaseRunner runner = new NonParsedGeocoderDatabaseRunner(worker);
            TestPlaces places = LosAngelesOnly();
            Func<Geocoding.Core.ReferenceDatasets.ReferenceSourceQueries.ReferenceSourceQuery, DataTable> answer = places.Answer;
            places.Answer = q => { worker.CancelAsync(); return answer(q); };
            runner.BatchDatabaseOptions = options;
            runner.Geocoder = PlacesGeocoder(options, places);
            runner.ShouldOutputToDatabase = true;
            DoWorkEventArgs e = new DoWorkEventArgs(options);

            runner.Run(e);

            Assert.True(e.Cancel);
            Assert.Null(runner.Exception);
            Assert.Equal(0L, Select("SELECT COUNT(*) AS n FROM addresses WHERE Processed = 1").Rows[0]["n"]);
        }

        private class FailingGeocoder : AbstractGeocoder
        {
            public FailingGeocoder() : base(new GeocoderConfiguration()) { }

            protected override GeocodeResultSet GeocodeQuery(GeocodingQuery geocodingQuery)
            {
                throw new Exception("reference database down");
            }
        }

        [Fact]
        public void FailuresAbortOnErrorOrOnceTheyRepeat()
        {
            BatchNonParsed options = Options();
            options.AbortOnError = true;
            NonParsedGeocoderDatabaseRunner runner = new NonParsedGeocoderDatabaseRunner { BatchDatabaseOptions = options, Geocoder = new FailingGeocoder(), ShouldOutputToDatabase = true };
            DoWorkEventArgs e = new DoWorkEventArgs(options);

            runner.Run(e);

            Exception error = Assert.IsType<Exception>(e.Result);
            Assert.Contains("abort on error: 1", error.ToString());
            Assert.Equal(0L, Select("SELECT COUNT(*) AS n FROM addresses WHERE Processed = 1").Rows[0]["n"]);

            // Counted instead: the first failure is written as an empty geocode, the repeat ends the job.
            options.AbortOnError = false;
            options.MaxRepeatedErrorCountBeforeAbort = 0;
            e = new DoWorkEventArgs(options);
            runner.Run(e);

            Assert.Contains("too many repeated errors: 2", Assert.IsType<Exception>(e.Result).ToString());
            Assert.Equal(1L, Select("SELECT COUNT(*) AS n FROM addresses WHERE Processed = 1").Rows[0]["n"]);
        }
    }
}
