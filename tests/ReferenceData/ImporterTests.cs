using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Xml.Serialization;
using VALREREL.ZenneLor.Common.Core.Databases;
using VALREREL.ZenneLor.Common.Databases.ConnectionStringManagers;
using VALREREL.ZenneLor.Common.Utils.Databases.TableDefinitions;
using VALREREL.ZenneLor.Geocoding.ReferenceData.DatabaseManager.Importers.Results;
using VALREREL.ZenneLor.Geocoding.ReferenceData.DatabaseManager.Importers.Workers.Implementations.Shapefiles;
using VALREREL.ZenneLor.Geocoding.ReferenceData.DataStructure;
using Xunit;

namespace VALREREL.ZenneLor.Tests.ReferenceData
{
    /// <summary>
    /// The importer's configuration, its file lists and its run up to the SQL Server step.
    /// </summary>
    public class ImporterTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "importer_" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;

        public ImporterTests()
        {
            Directory.CreateDirectory(folder);
        }

        public void Dispose()
        {
            Directory.Delete(folder, true);
        }

        private ReferenceDataConfiguration Configuration()
        {
            ReferenceDataConfiguration configuration = new ReferenceDataConfiguration();
            configuration.TableBaseName = "Streets";
            configuration.AddressType = AddressTypes.RangeAddressNickle;
            configuration.TableMultiplicityMode = TableMultiplicityModes.OneTablePerState;
            configuration.SingleShapefileName = folder + "streets.shp";
            configuration.ConnectionString = new ConnectionStringManager(DatabaseType.SqlServer, "127.0.0.1,1", "reference", "sa", "secret", null);
            configuration.Mapping = new ReferenceDataMappingTable(new ReferenceDataRowNickleStreet().StandardColumnNames);
            configuration.Mapping.AddRange(new[] { new TableColumn { Name = "ID" }, new TableColumn { Name = "NAME" } });
            configuration.Mapping.FieldList[1].MappedColumns.Add("StreetName");
            configuration.Mapping.UIDFieldIndex = 0;
            return configuration;
        }

        [Fact]
        public void ConfigurationSurvivesAnXmlRoundTrip()
        {
            XmlSerializer serializer = new XmlSerializer(typeof(ReferenceDataConfiguration));
            StringWriter writer = new StringWriter();
            serializer.Serialize(writer, Configuration());

            ReferenceDataConfiguration read = (ReferenceDataConfiguration)serializer.Deserialize(new StringReader(writer.ToString()));

            Assert.Equal("Streets", read.TableBaseName);
            Assert.Equal(TableMultiplicityModes.OneTablePerState, read.TableMultiplicityMode);
            Assert.Equal(AddressTypes.RangeAddressNickle, read.AddressType);
            Assert.Equal(folder + "streets.shp", read.SingleShapefileName);
            Assert.Equal("NAME", read.Mapping.FieldList[1].Shapefield.Name);
            Assert.Equal(new List<string> { "StreetName" }, read.Mapping.FieldList[1].MappedColumns);
            Assert.Equal(0, read.Mapping.UIDFieldIndex);
            Assert.Equal("127.0.0.1,1", read.ConnectionString.Location);
            Assert.Equal(DatabaseType.SqlServer, read.ConnectionString.DatabaseType);
        }

        [Fact]
        public void FolderListsMainFilesAndAlternativeFilesApart()
        {
            Directory.CreateDirectory(folder + "west");
            foreach (string file in new[] { "streets.dbf", "streets_alt.dbf", "west/roads.dbf", "west/roads.shp" })
            {
                File.WriteAllText(folder + file, "");
            }

            List<string>[] lists = ShapefileImporter.GetShapefilenamesFromFolder(folder, "*.dbf", "*_alt.dbf");

            lists[0].Sort();
            Assert.Equal(new List<string> { "streets.dbf", "west" + Path.DirectorySeparatorChar + "roads.dbf" }, lists[0]);
            Assert.Equal(new List<string> { "streets_alt.dbf" }, lists[1]);
        }

        private static ImporterResult Run(ReferenceDataConfiguration configuration, List<string> messages)
        {
            BackgroundWorker worker = new BackgroundWorker();
            worker.WorkerReportsProgress = true;
            worker.ProgressChanged += (s, e) => messages.Add(((ImporterProgressReport)e.UserState).Message);
            return new ShapefileImporter(configuration, worker, new TraceSource("ImporterTests")).Run();
        }

        [Fact]
        public void RunReportsWhatStopsItAsACriticalError()
        {
            List<string> messages = new List<string>();

            ReferenceDataConfiguration badMapping = Configuration();
            badMapping.Mapping.FieldList[1].MappedColumns[0] = "Street";
            ImporterResult result = Run(badMapping, messages);
            Assert.True(result.CriticalError);
            Assert.Equal("The mapping table contains invalid column name.", result.Message);

            ImporterResult missing = Run(Configuration(), messages);
            Assert.True(missing.CriticalError);
            Assert.Equal("Main shapefile is missing.", missing.Message);
            Assert.StartsWith("A critical error occurred and process ended:" + Environment.NewLine + "Main shapefile is missing.", missing.ToString());
            Assert.Contains("Validating mappings...", messages);
        }

        [Fact]
        public void RemainingTimeWaitsForTheFirstPercent()
        {
            ShapefileImporter importer = new ShapefileImporter(Configuration(), new BackgroundWorker(), new TraceSource("ImporterTests"));
            ImporterProgressReport status = new ImporterProgressReport { Start = DateTime.Now.AddMinutes(-3) };
            Assert.Equal("(estimating remaining time ...)", importer.GetRemainingTime(status));
        }
    }
}
