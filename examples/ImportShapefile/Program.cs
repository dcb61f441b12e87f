using System;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Xml.Serialization;
using VALREREL.ZenneLor.Geocoding.ReferenceData.DatabaseManager.Importers.Results;
using VALREREL.ZenneLor.Geocoding.ReferenceData.DatabaseManager.Importers.Workers.Implementations.Shapefiles;
using VALREREL.ZenneLor.Geocoding.ReferenceData.DataStructure;

namespace ImportShapefile
{
    /// <summary>
    /// Imports the shapefile a reference data configuration (*.georefconf) names into its SQL
    /// Server tables, printing the progress and the result.
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            string configFile = args.Length > 0 ? args[0] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "streets.georefconf");

            ReferenceDataConfiguration configuration;
            using (StreamReader reader = new StreamReader(configFile))
            {
                configuration = (ReferenceDataConfiguration)new XmlSerializer(typeof(ReferenceDataConfiguration)).Deserialize(reader);
            }
            configuration.ConfigFileLocation = Path.GetFullPath(configFile);
            // A shapefile named without a folder lies beside its configuration file.
            configuration.SingleShapefileName = Path.Combine(Path.GetDirectoryName(configuration.ConfigFileLocation), configuration.SingleShapefileName);

            BackgroundWorker worker = new BackgroundWorker();
            worker.WorkerReportsProgress = true;
            worker.ProgressChanged += (sender, e) => Console.WriteLine(e.ProgressPercentage + "% " + ((ImporterProgressReport)e.UserState).Message);

            TraceSource trace = new TraceSource("ImportShapefile", SourceLevels.Information);
            trace.Listeners.Add(new ConsoleTraceListener());

            ImporterResult result = new ShapefileImporter(configuration, worker, trace).Run();
            Console.WriteLine(result);
            return result.CriticalError ? 1 : 0;
        }
    }
}
