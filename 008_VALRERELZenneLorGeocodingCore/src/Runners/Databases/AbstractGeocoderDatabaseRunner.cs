/*
 * Geocodes the rows of a database table one at a time and writes the results back into those same
 * rows. GetWorkCount sizes the job with a COUNT query that follows the unprocessed-only and filter
 * settings. ProcessRecords walks a reader of input rows, builds a StreetAddress from each,
 * geocodes it through ProcessRecord and passes the result set to UpdateRecord. UpdateRecord picks
 * the best match and writes it with parameterized UPDATE statements keyed on the row id, and can
 * also write it as a text-file line. Error counters, the last error message, the stop flag and the
 * update connection live in the base class and are shared by all these calls.
 */
namespace VALREREL.ZenneLor.Geocoding.Core.Runners.Databases
{
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Data.SqlClient;
    using System.Diagnostics;
    using System.Text;

    using VALREREL.ZenneLor.AddressProcessing.Core.AddressNormalization.Implementations;
    using VALREREL.ZenneLor.AddressProcessing.Core.Parsing.AddressParserManagers.Factories;
    using VALREREL.ZenneLor.AddressProcessing.Core.Parsing.AddressParsers.Implementations.TokenBasedParsers;
    using VALREREL.ZenneLor.Common.Addresses;
    using VALREREL.ZenneLor.Common.Census.OutputData.CensusRecords;
    using VALREREL.ZenneLor.Common.Core.Data.DataReaders;
    using VALREREL.ZenneLor.Common.Core.Databases;
    using VALREREL.ZenneLor.Common.Core.Geocoders;
    using VALREREL.ZenneLor.Common.Core.Geocoders.GeocodingQueries;
    using VALREREL.ZenneLor.Common.Core.Geocoders.GeocodingQueries.Options;
    using VALREREL.ZenneLor.Common.Databases.Runners.AbstractClasses;
    using VALREREL.ZenneLor.Common.Geographics.Units;
    using VALREREL.ZenneLor.Common.Threading.ProgressStates;
    using VALREREL.ZenneLor.Common.Utils.Databases;
    using VALREREL.ZenneLor.Geocoding.Core.OutputData;

    /// <summary>
    /// Runner that reads input rows through the inherited input data manager and writes results
    /// through the inherited update manager into the table named in BatchDatabaseOptions. The
    /// methods cast BatchDatabaseOptions to BatchNonParsed, BatchOptions, BatchParsed or
    /// BaseOptions as each one needs. The options object set at run time therefore has to satisfy
    /// every cast that the chosen mode reaches. Geocoder and the options must be set before a run
    /// starts.
    /// </summary>
    public abstract class AbstractGeocoderDatabaseRunner : AbstractTraceableBackgroundWorkableWebStatusReportableDatabaseRunner
    {
        /// <summary>
        /// Chooses how ProcessRecords reads each row. When true, the street is expected to be split
        /// already into _NUMBER_, _NAME_, _SUFFIX_ and the other component columns, and the options
        /// are cast to BatchParsed. When false, a single ADDRESS column is expected and the options
        /// are cast to BatchNonParsed.
        /// </summary>
        public bool IsParsed { get; set; }
        /// <summary>
        /// Engine that ProcessRecord calls once per record. If it is null, the call fails inside
        /// ProcessRecord's try block, so that failure falls under the same abort and error-counting
        /// rules as any other geocoding error.
        /// </summary>
        public AbstractGeocoder Geocoder { get; set; }
        public bool ShouldUseMultiThreaded { get; set; }

        public string ParcelCentroidsDataSourceConnectionString { get; set; }
        public string TIGER2008CensusAreasDataSourceConnectionString { get; set; }
        public string TIGER2005DataSourceConnectionString { get; set; }
        public string GeocoderDataSourceConnectionString { get; set; }
        /// <summary>
        /// Column names the input reader must expose. ProcessRecords reads the id, city, state and
        /// zip under these names in both modes, and reads the other-information column only when
        /// the reader has it. The _ID_ value becomes the key that every UPDATE in UpdateRecord
        /// matches against.
        /// </summary>
        public const string FIELD_NAME_ID = "_ID_";
        public const string FIELD_NAME_CITY = "_CITY_";
        public const string FIELD_NAME_STATE = "_STATE_";
        public const string FIELD_NAME_ZIP = "_ZIP_";
        public const string FIELD_NAME_OTHER = "_OTHER_";

        /// <summary>
        /// Every constructor gives the runner the same name. That name is later stamped into each
        /// result set's GeocoderName and, when bookkeeping output is enabled, written into the
        /// Source column of each updated row.
        /// </summary>
        public AbstractGeocoderDatabaseRunner()
        {
            RunnerName = "VALRERELGeocoder";

        }

        /// <summary>
        /// These overloads forward the web status settings, trace source and background worker to
        /// the matching base constructor. The only thing they add is the runner name.
        /// </summary>
        public AbstractGeocoderDatabaseRunner(DataProviderType webStatusDataProviderStatus, DatabaseType webStatusDatabaseType, string webStatusConnectionString)
            : base(webStatusDataProviderStatus, webStatusDatabaseType, webStatusConnectionString)
        {
            RunnerName = "VALRERELGeocoder";
        }



        public AbstractGeocoderDatabaseRunner(System.Diagnostics.TraceSource traceSource)
            : base(traceSource)
        {
            RunnerName = "VALRERELGeocoder";

        }

        public AbstractGeocoderDatabaseRunner(BackgroundWorker backgroundWorker)
            : base(backgroundWorker)
        {
            RunnerName = "VALRERELGeocoder";
        }

        public AbstractGeocoderDatabaseRunner(BackgroundWorker backgroundWorker, System.Diagnostics.TraceSource traceSource)
            : base(backgroundWorker, traceSource)
        {
            RunnerName = "VALRERELGeocoder";
        }

        public AbstractGeocoderDatabaseRunner(BackgroundWorker backgroundWorker, System.Diagnostics.TraceSource traceSource, DataProviderType webStatusDataProviderStatus, DatabaseType webStatusDatabaseType, string webStatusConnectionString)
            : base(backgroundWorker, traceSource, webStatusDataProviderStatus, webStatusDatabaseType, webStatusConnectionString)
        {
            RunnerName = "VALRERELGeocoder";
        }


        /// <summary>
        /// Returns how many rows a run will cover by counting the non-null values of the id column,
        /// so rows whose id is NULL are left out of the count. A WHERE clause is added only when
        /// NonProcessedOnly or ShouldFilterInputData is set; when both are set, the two conditions
        /// are joined with AND. The count is run through DBManagerInputData, the input-side
        /// manager, not the update-side manager that UpdateRecord writes with.
        /// </summary>
        public override int GetWorkCount()
        {
            int workCount = 0;
            try
            {
                // Only FieldId and the bookkeeping mappings are read through this cast. The table
                // name and the two flags come straight from BatchDatabaseOptions.
                BatchNonParsed options = (BatchNonParsed)this.BatchDatabaseOptions;

                // With neither flag set, the query is just SELECT COUNT ( id ) FROM table. The
                // exact quoting of the column and table names is left to AsDbColumnName and
                // AsDbSpecificTableName for the configured database type.
                string query = "SELECT COUNT ( " + DatabaseUtils.AsDbColumnName(options.FieldId) + " )";
                query += " FROM " + DatabaseUtils.AsDbSpecificTableName(BatchDatabaseOptions.Table, options.DatabaseType) + " ";

                if (BatchDatabaseOptions.NonProcessedOnly || BatchDatabaseOptions.ShouldFilterInputData)
                {
                    query += " WHERE ";

                    if (BatchDatabaseOptions.NonProcessedOnly)
                    {
                        // A row counts as unprocessed when its bookkeeping Processed column holds
                        // anything other than 1, or is NULL. UpdateRecord writes 1 there only when
                        // bookkeeping output is enabled, so with bookkeeping off every row stays
                        // countable on a later run.
                        query += (" (" + DatabaseUtils.AsDbColumnName(options.OutputBookKeepingFieldMappings.GetFieldMapping("Processed").Value) + " <> 1 or  " + DatabaseUtils.AsDbColumnName(options.OutputBookKeepingFieldMappings.GetFieldMapping("Processed").Value) + " is null)");
                    }

                    if (BatchDatabaseOptions.ShouldFilterInputData)
                    {
                        // The AND is added only when the processed condition was already written.
                        // Otherwise the filter follows WHERE directly.
                        if (BatchDatabaseOptions.NonProcessedOnly)
                        {
                            query += " AND ";
                        }

                        // The filter value is appended as-is after the column name, so it has to
                        // carry its own comparison. For example, a value of = 5 yields ( column =
                        // 5 ), wrapped in parentheses so it combines cleanly with the processed
                        // condition.
                        query += (" (" + DatabaseUtils.AsDbColumnName(BatchDatabaseOptions.FieldFilterField) + " " + BatchDatabaseOptions.FieldFilterValue + " )");
                    }
                }

                // The count comes back as an int. Any failure in building or running the query is
                // handled by the catch blocks below.
                workCount = DBManagerInputData.ExecuteScalarInt(CommandType.Text, query, true);
            }
            catch (System.Threading.ThreadAbortException tae)
            {
                // The thread abort is rethrown unchanged so the general handler below does not
                // wrap it as a work-count error. The same pattern guards the other methods in this
                // class.
                throw tae;
            }
            catch (Exception e)
            {
                // The failure is wrapped with a work-count prefix so callers can see which stage
                // failed. The original exception is kept as the inner exception.
                throw new Exception("Error occured getting work count: " + e.Message, e);
            }

            return workCount;
        }

        /// <summary>
        /// Drives the whole batch. It reads rows until the reader is exhausted or a stop is
        /// requested, geocodes and writes each row, and reports progress after every row. It
        /// returns true only when the reader was non-null and ShouldStop is still false after the
        /// loop. A null reader processes no rows, still reports the run finished, and returns
        /// false. Any failure marks the run aborted, closes the reader and update connection, and
        /// is rethrown wrapped with the class and method name.
        /// </summary>
        public override bool ProcessRecords(IDataReader dataReader)
        {
            BatchOptions options = (BatchOptions)this.BatchDatabaseOptions;

            bool updatedCompleted = false;
            StreetAddress address = null;

            try
            {
                // In left-open mode, the update connection is opened once here and reused by every
                // UPDATE, which UpdateRecord runs with its close-after-execute argument set to
                // false. The finally block below closes the connection at the end of the run.
                if (options.ShouldLeaveDatabaseConnectionOpen && DBManagerInputDataUpdate.Connection.State != ConnectionState.Open)
                {
                    DBManagerInputDataUpdate.Connection.Open();
                }

                // Replaces any progress state left over from an earlier run before the first row
                // is counted.
                ProgressState = new PercentCompletableProgressState();

                if (ShouldOutputToTextFile)
                {
                    // An unset separator defaults to a comma. UpdateRecord applies the same
                    // default, so the header and the data lines are split the same way.
                    if (string.IsNullOrEmpty(OutputToTextFileSeparator))
                    {
                        OutputToTextFileSeparator = ",";
                    }
                    // The header is written once per call, before any row, in the same V03_01
                    // verbose layout and with the same options that UpdateRecord passes for each
                    // data line. The version passed here comes from options.Version.
                    string headerString = Geocode.AsHeaderStringVerbose_V03_01(OutputToTextFileSeparator, options.Version, options);
                    StringBuilder sbHeader = new StringBuilder(headerString);
                    sbHeader.AppendLine();
                    // When ShouldKeepOutputTextFileOpen is set, the header goes through
                    // OutputTextWriter. Otherwise it is appended to the file at
                    // OutputTextFilePath, one append per write.
                    if (ShouldKeepOutputTextFileOpen)
                    {
                        OutputTextWriter.Write(sbHeader.ToString());
                    }
                    else
                    {
                        VALREREL.ZenneLor.Common.Utils.Files.FileUtils.AppendText(OutputTextFilePath, sbHeader.ToString());
                    }
                }



                if (dataReader != null)
                {
                    // Each iteration handles one row from start to finish (read, normalize,
                    // geocode, write, report) before the next Read. Rows are therefore handled in
                    // reader order, one at a time, on this thread.
                    while (dataReader.Read())
                    {
                        // ShouldStop is checked before each row and again after geocoding. A stop
                        // request therefore costs at most the row in progress, and that row's
                        // result is not written.
                        if (!ShouldStop)
                        {
                            // Delay is a pause in milliseconds before every row, as passed to
                            // Thread.Sleep. Zero or a negative value means no pause.
                            if (options.Delay > 0)
                            {
                                System.Threading.Thread.Sleep(Convert.ToInt32(options.Delay));
                            }

                            // The id is read as text under _ID_, whatever the column's type. It is
                            // passed on as the record key and later bound as an NVarChar parameter
                            // in every UPDATE. Convert.ToString turns a DBNull into an empty
                            // string.
                            string recordId = Convert.ToString(dataReader[FIELD_NAME_ID]);

                            if (IsParsed)
                            {
                                BatchParsed batchParsed = (BatchParsed)BatchDatabaseOptions;

                                // All thirteen columns are read by name with Convert.ToString, so
                                // a NULL in the table arrives as an empty string rather than null.
                                // None of them is probed for presence first, unlike _OTHER_ in the
                                // non-parsed branch.
                                string Number = Convert.ToString(dataReader["_NUMBER_"]);
                                string PreDirectional = Convert.ToString(dataReader["_PREDIRECTIONAL_"]);
                                string PreQualifier = Convert.ToString(dataReader["_PREQUALIFIER_"]);
                                string PreType = Convert.ToString(dataReader["_PRETYPE_"]);
                                string PreArticle = Convert.ToString(dataReader["_PREARTICLE_"]);
                                string StreetName = Convert.ToString(dataReader["_NAME_"]);
                                string PostArticle = Convert.ToString(dataReader["_POSTARTICLE_"]);
                                string PostQualifier = Convert.ToString(dataReader["_POSTQUALIFIER_"]);
                                string PostDirectional = Convert.ToString(dataReader["_POSTDIRECTIONAL_"]);
                                string Suffix = Convert.ToString(dataReader["_SUFFIX_"]);
                                string City = Convert.ToString(dataReader[FIELD_NAME_CITY]);
                                string State = Convert.ToString(dataReader[FIELD_NAME_STATE]);
                                string Zip = Convert.ToString(dataReader[FIELD_NAME_ZIP]);

                                // Each row gets a new StreetAddress. In the newer-version path,
                                // the component normalizers below fill city, state and zip into
                                // it.
                                address = new StreetAddress();


                                // For parser versions at or above ComponentParsersVersion, only
                                // city, state and zip go through the normalizers, each with its
                                // own single-component normalizer. The street parts come pre-split
                                // from their columns and are copied in unchanged below.
                                if (options.Version >= TokenBasedAddressParserManager.ComponentParsersVersion)
                                {
                                    AddressComponents cityComponent = AddressComponents.City;
                                    AddressComponents stateComponent = AddressComponents.State;
                                    // The bitwise OR asks one normalizer for both the Zip and the
                                    // ZipPlus4 components from the single zip column.
                                    AddressComponents zipComponent = AddressComponents.Zip | AddressComponents.ZipPlus4;

                                    // Every normalizer uses the regex parser type, the configured
                                    // version and no format type. They are constructed anew for
                                    // every row.
                                    AddressNormalizer normalizerCity = new AddressNormalizer(AddressParserType.Regex, cityComponent, options.Version, AddressFormatType.None);
                                    AddressNormalizer normalizerState = new AddressNormalizer(AddressParserType.Regex, stateComponent, options.Version, AddressFormatType.None);
                                    AddressNormalizer normalizerZip = new AddressNormalizer(AddressParserType.Regex, zipComponent, options.Version, AddressFormatType.None);

                                    // Normalize(address, text) fills the requested component into
                                    // the address passed in; its return value is not used. The
                                    // three calls therefore build up one shared object.
                                    normalizerCity.Normalize(address, City);
                                    normalizerState.Normalize(address, State);
                                    normalizerZip.Normalize(address, Zip);
                                }
                                else
                                {
                                    // Older versions normalize a street line rebuilt from number,
                                    // name and suffix only, so 12, Main and St become 12 Main St.
                                    // Directionals, qualifiers, types and articles are left out of
                                    // that string.
                                    AddressNormalizer normalizer = new AddressNormalizer(AddressParserType.Regex, options.Version, AddressFormatType.None);
                                    address = normalizer.NormalizeStreetAddress(Number + " " + StreetName + " " + Suffix, City, State, Zip);
                                }


                                // In both version branches, the raw column values then overwrite
                                // the street parts, so the stored components replace whatever the
                                // normalizer derived. Only city, state and zip keep their
                                // normalized form.
                                address.Number = Number;
                                address.PreDirectional = PreDirectional;
                                address.PreQualifier = PreQualifier;
                                address.PreType = PreType;
                                address.PreArticle = PreArticle;
                                address.StreetName = StreetName;
                                address.PostArticle = PostArticle;
                                address.PostQualifier = PostQualifier;
                                address.PostDirectional = PostDirectional;
                                address.Suffix = Suffix;
                            }
                            else
                            {
                                BatchNonParsed batchNonParsed = (BatchNonParsed)BatchDatabaseOptions;

                                // Non-parsed input takes the whole street line from a column
                                // literally named ADDRESS, which has no constant. City, state and
                                // zip come from the shared columns.
                                string streetAddress = Convert.ToString(dataReader["ADDRESS"]);
                                string city = Convert.ToString(dataReader[FIELD_NAME_CITY]);
                                string state = Convert.ToString(dataReader[FIELD_NAME_STATE]);
                                string zip = Convert.ToString(dataReader[FIELD_NAME_ZIP]);
                                string other = null;
                                // _OTHER_ is optional. It is read only when the reader has that
                                // column; otherwise other stays null.
                                if (DataReaderUtils.HasColumn(dataReader, FIELD_NAME_OTHER))
                                {
                                    other = Convert.ToString(dataReader[FIELD_NAME_OTHER]);
                                }

                                if (options.Version >= TokenBasedAddressParserManager.ComponentParsersVersion)
                                {
                                    // Combining StreetLine with SubBuilding lets the first
                                    // normalizer parse the street line together with its
                                    // sub-building part. Its Normalize(text) returns the new
                                    // address object that the city, state and zip normalizers then
                                    // fill in.
                                    AddressComponents normalizeStreetAddressComponents = AddressComponents.StreetLine | AddressComponents.SubBuilding;
                                    AddressComponents cityComponent = AddressComponents.City;
                                    AddressComponents stateComponent = AddressComponents.State;
                                    AddressComponents zipComponent = AddressComponents.Zip | AddressComponents.ZipPlus4;

                                    AddressNormalizer normalizer = new AddressNormalizer(AddressParserType.Regex, normalizeStreetAddressComponents, options.Version, AddressFormatType.None);
                                    AddressNormalizer normalizerCity = new AddressNormalizer(AddressParserType.Regex, cityComponent, options.Version, AddressFormatType.None);
                                    AddressNormalizer normalizerState = new AddressNormalizer(AddressParserType.Regex, stateComponent, options.Version, AddressFormatType.None);
                                    AddressNormalizer normalizerZip = new AddressNormalizer(AddressParserType.Regex, zipComponent, options.Version, AddressFormatType.None);

                                    // The order matters here: this call creates the address, and
                                    // the next three calls write into it.
                                    address = normalizer.Normalize(streetAddress);
                                    normalizerCity.Normalize(address, city);
                                    normalizerState.Normalize(address, state);
                                    normalizerZip.Normalize(address, zip);

                                    // Other information is copied only when it is non-empty, and
                                    // only on this newer path. The older path below never uses the
                                    // _OTHER_ value.
                                    if (!string.IsNullOrEmpty(other))
                                    {
                                        address.OtherInformation = other;
                                    }
                                }
                                else
                                {
                                    AddressNormalizer normalizer = new AddressNormalizer(AddressParserType.Regex, options.Version, AddressFormatType.None);
                                    // The older path builds the whole address in one call from the
                                    // four raw strings.
                                    address = normalizer.NormalizeStreetAddress(streetAddress, city, state, zip);
                                }
                            }

                            // ProcessRecord lets a geocoding error escape only when an abort rule
                            // fires. On a tolerated error it returns the result set it created at
                            // its start, and that set is still passed to UpdateRecord.
                            GeocodeResultSet results = (GeocodeResultSet)ProcessRecord(recordId, address);
                            // A stop requested while the row was being geocoded discards this
                            // row's result, unwritten and uncounted.
                            if (!ShouldStop)
                            {
                                // UpdateRecord's boolean result is not checked here. A row whose
                                // write failed without aborting still counts as completed below.
                                UpdateRecord(recordId, results);

                                object[] recordInformationArgs = new object[] { results };

                                RecordsCompleted += 1;
                                // Progress is reported after every row with the running completed
                                // count, the base class's RecordsTotal, and the row's result set
                                // as the only extra argument.
                                base.UpdateProcessingStatus(RecordsTotal, RecordsCompleted, recordInformationArgs);
                            }
                            else
                            {
                                // SignalCancelled followed by break ends the loop. The stop check
                                // after the loop decides what the method returns.
                                SignalCancelled();
                                updatedCompleted = false;
                                break;
                            }
                        }
                        else
                        {
                            SignalCancelled();
                            updatedCompleted = false;
                            break;
                        }
                    }

                    // This line is reached both when Read returns false and after a break, so on
                    // its own it does not mean every row was done. For a cancelled run, the
                    // ShouldStop check just below sets the value back to false.
                    updatedCompleted = true;
                }

                // Finished is reported only for runs that were not stopped, and that includes the
                // null-reader case.
                if (!ShouldStop)
                {

                    base.UpdateProcessingStatusFinished();
                }
                else
                {
                    SignalCancelled();
                    updatedCompleted = false;
                }

            }
            catch (System.Threading.ThreadAbortException tae)
            {
                // A thread abort passes straight through, skipping the aborted-status report and
                // the wrapping below. The finally block still runs.
                throw tae;
            }
            catch (Exception e)
            {
                // The status is marked aborted before cleanup, so the abort is reported even if
                // closing the connection then throws.
                base.UpdateProcessingStatusAborted(e);

                // The reader is closed here and again in the finally block. The IsClosed check
                // makes the second attempt do nothing.
                if (dataReader != null)
                {
                    if (!dataReader.IsClosed)
                    {
                        dataReader.Close();
                    }
                }

                if (options.ShouldLeaveDatabaseConnectionOpen)
                {
                    try
                    {
                        // DBManagerInputDataUpdateClosed records that this method has already
                        // closed the connection, so the finally block does not close it again. If
                        // closing fails, the closing exception is thrown in place of the
                        // processing error.
                        if (DBManagerInputDataUpdate.Connection != null && DBManagerInputDataUpdate.Connection.State != ConnectionState.Closed && !DBManagerInputDataUpdateClosed)
                        {
                            DBManagerInputDataUpdate.Connection.Close();
                            DBManagerInputDataUpdateClosed = true;
                        }
                    }
                    catch (Exception innerException)
                    {
                        string exceptionString = "Error: ";
                        exceptionString += "Error Message: " + innerException.Message;
                        exceptionString += System.Environment.NewLine;
                        exceptionString += "Error Exception: " + innerException.ToString();
                        exceptionString += System.Environment.NewLine;
                        exceptionString += "Error Stacktrace: " + innerException.StackTrace;
                        exceptionString += System.Environment.NewLine;

                        throw new Exception("Exception closing input database: " + innerException.Message, innerException);
                    }
                }

                // The message is prefixed with the runtime class name and this method's name. For
                // a subclass named SomeRunner it starts SomeRunner - ProcessRecords - Error
                // occured processing records.
                string nameOfCaller2 = this.GetType().Name + " - " + System.Reflection.MethodInfo.GetCurrentMethod().Name;

                throw new Exception(nameOfCaller2 + " - Error occured processing records: " + e.Message, e);
            }
            finally
            {
                // This block runs on success, on cancellation, and after the catch rethrows. It is
                // the normal path for closing the reader and the connection opened at the start.
                if (dataReader != null)
                {
                    if (!dataReader.IsClosed)
                    {
                        dataReader.Close();
                    }
                }

                // Only left-open mode needs this close. Otherwise each UPDATE already asked the
                // manager to close the connection after executing.
                if (options.ShouldLeaveDatabaseConnectionOpen)
                {
                    //close the connection
                    try
                    {
                        if (DBManagerInputDataUpdate.Connection != null && DBManagerInputDataUpdate.Connection.State != ConnectionState.Closed && !DBManagerInputDataUpdateClosed)
                        {
                            DBManagerInputDataUpdate.Connection.Close();
                            DBManagerInputDataUpdateClosed = true;
                        }
                    }
                    catch (Exception e)
                    {
                        // Because this throws from a finally block, it supersedes any exception
                        // already propagating from the catch above.
                        throw new Exception("Exception closing input database: " + e.Message, e);
                    }
                }
            }

            return updatedCompleted;
        }

        /// <summary>
        /// Geocodes one address and stamps the result set with a new GUID transaction id, the
        /// runner name, and the record id as text. On failure it either rethrows, when AbortOnError
        /// is set or an error limit is passed, or counts the error and returns the result set
        /// created at its start. In the second case the caller simply moves on to the next row.
        /// </summary>
        public override object ProcessRecord(object recordId, object record)
        {
            GeocodeResultSet resultSetList = new GeocodeResultSet();

            // Each call, and so each row, gets its own transaction id. UpdateRecord copies it onto
            // the chosen geocode, and from there into the bookkeeping column and the text line.
            Guid transactionCodeGuid = Guid.NewGuid();

            try
            {
                StreetAddress address = (StreetAddress)record;
                // The batch options also serve as the query options, so settings in
                // BatchDatabaseOptions steer the geocoder directly.
                Common.Core.Geocoders.GeocodingQueries.Options.BaseOptions options = (Common.Core.Geocoders.GeocodingQueries.Options.BaseOptions)BatchDatabaseOptions;
                GeocodingQuery gq = new GeocodingQuery(address, options);

                // The set returned by Geocode replaces the empty one created above. The three
                // stamps below are applied to the returned set.
                resultSetList = Geocoder.Geocode(gq);

                resultSetList.TransactionId = transactionCodeGuid.ToString();
                resultSetList.GeocoderName = RunnerName;
                resultSetList.RecordId = recordId.ToString();
            }
            catch (System.Threading.ThreadAbortException tae)
            {
                throw tae;
            }
            catch (Exception e)
            {
                // With AbortOnError set, the first failure stops the run. The thrown message
                // carries the record id, the error message, the full exception text and the stack
                // trace.
                if (BatchDatabaseOptions.AbortOnError)
                {
                    string exceptionString = "Error: ";
                    exceptionString += "Error Message: " + e.Message;
                    exceptionString += System.Environment.NewLine;
                    exceptionString += "Error Exception: " + e.ToString();
                    exceptionString += System.Environment.NewLine;
                    exceptionString += "Error Stacktrace: " + e.StackTrace;
                    exceptionString += System.Environment.NewLine;

                    string nameOfCaller = this.GetType().Name + " - " + System.Reflection.MethodInfo.GetCurrentMethod().Name;

                    throw new Exception(nameOfCaller + " - Error occured processing record - abort on error: " + recordId + " : " + exceptionString, e);
                }
                else
                {
                    // A message equal to the previous error's message adds one to
                    // RepeatedErrorCount; any other message resets it to 0. PrevErrMsg changes
                    // only when an error occurs, so successful rows in between do not break a run
                    // of identical errors. Example: with MaxRepeatedErrorCountBeforeAbort at 2 and
                    // a different previous message, four failures with the same message give
                    // counts 0, 1, 2 and 3, and the fourth one throws.
                    if (PrevErrMsg == e.Message)
                    {
                        RepeatedErrorCount++;
                    }
                    else
                    {
                        RepeatedErrorCount = 0;
                    }

                    // The repeat check comes first, so a failure that trips it is never added to
                    // ErrorCount.
                    if (RepeatedErrorCount > BatchDatabaseOptions.MaxRepeatedErrorCountBeforeAbort)
                    {
                        string nameOfCaller = this.GetType().Name + " - " + System.Reflection.MethodInfo.GetCurrentMethod().Name;

                        throw new Exception(nameOfCaller + " - Error occured processing record - too many repeated errors: " + recordId.ToString() + " : " + e.Message, e);
                    }
                    else
                    {
                        // ErrorCount totals the tolerated errors for the run, including those that
                        // UpdateRecord adds. Counting from zero with a limit of 10, ten tolerated
                        // errors pass and the eleventh throws, because the test is strictly
                        // greater than.
                        ErrorCount++;

                        if (ErrorCount > BatchDatabaseOptions.MaxErrorCountBeforeAbort)
                        {
                            string nameOfCaller = this.GetType().Name + " - " + System.Reflection.MethodInfo.GetCurrentMethod().Name;

                            throw new Exception(nameOfCaller + " - Error occured processing record  - too many errors: " + recordId.ToString() + " : " + e.Message, e);
                        }

                    }
                }

                // Reached only for tolerated errors. It stores the message for the next failure's
                // comparison.
                PrevErrMsg = e.Message;
            }


            return resultSetList;
        }

        /// <summary>
        /// Writes one record's outcome. A null result set returns false and writes nothing; a set
        /// with no best match returns true and writes nothing. Otherwise, with
        /// ShouldOutputToDatabase set, it runs one UPDATE for the geocode fields, then one more for
        /// each enabled group, all keyed on the same id. After that it writes a text line and a
        /// trace event if those outputs are on. A failure in any step skips every step after it.
        /// </summary>
        public override bool UpdateRecord(object recordId, object result)
        {
            bool ret = false;

            BatchOptions options = (BatchOptions)this.BatchDatabaseOptions;

            GeocodeResultSet resultsList = (GeocodeResultSet)result;

            try
            {
                if (resultsList != null)
                {
                    Geocode geocode = null;

                    // GetBestMatch chooses the single geocode to write from the set, according to
                    // the configured geocoder settings.
                    geocode = resultsList.GetBestMatch(options.GeocoderConfiguration);

                    if (geocode != null)
                    {
                        // The transaction id is copied from the set, so the bookkeeping column and
                        // the text line carry the id that ProcessRecord stamped.
                        geocode.TransactionId = resultsList.TransactionId;

                        if (ShouldOutputToDatabase)
                        {
                            try
                            {
                                string queryString = "";

                                // On SQL Server, ANSI_WARNINGS OFF makes an over-long string get
                                // cut to the column size instead of failing the UPDATE. Other
                                // database types get no prefix. The same prefix starts every
                                // UPDATE below.
                                if (DBManagerInputDataUpdate.DatabaseType == DatabaseType.Sql)
                                {
                                    queryString = " SET ANSI_WARNINGS OFF; " ;
                                }

                                // Column names come from OutputGeocodeFieldMappings, looked up by
                                // fixed keys such as Latitude. Each value placeholder is built by
                                // the update manager so its syntax fits the database type. The
                                // parameters below get matching names through
                                // BuildQueryParameterText.
                                queryString = queryString + " UPDATE " + DatabaseUtils.AsDbSpecificTableName(BatchDatabaseOptions.Table, options.DatabaseType) + " SET ";
                                queryString = queryString + "   " + DatabaseUtils.AsDbColumnName(options.OutputGeocodeFieldMappings.GetFieldMapping("Latitude").Value) + "=" + DBManagerInputDataUpdate.BuildQueryBodyParameterText("FieldLat");
                                queryString = queryString + " , " + DatabaseUtils.AsDbColumnName(options.OutputGeocodeFieldMappings.GetFieldMapping("Longitude").Value) + "=" + DBManagerInputDataUpdate.BuildQueryBodyParameterText("FieldLon");
                                queryString = queryString + " , " + DatabaseUtils.AsDbColumnName(options.OutputGeocodeFieldMappings.GetFieldMapping("LocationType").Value) + "=" + DBManagerInputDataUpdate.BuildQueryBodyParameterText("FieldMatchedLocationType");
                                queryString = queryString + " , " + DatabaseUtils.AsDbColumnName(options.OutputGeocodeFieldMappings.GetFieldMapping("MatchType").Value) + "=" + DBManagerInputDataUpdate.BuildQueryBodyParameterText("FieldMatchType");
                                queryString = queryString + " , " + DatabaseUtils.AsDbColumnName(options.OutputGeocodeFieldMappings.GetFieldMapping("NaaccrQualCode").Value) + "=" + DBManagerInputDataUpdate.BuildQueryBodyParameterText("FieldNaaccrQualCode");
                                queryString = queryString + " , " + DatabaseUtils.AsDbColumnName(options.OutputGeocodeFieldMappings.GetFieldMapping("NaaccrQualType").Value) + "=" + DBManagerInputDataUpdate.BuildQueryBodyParameterText("FieldNaaccrQualType");
                                queryString = queryString + " , " + DatabaseUtils.AsDbColumnName(options.OutputGeocodeFieldMappings.GetFieldMapping("FM_ResultType").Value) + "=" + DBManagerInputDataUpdate.BuildQueryBodyParameterText("FieldFM_ResultType");
                                queryString = queryString + " , " + DatabaseUtils.AsDbColumnName(options.OutputGeocodeFieldMappings.GetFieldMapping("FM_ResultCount").Value) + "=" + DBManagerInputDataUpdate.BuildQueryBodyParameterText("FieldFM_ResultCount");
                                queryString = queryString + " , " + DatabaseUtils.AsDbColumnName(options.OutputGeocodeFieldMappings.GetFieldMapping("FM_Notes").Value) + "=" + DBManagerInputDataUpdate.BuildQueryBodyParameterText("FieldFM_Notes");
                                queryString = queryString + " , " + DatabaseUtils.AsDbColumnName(options.OutputGeocodeFieldMappings.GetFieldMapping("FM_TieNotes").Value) + "=" + DBManagerInputDataUpdate.BuildQueryBodyParameterText("FieldFM_TieNotes");
                                queryString = queryString + " , " + DatabaseUtils.AsDbColumnName(options.OutputGeocodeFieldMappings.GetFieldMapping("FM_TieStrategy").Value) + "=" + DBManagerInputDataUpdate.BuildQueryBodyParameterText("FieldFM_TieStrategy");
                                queryString = queryString + " , " + DatabaseUtils.AsDbColumnName(options.OutputGeocodeFieldMappings.GetFieldMapping("InterpolationType").Value) + "=" + DBManagerInputDataUpdate.BuildQueryBodyParameterText("FieldInterpolationType");
                                queryString = queryString + " , " + DatabaseUtils.AsDbColumnName(options.OutputGeocodeFieldMappings.GetFieldMapping("InterpolationSubType").Value) + "=" + DBManagerInputDataUpdate.BuildQueryBodyParameterText("FieldInterpolationSubType");
                                queryString = queryString + " , " + DatabaseUtils.AsDbColumnName(options.OutputGeocodeFieldMappings.GetFieldMapping("FM_GeographyType").Value) + "=" + DBManagerInputDataUpdate.BuildQueryBodyParameterText("FieldFM_GeographyType");
                                queryString = queryString + " , " + DatabaseUtils.AsDbColumnName(options.OutputGeocodeFieldMappings.GetFieldMapping("MatchScore").Value) + "=" + DBManagerInputDataUpdate.BuildQueryBodyParameterText("FieldMatchScore");
                                queryString = queryString + " , " + DatabaseUtils.AsDbColumnName(options.OutputGeocodeFieldMappings.GetFieldMapping("GeocodeQualityType").Value) + "=" + DBManagerInputDataUpdate.BuildQueryBodyParameterText("FieldGeocodeQualityType");
                                queryString = queryString + " , " + DatabaseUtils.AsDbColumnName(options.OutputGeocodeFieldMappings.GetFieldMapping("FM_SelectionMethod").Value) + "=" + DBManagerInputDataUpdate.BuildQueryBodyParameterText("FieldFM_SelectionMethod");
                                queryString = queryString + " , " + DatabaseUtils.AsDbColumnName(options.OutputGeocodeFieldMappings.GetFieldMapping("FM_SelectionNotes").Value) + "=" + DBManagerInputDataUpdate.BuildQueryBodyParameterText("FieldFM_SelectionNotes");
                                queryString = queryString + " , " + DatabaseUtils.AsDbColumnName(options.OutputGeocodeFieldMappings.GetFieldMapping("RegionSize").Value) + "=" + DBManagerInputDataUpdate.BuildQueryBodyParameterText("FieldRegionSize");
                                queryString = queryString + " , " + DatabaseUtils.AsDbColumnName(options.OutputGeocodeFieldMappings.GetFieldMapping("RegionSizeUnits").Value) + "=" + DBManagerInputDataUpdate.BuildQueryBodyParameterText("FieldRegionSizeUnits");
                                // The row is matched on the FieldId column against the record id,
                                // which is bound as text.
                                queryString = queryString + " WHERE " + options.FieldId + "=" + DBManagerInputDataUpdate.BuildQueryBodyParameterText("ID");


                                // Create the command and set its properties.
                                SqlCommand command = new SqlCommand(queryString);
                                // The SqlCommand only gathers the text and parameters; the
                                // statement is executed by DBManagerInputDataUpdate. Enum and
                                // count values are stored as their ToString text in NVarChar
                                // columns, while latitude, longitude and match score are sent as
                                // Decimal.
                                command.Parameters.Add(SqlParameterUtils.BuildSqlParameter(DBManagerInputDataUpdate.BuildQueryParameterText(options.OutputGeocodeFieldMappings.GetFieldMapping("Latitude").Value, "FieldLat"), SqlDbType.Decimal, geocode.Latitude));
                                command.Parameters.Add(SqlParameterUtils.BuildSqlParameter(DBManagerInputDataUpdate.BuildQueryParameterText(options.OutputGeocodeFieldMappings.GetFieldMapping("Longitude").Value, "FieldLon"), SqlDbType.Decimal, geocode.Longitude));
                                command.Parameters.Add(SqlParameterUtils.BuildSqlParameter(DBManagerInputDataUpdate.BuildQueryParameterText(options.OutputGeocodeFieldMappings.GetFieldMapping("LocationType").Value, "FieldMatchedLocationType"), SqlDbType.NVarChar, geocode.MatchedLocationType));
                                command.Parameters.Add(SqlParameterUtils.BuildSqlParameter(DBManagerInputDataUpdate.BuildQueryParameterText(options.OutputGeocodeFieldMappings.GetFieldMapping("MatchType").Value, "FieldMatchType"), SqlDbType.NVarChar, geocode.MatchType));
                                command.Parameters.Add(SqlParameterUtils.BuildSqlParameter(DBManagerInputDataUpdate.BuildQueryParameterText(options.OutputGeocodeFieldMappings.GetFieldMapping("NaaccrQualCode").Value, "FieldNaaccrQualCode"), SqlDbType.NVarChar, geocode.NAACCRGISCoordinateQualityCode));
                                command.Parameters.Add(SqlParameterUtils.BuildSqlParameter(DBManagerInputDataUpdate.BuildQueryParameterText(options.OutputGeocodeFieldMappings.GetFieldMapping("NaaccrQualType").Value, "FieldNaaccrQualType"), SqlDbType.NVarChar, geocode.NAACCRGISCoordinateQualityType));
                                command.Parameters.Add(SqlParameterUtils.BuildSqlParameter(DBManagerInputDataUpdate.BuildQueryParameterText(options.OutputGeocodeFieldMappings.GetFieldMapping("FM_ResultType").Value, "FieldFM_ResultType"), SqlDbType.NVarChar, geocode.FM_ResultType.ToString()));
                                command.Parameters.Add(SqlParameterUtils.BuildSqlParameter(DBManagerInputDataUpdate.BuildQueryParameterText(options.OutputGeocodeFieldMappings.GetFieldMapping("FM_ResultCount").Value, "FieldFM_ResultCount"), SqlDbType.NVarChar, geocode.FM_ResultCount.ToString()));
                                command.Parameters.Add(SqlParameterUtils.BuildSqlParameter(DBManagerInputDataUpdate.BuildQueryParameterText(options.OutputGeocodeFieldMappings.GetFieldMapping("FM_Notes").Value, "FieldFM_Notes"), SqlDbType.NVarChar, geocode.FM_Notes));
                                command.Parameters.Add(SqlParameterUtils.BuildSqlParameter(DBManagerInputDataUpdate.BuildQueryParameterText(options.OutputGeocodeFieldMappings.GetFieldMapping("FM_TieNotes").Value, "FieldFM_TieNotes"), SqlDbType.NVarChar, geocode.FM_TieNotes));
                                command.Parameters.Add(SqlParameterUtils.BuildSqlParameter(DBManagerInputDataUpdate.BuildQueryParameterText(options.OutputGeocodeFieldMappings.GetFieldMapping("FM_TieStrategy").Value, "FieldFM_TieStrategy"), SqlDbType.NVarChar, geocode.FM_TieStrategy.ToString()));
                                command.Parameters.Add(SqlParameterUtils.BuildSqlParameter(DBManagerInputDataUpdate.BuildQueryParameterText(options.OutputGeocodeFieldMappings.GetFieldMapping("InterpolationType").Value, "FieldInterpolationType"), SqlDbType.NVarChar, geocode.InterpolationType.ToString()));
                                command.Parameters.Add(SqlParameterUtils.BuildSqlParameter(DBManagerInputDataUpdate.BuildQueryParameterText(options.OutputGeocodeFieldMappings.GetFieldMapping("InterpolationSubType").Value, "FieldInterpolationSubType"), SqlDbType.NVarChar, geocode.InterpolationSubType.ToString()));
                                command.Parameters.Add(SqlParameterUtils.BuildSqlParameter(DBManagerInputDataUpdate.BuildQueryParameterText(options.OutputGeocodeFieldMappings.GetFieldMapping("FM_GeographyType").Value, "FieldFM_GeographyType"), SqlDbType.NVarChar, geocode.FM_GeographyType.ToString()));
                                command.Parameters.Add(SqlParameterUtils.BuildSqlParameter(DBManagerInputDataUpdate.BuildQueryParameterText(options.OutputGeocodeFieldMappings.GetFieldMapping("MatchScore").Value, "FieldMatchScore"), SqlDbType.Decimal, geocode.MatchScore));
                                command.Parameters.Add(SqlParameterUtils.BuildSqlParameter(DBManagerInputDataUpdate.BuildQueryParameterText(options.OutputGeocodeFieldMappings.GetFieldMapping("GeocodeQualityType").Value, "FieldGeocodeQualityType"), SqlDbType.NVarChar, geocode.GeocodeQualityType.ToString()));
                                command.Parameters.Add(SqlParameterUtils.BuildSqlParameter(DBManagerInputDataUpdate.BuildQueryParameterText(options.OutputGeocodeFieldMappings.GetFieldMapping("FM_SelectionMethod").Value, "FieldFM_SelectionMethod"), SqlDbType.NVarChar, geocode.FM_SelectionMethod.ToString()));
                                command.Parameters.Add(SqlParameterUtils.BuildSqlParameter(DBManagerInputDataUpdate.BuildQueryParameterText(options.OutputGeocodeFieldMappings.GetFieldMapping("FM_SelectionNotes").Value, "FieldFM_SelectionNotes"), SqlDbType.NVarChar, geocode.FM_SelectionNotes));

                                // Error bounds go into an NVarChar column as text, so long or very
                                // large values are shortened first. The trigger is a string form
                                // longer than 18 characters or a value above 99999999. Only meter
                                // values are changed; bounds in any other unit are written as they
                                // are.
                                string stringErrorBounds = geocode.GeocodedError.ErrorBounds.ToString();

                                if (stringErrorBounds.Length > 18 || geocode.GeocodedError.ErrorBounds > 99999999)
                                {
                                    if (geocode.GeocodedError.ErrorBoundsUnit == LinearUnitTypes.Meters)
                                    {
                                        // First attempt: round to 3 decimal places. A meter value
                                        // that is too long only because of its decimals is settled
                                        // by this step alone and stays in meters.
                                        geocode.GeocodedError.ErrorBounds = Math.Round(geocode.GeocodedError.ErrorBounds, 3);

                                        stringErrorBounds = geocode.GeocodedError.ErrorBounds.ToString();

                                        // If the rounded value is still too long or too large, it
                                        // is converted to kilometers and rounded again. For
                                        // example, 150000000 m exceeds 99999999, rounding leaves
                                        // it unchanged, so it is converted.
                                        if (stringErrorBounds.Length > 18 || geocode.GeocodedError.ErrorBounds > 99999999)
                                        {
                                            //convert to kilometers
                                            geocode.GeocodedError.ErrorBounds = UnitConverter.ConvertLength(LinearUnitTypes.Meters, LinearUnitTypes.Kilometers, geocode.GeocodedError.ErrorBounds);
                                            geocode.GeocodedError.ErrorBounds = Math.Round(geocode.GeocodedError.ErrorBounds, 3);
                                            // The unit is switched along with the value, so the
                                            // RegionSizeUnits parameter below matches the
                                            // converted number.
                                            geocode.GeocodedError.ErrorBoundsUnit = LinearUnitTypes.Kilometers;
                                        }

                                    }
                                }



                                // These two parameters are added after the adjustment, so they
                                // carry the final value and unit. The change is made on the
                                // geocode object itself, so later uses of it in this method see
                                // the adjusted bounds.
                                command.Parameters.Add(SqlParameterUtils.BuildSqlParameter(DBManagerInputDataUpdate.BuildQueryParameterText(options.OutputGeocodeFieldMappings.GetFieldMapping("RegionSize").Value, "FieldRegionSize"), SqlDbType.NVarChar, geocode.GeocodedError.ErrorBounds.ToString()));
                                command.Parameters.Add(SqlParameterUtils.BuildSqlParameter(DBManagerInputDataUpdate.BuildQueryParameterText(options.OutputGeocodeFieldMappings.GetFieldMapping("RegionSizeUnits").Value, "FieldRegionSizeUnits"), SqlDbType.NVarChar, geocode.GeocodedError.ErrorBoundsUnit.ToString()));

                                command.Parameters.Add(SqlParameterUtils.BuildSqlParameter(DBManagerInputDataUpdate.BuildQueryParameterText(options.FieldId, "ID"), SqlDbType.NVarChar, recordId));

                                // The update manager receives the parameters gathered on the
                                // command. The third argument closes the connection after the
                                // statement unless it is meant to stay open for the whole run.
                                DBManagerInputDataUpdate.AddParameters(command.Parameters);
                                DBManagerInputDataUpdate.ExecuteNonQuery(CommandType.Text, command.CommandText, !options.ShouldLeaveDatabaseConnectionOpen);
                            }
                            catch (Exception e)
                            {
                                // Each section wraps its own failure with a section name, so the
                                // message reaching the handler at the end of this method says
                                // which UPDATE failed.
                                throw new Exception("Exception updating geocode fields: " + e.Message, e);
                            }

                            // Bookkeeping runs only after the geocode UPDATE has succeeded, so
                            // Processed = 1 is written only for rows whose geocode fields were
                            // stored. A failure above skips this step, and GetWorkCount keeps
                            // counting that row as unprocessed.
                            if (options.OutputBookKeepingFieldMappings.Enabled)
                            {
                                try
                                {
                                    string queryString = "";

                                    if (DBManagerInputDataUpdate.DatabaseType == DatabaseType.Sql)
                                    {
                                        queryString = " SET ANSI_WARNINGS OFF; ";
                                    }

                                    queryString = queryString + " UPDATE " + DatabaseUtils.AsDbSpecificTableName(BatchDatabaseOptions.Table, options.DatabaseType) + " SET ";
                                    queryString = queryString + "   " + DatabaseUtils.AsDbColumnName(options.OutputBookKeepingFieldMappings.GetFieldMapping("Version").Value) + "=@FieldVersion ";
                                    queryString = queryString + " , " + DatabaseUtils.AsDbColumnName(options.OutputBookKeepingFieldMappings.GetFieldMapping("TimeTaken").Value) + "=@FieldTimeTaken ";
                                    queryString = queryString + " , " + DatabaseUtils.AsDbColumnName(options.OutputBookKeepingFieldMappings.GetFieldMapping("TransactionId").Value) + "=@FieldTransactionId ";
                                    queryString = queryString + " , " + DatabaseUtils.AsDbColumnName(options.OutputBookKeepingFieldMappings.GetFieldMapping("Source").Value) + "=@FieldSource ";
                                    queryString = queryString + " , " + DatabaseUtils.AsDbColumnName(options.OutputBookKeepingFieldMappings.GetFieldMapping("ErrorMessage").Value) + "=@FieldErrorMessage";
                                    queryString = queryString + " , " + DatabaseUtils.AsDbColumnName(options.OutputBookKeepingFieldMappings.GetFieldMapping("Processed").Value) + "=@FieldProcessed ";

                                    queryString = queryString + " WHERE " + options.FieldId + "=@ID ";
                                    SqlCommand command = new SqlCommand(queryString);
                                    

                                    // TimeTaken is the whole result set's elapsed time in
                                    // milliseconds, sent as a decimal. Source is the runner name,
                                    // and Processed is always set to 1.
                                    command.Parameters.Add(SqlParameterUtils.BuildSqlParameter("FieldVersion", SqlDbType.NVarChar, geocode.Version.ToString()));
                                    command.Parameters.Add(SqlParameterUtils.BuildSqlParameter("FieldTimeTaken", SqlDbType.Decimal, resultsList.TimeTaken.TotalMilliseconds));
                                    command.Parameters.Add(SqlParameterUtils.BuildSqlParameter("FieldTransactionId", SqlDbType.NVarChar, geocode.TransactionId));
                                    command.Parameters.Add(SqlParameterUtils.BuildSqlParameter("FieldSource", SqlDbType.NVarChar, RunnerName));
                                    command.Parameters.Add(SqlParameterUtils.BuildSqlParameter("FieldErrorMessage", SqlDbType.NVarChar, geocode.ErrorMessage));
                                    command.Parameters.Add(SqlParameterUtils.BuildSqlParameter("FieldProcessed", SqlDbType.Int, 1));
                                    command.Parameters.Add(SqlParameterUtils.BuildSqlParameter("ID", SqlDbType.NVarChar, recordId));

                                    DBManagerInputDataUpdate.AddParameters(command.Parameters);
                                    DBManagerInputDataUpdate.ExecuteNonQuery(CommandType.Text, command.CommandText, !options.ShouldLeaveDatabaseConnectionOpen);
                                }
                                catch (Exception e)
                                {
                                    throw new Exception("Exception updating book keeping fields: " + e.Message, e);
                                }
                            }

                            // Writes the geocode's InputAddress back into the input address
                            // columns: the street portion as one joined string, plus city, state
                            // and zip.
                            if (options.OutputInputAddressFieldMappings.Enabled)
                            {
                                try
                                {

                                    string queryString = "";

                                    if (DBManagerInputDataUpdate.DatabaseType == DatabaseType.Sql)
                                    {
                                        queryString = " SET ANSI_WARNINGS OFF; ";
                                    }

                                    queryString = queryString + " UPDATE " + DatabaseUtils.AsDbSpecificTableName(BatchDatabaseOptions.Table, options.DatabaseType) + " SET ";
                                    queryString = queryString + "   " + DatabaseUtils.AsDbColumnName(options.OutputInputAddressFieldMappings.GetFieldMapping("Address").Value) + "=@FieldAddress ";
                                    queryString = queryString + " , " + DatabaseUtils.AsDbColumnName(options.OutputInputAddressFieldMappings.GetFieldMapping("City").Value) + "=@FieldCity ";
                                    queryString = queryString + " , " + DatabaseUtils.AsDbColumnName(options.OutputInputAddressFieldMappings.GetFieldMapping("State").Value) + "=@FieldState ";
                                    queryString = queryString + " , " + DatabaseUtils.AsDbColumnName(options.OutputInputAddressFieldMappings.GetFieldMapping("Zip").Value) + "=@FieldZip ";
                                    queryString = queryString + " WHERE " + options.FieldId + "=@ID ";

                                    SqlCommand command = new SqlCommand(queryString);

                                    
                                    
                                    command.Parameters.Add(SqlParameterUtils.BuildSqlParameter("FieldAddress", SqlDbType.NVarChar, geocode.InputAddress.GetStreetAddressPortionAsString()));
                                    command.Parameters.Add(SqlParameterUtils.BuildSqlParameter("FieldCity", SqlDbType.NVarChar, geocode.InputAddress.City));
                                    command.Parameters.Add(SqlParameterUtils.BuildSqlParameter("FieldState", SqlDbType.NVarChar, geocode.InputAddress.State));
                                    command.Parameters.Add(SqlParameterUtils.BuildSqlParameter("FieldZip", SqlDbType.NVarChar, geocode.InputAddress.ZIP));
                                    command.Parameters.Add(SqlParameterUtils.BuildSqlParameter("ID", SqlDbType.NVarChar, recordId));

                                    DBManagerInputDataUpdate.AddParameters(command.Parameters);
                                    DBManagerInputDataUpdate.ExecuteNonQuery(CommandType.Text, command.CommandText, !options.ShouldLeaveDatabaseConnectionOpen);
                                }
                                catch (Exception e)
                                {
                                    throw new Exception("Exception updating input fields: " + e.Message, e);
                                }
                            }

                            // This group is controlled by ShouldOutputCensusFields rather than by
                            // a mapping Enabled flag like the other groups.
                            if (options.ShouldOutputCensusFields)
                            {
                                try
                                {

                                    string queryString = "";

                                    if (DBManagerInputDataUpdate.DatabaseType == DatabaseType.Sql)
                                    {
                                        queryString = " SET ANSI_WARNINGS OFF; ";
                                    }

                                    queryString = queryString + " UPDATE " + DatabaseUtils.AsDbSpecificTableName(BatchDatabaseOptions.Table, options.DatabaseType) + " SET ";
                                    queryString = queryString + "   " + DatabaseUtils.AsDbColumnName(options.OutputCensusFieldMappings.GetFieldMapping("CensusYear").Value) + "=@FieldCYear ";
                                    queryString = queryString + " ,  " + DatabaseUtils.AsDbColumnName(options.OutputCensusFieldMappings.GetFieldMapping("NaaccrCertCode").Value) + "=@FieldNaaccrCertCode";
                                    queryString = queryString + " ,  " + DatabaseUtils.AsDbColumnName(options.OutputCensusFieldMappings.GetFieldMapping("NaaccrCertType").Value) + "=@FieldNaaccrCertType ";
                                    queryString = queryString + " ,  " + DatabaseUtils.AsDbColumnName(options.OutputCensusFieldMappings.GetFieldMapping("Block").Value) + "=@FieldCBlock ";
                                    queryString = queryString + " , " + DatabaseUtils.AsDbColumnName(options.OutputCensusFieldMappings.GetFieldMapping("BlockGroup").Value) + "=@FieldCBlockGroup ";
                                    queryString = queryString + " , " + DatabaseUtils.AsDbColumnName(options.OutputCensusFieldMappings.GetFieldMapping("Tract").Value) + "=@FieldCTract ";
                                    queryString = queryString + " , " + DatabaseUtils.AsDbColumnName(options.OutputCensusFieldMappings.GetFieldMapping("CountyFips").Value) + "=@FieldCCountyFips ";
                                    queryString = queryString + " , " + DatabaseUtils.AsDbColumnName(options.OutputCensusFieldMappings.GetFieldMapping("PlaceFips").Value) + "=@FieldCPlaceFips ";
                                    queryString = queryString + " , " + DatabaseUtils.AsDbColumnName(options.OutputCensusFieldMappings.GetFieldMapping("MSAFips").Value) + "=@FieldCMSAFips ";
                                    queryString = queryString + " , " + DatabaseUtils.AsDbColumnName(options.OutputCensusFieldMappings.GetFieldMapping("MCDFips").Value) + "=@FieldCMCDFips ";
                                    queryString = queryString + " , " + DatabaseUtils.AsDbColumnName(options.OutputCensusFieldMappings.GetFieldMapping("CBSAFips").Value) + "=@FieldCCBSAFips ";
                                    queryString = queryString + " , " + DatabaseUtils.AsDbColumnName(options.OutputCensusFieldMappings.GetFieldMapping("CBSAMicro").Value) + "=@FieldCBSAMicro ";
                                    queryString = queryString + " , " + DatabaseUtils.AsDbColumnName(options.OutputCensusFieldMappings.GetFieldMapping("MetDivFips").Value) + "=@FieldCMetDivFips ";
                                    queryString = queryString + " , " + DatabaseUtils.AsDbColumnName(options.OutputCensusFieldMappings.GetFieldMapping("StateFips").Value) + "=@FieldCStateFips ";
                                    queryString = queryString + " WHERE " + options.FieldId + "=@ID ";

                                    SqlCommand command = new SqlCommand(queryString);

                                    CensusOutputRecord record2 = null;

                                    // The UPDATE runs only when the geocode has census records,
                                    // and then only the first record is written. With no records,
                                    // the census columns are left unchanged.
                                    if (geocode.CensusRecords != null)
                                    {
                                        record2 = geocode.CensusRecords[0];





                                        command.Parameters.Add(SqlParameterUtils.BuildSqlParameter("FieldCYear", SqlDbType.NVarChar, record2.CensusYear.ToString()));
                                        command.Parameters.Add(SqlParameterUtils.BuildSqlParameter("FieldNaaccrCertCode", SqlDbType.NVarChar, geocode.NAACCRCensusTractCertaintyCode));
                                        // The certainty type falls back to the certainty name when
                                        // the type is null.
                                        command.Parameters.Add(SqlParameterUtils.BuildSqlParameter("FieldNaaccrCertType", SqlDbType.NVarChar, geocode.NAACCRCensusTractCertaintyType ?? geocode.NAACCRCensusTractCertaintyName));
                                        command.Parameters.Add(SqlParameterUtils.BuildSqlParameter("FieldCBlock", SqlDbType.NVarChar, record2.CensusBlock));
                                        command.Parameters.Add(SqlParameterUtils.BuildSqlParameter("FieldCBlockGroup", SqlDbType.NVarChar, record2.CensusBlockGroup));
                                        command.Parameters.Add(SqlParameterUtils.BuildSqlParameter("FieldCTract", SqlDbType.NVarChar, record2.CensusTract));
                                        command.Parameters.Add(SqlParameterUtils.BuildSqlParameter("FieldCCountyFips", SqlDbType.NVarChar, record2.CensusCountyFips));
                                        command.Parameters.Add(SqlParameterUtils.BuildSqlParameter("FieldCPlaceFips", SqlDbType.NVarChar, record2.CensusPlaceFips));
                                        command.Parameters.Add(SqlParameterUtils.BuildSqlParameter("FieldCMSAFips", SqlDbType.NVarChar, record2.CensusMsaFips));
                                        command.Parameters.Add(SqlParameterUtils.BuildSqlParameter("FieldCMCDFips", SqlDbType.NVarChar, record2.CensusMcdFips));
                                        command.Parameters.Add(SqlParameterUtils.BuildSqlParameter("FieldCCBSAFips", SqlDbType.NVarChar, record2.CensusCbsaFips));
                                        command.Parameters.Add(SqlParameterUtils.BuildSqlParameter("FieldCBSAMicro", SqlDbType.NVarChar, record2.CensusCbsaMicro));
                                        command.Parameters.Add(SqlParameterUtils.BuildSqlParameter("FieldCMetDivFips", SqlDbType.NVarChar, record2.CensusMetDivFips));
                                        command.Parameters.Add(SqlParameterUtils.BuildSqlParameter("FieldCStateFips", SqlDbType.NVarChar, record2.CensusStateFips));
                                        command.Parameters.Add(SqlParameterUtils.BuildSqlParameter("ID", SqlDbType.NVarChar, recordId));

                                        DBManagerInputDataUpdate.AddParameters(command.Parameters);
                                        DBManagerInputDataUpdate.ExecuteNonQuery(CommandType.Text, command.CommandText, !options.ShouldLeaveDatabaseConnectionOpen);
                                    }
                                }
                                catch (Exception e)
                                {
                                    throw new Exception("Exception updating census fields: " + e.Message, e);
                                }
                            }

                            // The matched address columns use the same parameter names as the
                            // parsed address section below. Each section builds its own command,
                            // so the names do not clash.
                            if (options.OutputMatchedAddressFieldMappings.Enabled)
                            {
                                try
                                {

                                    string queryString = "";

                                    if (DBManagerInputDataUpdate.DatabaseType == DatabaseType.Sql)
                                    {
                                        queryString = " SET ANSI_WARNINGS OFF; ";
                                    }

                                    queryString = queryString + " UPDATE " + DatabaseUtils.AsDbSpecificTableName(BatchDatabaseOptions.Table, options.DatabaseType) + " SET ";
                                    // Mapping keys are spelled as the mapping set defines them,
                                    // such as Predirectional and CountySubRegion, while the
                                    // address properties read below are PreDirectional and
                                    // CountySubregion.
                                    queryString = queryString + "  " + DatabaseUtils.AsDbColumnName(options.OutputMatchedAddressFieldMappings.GetFieldMapping("Number").Value) + "=@FieldNumber ";
                                    queryString = queryString + " , " + DatabaseUtils.AsDbColumnName(options.OutputMatchedAddressFieldMappings.GetFieldMapping("NumberFractional").Value) + "=@FieldNumberFractional ";
                                    queryString = queryString + " , " + DatabaseUtils.AsDbColumnName(options.OutputMatchedAddressFieldMappings.GetFieldMapping("Predirectional").Value) + "=@FieldPreDirectional ";
                                    queryString = queryString + " , " + DatabaseUtils.AsDbColumnName(options.OutputMatchedAddressFieldMappings.GetFieldMapping("PreQualifier").Value) + "=@FieldPreQualifier ";
                                    queryString = queryString + " , " + DatabaseUtils.AsDbColumnName(options.OutputMatchedAddressFieldMappings.GetFieldMapping("PreType").Value) + "=@FieldPreType ";
                                    queryString = queryString + " , " + DatabaseUtils.AsDbColumnName(options.OutputMatchedAddressFieldMappings.GetFieldMapping("PreArticle").Value) + "=@FieldPreArticle ";
                                    queryString = queryString + " , " + DatabaseUtils.AsDbColumnName(options.OutputMatchedAddressFieldMappings.GetFieldMapping("Name").Value) + "=@FieldName ";
                                    queryString = queryString + " , " + DatabaseUtils.AsDbColumnName(options.OutputMatchedAddressFieldMappings.GetFieldMapping("PostArticle").Value) + "=@FieldPostArticle ";
                                    queryString = queryString + " , " + DatabaseUtils.AsDbColumnName(options.OutputMatchedAddressFieldMappings.GetFieldMapping("PostQualifier").Value) + "=@FieldPostQualifier ";
                                    queryString = queryString + " , " + DatabaseUtils.AsDbColumnName(options.OutputMatchedAddressFieldMappings.GetFieldMapping("Suffix").Value) + "=@FieldSuffix ";
                                    queryString = queryString + " , " + DatabaseUtils.AsDbColumnName(options.OutputMatchedAddressFieldMappings.GetFieldMapping("PostDirectional").Value) + "=@FieldPostDirectional ";
                                    queryString = queryString + " , " + DatabaseUtils.AsDbColumnName(options.OutputMatchedAddressFieldMappings.GetFieldMapping("SuiteType").Value) + "=@FieldSuiteType";
                                    queryString = queryString + " , " + DatabaseUtils.AsDbColumnName(options.OutputMatchedAddressFieldMappings.GetFieldMapping("SuiteNumber").Value) + "=@FieldSuiteNumber";
                                    queryString = queryString + " , " + DatabaseUtils.AsDbColumnName(options.OutputMatchedAddressFieldMappings.GetFieldMapping("City").Value) + "=@FieldCity ";
                                    queryString = queryString + " , " + DatabaseUtils.AsDbColumnName(options.OutputMatchedAddressFieldMappings.GetFieldMapping("ConsolidatedCity").Value) + "=@FieldConsolidatedCity ";
                                    queryString = queryString + " , " + DatabaseUtils.AsDbColumnName(options.OutputMatchedAddressFieldMappings.GetFieldMapping("MinorCivilDivision").Value) + "=@FieldMinorCivilDivision ";
                                    queryString = queryString + " , " + DatabaseUtils.AsDbColumnName(options.OutputMatchedAddressFieldMappings.GetFieldMapping("CountySubRegion").Value) + "=@FieldCountySubRegion ";
                                    queryString = queryString + " , " + DatabaseUtils.AsDbColumnName(options.OutputMatchedAddressFieldMappings.GetFieldMapping("County").Value) + "=@FieldCounty ";
                                    queryString = queryString + " , " + DatabaseUtils.AsDbColumnName(options.OutputMatchedAddressFieldMappings.GetFieldMapping("State").Value) + "=@FieldState ";
                                    queryString = queryString + " , " + DatabaseUtils.AsDbColumnName(options.OutputMatchedAddressFieldMappings.GetFieldMapping("Zip").Value) + "=@FieldZip ";
                                    queryString = queryString + " , " + DatabaseUtils.AsDbColumnName(options.OutputMatchedAddressFieldMappings.GetFieldMapping("ZipPlus1").Value) + "=@FieldZipPlus1 ";
                                    queryString = queryString + " , " + DatabaseUtils.AsDbColumnName(options.OutputMatchedAddressFieldMappings.GetFieldMapping("ZipPlus2").Value) + "=@FieldZipPlus2 ";
                                    queryString = queryString + " , " + DatabaseUtils.AsDbColumnName(options.OutputMatchedAddressFieldMappings.GetFieldMapping("ZipPlus3").Value) + "=@FieldZipPlus3 ";
                                    queryString = queryString + " , " + DatabaseUtils.AsDbColumnName(options.OutputMatchedAddressFieldMappings.GetFieldMapping("ZipPlus4").Value) + "=@FieldZipPlus4 ";
                                    queryString = queryString + " , " + DatabaseUtils.AsDbColumnName(options.OutputMatchedAddressFieldMappings.GetFieldMapping("ZipPlus5").Value) + "=@FieldZipPlus5 ";
                                    queryString = queryString + " WHERE " + options.FieldId + "=@ID ";

                                    SqlCommand command = new SqlCommand(queryString);





                                    command.Parameters.Add(SqlParameterUtils.BuildSqlParameter("FieldNumber", SqlDbType.NVarChar, geocode.MatchedAddress.Number));
                                    command.Parameters.Add(SqlParameterUtils.BuildSqlParameter("FieldNumberFractional", SqlDbType.NVarChar, geocode.MatchedAddress.NumberFractional));
                                    command.Parameters.Add(SqlParameterUtils.BuildSqlParameter("FieldPreDirectional", SqlDbType.NVarChar, geocode.MatchedAddress.PreDirectional));
                                    command.Parameters.Add(SqlParameterUtils.BuildSqlParameter("FieldPreQualifier", SqlDbType.NVarChar, geocode.MatchedAddress.PreQualifier));
                                    command.Parameters.Add(SqlParameterUtils.BuildSqlParameter("FieldPreType", SqlDbType.NVarChar, geocode.MatchedAddress.PreType));
                                    command.Parameters.Add(SqlParameterUtils.BuildSqlParameter("FieldPreArticle", SqlDbType.NVarChar, geocode.MatchedAddress.PreArticle));
                                    command.Parameters.Add(SqlParameterUtils.BuildSqlParameter("FieldName", SqlDbType.NVarChar, geocode.MatchedAddress.StreetName));
                                    command.Parameters.Add(SqlParameterUtils.BuildSqlParameter("FieldPostArticle", SqlDbType.NVarChar, geocode.MatchedAddress.PostArticle));
                                    command.Parameters.Add(SqlParameterUtils.BuildSqlParameter("FieldPostQualifier", SqlDbType.NVarChar, geocode.MatchedAddress.PostQualifier));
                                    command.Parameters.Add(SqlParameterUtils.BuildSqlParameter("FieldSuffix", SqlDbType.NVarChar, geocode.MatchedAddress.Suffix));
                                    command.Parameters.Add(SqlParameterUtils.BuildSqlParameter("FieldPostDirectional", SqlDbType.NVarChar, geocode.MatchedAddress.PostDirectional));
                                    command.Parameters.Add(SqlParameterUtils.BuildSqlParameter("FieldSuiteType", SqlDbType.NVarChar, geocode.MatchedAddress.SuiteType));
                                    command.Parameters.Add(SqlParameterUtils.BuildSqlParameter("FieldSuiteNumber", SqlDbType.NVarChar, geocode.MatchedAddress.SuiteNumber));
                                    command.Parameters.Add(SqlParameterUtils.BuildSqlParameter("FieldCity", SqlDbType.NVarChar, geocode.MatchedAddress.City));

                                    command.Parameters.Add(SqlParameterUtils.BuildSqlParameter("FieldConsolidatedCity", SqlDbType.NVarChar, geocode.MatchedAddress.ConsolidatedCity));

                                    command.Parameters.Add(SqlParameterUtils.BuildSqlParameter("FieldMinorCivilDivision", SqlDbType.NVarChar, geocode.MatchedAddress.MinorCivilDivision));

                                    command.Parameters.Add(SqlParameterUtils.BuildSqlParameter("FieldCountySubRegion", SqlDbType.NVarChar, geocode.MatchedAddress.CountySubregion));

                                    command.Parameters.Add(SqlParameterUtils.BuildSqlParameter("FieldCounty", SqlDbType.NVarChar, geocode.MatchedAddress.County));

                                    command.Parameters.Add(SqlParameterUtils.BuildSqlParameter("FieldState", SqlDbType.NVarChar, geocode.MatchedAddress.State));
                                    command.Parameters.Add(SqlParameterUtils.BuildSqlParameter("FieldZip", SqlDbType.NVarChar, geocode.MatchedAddress.ZIP));
                                    command.Parameters.Add(SqlParameterUtils.BuildSqlParameter("FieldZipPlus1", SqlDbType.NVarChar, geocode.MatchedAddress.ZIPPlus1));
                                    command.Parameters.Add(SqlParameterUtils.BuildSqlParameter("FieldZipPlus2", SqlDbType.NVarChar, geocode.MatchedAddress.ZIPPlus2));
                                    command.Parameters.Add(SqlParameterUtils.BuildSqlParameter("FieldZipPlus3", SqlDbType.NVarChar, geocode.MatchedAddress.ZIPPlus3));
                                    command.Parameters.Add(SqlParameterUtils.BuildSqlParameter("FieldZipPlus4", SqlDbType.NVarChar, geocode.MatchedAddress.ZIPPlus4));
                                    command.Parameters.Add(SqlParameterUtils.BuildSqlParameter("FieldZipPlus5", SqlDbType.NVarChar, geocode.MatchedAddress.ZIPPlus5));
                                    command.Parameters.Add(SqlParameterUtils.BuildSqlParameter("ID", SqlDbType.NVarChar, recordId));


                                    DBManagerInputDataUpdate.AddParameters(command.Parameters);
                                    DBManagerInputDataUpdate.ExecuteNonQuery(CommandType.Text, command.CommandText, !options.ShouldLeaveDatabaseConnectionOpen);
                                }
                                catch (Exception e)
                                {
                                    throw new Exception("Exception updating matched address fields: " + e.Message, e);
                                }
                            }

                            // Same column layout as the matched section, but filled from
                            // ParsedAddress, so both forms of the address can be stored side by
                            // side in one row.
                            if (options.OutputParsedAddressFieldMappings.Enabled)
                            {
                                try
                                {
                                    string queryString = "";

                                    if (DBManagerInputDataUpdate.DatabaseType == DatabaseType.Sql)
                                    {
                                        queryString = " SET ANSI_WARNINGS OFF; ";
                                    }

                                    queryString = queryString + " UPDATE " + DatabaseUtils.AsDbSpecificTableName(BatchDatabaseOptions.Table, options.DatabaseType) + " SET ";
                                    queryString = queryString + "   " + DatabaseUtils.AsDbColumnName(options.OutputParsedAddressFieldMappings.GetFieldMapping("Number").Value) + "=@FieldNumber ";
                                    queryString = queryString + " , " + DatabaseUtils.AsDbColumnName(options.OutputParsedAddressFieldMappings.GetFieldMapping("NumberFractional").Value) + "=@FieldNumberFractional ";
                                    queryString = queryString + " , " + DatabaseUtils.AsDbColumnName(options.OutputParsedAddressFieldMappings.GetFieldMapping("Predirectional").Value) + "=@FieldPreDirectional ";
                                    queryString = queryString + " , " + DatabaseUtils.AsDbColumnName(options.OutputParsedAddressFieldMappings.GetFieldMapping("PreQualifier").Value) + "=@FieldPreQualifier ";
                                    queryString = queryString + " , " + DatabaseUtils.AsDbColumnName(options.OutputParsedAddressFieldMappings.GetFieldMapping("PreType").Value) + "=@FieldPreType ";
                                    queryString = queryString + " , " + DatabaseUtils.AsDbColumnName(options.OutputParsedAddressFieldMappings.GetFieldMapping("PreArticle").Value) + "=@FieldPreArticle ";
                                    queryString = queryString + " , " + DatabaseUtils.AsDbColumnName(options.OutputParsedAddressFieldMappings.GetFieldMapping("Name").Value) + "=@FieldName ";
                                    queryString = queryString + " , " + DatabaseUtils.AsDbColumnName(options.OutputParsedAddressFieldMappings.GetFieldMapping("PostArticle").Value) + "=@FieldPostArticle ";
                                    queryString = queryString + " , " + DatabaseUtils.AsDbColumnName(options.OutputParsedAddressFieldMappings.GetFieldMapping("PostQualifier").Value) + "=@FieldPostQualifier ";
                                    queryString = queryString + " , " + DatabaseUtils.AsDbColumnName(options.OutputParsedAddressFieldMappings.GetFieldMapping("Suffix").Value) + "=@FieldSuffix ";
                                    queryString = queryString + " , " + DatabaseUtils.AsDbColumnName(options.OutputParsedAddressFieldMappings.GetFieldMapping("PostDirectional").Value) + "=@FieldPostDirectional ";
                                    queryString = queryString + " , " + DatabaseUtils.AsDbColumnName(options.OutputParsedAddressFieldMappings.GetFieldMapping("SuiteType").Value) + "=@FieldSuiteType";
                                    queryString = queryString + " , " + DatabaseUtils.AsDbColumnName(options.OutputParsedAddressFieldMappings.GetFieldMapping("SuiteNumber").Value) + "=@FieldSuiteNumber";
                                    queryString = queryString + " , " + DatabaseUtils.AsDbColumnName(options.OutputParsedAddressFieldMappings.GetFieldMapping("City").Value) + "=@FieldCity ";
                                    queryString = queryString + " , " + DatabaseUtils.AsDbColumnName(options.OutputParsedAddressFieldMappings.GetFieldMapping("ConsolidatedCity").Value) + "=@FieldConsolidatedCity ";
                                    queryString = queryString + " , " + DatabaseUtils.AsDbColumnName(options.OutputParsedAddressFieldMappings.GetFieldMapping("MinorCivilDivision").Value) + "=@FieldMinorCivilDivision ";
                                    queryString = queryString + " , " + DatabaseUtils.AsDbColumnName(options.OutputParsedAddressFieldMappings.GetFieldMapping("CountySubRegion").Value) + "=@FieldCountySubRegion ";
                                    queryString = queryString + " , " + DatabaseUtils.AsDbColumnName(options.OutputParsedAddressFieldMappings.GetFieldMapping("County").Value) + "=@FieldCounty ";
                                    queryString = queryString + " , " + DatabaseUtils.AsDbColumnName(options.OutputParsedAddressFieldMappings.GetFieldMapping("State").Value) + "=@FieldState ";
                                    queryString = queryString + " , " + DatabaseUtils.AsDbColumnName(options.OutputParsedAddressFieldMappings.GetFieldMapping("Zip").Value) + "=@FieldZip ";
                                    queryString = queryString + " , " + DatabaseUtils.AsDbColumnName(options.OutputParsedAddressFieldMappings.GetFieldMapping("ZipPlus1").Value) + "=@FieldZipPlus1 ";
                                    queryString = queryString + " , " + DatabaseUtils.AsDbColumnName(options.OutputParsedAddressFieldMappings.GetFieldMapping("ZipPlus2").Value) + "=@FieldZipPlus2 ";
                                    queryString = queryString + " , " + DatabaseUtils.AsDbColumnName(options.OutputParsedAddressFieldMappings.GetFieldMapping("ZipPlus3").Value) + "=@FieldZipPlus3 ";
                                    queryString = queryString + " , " + DatabaseUtils.AsDbColumnName(options.OutputParsedAddressFieldMappings.GetFieldMapping("ZipPlus4").Value) + "=@FieldZipPlus4 ";
                                    queryString = queryString + " , " + DatabaseUtils.AsDbColumnName(options.OutputParsedAddressFieldMappings.GetFieldMapping("ZipPlus5").Value) + "=@FieldZipPlus5 ";
                                    queryString = queryString + " WHERE " + options.FieldId + "=@ID ";

                                    SqlCommand command = new SqlCommand(queryString);





                                    command.Parameters.Add(SqlParameterUtils.BuildSqlParameter("FieldNumber", SqlDbType.NVarChar, geocode.ParsedAddress.Number));
                                    command.Parameters.Add(SqlParameterUtils.BuildSqlParameter("FieldNumberFractional", SqlDbType.NVarChar, geocode.ParsedAddress.NumberFractional));
                                    command.Parameters.Add(SqlParameterUtils.BuildSqlParameter("FieldPreDirectional", SqlDbType.NVarChar, geocode.ParsedAddress.PreDirectional));
                                    command.Parameters.Add(SqlParameterUtils.BuildSqlParameter("FieldPreQualifier", SqlDbType.NVarChar, geocode.ParsedAddress.PreQualifier));
                                    command.Parameters.Add(SqlParameterUtils.BuildSqlParameter("FieldPreType", SqlDbType.NVarChar, geocode.ParsedAddress.PreType));
                                    command.Parameters.Add(SqlParameterUtils.BuildSqlParameter("FieldPreArticle", SqlDbType.NVarChar, geocode.ParsedAddress.PreArticle));
                                    command.Parameters.Add(SqlParameterUtils.BuildSqlParameter("FieldName", SqlDbType.NVarChar, geocode.ParsedAddress.StreetName));
                                    command.Parameters.Add(SqlParameterUtils.BuildSqlParameter("FieldPostArticle", SqlDbType.NVarChar, geocode.ParsedAddress.PostArticle));
                                    command.Parameters.Add(SqlParameterUtils.BuildSqlParameter("FieldPostQualifier", SqlDbType.NVarChar, geocode.ParsedAddress.PostQualifier));
                                    command.Parameters.Add(SqlParameterUtils.BuildSqlParameter("FieldSuffix", SqlDbType.NVarChar, geocode.ParsedAddress.Suffix));
                                    command.Parameters.Add(SqlParameterUtils.BuildSqlParameter("FieldPostDirectional", SqlDbType.NVarChar, geocode.ParsedAddress.PostDirectional));
                                    command.Parameters.Add(SqlParameterUtils.BuildSqlParameter("FieldSuiteType", SqlDbType.NVarChar, geocode.ParsedAddress.SuiteType));
                                    command.Parameters.Add(SqlParameterUtils.BuildSqlParameter("FieldSuiteNumber", SqlDbType.NVarChar, geocode.ParsedAddress.SuiteNumber));
                                    command.Parameters.Add(SqlParameterUtils.BuildSqlParameter("FieldCity", SqlDbType.NVarChar, geocode.ParsedAddress.City));
                                    command.Parameters.Add(SqlParameterUtils.BuildSqlParameter("FieldConsolidatedCity", SqlDbType.NVarChar, geocode.ParsedAddress.ConsolidatedCity));
                                    command.Parameters.Add(SqlParameterUtils.BuildSqlParameter("FieldMinorCivilDivision", SqlDbType.NVarChar, geocode.ParsedAddress.MinorCivilDivision));
                                    command.Parameters.Add(SqlParameterUtils.BuildSqlParameter("FieldCountySubRegion", SqlDbType.NVarChar, geocode.ParsedAddress.CountySubregion));
                                    command.Parameters.Add(SqlParameterUtils.BuildSqlParameter("FieldCounty", SqlDbType.NVarChar, geocode.ParsedAddress.County));
                                    command.Parameters.Add(SqlParameterUtils.BuildSqlParameter("FieldState", SqlDbType.NVarChar, geocode.ParsedAddress.State));
                                    command.Parameters.Add(SqlParameterUtils.BuildSqlParameter("FieldZip", SqlDbType.NVarChar, geocode.ParsedAddress.ZIP));
                                    command.Parameters.Add(SqlParameterUtils.BuildSqlParameter("FieldZipPlus1", SqlDbType.NVarChar, geocode.ParsedAddress.ZIPPlus1));
                                    command.Parameters.Add(SqlParameterUtils.BuildSqlParameter("FieldZipPlus2", SqlDbType.NVarChar, geocode.ParsedAddress.ZIPPlus2));
                                    command.Parameters.Add(SqlParameterUtils.BuildSqlParameter("FieldZipPlus3", SqlDbType.NVarChar, geocode.ParsedAddress.ZIPPlus3));
                                    command.Parameters.Add(SqlParameterUtils.BuildSqlParameter("FieldZipPlus4", SqlDbType.NVarChar, geocode.ParsedAddress.ZIPPlus4));
                                    command.Parameters.Add(SqlParameterUtils.BuildSqlParameter("FieldZipPlus5", SqlDbType.NVarChar, geocode.ParsedAddress.ZIPPlus5));
                                    command.Parameters.Add(SqlParameterUtils.BuildSqlParameter("ID", SqlDbType.NVarChar, recordId));



                                    DBManagerInputDataUpdate.AddParameters(command.Parameters);
                                    DBManagerInputDataUpdate.ExecuteNonQuery(CommandType.Text, command.CommandText, !options.ShouldLeaveDatabaseConnectionOpen);
                                }
                                catch (Exception e)
                                {
                                    throw new Exception("Exception updating parsed address fields: " + e.Message, e);
                                }
                            }

                            // Describes the reference feature the geocode was matched to: its id
                            // field and value, its address, area, geometry, source and vintage.
                            if (options.OutputReferenceFeatureFieldMappings.Enabled)
                            {
                                try
                                {

                                    string queryString = "";

                                    if (DBManagerInputDataUpdate.DatabaseType == DatabaseType.Sql)
                                    {
                                        queryString = " SET ANSI_WARNINGS OFF; ";
                                    }

                                    queryString = queryString + " UPDATE " + DatabaseUtils.AsDbSpecificTableName(BatchDatabaseOptions.Table, options.DatabaseType) + " SET ";
                                    queryString = queryString + "  " + DatabaseUtils.AsDbColumnName(options.OutputReferenceFeatureFieldMappings.GetFieldMapping("PrimaryIdField").Value) + "=@FieldPrimaryIdField ";
                                    queryString = queryString + " , " + DatabaseUtils.AsDbColumnName(options.OutputReferenceFeatureFieldMappings.GetFieldMapping("PrimaryIdValue").Value) + "=@FieldPrimaryIdValue ";
                                    queryString = queryString + " , " + DatabaseUtils.AsDbColumnName(options.OutputReferenceFeatureFieldMappings.GetFieldMapping("Number").Value) + "=@FieldNumber ";
                                    queryString = queryString + " , " + DatabaseUtils.AsDbColumnName(options.OutputReferenceFeatureFieldMappings.GetFieldMapping("NumberFractional").Value) + "=@FieldNumberFractional ";
                                    queryString = queryString + " , " + DatabaseUtils.AsDbColumnName(options.OutputReferenceFeatureFieldMappings.GetFieldMapping("Predirectional").Value) + "=@FieldPreDirectional ";
                                    queryString = queryString + " , " + DatabaseUtils.AsDbColumnName(options.OutputReferenceFeatureFieldMappings.GetFieldMapping("PreQualifier").Value) + "=@FieldPreQualifier ";
                                    queryString = queryString + " , " + DatabaseUtils.AsDbColumnName(options.OutputReferenceFeatureFieldMappings.GetFieldMapping("PreType").Value) + "=@FieldPreType ";
                                    queryString = queryString + " , " + DatabaseUtils.AsDbColumnName(options.OutputReferenceFeatureFieldMappings.GetFieldMapping("PreArticle").Value) + "=@FieldPreArticle ";
                                    queryString = queryString + " , " + DatabaseUtils.AsDbColumnName(options.OutputReferenceFeatureFieldMappings.GetFieldMapping("Name").Value) + "=@FieldName ";
                                    queryString = queryString + " , " + DatabaseUtils.AsDbColumnName(options.OutputReferenceFeatureFieldMappings.GetFieldMapping("PostArticle").Value) + "=@FieldPostArticle ";
                                    queryString = queryString + " , " + DatabaseUtils.AsDbColumnName(options.OutputReferenceFeatureFieldMappings.GetFieldMapping("PostQualifier").Value) + "=@FieldPostQualifier ";
                                    queryString = queryString + " , " + DatabaseUtils.AsDbColumnName(options.OutputReferenceFeatureFieldMappings.GetFieldMapping("Suffix").Value) + "=@FieldSuffix ";
                                    queryString = queryString + " , " + DatabaseUtils.AsDbColumnName(options.OutputReferenceFeatureFieldMappings.GetFieldMapping("PostDirectional").Value) + "=@FieldPostDirectional ";
                                    queryString = queryString + " , " + DatabaseUtils.AsDbColumnName(options.OutputReferenceFeatureFieldMappings.GetFieldMapping("SuiteType").Value) + "=@FieldSuiteType";
                                    queryString = queryString + " , " + DatabaseUtils.AsDbColumnName(options.OutputReferenceFeatureFieldMappings.GetFieldMapping("SuiteNumber").Value) + "=@FieldSuiteNumber";
                                    queryString = queryString + " , " + DatabaseUtils.AsDbColumnName(options.OutputReferenceFeatureFieldMappings.GetFieldMapping("City").Value) + "=@FieldCity ";
                                    queryString = queryString + " , " + DatabaseUtils.AsDbColumnName(options.OutputReferenceFeatureFieldMappings.GetFieldMapping("ConsolidatedCity").Value) + "=@FieldConsolidatedCity ";
                                    queryString = queryString + " , " + DatabaseUtils.AsDbColumnName(options.OutputReferenceFeatureFieldMappings.GetFieldMapping("MinorCivilDivision").Value) + "=@FieldMinorCivilDivision ";
                                    queryString = queryString + " , " + DatabaseUtils.AsDbColumnName(options.OutputReferenceFeatureFieldMappings.GetFieldMapping("CountySubRegion").Value) + "=@FieldCountySubRegion ";
                                    queryString = queryString + " , " + DatabaseUtils.AsDbColumnName(options.OutputReferenceFeatureFieldMappings.GetFieldMapping("County").Value) + "=@FieldCounty ";
                                    queryString = queryString + " , " + DatabaseUtils.AsDbColumnName(options.OutputReferenceFeatureFieldMappings.GetFieldMapping("State").Value) + "=@FieldState ";
                                    queryString = queryString + " , " + DatabaseUtils.AsDbColumnName(options.OutputReferenceFeatureFieldMappings.GetFieldMapping("Zip").Value) + "=@FieldZip ";
                                    queryString = queryString + " , " + DatabaseUtils.AsDbColumnName(options.OutputReferenceFeatureFieldMappings.GetFieldMapping("ZipPlus1").Value) + "=@FieldZipPlus1 ";
                                    queryString = queryString + " , " + DatabaseUtils.AsDbColumnName(options.OutputReferenceFeatureFieldMappings.GetFieldMapping("ZipPlus2").Value) + "=@FieldZipPlus2 ";
                                    queryString = queryString + " , " + DatabaseUtils.AsDbColumnName(options.OutputReferenceFeatureFieldMappings.GetFieldMapping("ZipPlus3").Value) + "=@FieldZipPlus3 ";
                                    queryString = queryString + " , " + DatabaseUtils.AsDbColumnName(options.OutputReferenceFeatureFieldMappings.GetFieldMapping("ZipPlus4").Value) + "=@FieldZipPlus4 ";
                                    queryString = queryString + " , " + DatabaseUtils.AsDbColumnName(options.OutputReferenceFeatureFieldMappings.GetFieldMapping("ZipPlus5").Value) + "=@FieldZipPlus5 ";

                                    queryString = queryString + " , " + DatabaseUtils.AsDbColumnName(options.OutputReferenceFeatureFieldMappings.GetFieldMapping("Area").Value) + "=@FieldArea ";
                                    queryString = queryString + " , " + DatabaseUtils.AsDbColumnName(options.OutputReferenceFeatureFieldMappings.GetFieldMapping("AreaType").Value) + "=@FieldAreaType ";
                                    queryString = queryString + " , " + DatabaseUtils.AsDbColumnName(options.OutputReferenceFeatureFieldMappings.GetFieldMapping("GeometrySRID").Value) + "=@FieldGeometrySRID ";
                                    queryString = queryString + " , " + DatabaseUtils.AsDbColumnName(options.OutputReferenceFeatureFieldMappings.GetFieldMapping("Geometry").Value) + "=@FieldGeometry ";
                                    queryString = queryString + " , " + DatabaseUtils.AsDbColumnName(options.OutputReferenceFeatureFieldMappings.GetFieldMapping("Source").Value) + "=@FieldSource ";
                                    queryString = queryString + " , " + DatabaseUtils.AsDbColumnName(options.OutputReferenceFeatureFieldMappings.GetFieldMapping("Vintage").Value) + "=@FieldVintage ";

                                    queryString = queryString + " WHERE " + options.FieldId + "=@ID ";

                                    SqlCommand command = new SqlCommand(queryString);



                                    // When MatchedFeature is missing, null is sent for both id
                                    // columns.
                                    command.Parameters.Add(SqlParameterUtils.BuildSqlParameter("FieldPrimaryIdField", SqlDbType.NVarChar, geocode.MatchedFeature != null ? geocode.MatchedFeature.PrimaryIdField : null));
                                    command.Parameters.Add(SqlParameterUtils.BuildSqlParameter("FieldPrimaryIdValue", SqlDbType.NVarChar, geocode.MatchedFeature != null ? geocode.MatchedFeature.PrimaryIdValue : null));
                                    command.Parameters.Add(SqlParameterUtils.BuildSqlParameter("FieldNumber", SqlDbType.NVarChar, geocode.MatchedFeatureAddress.Number));
                                    command.Parameters.Add(SqlParameterUtils.BuildSqlParameter("FieldNumberFractional", SqlDbType.NVarChar, geocode.MatchedFeatureAddress.NumberFractional));
                                    command.Parameters.Add(SqlParameterUtils.BuildSqlParameter("FieldPreDirectional", SqlDbType.NVarChar, geocode.MatchedFeatureAddress.PreDirectional));
                                    command.Parameters.Add(SqlParameterUtils.BuildSqlParameter("FieldPreQualifier", SqlDbType.NVarChar, geocode.MatchedFeatureAddress.PreQualifier));
                                    command.Parameters.Add(SqlParameterUtils.BuildSqlParameter("FieldPreType", SqlDbType.NVarChar, geocode.MatchedFeatureAddress.PreType));
                                    command.Parameters.Add(SqlParameterUtils.BuildSqlParameter("FieldPreArticle", SqlDbType.NVarChar, geocode.MatchedFeatureAddress.PreArticle));
                                    command.Parameters.Add(SqlParameterUtils.BuildSqlParameter("FieldName", SqlDbType.NVarChar, geocode.MatchedFeatureAddress.StreetName));
                                    command.Parameters.Add(SqlParameterUtils.BuildSqlParameter("FieldPostArticle", SqlDbType.NVarChar, geocode.MatchedFeatureAddress.PostArticle));
                                    command.Parameters.Add(SqlParameterUtils.BuildSqlParameter("FieldPostQualifier", SqlDbType.NVarChar, geocode.MatchedFeatureAddress.PostQualifier));
                                    command.Parameters.Add(SqlParameterUtils.BuildSqlParameter("FieldSuffix", SqlDbType.NVarChar, geocode.MatchedFeatureAddress.Suffix));
                                    command.Parameters.Add(SqlParameterUtils.BuildSqlParameter("FieldPostDirectional", SqlDbType.NVarChar, geocode.MatchedFeatureAddress.PostDirectional));
                                    command.Parameters.Add(SqlParameterUtils.BuildSqlParameter("FieldSuiteType", SqlDbType.NVarChar, geocode.MatchedFeatureAddress.SuiteType));
                                    command.Parameters.Add(SqlParameterUtils.BuildSqlParameter("FieldSuiteNumber", SqlDbType.NVarChar, geocode.MatchedFeatureAddress.SuiteNumber));
                                    command.Parameters.Add(SqlParameterUtils.BuildSqlParameter("FieldCity", SqlDbType.NVarChar, geocode.MatchedFeatureAddress.City));
                                    command.Parameters.Add(SqlParameterUtils.BuildSqlParameter("FieldConsolidatedCity", SqlDbType.NVarChar, geocode.MatchedFeatureAddress.ConsolidatedCity));
                                    command.Parameters.Add(SqlParameterUtils.BuildSqlParameter("FieldMinorCivilDivision", SqlDbType.NVarChar, geocode.MatchedFeatureAddress.MinorCivilDivision));
                                    command.Parameters.Add(SqlParameterUtils.BuildSqlParameter("FieldCountySubRegion", SqlDbType.NVarChar, geocode.MatchedFeatureAddress.CountySubregion));
                                    command.Parameters.Add(SqlParameterUtils.BuildSqlParameter("FieldCounty", SqlDbType.NVarChar, geocode.MatchedFeatureAddress.County));
                                    command.Parameters.Add(SqlParameterUtils.BuildSqlParameter("FieldState", SqlDbType.NVarChar, geocode.MatchedFeatureAddress.State));
                                    command.Parameters.Add(SqlParameterUtils.BuildSqlParameter("FieldZip", SqlDbType.NVarChar, geocode.MatchedFeatureAddress.ZIP));
                                    command.Parameters.Add(SqlParameterUtils.BuildSqlParameter("FieldZipPlus1", SqlDbType.NVarChar, geocode.MatchedFeatureAddress.ZIPPlus1));
                                    command.Parameters.Add(SqlParameterUtils.BuildSqlParameter("FieldZipPlus2", SqlDbType.NVarChar, geocode.MatchedFeatureAddress.ZIPPlus2));
                                    command.Parameters.Add(SqlParameterUtils.BuildSqlParameter("FieldZipPlus3", SqlDbType.NVarChar, geocode.MatchedFeatureAddress.ZIPPlus3));
                                    command.Parameters.Add(SqlParameterUtils.BuildSqlParameter("FieldZipPlus4", SqlDbType.NVarChar, geocode.MatchedFeatureAddress.ZIPPlus4));
                                    command.Parameters.Add(SqlParameterUtils.BuildSqlParameter("FieldZipPlus5", SqlDbType.NVarChar, geocode.MatchedFeatureAddress.ZIPPlus5));

                                    // These defaults are written when there is no matched feature
                                    // geometry: area -1, empty units, empty geometry and SRID 0.
                                    string area = "-1";
                                    string areaUnits = "";
                                    string geometry = "";
                                    int geometrySRID = 0;

                                    if (geocode.MatchedFeature != null)
                                    {
                                        if (geocode.MatchedFeature.MatchedReferenceFeature != null)
                                        {
                                            if ( geocode.MatchedFeature != null)
                                            {
                                                if (geocode.MatchedFeature.MatchedReferenceFeature != null)
                                                {
                                                    if (geocode.MatchedFeature.MatchedReferenceFeature.StreetAddressableGeographicFeature.Geometry != null)
                                                    {
                                                        // The area is rounded to 2 places and kept as text.
                                                        // The 12-character limit below is measured on that
                                                        // text.
                                                        double os = (double)geocode.MatchedFeature.MatchedReferenceFeature.StreetAddressableGeographicFeature.Geometry.Area;

                                                        os = Math.Round(os, 2);

                                                        area = os.ToString();



                                                        areaUnits = geocode.MatchedFeature.MatchedReferenceFeature.StreetAddressableGeographicFeature.Geometry.AreaUnits.ToString();

                                                        // Area text longer than 12 characters is rescaled.
                                                        // For example, 1234567890.12 square meters has 13
                                                        // characters, so it is converted to kilometer units
                                                        // and rounded again, while 123456789.12 has 12
                                                        // characters and stays. A too-long area in any other
                                                        // unit becomes -1, with the units set to Kilometers.
                                                        if (area.Length > 12)
                                                        {
                                                            if (geocode.MatchedFeature.MatchedReferenceFeature.StreetAddressableGeographicFeature.Geometry.AreaUnits == LinearUnitTypes.Meters)
                                                            {
                                                                double tmpArea = UnitConverter.ConvertArea(LinearUnitTypes.Meters, LinearUnitTypes.Kilometers, geocode.MatchedFeature.MatchedReferenceFeature.StreetAddressableGeographicFeature.Geometry.Area);
                                                                tmpArea = Math.Round(tmpArea, 2);
                                                                area = tmpArea.ToString();
                                                                areaUnits = LinearUnitTypes.Kilometers.ToString();
                                                            }
                                                            else
                                                            {
                                                                area = "-1";
                                                                areaUnits = LinearUnitTypes.Kilometers.ToString();
                                                            }
                                                        }

                                                        // Geometry is exported only when
                                                        // ShouldOutputReferenceFeatureGeometry is set and
                                                        // the spatial value exists and is not a SQL null.
                                                        // Otherwise the empty defaults stay.
                                                        if (geocode.MatchedFeature.MatchedReferenceFeature.StreetAddressableGeographicFeature.Geometry.SqlGeometry != null)
                                                        {
                                                            if (!geocode.MatchedFeature.MatchedReferenceFeature.StreetAddressableGeographicFeature.Geometry.SqlGeometry.IsNull)
                                                            {
                                                                if (options.ShouldOutputReferenceFeatureGeometry)
                                                                {
                                                                    geometrySRID = geocode.MatchedFeature.MatchedReferenceFeature.StreetAddressableGeographicFeature.Geometry.SRID;
                                                                    // AsGml returns a SqlXml, and its Value is the GML
                                                                    // text stored in the geometry column, with the SRID
                                                                    // in its own column.
                                                                    geometry = geocode.MatchedFeature.MatchedReferenceFeature.StreetAddressableGeographicFeature.Geometry.SqlGeometry.AsGml().Value;
                                                                }
                                                            }
                                                        }


                                                    }
                                                }
                                            }
                                        }
                                    }

                                    // The area is sent as a Decimal parameter built from the text
                                    // value, including the -1 default.
                                    command.Parameters.Add(SqlParameterUtils.BuildSqlParameter("FieldArea", SqlDbType.Decimal, area));
                                    command.Parameters.Add(SqlParameterUtils.BuildSqlParameter("FieldAreaType", SqlDbType.NVarChar, areaUnits));
                                    command.Parameters.Add(SqlParameterUtils.BuildSqlParameter("FieldGeometrySRID", SqlDbType.Int, geometrySRID));
                                    command.Parameters.Add(SqlParameterUtils.BuildSqlParameter("FieldGeometry", SqlDbType.NVarChar, geometry));

                                    command.Parameters.Add(SqlParameterUtils.BuildSqlParameter("FieldSource", SqlDbType.NVarChar, geocode.SourceType));
                                    command.Parameters.Add(SqlParameterUtils.BuildSqlParameter("FieldVintage", SqlDbType.NVarChar, geocode.SourceVintage));


                                    command.Parameters.Add(SqlParameterUtils.BuildSqlParameter("ID", SqlDbType.NVarChar, recordId));


                                    DBManagerInputDataUpdate.AddParameters(command.Parameters);
                                    DBManagerInputDataUpdate.ExecuteNonQuery(CommandType.Text, command.CommandText, !options.ShouldLeaveDatabaseConnectionOpen);
                                }
                                catch (Exception e)
                                {
                                    throw new Exception("Exception updating reference feature fields: " + e.Message, e);
                                }
                            }
                        }

                        // The text line is written whether or not database output is on, but only
                        // for rows with a best match. With the file kept open it goes through the
                        // open writer; otherwise it is appended to the file once per row.
                        if (ShouldOutputToTextFile)
                        {
                            if (string.IsNullOrEmpty(OutputToTextFileSeparator))
                            {
                                OutputToTextFileSeparator = ",";
                            }
                            // Data lines use the geocode's own Version, whereas the header was
                            // built with options.Version.
                            string lineString = geocode.AsStringVerbose_V03_01(OutputToTextFileSeparator, geocode.Version, options);

                            StringBuilder sbLine = new StringBuilder(lineString);
                            sbLine.AppendLine();
                            if (ShouldKeepOutputTextFileOpen)
                            {
                                OutputTextWriter.Write(sbLine.ToString());
                            }
                            else
                            {
                                Common.Utils.Files.FileUtils.AppendText(OutputTextFilePath, sbLine.ToString());
                            }


                        }

                        // For each row that reaches this point, an Information-level trace event
                        // with id 4 records latitude, longitude, quality, match type and time
                        // taken. It is raised only when a TraceSource was supplied.
                        if (TraceSource != null)
                        {
                            TraceSource.TraceEvent(TraceEventType.Information, 4, " --> {0}, {1}, {2}, {3}, {4}, {5}, {6}", "200", "Success", geocode.Latitude, geocode.Longitude, geocode.Quality, geocode.MatchType, geocode.TimeTaken);
                        }

                    }

                    // True means the result set was non-null and either every enabled step
                    // finished or there was no best match to write.
                    ret = true;
                }
            }
            catch (System.Threading.ThreadAbortException tae)
            {
                throw tae;
            }
            catch (Exception e)
            {
                // Errors from any section arrive here already prefixed with their section name.
                // With AbortOnError set, they are rethrown with the record id. Otherwise the error
                // is counted and false is returned, which skips the remaining sections, the text
                // line and the trace for this row. The count is shared with ProcessRecord, whose
                // limit check applies it at the next geocoding failure.
                if (BatchDatabaseOptions.AbortOnError)
                {
                    string exceptionString = "Error: ";
                    exceptionString += "Error Message: " + e.Message;
                    exceptionString += System.Environment.NewLine;
                    exceptionString += "Error Exception: " + e.ToString();
                    exceptionString += System.Environment.NewLine;
                    exceptionString += "Error Stacktrace: " + e.StackTrace;
                    exceptionString += System.Environment.NewLine;

                    throw new Exception("Error occured updating record: " + recordId + " : " + exceptionString, e);
                }
                else
                {
                    ErrorCount++;
                }




            }

            return ret;
        }
    }
}
