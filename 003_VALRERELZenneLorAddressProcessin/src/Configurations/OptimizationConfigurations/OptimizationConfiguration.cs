using System;

namespace VALREREL.ZenneLor.AddressProcessing.Core.Configurations.OptimizationConfigurations
{
    /// <summary>
    /// Trade-offs for batch runs over a table: what is kept open between records and how the
    /// records are read.
    /// </summary>
    [Serializable]
    public class OptimizationConfiguration
    {
        /// <summary>
        /// Keep the input database connection open for the whole run instead of opening it for
        /// each record.
        /// </summary>
        public bool ShouldKeepInputDatabaseConnectionOpen { get; set; }

        /// <summary>
        /// Stream the input records through a data reader instead of loading them into a table.
        /// </summary>
        public bool ShouldUseDataReader { get; set; }

        /// <summary>
        /// Read the input records in the order of their id field.
        /// </summary>
        public bool ShouldOrderByIdField { get; set; }

        /// <summary>
        /// Keep an output text file open for the whole run instead of reopening it for each record.
        /// </summary>
        public bool ShouldKeepOutputTextFileOpen { get; set; }

        public OptimizationConfiguration()
        {
        }

        /// <summary>
        /// Connection and output file stay open and records are read in id order; records are
        /// loaded into a table, so the input connection is free for the updates.
        /// </summary>
        public void SetDefaults()
        {
            ShouldKeepInputDatabaseConnectionOpen = true;
            ShouldUseDataReader = false;
            ShouldOrderByIdField = true;
            ShouldKeepOutputTextFileOpen = true;
        }
    }
}
