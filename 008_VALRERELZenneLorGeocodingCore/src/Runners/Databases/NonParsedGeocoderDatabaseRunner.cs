/*
 * Builds and runs the SELECT that reads a batch of unparsed address rows from an input table for
 * geocoding. Source columns named in the BatchNonParsed options get fixed aliases (_ID_, ADDRESS,
 * _CITY_, _STATE_, _ZIP_ and optionally _OTHER_), so code reading the result does not depend on
 * the table's own column names. Optional clauses limit the rows to unprocessed ones, to a
 * caller-supplied filter, or both, and can order them by id. Each constructor passes its arguments
 * to the base runner and sets IsParsed to false.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Threading;
using VALREREL.ZenneLor.Common.Core.Databases;
using VALREREL.ZenneLor.Common.Databases;
using VALREREL.ZenneLor.Common.Databases.Runners.Options;
using VALREREL.ZenneLor.Common.Utils.Databases;
using System.Diagnostics;
using VALREREL.ZenneLor.Common.Core.Geocoders.GeocodingQueries.Options;

namespace VALREREL.ZenneLor.Geocoding.Core.Runners.Databases
{
    public class NonParsedGeocoderDatabaseRunner : AbstractGeocoderDatabaseRunner
    {
        /// <summary>
        /// Equals the alias given to the address column in GetWorkAsDataReader; unlike the other
        /// aliases it has no surrounding underscores.
        /// </summary>
        public const string FIELD_NAME_ADDRESS = "ADDRESS";

        public NonParsedGeocoderDatabaseRunner()
        {
            IsParsed = false;
        }

        public NonParsedGeocoderDatabaseRunner(DataProviderType webStatusDataProviderStatus, DatabaseType webStatusDatabaseType, string webStatusConnectionString) : base(webStatusDataProviderStatus, webStatusDatabaseType, webStatusConnectionString)
        {
            IsParsed = false;

        }
        public NonParsedGeocoderDatabaseRunner(TraceSource traceSource)
            : base(traceSource)
        {
            IsParsed = false;

        }

        public NonParsedGeocoderDatabaseRunner(BackgroundWorker backgroundWorker)
            : base(backgroundWorker)
        {
            IsParsed = false;

        }

        public NonParsedGeocoderDatabaseRunner(BackgroundWorker backgroundWorker, TraceSource traceSource) : base(backgroundWorker, traceSource)
        {
            IsParsed = false;

        }

        public NonParsedGeocoderDatabaseRunner(BackgroundWorker backgroundWorker, TraceSource traceSource, DataProviderType webStatusDataProviderStatus, DatabaseType webStatusDatabaseType, string webStatusConnectionString) : base(backgroundWorker, traceSource, webStatusDataProviderStatus, webStatusDatabaseType, webStatusConnectionString)
        {
            IsParsed = false;

        }

        public override IDataReader GetWorkAsDataReader()
        {
            IDataReader dataReader;

            try
            {
                // BatchDatabaseOptions must be a BatchNonParsed; any other type throws
                // InvalidCastException here, which the general catch below wraps.
                BatchNonParsed options = (BatchNonParsed)BatchDatabaseOptions;

                string query = "SELECT ";
                query += DatabaseUtils.AsDbColumnName(BatchDatabaseOptions.FieldId) + " AS _ID_ , ";
                query += DatabaseUtils.AsDbColumnName(options.FieldAddress) + " AS ADDRESS , ";
                query += DatabaseUtils.AsDbColumnName(options.FieldCity) + " AS _CITY_ , ";
                query += DatabaseUtils.AsDbColumnName(options.FieldState) + " AS _STATE_ , ";
                query += DatabaseUtils.AsDbColumnName(options.FieldZip) + " AS _ZIP_ ";

                // The _OTHER_ column exists only when FieldOther is set, so readers of the result
                // must not assume it is there.
                if (!String.IsNullOrEmpty(options.FieldOther))
                {
                    query += " , " + DatabaseUtils.AsDbColumnName(options.FieldOther) + " AS _OTHER_ ";
                }

                query += " FROM " + DatabaseUtils.AsDbSpecificTableName(BatchDatabaseOptions.Table, options.DatabaseType) + " ";

                // WHERE is added only if at least one condition follows, which avoids leaving an
                // empty WHERE in the query.
                if (BatchDatabaseOptions.NonProcessedOnly || BatchDatabaseOptions.ShouldFilterInputData)
                {
                    query += " WHERE ";

                    if (BatchDatabaseOptions.NonProcessedOnly)
                    {
                        // The explicit null test is needed because in SQL "col <> 1" is not true
                        // for NULL, so never-touched rows would otherwise be skipped.
                        query += " (" + DatabaseUtils.AsDbColumnName(options.OutputBookKeepingFieldMappings.GetFieldMapping("Processed").Value) + " <> 1 or  " + DatabaseUtils.AsDbColumnName(options.OutputBookKeepingFieldMappings.GetFieldMapping("Processed").Value) + " is null)";
                    }

                    if (BatchDatabaseOptions.ShouldFilterInputData)
                    {
                        // AND is added only when the Processed condition was written before this
                        // one.
                        if (BatchDatabaseOptions.NonProcessedOnly)
                        {
                            query += " AND ";
                        }

                        // FieldFilterValue is appended as written, so it must carry its own
                        // operator; for example "= 'CA'" yields "(col = 'CA' )".
                        query += " (" + DatabaseUtils.AsDbColumnName(BatchDatabaseOptions.FieldFilterField) + " " + BatchDatabaseOptions.FieldFilterValue + " )";
                    }
                }


                if (options.ShouldOrderWorkByIdField)
                {
                    query += " ORDER BY " + DatabaseUtils.AsDbColumnName(options.FieldId) + " ASC";
                }

                // The open reader goes to the caller, who must read and close it.
                dataReader = DBManagerInputData.ExecuteReader(CommandType.Text, query, false);
            }
            catch (ThreadAbortException e)
            {
                // A ThreadAbortException is passed on without being wrapped.
                throw e;
            }
            catch (Exception e)
            {
                // Any other failure is wrapped with a prefixed message, and the original is kept
                // as the inner exception.
                throw new Exception("Error occured getting work: " + e.Message, e);
            }

            return dataReader;
        }
    }
}
