/*
 * Holds the logging switch and the log file location; the constructor only empties the path, so
 * SetDefaults must be called to turn logging off and point the path at log.txt.
 */
using System;
using System.Reflection;

using VALREREL.ZenneLor.Common.Diagnostics.TraceEvents;
using VALREREL.ZenneLor.Common.Utils.Databases;
using VALREREL.ZenneLor.Common.Utils.Files;


namespace VALREREL.ZenneLor.AddressProcessing.Core.Configurations.LoggingConfigurations
{
    [Serializable]
    public class LoggingConfiguration
    {
        public bool ShouldLog { get; set; }
        public string LogFilePath { get; set; }


        public LoggingConfiguration()
        {
          
            LogFilePath = "";

           
        }

  

        public void SetDefaults()
        {
            ShouldLog = false;


            // The default file name is joined onto a path derived from the location of the
            // assembly holding this code, not from the process's working directory.
            string executingAssemblyPath = Assembly.GetExecutingAssembly().Location;
            LogFilePath = System.IO.Path.Combine(FileUtils.GetDirectoryPath(executingAssemblyPath), "log.txt");
        }

    }
}
