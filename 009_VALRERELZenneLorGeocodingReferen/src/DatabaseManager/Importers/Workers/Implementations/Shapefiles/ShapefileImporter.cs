/*
 * Imports shapefile reference data into SQL Server in two phases: first the main shapefile
 * features, then the rows of alternative-name .dbf tables. Run lists the input files, validates
 * the mappings, lets CreateOutputTables prepare the output, and hands each record to a worker
 * thread in a fixed ring of ThreadMaxCount slots. Slot j owns DataRow[j], QueryManagers[j] and one
 * parameter set, and is joined before reuse, so at most that many inserts run at once. Workers
 * report failures through the parameter set's Ex, which Run rethrows on join. Output indexes are
 * built after both phases.
 */
using System;
using System.Collections.Generic;
using System.Data;
using VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses;
using VALREREL.ZenneLor.Common.Databases.SchemaManagers;
using VALREREL.ZenneLor.Common.Utils.Databases;
using VALREREL.ZenneLor.Common.Core.Databases;
using VALREREL.ZenneLor.Common.Databases.QueryManagers;
using VALREREL.ZenneLor.Common.Utils.Exceptions;
using Tellelin.Esri;
using System.IO;
using System.Threading;
using System.Diagnostics;
using System.ComponentModel;
using System.Data.Odbc;
using Microsoft.SqlServer.Types;
using VALREREL.ZenneLor.Geocoding.ReferenceData.DataStructure;
using VALREREL.ZenneLor.Geocoding.ReferenceData.DatabaseManager.Importers.Results;
using VALREREL.ZenneLor.Geocoding.ReferenceData.DatabaseManager.Importers.Workers.DefaultImplementations;
using VALREREL.ZenneLor.Common.Utils.Strings;
using System.Data.SqlClient;

namespace VALREREL.ZenneLor.Geocoding.ReferenceData.DatabaseManager.Importers.Workers.Implementations.Shapefiles
{
    public class ShapefileImporter : VALREREL.ZenneLor.Geocoding.ReferenceData.DatabaseManager.Importers.Workers.AbstractClasses.AbstractImporter
    {
        public ShapefileImporter()
            :base()
        {
        }

        public ShapefileImporter(ReferenceDataConfiguration theInput, BackgroundWorker theWorker, TraceSource theTrace)
            : base(theInput, theWorker, theTrace)
        {
        }

        /// <summary>
        /// Returns two lists of paths relative to folder, both searched in all subdirectories:
        /// files that match pattern but not altPattern, then files that match altPattern. A null or
        /// empty altPattern leaves the second list empty and the first unfiltered.
        /// </summary>
        public static List<string>[] GetShapefilenamesFromFolder(string folder, string pattern, string altPattern)
        {
            List<string> outputFiles = new List<string>();
            List<string> alterFiles = new List<string>();
            List<string> outputFiles2 = new List<string>();
            List<string> alterFiles2 = new List<string>();

            // Each match starts with folder, so dropping its first folder.Length characters leaves
            // a name that Run later appends back onto MultipleShapefileFolder; for folder "D:\in\"
            // the match "D:\in\tx\roads.dbf" becomes "tx\roads.dbf".
            int fol = folder.Length;
            outputFiles.AddRange(Directory.GetFiles(folder, pattern, SearchOption.AllDirectories));
            if (!string.IsNullOrEmpty(altPattern))
            {
                alterFiles.AddRange(Directory.GetFiles(folder, altPattern, SearchOption.AllDirectories));
            }
            // A file matching both patterns is treated only as an alternative table, so a broad
            // main pattern such as *.dbf does not also import the alternative tables as main
            // files.
            outputFiles.RemoveAll(
                delegate(string a)
                {
                    return alterFiles.Contains(a);
                });

            outputFiles.ForEach(
                delegate(string a)
                {
                    outputFiles2.Add(a.Substring(fol));
                });
            alterFiles.ForEach(
                delegate(string a)
                {
                    alterFiles2.Add(a.Substring(fol));
                });

            return new List<string>[2] { outputFiles2, alterFiles2 };
        }

        /// <summary>
        /// Opens an ODBC dBase reader over the .dbf whose path is parameters[0]; any other
        /// extension is swapped, so "C:\d\roads.shp" reads "C:\d\roads.dbf". The reader depends on
        /// this.Conn, which stays open, so the caller must close both; Run does this after each
        /// alternative table.
        /// </summary>
        public override IDataReader GetDataReader(object[] parameters)
        {
            string fileName = (string)parameters[0];
            string fileToread = null;

            if (!fileName.EndsWith(".dbf"))
            {
                fileName = string.Format("{0}\\{1}.dbf", Path.GetDirectoryName(fileName), Path.GetFileNameWithoutExtension(fileName));
            }
            if (!File.Exists(fileName))
            {
                throw new FileNotFoundException("File not found: " + fileName);
            }

            // A base name longer than eight characters is read through a copy named temp.dbf in
            // the current directory, which replaces any earlier copy; AltTempCreated records the
            // copy so Run can delete it afterward.
            if (Path.GetFileNameWithoutExtension(fileName).Length > 8)
            {
                fileToread = Directory.GetCurrentDirectory() + "\\temp.dbf";
                if (File.Exists(fileToread))
                {
                    File.Delete(fileToread);
                }
                File.SetAttributes(fileName, FileAttributes.Normal);
                File.Copy(fileName, fileToread, true);
                this.AltTempCreated = fileToread;
                File.SetAttributes(fileToread, FileAttributes.Temporary);
            }
            else
            {
                fileToread = fileName;
            }

            // DBQ points at the file's folder, where each .dbf is a table, so the query names the
            // table by the file name without its extension.
            this.Conn = new OdbcConnection(
                    "DBQ=" + Path.GetDirectoryName(fileToread) + "\\"
                    + ";Driver={Microsoft dBASE Driver (*.dbf)};DriverId=277;FIL=dBase4.0");
            OdbcCommand myCommand = new OdbcCommand();

            myCommand.CommandText = "SELECT * FROM [" + Path.GetFileNameWithoutExtension(fileToread) + "]";
            myCommand.Connection = this.Conn;
            this.Conn.Open();
            return myCommand.ExecuteReader();
        }

        /// <summary>
        /// Counts the rows of the .dbf for FileName, using the same extension swap, existence check
        /// and temp.dbf copy as GetDataReader, but closes the connection itself before returning; a
        /// missing file throws FileNotFoundException.
        /// </summary>
        public override int GetRecordCount(string FileName)
        {
            int result = -1;
            string fileToread = null;

            if (!FileName.EndsWith(".dbf"))
            {
                FileName = string.Format("{0}\\{1}.dbf", Path.GetDirectoryName(FileName), Path.GetFileNameWithoutExtension(FileName));
            }
            if (!File.Exists(FileName))
            {
                throw new FileNotFoundException("File not found: " + FileName);
            }

            if (Path.GetFileNameWithoutExtension(FileName).Length > 8)
            {
                fileToread = Directory.GetCurrentDirectory() + "\\temp.dbf";
                if (File.Exists(fileToread))
                {
                    File.Delete(fileToread);
                }
                File.SetAttributes(FileName, FileAttributes.Normal);
                File.Copy(FileName, fileToread, true);
                this.AltTempCreated = fileToread;
                File.SetAttributes(fileToread, FileAttributes.Temporary);
            }
            else
            {
                fileToread = FileName;
            }

            this.Conn = new OdbcConnection(
                    "DBQ=" + Path.GetDirectoryName(fileToread) + "\\"
                    + ";Driver={Microsoft dBASE Driver (*.dbf)};DriverId=277;FIL=dBase4.0");
            OdbcCommand myCommand = new OdbcCommand();

            myCommand.CommandText = "SELECT count(*) FROM [" + Path.GetFileNameWithoutExtension(fileToread) + "]";
            myCommand.Connection = this.Conn;
            this.Conn.Open();
            result = Convert.ToInt32(myCommand.ExecuteScalar());
            this.Conn.Close();
            return result;
        }

        /// <summary>
        /// Returns Status.PrematureResult; an exception from any step in the try block is caught,
        /// logged, and reported through CriticalError and Message instead of propagating.
        /// </summary>
        public override ImporterResult Run()
        {
            int Max = Input.ThreadMaxCount;
            Status = new ImporterProgressReport();
            Status.PrematureResult = new ImporterResult();
            List<string>[] dbfFiles = null;
            Shapefile theShapefile = null;
            OdbcDataReader theReader = null;

            double MainFilesAggregatedSize = 0;
            double AlternativeFilesAggregatedSize = 0;
            double CurrentFileSize = 0;
            double RecordCount = 0;
            object[] dataArray = null;
            // Every per-slot array has ThreadMaxCount entries, indexed by the slot number TId that
            // each worker also receives as its ThreadID.
            this.DataRow = new AbstractReferenceDataRow[Max];
            this.QueryManagers = new QueryManager[Max];
            ShapefileWorkerParameterSet[] mainFileImportParameters = new ShapefileWorkerParameterSet[Max];
            WorkerAltParameterSet[] altInporterParameters = new WorkerAltParameterSet[Max];
            Thread[] ReaderThreads = new Thread[Max];
            // The matcher works on the table named TableBaseName + "_LocalUID" and is initialized
            // only after the output tables have been created.
            this.UIDMatching = new UIDMatcherTable(Input.ConnectionString.GetConnectionString(DataProviderType.SqlServer), Trace, Input.TableBaseName + "_LocalUID");

            try
            {
                Status.Message = "Initializing...";
                GC.WaitForPendingFinalizers();
                this.Worker.ReportProgress(Status.CompletedPercent, Status);
                Trace.TraceEvent(TraceEventType.Information, 1, DateTime.Now.ToShortTimeString() + "> Importing started");
                // One row object per slot, chosen by address type, so concurrent workers never
                // share a row.
                for (int j = 0; j < Max; j++)
                {
                    switch (Input.AddressType)
                    {
                        case AddressTypes.SingleAddress:
                            {
                                DataRow[j] = new ReferenceDataRowSingleAddress();
                                break;
                            }

                        case AddressTypes.RangeAddressNickle:
                            {
                                DataRow[j] = new ReferenceDataRowNickleStreet();
                                break;
                            }

                        case AddressTypes.RangeAddressDime:
                            {
                                DataRow[j] = new ReferenceDataRowDimeStreet();
                                break;
                            }
                    }
                }
                
                Status.Message = "Validating mappings...";
                this.Worker.ReportProgress(Status.CompletedPercent, Status);
                Trace.TraceEvent(TraceEventType.Verbose, 0, DateTime.Now.ToShortTimeString() + "> Validating mapping tables");
                string s;
                // CleanupAndValidate returns an error text, and any non-empty text aborts the
                // import before any file is read.
                s = Input.Mapping.CleanupAndValidate();
                if (!string.IsNullOrEmpty(s))
                {
                    throw new Exception(s);
                }
                if (Input.AlternativeMapping != null)
                {
                    s = Input.AlternativeMapping.CleanupAndValidate();
                }
                if (!string.IsNullOrEmpty(s))
                {
                    throw new Exception(s);
                }

                Status.Message = "Reading Input files...";
                this.Worker.ReportProgress(Status.CompletedPercent, Status);
                Trace.TraceEvent(TraceEventType.Verbose, 0, DateTime.Now.ToShortTimeString() + "> Listing Input files");
                // Both modes fill dbfFiles[0] with main files and dbfFiles[1] with alternative
                // tables, as names relative to MultipleShapefileFolder, which single-file mode
                // rewrites.
                if (Input.InputSourceMode == InputSourceModes.OneShapefile)
                {
                    dbfFiles = new List<string>[2];
                    dbfFiles[0] = new List<string>();
                    dbfFiles[1] = new List<string>();

                    if (!File.Exists(Input.SingleShapefileName))
                        throw new FileNotFoundException("Main shapefile is missing.");

                    dbfFiles[0].Add(Input.SingleShapefileName);

                    // When an alternative table exists, the loop below finds the common leading
                    // characters of both paths, up to just past the earlier last backslash, and
                    // the folder becomes that prefix cut back to its last backslash.
                    if (File.Exists(Input.SingleShapefileAlternativeName))
                    {
                        dbfFiles[1].Add(Input.SingleShapefileAlternativeName);
                        int i;
                        // For "C:\d\a\roads.shp" and "C:\d\b\alt.dbf" both last backslashes sit at
                        // index 6. The loop stops at 5, where "a" and "b" differ, so the folder
                        // becomes "C:\d\" and the names become "a\roads.shp" and "b\alt.dbf".
                        for (i = 0; i < 1 + Math.Min(Input.SingleShapefileName.LastIndexOf('\\'), Input.SingleShapefileAlternativeName.LastIndexOf('\\')) && dbfFiles[0][0][i] == dbfFiles[1][0][i]; i++) ;
                        if (i > 0)
                        {
                            Input.MultipleShapefileFolder = dbfFiles[0][0].Substring(0, i);
                            i = 1 + Input.MultipleShapefileFolder.LastIndexOf('\\');
                            // A common prefix containing no backslash gives no shared folder, so
                            // the names stay as given and the folder is empty.
                            if (i < 1)
                            {
                                Input.MultipleShapefileFolder = string.Empty;
                            }
                            else
                            {
                                Input.MultipleShapefileFolder = dbfFiles[0][0].Substring(0, i);
                                dbfFiles[0][0] = dbfFiles[0][0].Substring(i, dbfFiles[0][0].Length - i);
                                dbfFiles[1][0] = dbfFiles[1][0].Substring(i, dbfFiles[1][0].Length - i);
                            }
                        }
                    }
                    else
                    {
                        // Without an alternative table, the main file simply splits into its
                        // directory plus a backslash, and its file name.
                        FileInfo fi = new FileInfo(Input.SingleShapefileName);
                        Input.MultipleShapefileFolder = fi.DirectoryName + "\\";
                        dbfFiles[0][0] = fi.Name;
                    }
                }
                else if (Input.InputSourceMode == InputSourceModes.MultipleShapefiles)
                {
                    dbfFiles = GetShapefilenamesFromFolder(Input.MultipleShapefileFolder, Input.MultipleShapefileSearchPattern, Input.MultipleShapefileAlternativeNamesSearchPattern);
                }

                // The loop below relies on CreateOutputTables having filled every QueryManagers
                // slot, since that array was created empty.
                CreateOutputTables();
                for (int j = 0; j < Input.ThreadMaxCount; j++)
                {
                    // Each slot's insert command carries one @shape parameter typed as the SQL
                    // Server geography UDT; ReadAndInsertRecord sets its value for each record.
                    this.QueryManagers[j].Parameters = new IDbDataParameter[1];
                    this.QueryManagers[j].Parameters[0] = new SqlParameter("@shape", null);
                    ((SqlParameter)this.QueryManagers[j].Parameters[0]).SqlDbType = SqlDbType.Udt;
                    ((SqlParameter)this.QueryManagers[j].Parameters[0]).UdtTypeName = "geography";
                }
                this.UIDMatching.Init();

                //------------------------------------------maina file
                foreach (string s2 in dbfFiles[0])
                {
                    // Main-file sizes are summed in bytes and divided by 100 so that the progress
                    // ratio below comes out in percent.
                    MainFilesAggregatedSize += new FileInfo(Input.MultipleShapefileFolder + s2).Length;
                }

                MainFilesAggregatedSize /= 100;
                
                Status.Start = DateTime.Now;
                Status.Message = "Importing main shapefile(s)...";
                // Cancellation is checked for each file and each record; an interrupted file is
                // not counted in ProcessedFileCount.
                for (int i = 0; i < dbfFiles[0].Count; i++)
                {
                    if (Worker.CancellationPending)
                    {
                        break;
                    }

                    Status.ProcessingFile = Input.MultipleShapefileFolder + dbfFiles[0][i];

                    theShapefile = new Shapefile(Status.ProcessingFile);
                    CurrentFileSize = new FileInfo(Status.ProcessingFile).Length;

                    ShapefileRecord record;
                    record = theShapefile.NextFeature();
                    while (record != null)
                    {
                        if (Worker.CancellationPending)
                        {
                            break;
                        }
                        // Slots are used round robin. Joining the slot's previous thread before
                        // reuse keeps at most Max workers running and frees that slot's DataRow
                        // and QueryManagers. It also surfaces that worker's Ex, which ends the
                        // import through the catch below.
                        TId = (TId + 1) % Max;
                        if (ReaderThreads[TId] != null)
                        {
                            ReaderThreads[TId].Join();
                            ReaderThreads[TId] = null;
                            if (mainFileImportParameters[TId].Ex != null)
                            {
                                throw mainFileImportParameters[TId].Ex;
                            }
                        }
                        ReaderThreads[TId] = new Thread(ReadAndInsertRecord);
                        // The file's position i in dbfFiles[0] becomes FileID, which the worker
                        // passes to the insert query.
                        mainFileImportParameters[TId] = new ShapefileWorkerParameterSet(i, record, TId);
                        ReaderThreads[TId].Start(mainFileImportParameters[TId]);

                        //percent
                        Status.Percent = (AlternativeFilesAggregatedSize + CurrentFileSize * theShapefile.PercentShapesStreamed) / MainFilesAggregatedSize;
                        // Percent above is the finished main-file bytes, held in
                        // AlternativeFilesAggregatedSize during this phase, plus the streamed
                        // share of the current file, over the total. With 2,000,000 bytes in all
                        // (20,000 after division), one finished 500,000-byte file and a
                        // 1,000,000-byte file with PercentShapesStreamed 0.5 give 50.
                        Status.RemTime = this.GetRemainingTime(Status);
                        this.Worker.ReportProgress(Status.CompletedPercent, Status);

                        record = theShapefile.NextFeature();
                    } //every shape in a shapefile
                    // The stream is closed for each file and the variable cleared, so the finally
                    // block does not close it again.
                    if (theShapefile != null)
                    {
                        theShapefile.CloseStream();
                        theShapefile = null;
                    }
                    if (!Worker.CancellationPending)
                    {
                        // The finished file's bytes join the completed total used by the percent
                        // formula.
                        AlternativeFilesAggregatedSize += CurrentFileSize;
                        Status.PrematureResult.ProcessedFileCount++;
                    }
                } //every file in a main dbf list
                //wait for threads to end

                for (int j = 0; j < Max; j++)
                {
                    // Drains every slot before the alternative phase and rethrows any worker Ex,
                    // then closes each slot's connection and drops its parameters.
                    if (ReaderThreads[j] != null && ReaderThreads[j].ThreadState != System.Threading.ThreadState.Unstarted)
                    {
                        ReaderThreads[j].Join();
                        if (mainFileImportParameters[j].Ex != null)
                        {
                            throw mainFileImportParameters[j].Ex;
                        }
                    }
                    this.QueryManagers[j].Connection.Close();
                    this.QueryManagers[j].Parameters = null;
                    ReaderThreads[j] = null;
                }

                //--------------------------------------------- alternative names
                Status.Message = "Importing alternative name table(s)...";

                // MCount is reset so repeated-error counting starts fresh for the alternative
                // phase, and progress restarts at zero.
                MCount = 0;
                theShapefile = null;
                Status.Percent = 0;
                Status.Start = DateTime.Now;
                this.Worker.ReportProgress(Status.CompletedPercent, Status);
                Trace.TraceEvent(TraceEventType.Information, 1, DateTime.Now.ToShortTimeString() + "> Importing alternatives started");
                
                // Slots get the alternative row types for the second phase, again one row per
                // slot.
                for (int j = 0; j < Max; j++)
                {
                    switch (Input.AddressType)
                    {
                        case AddressTypes.SingleAddress:
                            {
                                DataRow[j] = new ReferenceDataRowSingleAddressAlt();
                                break;
                            }

                        case AddressTypes.RangeAddressNickle:
                            {
                                DataRow[j] = new ReferenceDataRowNickleStreetAlt();
                                break;
                            }

                        case AddressTypes.RangeAddressDime:
                            {
                                DataRow[j] = new ReferenceDataRowDimeStreetAlt();
                                break;
                            }
                    }
                }

                RecordCount = 0;
                double aggcounter = 0;

                // TId restarts at -1 so the first alternative record goes to slot 0.
                TId = -1;
                for (int i = 0; i < dbfFiles[1].Count; i++)
                {
                    // Row counts of all alternative tables are summed and divided by 100; with
                    // 40,000 rows (400), the 10,000th row processed sets Percent to 25.
                    RecordCount += this.GetRecordCount(Input.MultipleShapefileFolder + dbfFiles[1][i]);
                }
                RecordCount /= 100;

                Status.Message = "Importing alternative table(s)...";

                for (int i = 0; i < dbfFiles[1].Count; i++)
                {
                    if (Worker.CancellationPending)
                    {
                        break;
                    }

                    Status.ProcessingFile = Input.MultipleShapefileFolder + dbfFiles[1][i];
                    AltTempCreated = null;
                    // AltTempCreated is cleared first, so a non-empty value afterward means this
                    // file was read through temp.dbf; the displayed name then gets a trailing
                    // asterisk.
                    theReader = (OdbcDataReader)GetDataReader(new string[] { Status.ProcessingFile });
                    if (!string.IsNullOrEmpty(AltTempCreated))
                    {
                        Status.ProcessingFile += "*";
                    }
                    while (theReader.Read() && !Worker.CancellationPending)
                    {
                        aggcounter++;
                        // A new array is needed for each row because the worker started for an
                        // earlier row may still be reading its own array.
                        dataArray = new object[theReader.FieldCount];
                        theReader.GetValues(dataArray);
                        TId = (TId + 1) % Max;
                        if (ReaderThreads[TId] != null)
                        {
                            ReaderThreads[TId].Join();
                            ReaderThreads[TId] = null;
                            if (altInporterParameters[TId].Ex != null)
                            {
                                throw altInporterParameters[TId].Ex;
                            }
                        }

                        // Alternative rows go to the base class worker, with the same slot join
                        // and Ex rethrow as the main phase.
                        ReaderThreads[TId] = new Thread(base.ReadAndInsertRecordAlt);
                        altInporterParameters[TId] = new WorkerAltParameterSet(i, dataArray, TId);
                        ReaderThreads[TId].Start(altInporterParameters[TId]);

                        Status.Percent = aggcounter / RecordCount;
                        Status.RemTime = GetRemainingTime(Status);

                        Worker.ReportProgress(Status.CompletedPercent, Status);
                    }
                    // For each file, the reader is closed before its connection, and then the temp
                    // copy, if any, is deleted.
                    theReader.Close();
                    if (Conn != null)
                    {
                        Conn.Close();
                    }
                    if (!string.IsNullOrEmpty(AltTempCreated))
                    {
                        File.Delete(AltTempCreated);
                    }
                    if (!Worker.CancellationPending)
                    {
                        Status.PrematureResult.ProcessedFileCount++;
                    }
                } //every file in a alt dbf list

                // Second drain: waits for every alternative worker, rethrows its Ex, and closes
                // each slot's connection before the indexes are built.
                for (int j = 0; j < Max; j++)
                {
                    if (ReaderThreads[j] != null && ReaderThreads[j].ThreadState != System.Threading.ThreadState.Unstarted)
                    {
                        ReaderThreads[j].Join();
                        if (altInporterParameters[j] != null && altInporterParameters[j].Ex != null)
                        {
                            throw altInporterParameters[j].Ex;
                        }
                    }
                    this.QueryManagers[j].Connection.Close();
                    this.QueryManagers[j].Parameters = null;
                    ReaderThreads[j] = null;
                }

                // Indexes are built only after every insert has finished; Canceled records whether
                // cancellation stopped either phase early.
                CreateOutputIndexes();
                Status.PrematureResult.CriticalError = false;
                Status.PrematureResult.Canceled = Worker.CancellationPending;
            }
            catch (Exception ex)
            {
                this.Msg = ExceptionUtils.PrepareErrorMessage(ex);
                Status.PrematureResult.CriticalError = true;
                // For a wrapped exception the innermost message is reported; otherwise the
                // exception's own message is used.
                if (ex.InnerException != null)
                {
                    Status.PrematureResult.Message = ex.GetBaseException().Message;
                }
                else
                {
                    Status.PrematureResult.Message = ex.Message;
                }
                Trace.TraceEvent(TraceEventType.Critical, 6, DateTime.Now.ToShortTimeString() + "> Critical error occurred." + Environment.NewLine + this.Msg);
            }
            finally
            {
                // Releases whatever the try block left open, whether it finished, failed or was
                // cancelled, including the temp copy of an alternative table.
                if (theShapefile != null)
                {
                    theShapefile.CloseStream();
                }
                if (theReader != null)
                {
                    theReader.Close();
                }
                if (Conn != null)
                {
                    Conn.Close();
                }
                if (!string.IsNullOrEmpty(AltTempCreated))
                {
                    File.Delete(AltTempCreated);
                }

               
                Trace.TraceEvent(TraceEventType.Information, 3, DateTime.Now.ToShortTimeString() + "> Importing Finished. Fail count = " + Status.PrematureResult.Fails);
            }


            return Status.PrematureResult;
        }

        /// <summary>
        /// Worker thread body for one main-shapefile record. It touches only the DataRow and
        /// QueryManagers at its own ThreadID slot, which Run does not reuse until this thread is
        /// joined, and it updates shared counters under locks. Exceptions are counted and logged
        /// rather than thrown; only a repeated identical error is passed back to Run through
        /// WorkerSet.Ex.
        /// </summary>
        public override void ReadAndInsertRecord(object o)
        {
            string qry = null;
            DataTable dt = null;
            int doneInsertion;
            
            ShapefileWorkerParameterSet WorkerSet = (ShapefileWorkerParameterSet)o; 
            try
            {
                // The feature's attributes are mapped into the slot's row, and the shape,
                // converted to a SQL geography, is passed as the extra value.
                this.DataRow[WorkerSet.ThreadID].Populate((object[])WorkerSet.Record.DataArray, this.Input.Mapping, new object[1] { WorkerSet.Record.Shape.ToUnionSqlGeography("Shape") });

                string tableNamed = Input.TableBaseName;
                // In one-table-per-state mode the state of the populated address selects the
                // table; for example, base "Streets" with state "TX" gives "Streets_TX".
                if (Input.TableMultiplicityMode == TableMultiplicityModes.OneTablePerState)
                {
                    tableNamed += "_" + this.DataRow[WorkerSet.ThreadID].Address.State;
                }

                qry = this.DataRow[WorkerSet.ThreadID].GetAsInsertQuery(tableNamed, WorkerSet.FileID, false, this.Input);
                // ProcessedRecordCount grows for every record that reaches this point, even if the
                // insert below fails.
                lock (Status)
                {
                    Status.PrematureResult.ProcessedRecordCount++;
                }

                // The geography reaches the database through the slot's @shape parameter rather
                // than through the query text.
                this.QueryManagers[WorkerSet.ThreadID].Parameters[0].Value = this.DataRow[WorkerSet.ThreadID].Shape;
                // The periodic close below may have shut this slot's connection, so it is reopened
                // when needed.
                if (this.QueryManagers[WorkerSet.ThreadID].Connection.State != ConnectionState.Open)
                {
                    this.QueryManagers[WorkerSet.ThreadID].Connection.Open();
                }

                // With a mapped UID field the insert returns rows, and their count is taken as the
                // rows inserted; otherwise the affected-row count is used.
                if (this.Input.Mapping.UIDFieldIndex > -1)
                {
                    dt = this.QueryManagers[WorkerSet.ThreadID].ExecuteDataTable(CommandType.Text, qry, 0, false);
                    doneInsertion = dt.Rows.Count;
                }
                else
                {
                    dt = null;
                    doneInsertion = this.QueryManagers[WorkerSet.ThreadID].ExecuteNonQuery(CommandType.Text, qry, 0, false);
                }

                lock (Status)
                {
                    Status.PrematureResult.ProcessedInsertCount += doneInsertion;
                    // The slot's connection is closed whenever the running total lands on 999,
                    // 1,999 and so on; the next record on that slot reopens it.
                    if (Status.PrematureResult.ProcessedInsertCount % 1000 == 999)
                    {
                        this.QueryManagers[WorkerSet.ThreadID].Connection.Close();
                    }
                }

                if (dt != null)
                {
                    // For each returned row, UIDMatching.Add receives column 2 as the file ID,
                    // column 1 as the local UID and column 0 as an integer; a false return throws,
                    // and the catch below counts it as a failure.
                    foreach (DataRow r in dt.Rows)
                    {
                        // The lock is on UIDMatching because LocalUID is a shared field and every
                        // worker adds to the same matcher.
                        lock (UIDMatching)
                        {
                            WorkerSet.FileID = Convert.ToInt32(r[2]);
                            LocalUID = r[1].ToString();
                            if (!UIDMatching.Add(WorkerSet.FileID, LocalUID, Convert.ToInt32(r[0])))
                            {
                                throw new Exception("The provided ID for shapefile (FileID = " + WorkerSet.FileID + ") was not inserted (" + LocalUID + ").");
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures from any thread update the shared Fails, Msg, PMsg and MCount under one
                // lock.
                lock (this)
                {
                    Status.PrematureResult.Fails++;
                    this.Msg = ExceptionUtils.PrepareErrorMessage(ex);
                    Trace.TraceEvent(TraceEventType.Error, 0, DateTime.Now.ToLongTimeString() + "> An error occured during shapefile record process: " + this.Msg);
                    // MCount counts consecutive identical messages: a new message sets it to 0,
                    // and the sixth identical message in a row pushes it past 4.
                    if (this.PMsg == this.Msg)
                    {
                        this.MCount++;
                    }
                    else
                    {
                        this.PMsg = this.Msg;
                        this.MCount = 0;
                    }
                    // Only then is Ex set, so Run rethrows it the next time it joins this slot and
                    // the import stops; other failures just skip the record.
                    if (MCount > 4)
                    {
                        this.MCount = 0;
                        WorkerSet.Ex = new Exception("Repeated error found in this shapefile. " + ex.Message + ". Breaking the loop. Look in the log file for more detail.");
                    }
                }
            }
        } //ReadAndInsertRecords
    }
}
