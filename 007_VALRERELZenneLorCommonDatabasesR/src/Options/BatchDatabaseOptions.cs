using VALREREL.ZenneLor.Common.Core.Databases;

namespace VALREREL.ZenneLor.Common.Databases.Runners.Options
{
    /// <summary>
    /// What a batch database runner works on: the input database and table, which of its records
    /// to take, and when errors stop the job. Job-specific options derive from this class; the
    /// runner holds it as BatchDatabaseOptions and the subclass casts it to its own type.
    /// </summary>
    public class BatchDatabaseOptions
    {
        #region Input database

        /// <summary>
        /// The runner builds its input query managers from these three when none is set.
        /// </summary>
        public DataProviderType DataProviderType { get; set; }
        public DatabaseType DatabaseType { get; set; }
        public string DatabaseConnectionString { get; set; }

        public string Table { get; set; }

        /// <summary>
        /// The column that identifies a record; its value is the recordId handed to
        /// ProcessRecord and UpdateRecord.
        /// </summary>
        public string FieldId { get; set; }

        #endregion

        #region Record selection

        /// <summary>
        /// Takes only records whose bookkeeping field "Processed" is not 1 (or is null).
        /// </summary>
        public bool NonProcessedOnly { get; set; }

        /// <summary>
        /// Adds "FieldFilterField FieldFilterValue" to the WHERE clause. The value is SQL text
        /// that carries its own operator, e.g. "= 'CA'" or "&gt; 100".
        /// </summary>
        public bool ShouldFilterInputData { get; set; }
        public string FieldFilterField { get; set; }
        public string FieldFilterValue { get; set; }

        #endregion

        #region Error handling

        /// <summary>
        /// When set, the first record that fails ends the job. When not set, failures are counted
        /// and the job ends only once a count passes its maximum below.
        /// </summary>
        public bool AbortOnError { get; set; }

        /// <summary>
        /// The job ends when more than this many records have failed. No limit unless set.
        /// </summary>
        public int MaxErrorCountBeforeAbort { get; set; }

        /// <summary>
        /// The job ends when more than this many failures in a row repeat the previous message.
        /// No limit unless set.
        /// </summary>
        public int MaxRepeatedErrorCountBeforeAbort { get; set; }

        #endregion

        #region Constructors

        public BatchDatabaseOptions()
        {
            MaxErrorCountBeforeAbort = int.MaxValue;
            MaxRepeatedErrorCountBeforeAbort = int.MaxValue;
        }

        #endregion
    }
}
