/*
 * Gathers the counters and outcome of an import run and formats them as a readable report.
 */
using System;

namespace VALREREL.ZenneLor.Geocoding.ReferenceData.DatabaseManager.Importers.Results
{
    /// <summary>
    /// Defines a importer class
    /// </summary>    
    public class ImporterResult
    {
        /// <summary>
        /// These counters are public fields that the importer updates directly.
        /// </summary>
        public int Fails = 0;
        public int ProcessedInsertCount = 0;
        public int ProcessedFileCount = 0;
        public int ProcessedRecordCount = 0;
        public bool CriticalError = false;
        public bool Canceled = false;
        /// <summary>
        /// Convert one object to a readable format.
        /// </summary>
        /// <returns>Readable format of instance of the importer</returns>
        public override string ToString()
        {
            string result = string.Empty;

            // A critical error takes precedence over cancellation, and only a critical error
            // includes Message in the text.
            if (CriticalError)
            {
                result = "A critical error occurred and process ended:" + Environment.NewLine + Message;
            }
            else if (Canceled)
            {
                result = "Process canceled.";
            }
            else
            {
                result = "Process ended successfully.";
            }

            // The four counts are appended in every outcome, including cancellation and errors.
            result = result + Environment.NewLine + "Number of processed records: " + ProcessedRecordCount;
            result = result + Environment.NewLine + "Number of record fails: " + Fails;
            result = result + Environment.NewLine + "Number of insert queries: " + ProcessedInsertCount; 
            result = result + Environment.NewLine + "Number of processed files: " + ProcessedFileCount; 
            return result;
        }

        public string Message = string.Empty;
    }
}
