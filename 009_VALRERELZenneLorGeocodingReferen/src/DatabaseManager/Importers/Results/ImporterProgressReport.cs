/*
 * Holds an import's progress figures and formats them as a multi-line status text.
 */
using System;

namespace VALREREL.ZenneLor.Geocoding.ReferenceData.DatabaseManager.Importers.Results
{
    public class ImporterProgressReport
    {
        #region Properties


        /// <summary>
        /// Convert.ToInt32 rounds half to even, so 49.5 gives 50 and 50.5 also gives 50.
        /// </summary>
        public int CompletedPercent
        {
            get
            {
                return Convert.ToInt32(Percent);
            }
        }

        public string Message = string.Empty;

        public double Percent = 0;

        public string RemTime = string.Empty;

        public DateTime Start = DateTime.MinValue;

        /// <summary>
        /// Optional interim counts; ToString adds them only when this is set.
        /// </summary>
        public ImporterResult PrematureResult = null;

        public string ProcessingFile = string.Empty;



        #endregion
        /// <summary>
        /// Four lines, plus a fifth for the counts; Percent always shows two decimals, e.g. 7.5
        /// prints as 7.50.
        /// </summary>
        public override string ToString()
        {
            string output = Message;
            output += Environment.NewLine +"Remaining Time: " + RemTime;
            output += Environment.NewLine + "Percent Completed: " + Percent.ToString("F2");
            output += Environment.NewLine + "Processing File: " + ProcessingFile;

            if (PrematureResult != null)
            {
                output += Environment.NewLine + "processed records: " + PrematureResult.ProcessedRecordCount;
                output += ", record fails: " + PrematureResult.Fails;
                output += ", insert queries: " + PrematureResult.ProcessedInsertCount;
                output += ", processed files: " + PrematureResult.ProcessedFileCount;
            }

            return output;
        }
    }

}
