/*
 * Imports Esri shapefiles and their alternative-name dBase tables into SQL Server reference-data
 * tables, reporting progress through a BackgroundWorker. Run checks the mappings, lists the input
 * files and creates the output tables. It then streams every shapefile record to a fixed pool of
 * worker threads, each slot owning one row object and one QueryManager. Alternative rows follow in
 * a second pass over the same pool, and the views and indexes are built last. The main pass is
 * fully joined before the alternative pass starts, because alternative rows are populated from the
 * UID matches that the main inserts record, and worker errors reach Run only through the per-slot
 * IO objects.
 */
namespace VALREREL.ZenneLor.Geocoding.ReferenceData.DatabaseManager.Implementations.Shapefiles
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Diagnostics;
    using System.Threading;
    using Microsoft.SqlServer.Types;
    using Tellelin.Esri;
    using VALREREL.ZenneLor.Common.Core.Databases;
    using VALREREL.ZenneLor.Common.Core.Geographics.SqlGeographies;
    using VALREREL.ZenneLor.Common.Databases.QueryManagers;
    using VALREREL.ZenneLor.Common.Utils.Directories;
    using VALREREL.ZenneLor.Common.Utils.Files;
    using System.IO;
    using System.ComponentModel;
    using System.Data.Odbc;
    using VALREREL.ZenneLor.Common.Utils.Strings;
    using System.Data.SqlClient;
    using VALREREL.ZenneLor.Geocoding.ReferenceData.DataStructure;

    public class ShapefileImporter
    {
        /// <summary>
        /// Text of the last worker error, compared with each new error to count how many identical
        /// errors come in a row.
        /// </summary>
        string pmsg=string.Empty;
        /// <summary>
        /// Round-robin slot index shared by both import passes; it starts at -1 so the first
        /// increment selects slot 0.
        /// </summary>
        int tid=-1;
        /// <summary>
        /// Progress report shared by the UI thread and all workers; its PrematureResult is the
        /// value Run returns, and its counters are changed only under lock(status).
        /// </summary>
        ImporterProgressReport status;
        /// <summary>
        /// One row object per thread slot, reused for every record handled by that slot; Run swaps
        /// in the alternative-row types before the second pass.
        /// </summary>
        AbstractReferenceDataRow[] dataRow;
        string LocalUID;
        string msg;
        /// <summary>
        /// One QueryManager per thread slot, so no two live threads share a connection or parameter
        /// set.
        /// </summary>
        QueryManager[] qm;
        /// <summary>
        /// Number of consecutive repeats of pmsg; reset by Run before the alternative pass.
        /// </summary>
        int mcount;
        /// <summary>
        /// Records the mapping from file id and local UID made by main-pass inserts; the
        /// alternative rows read it back when they are populated.
        /// </summary>
        UIDMatcherTable UIDMatching;
        ReferenceDataConfiguration input;
        BackgroundWorker worker;
        TraceSource trace;
        /// <summary>
        /// Path of the temp.dbf copy made for a long dBase name, or null when the file is read in
        /// place; Run and its finally block delete it.
        /// </summary>
        string AltTempCreated;
        /// <summary>
        /// ODBC connection opened by the most recent GetDataReaderDBF or GetRecordCount call; Run
        /// closes it after each alternative file.
        /// </summary>
        OdbcConnection conn;

        /// <summary>
        /// Only stores its arguments; nothing is opened until Run is called, and AltTempCreated and
        /// conn stay null until a dBase file is read.
        /// </summary>
        public ShapefileImporter(ReferenceDataConfiguration theInput, BackgroundWorker theWorker, TraceSource theTrace)
        {
            input = theInput;
            worker = theWorker;
            trace = theTrace;
            AltTempCreated = null;
            conn = null;
        }

        /// <summary>
        /// Runs the whole import on the calling thread and returns the result instead of throwing:
        /// any exception, including one rethrown from a worker slot, is caught, marked as
        /// CriticalError and logged with the message of the innermost exception.
        /// </summary>
        public ImporterResult Run()
        {
            // tc sets the size of every per-slot array below, so at most tc records are in flight
            // at once.
            int tc = input.ThreadMaxCount;
            int i;
            status = new ImporterProgressReport();
            status.PrematureResult = new ImporterResult();
            List<string>[] shapes = null;
            dataRow = new AbstractReferenceDataRow[tc];
            qm = new QueryManager[tc];
            Tellelin.Esri.Shapefile s = null;
            OdbcDataReader r = null;
            double total = 0d;
            ImporterThreadIO[] tio = new ImporterThreadIO[tc];
            ImporterThreadIOAlt[] atio = new ImporterThreadIOAlt[tc];
            Thread[] threadS = new Thread[tc];
            object[] o=null;
            // The UID table name is the base table name plus "_LocalUID", for example
            // "roads_LocalUID".
            UIDMatching = new UIDMatcherTable(input.ConnectionString.GetConnectionString(DataProviderType.OleDb),trace,input.TableBaseName+"_LocalUID");
            //For input parameter MBR computation
            input.BoundingBox = null;
            try
            {
                status.Message = "Initializing...";
                GC.WaitForPendingFinalizers();
                worker.ReportProgress(status.CompletedPercent, status);
                trace.TraceEvent(TraceEventType.Information, 1, DateTime.Now.ToShortTimeString() + "> Importing started");
                // Each slot gets its own row object of the type that matches the address type, so
                // threads never populate the same instance.
                for (i = 0; i < tc; i++)
                {
                    switch (input.AddressType)
                    {
                        case AddressTypes.SingleAddress:
                            dataRow[i] = new ReferenceDataRowSingleAddress();
                            break;
                        case AddressTypes.RangeAddressNickle:
                            dataRow[i] = new ReferenceDataRowNickleStreet();
                            break;
                        case AddressTypes.RangeAddressDime:
                            dataRow[i] = new ReferenceDataRowDimeStreet();
                            break;
                    }
                }
                // ************************************************** Find all shapefiles, Validate mappings
                status.Message = "Validating mappings...";
                worker.ReportProgress(status.CompletedPercent, status);
                trace.TraceEvent(TraceEventType.Verbose, 0, DateTime.Now.ToShortTimeString() + "> Validating mapping tables");
                // CleanupAndValidate returns an error text, or null or empty when the mapping is
                // usable; a non-empty text aborts the run through the catch below.
                string s1=input.Mapping.CleanupAndValidate();
                if(!string.IsNullOrEmpty(s1))
                {
                    throw new Exception(s1);
                }
                if(input.AlternativeMapping!=null)
                {
                    s1=input.AlternativeMapping.CleanupAndValidate();
                }
                if(!string.IsNullOrEmpty(s1))
                {
                    throw new Exception(s1);
                }
                status.Message = "Reading input files...";
                worker.ReportProgress(status.CompletedPercent, status);
                trace.TraceEvent(TraceEventType.Verbose, 0, DateTime.Now.ToShortTimeString() + "> Listing input files");
                // Both modes end with shapes[0] holding main shapefile names and shapes[1] holding
                // alternative names, each relative to MultipleShapefileFolder, since every later
                // use joins folder + name.
                if (input.InputSourceMode == InputSourceModes.SingleShapefile)
                {
                    // Simulate MultipleShapeFile mode
                    shapes = new List<string>[2];
                    shapes[0] = new List<string>();
                    shapes[1] = new List<string>();
                    if (!File.Exists(input.SingleShapefileName)) throw new FileNotFoundException("Main shapefile is missing.");
                    shapes[0].Add(input.SingleShapefileName);
                    if (File.Exists(input.SingleShapefileAlternativeName))
                    {
                        // trim input
                        shapes[1].Add(input.SingleShapefileAlternativeName);
                        // Finds the common prefix of the two paths, checked no further than the
                        // shorter last backslash. For "C:\d\a\main.shp" and "C:\d\b\alt.dbf" the
                        // loop stops at i = 5, where 'a' and 'b' differ.
                        for (i = 0; i < 1 + Math.Min(input.SingleShapefileName.LastIndexOf('\\'), input.SingleShapefileAlternativeName.LastIndexOf('\\')); i++)
                        {
                            if (shapes[0][0][i] != shapes[1][0][i]) break;
                        }
                        if (i > 0)
                        {
                            input.MultipleShapefileFolder = shapes[0][0].Substring(0, i);
                            // Cuts the prefix back to its last backslash. In the example the
                            // folder becomes "C:\d\" and the names become "a\main.shp" and
                            // "b\alt.dbf"; with no backslash in the prefix, the folder is empty
                            // and the full paths are kept.
                            i = 1 + input.MultipleShapefileFolder.LastIndexOf('\\');
                            if (i < 1)
                            {
                                input.MultipleShapefileFolder = string.Empty;
                            }
                            else
                            {
                                input.MultipleShapefileFolder = shapes[0][0].Substring(0, i);
                                shapes[0][0] = shapes[0][0].Substring(i, shapes[0][0].Length - i);
                                shapes[1][0] = shapes[1][0].Substring(i, shapes[1][0].Length - i);
                            }
                        }
                    }
                    else
                    {
                        // Without an alternative file, the folder is the directory plus a
                        // backslash and the only main name is the bare file name.
                        FileInfo tfi=new FileInfo(input.SingleShapefileName);
                        input.MultipleShapefileFolder=tfi.DirectoryName+"\\";
                        shapes[0][0]=tfi.Name;
                    }
                }
                else if (input.InputSourceMode == InputSourceModes.MultipleShapefiles)
                {
                    // In folder mode any file that also matches the alternative pattern is dropped
                    // from the main list by GetShapefilenamesFromFolder.
                    shapes = GetShapefilenamesFromFolder(input.MultipleShapefileFolder, input.MultipleShapefileSearchPattern, input.MultipleShapefileAlternativeNamesSearchPattern);
                }
                UIDMatching.Init();
                // ************************************************** Sum all file sizes - calculate percentage base
                double curr = 0d;
                double comp = 0d;
                foreach (string si in shapes[0])
                {
                    curr += new FileInfo(input.MultipleShapefileFolder + si).Length;
                }
                curr = curr / 100d;
                // ************************************************** Create Tables if not exists
                status.Message = "Creating database tables...";
                worker.ReportProgress(status.CompletedPercent, status);
                trace.TraceEvent(TraceEventType.Verbose, 0, DateTime.Now.ToShortTimeString() + "> Create output Tables if not exist");
                for (i=0;i<tc;i++)
                {
                    // Every slot gets its own OLE DB QueryManager on the same connection string.
                    qm[i]=new QueryManager(DataProviderType.OleDb,DatabaseType.SqlServer,input.ConnectionString.GetConnectionString(VALREREL.ZenneLor.Common.Core.Databases.DataProviderType.OleDb));
                }
                // create the non-existing tables
                string[] dummy = dataRow[0].GetCreateTableQuery(input, false);
                foreach (string dstr in dummy)
                {
                    qm[0].ExecuteNonQuery(CommandType.Text, dstr, true);
                }
                // Main Loop
                for (i = 0; i < tc; i++)
                {
                    qm[i].Parameters = new IDbDataParameter[1];
                    qm[i].Parameters[0] = new SqlParameter("@shape", null);
                    ((SqlParameter)(qm[i].Parameters[0])).SqlDbType = SqlDbType.Udt;
                    ((SqlParameter)(qm[i].Parameters[0])).UdtTypeName = "geography";
                }
                status.Start = DateTime.Now;
                status.Message = "Importing main shapefile(s)...";
                for (i = 0; i < shapes[0].Count; i++)
                {
                    // Cancellation only ends the file loops; the alternative-table and view steps
                    // below still run, and Canceled is reported at the end.
                    if (worker.CancellationPending) break;
                    status.ProcessingFile = input.MultipleShapefileFolder + shapes[0][i];
                    s = new Tellelin.Esri.Shapefile(status.ProcessingFile);
                    comp = new FileInfo(status.ProcessingFile).Length;
                    Tellelin.Esri.ShapefileRecord sr = s.NextFeature();
                    while (sr != null)
                    {
                        if (worker.CancellationPending) break;
                        // With tc = 3 the slots cycle 0, 1, 2, 0 and so on. Before a slot is
                        // reused, its previous thread is joined, so the slot's row object,
                        // QueryManager and IO object are never used by two threads at once.
                        tid = (tid + 1) % tc;
                        if (threadS[tid] != null)
                        {
                            threadS[tid].Join();
                            threadS[tid] = null;
                            // A worker sets Ex only after a run of identical errors. Rethrowing it
                            // here stops the whole import at the next reuse of that slot.
                            if (tio[tid].Ex != null)
                            {
                                throw tio[tid].Ex;
                            }
                        }
                        threadS[tid] = new Thread(new ParameterizedThreadStart(ReadAndInsertRecord));
                        tio[tid] = new ImporterThreadIO(i, sr, tid);
                        threadS[tid].Start(tio[tid]);
                        // Percent is the byte total of finished files plus the current file's size
                        // weighted by how far its stream has been read, divided by the one-percent
                        // base curr.
                        status.Percent = (total + comp * s.PercentShapesStreamed) / curr;
                        status.RemTime = GetRemainingTime(status);
                        worker.ReportProgress(status.CompletedPercent, status);
                        sr = s.NextFeature();
                    }
                    if (s != null)
                    {
                        s.CloseStream();
                        s = null;
                    }
                    // Canceled files are not counted as processed, and their size is not added to
                    // total.
                    if (!worker.CancellationPending)
                    {
                        total += comp;
                        status.PrematureResult.ProcessedFileCount++;
                    }
                }
                // Waits for every worker still running, so all main inserts and their UID matches
                // exist before the alternative pass reads them; each slot's connection is closed
                // and its parameter cleared.
                for (i = 0; i < tc; i++)
                {
                    // The Unstarted check skips slots whose thread was created but never started,
                    // since Join would fail on them.
                    if (threadS[i] != null && threadS[i].ThreadState != System.Threading.ThreadState.Unstarted)
                    {
                        threadS[i].Join(); 
                        if (tio[i].Ex != null)
                        {
                            throw tio[i].Ex;
                        }
                    }
                    qm[i].Connection.Close();
                    qm[i].Parameters = null;
                    threadS[i] = null;
                }
                status.Message = "Importing alternative name table(s)...";
                mcount = 0;
                s = null;
                status.Percent = 0d;
                status.Start = DateTime.Now;
                worker.ReportProgress(status.CompletedPercent, status);
                trace.TraceEvent(TraceEventType.Information, 1, DateTime.Now.ToShortTimeString() + "> Importing alternatives started");
                // Replaces every slot's row object with the alternative-row type for the same
                // address type, ready for the second pass.
                for (i = 0; i < tc; i++)
                {
                    switch (input.AddressType)
                    {
                        case AddressTypes.SingleAddress:
                            dataRow[i] = new ReferenceDataRowSingleAddressAlt();
                            break;
                        case AddressTypes.RangeAddressNickle:
                            dataRow[i] = new ReferenceDataRowNickleStreetAlt();
                            break;
                        case AddressTypes.RangeAddressDime:
                            dataRow[i] = new ReferenceDataRowDimeStreetAlt();
                            break;
                    }
                }

                total = 0d;
                comp = 0d;
                tid = -1;
                // Progress in this pass is counted in records, not bytes: total becomes one
                // percent of all alternative record counts, for example 4 for 400 records.
                for (i = 0; i < shapes[1].Count; i++)
                {
                    total += GetRecordCount(input.MultipleShapefileFolder + shapes[1][i]);
                }
                total = total / 100d;
                status.Message = "Creating database alternative tables...";
                worker.ReportProgress(status.CompletedPercent, status);
                trace.TraceEvent(TraceEventType.Verbose, 0, DateTime.Now.ToShortTimeString() + "> Create output alternative tables if not exist");
                // The true argument asks slot 0's row object for the alternative-table statements.
                dummy = dataRow[0].GetCreateTableQuery(input,true);
                foreach (string dstr in dummy)
                {
                    qm[0].ExecuteNonQuery(CommandType.Text, dstr, true);
                }
                status.Message = "Importing alternative table(s)...";
                for (i = 0; i < shapes[1].Count; i++)
                {
                    if (worker.CancellationPending) break;
                    status.ProcessingFile = input.MultipleShapefileFolder + shapes[1][i];
                    AltTempCreated = null;
                    // GetDataReaderDBF sets AltTempCreated when it reads from a temp copy, and the
                    // "*" appended to ProcessingFile shows that in the progress report.
                    r = GetDataReaderDBF(status.ProcessingFile);
                    if (!string.IsNullOrEmpty(AltTempCreated))
                    {
                        status.ProcessingFile += "*";
                    }
                    while (r.Read())
                    {
                        if (worker.CancellationPending) break;
                        comp++;
                        // A new array is needed for each row because the started thread keeps it
                        // after the reader moves on.
                        o = new object[r.FieldCount];
                        r.GetValues(o);
                        tid = (tid + 1) % tc;
                        if (threadS[tid] != null)
                        {
                            threadS[tid].Join();
                            threadS[tid] = null;
                            if (atio[tid].Ex != null)
                            {
                                throw atio[tid].Ex;
                            }
                        }
                        threadS[tid] = new Thread(new ParameterizedThreadStart(ReadAndInsertRecordAlt));
                        atio[tid] = new ImporterThreadIOAlt(i, o, tid);
                        threadS[tid].Start(atio[tid]);
                        // For example, after 100 of 400 records comp is 100 and total is 4, so
                        // Percent is 25.
                        status.Percent = comp / total;
                        status.RemTime = GetRemainingTime(status);
                        worker.ReportProgress(status.CompletedPercent, status);
                    }
                    // The reader, its connection and any temp copy belong to one file only, so
                    // they are released before the next file is opened.
                    r.Close();
                    if (conn != null)
                    {
                        conn.Close();
                    }
                    if (!string.IsNullOrEmpty(AltTempCreated))
                    {
                        File.Delete(AltTempCreated);
                    }
                    if (!worker.CancellationPending)
                    {
                        status.PrematureResult.ProcessedFileCount++;
                    }
                }
                // Same join-and-rethrow sweep as after the main pass, but checking the alternative
                // IO objects.
                for (i = 0; i < tc; i++)
                {
                    if (threadS[i] != null && threadS[i].ThreadState != System.Threading.ThreadState.Unstarted)
                    {
                        threadS[i].Join();
                        if (atio[i].Ex != null)
                        {
                            throw atio[i].Ex;
                        }
                    }
                    qm[i].Connection.Close();
                    qm[i].Parameters = null;
                    threadS[i] = null;
                }
                status.Message = "Creating database indexes...";
                worker.ReportProgress(status.CompletedPercent, status);
                trace.TraceEvent(TraceEventType.Verbose, 0, DateTime.Now.ToShortTimeString() + "> Create 'all' table and indexes");
                // Statements for the combined view and the indexes run on qm[0] with the extra 0
                // argument, which is also passed on the worker inserts.
                dummy = dataRow[0].GetCreateViewQuery(input);
                foreach (string dstr in dummy)
                {
                    qm[0].ExecuteNonQuery(CommandType.Text, dstr, 0, true);
                }
                // CriticalError stays false even when workers logged failures; those are reported
                // only through the Fails count.
                worker.ReportProgress(100, status);
                status.PrematureResult.CriticalError = false;
                status.PrematureResult.Canceled = worker.CancellationPending;
            }
            catch (Exception ex)
            {
                msg = PrepareErrorMessage(ex);
                status.PrematureResult.CriticalError = true;
                // When there is an inner exception, the innermost message becomes the result
                // message, while the log gets the full prepared message.
                if (ex.InnerException != null)
                {
                    status.PrematureResult.Message = ex.GetBaseException().Message;
                }
                else
                {
                    status.PrematureResult.Message = ex.Message;
                }
                trace.TraceEvent(TraceEventType.Critical, 6, DateTime.Now.ToShortTimeString() + "> Critical error occurred." + Environment.NewLine + msg);
            }
            finally
            {
                // Releases whatever the try block left open when it stopped early, including a
                // temp dBase copy.
                if (s != null)
                {
                    s.CloseStream();
                }
                if (r != null)
                {
                    r.Close();
                }
                if (conn != null)
                {
                    conn.Close();
                }
                if (!string.IsNullOrEmpty(AltTempCreated))
                {
                    File.Delete(AltTempCreated);
                }
                trace.TraceEvent(TraceEventType.Information, 3, DateTime.Now.ToShortTimeString() + "> Importing Finished. Fail count = " + status.PrematureResult.Fails);
            }
            return status.PrematureResult;
        }

        /// <summary>
        /// Thread body for one main shapefile record, working only on the slot named by
        /// io.ThreadID. It converts the shape, fills the row, inserts it and, in UID mode, records
        /// the returned ids in UIDMatching. Failures never escape: they are counted and logged, and
        /// the sixth identical error message in a row is stored in io.Ex for Run to rethrow.
        /// </summary>
        private void ReadAndInsertRecord(object o)
        {
            string query = null;
            string tablename;
            DataTable dt = null;
            int l;
            ImporterThreadIO io = (ImporterThreadIO)o;
            SqlGeography shape = null;
            SqlGeography mbr = null;
            try
            {
                // The record's shape is converted to one SqlGeography before Populate, which
                // receives it as an extra value.
                shape = io.Record.Shape.ToUnionSqlGeography("Shape");
                dataRow[io.ThreadID].Populate((object[])io.Record.DataArray, input.Mapping, new object[] { shape });
                // input.BoundingBox is shared by every worker thread, so it is read and set only
                // under this lock; Run resets it to null before the import starts.
                lock ("mbr")
                {
                    mbr = GetMBRFromGeography(shape);
                    if (input.BoundingBox == null)
                    {
                        input.BoundingBox = mbr;
                    }
                    else
                    {
                        throw new Exception("MBR expand is not yet implemented");
                    }
                }
                tablename = input.TableBaseName;
                // In per-state mode the table name takes the state of the populated address, for
                // example "roads_TX".
                if (input.TableMultiplicityMode == TableMultiplicityModes.OneTablePerState)
                {
                    tablename += "_" + dataRow[io.ThreadID].Address.State;
                }
                query = dataRow[io.ThreadID].GetAsInsertQuery(tablename, io.FileID, false, input);
                lock (status)
                {
                    status.PrematureResult.ProcessedRecordCount++;
                }
                // The shape travels as the slot's "@shape" parameter value instead of as text
                // inside the query.
                qm[io.ThreadID].Parameters[0].Value = dataRow[io.ThreadID].Shape;
                // The connection may have been closed by the periodic close below, so it is
                // reopened on demand.
                if (qm[io.ThreadID].Connection.State != ConnectionState.Open)
                {
                    qm[io.ThreadID].Connection.Open();
                }
                // With a UID field mapped, the insert query is run as a query that returns rows,
                // and the number of returned rows counts as inserts; otherwise the affected-row
                // count is used.
                if (input.Mapping.UIDFieldIndex > -1)
                {
                    dt = qm[io.ThreadID].ExecuteDataTable(CommandType.Text, query, 0, false);
                    l = dt.Rows.Count;
                }
                else
                {
                    dt = null;
                    l = qm[io.ThreadID].ExecuteNonQuery(CommandType.Text, query, 0, false);
                }
                lock (status)
                {
                    status.PrematureResult.ProcessedInsertCount += l;
                    // Closes this slot's connection each time the shared insert count ends in 999,
                    // for example at 999 or 1999; the next record on the slot reopens it.
                    if (status.PrematureResult.ProcessedInsertCount % 1000 == 999)
                    {
                        qm[io.ThreadID].Connection.Close();
                    }
                }
                if (dt != null)
                {
                    foreach (DataRow sdr in dt.Rows)
                    {
                        lock (UIDMatching)
                        {
                            // Each returned row is read as column 0 an integer id, column 1 the
                            // local UID and column 2 the file id, and is added under the
                            // UIDMatching lock because all slots share the table.
                            io.FileID = Convert.ToInt32(sdr[2]);
                            LocalUID = sdr[1].ToString();
                            if (!UIDMatching.Add(io.FileID, LocalUID, Convert.ToInt32(sdr[0])))
                            {
                                // An Add that returns false ends up in the catch below, so it
                                // counts as a failed record.
                                throw new Exception("The provided ID for shapefile (FileID = " + io.FileID + ") was not inserted (" + LocalUID + ").");
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The failure counters and the last-message state are shared by all workers, so
                // they change together under one lock.
                lock (this)
                {
                    status.PrematureResult.Fails++;
                    msg = PrepareErrorMessage(ex);
                    trace.TraceEvent(TraceEventType.Error, 0, DateTime.Now.ToLongTimeString() + "> An error occured during shapefile record process: " + msg);
                    if (pmsg == msg)
                    {
                        mcount++;
                    }
                    else
                    {
                        pmsg = msg;
                        mcount = 0;
                    }
                    // set an exception if the same error occurred more than 5 times
                    if (mcount > 4)
                    {
                        mcount = 0;
                        io.Ex = new Exception("Repeated error found in this shapefile. " + ex.Message + ". Breaking the loop. Look in the log file for more detail.");
                    }
                }
            }
        }

        /// <summary>
        /// Searches the folder and all its subfolders, removes from the main list any path that
        /// also matches the alternative pattern, and cuts folder.Length characters off every path.
        /// For folder "C:\data\", "C:\data\tx\roads.shp" becomes "tx\roads.shp". An empty
        /// altPattern gives an empty alternative list.
        /// </summary>
        public static List<string>[] GetShapefilenamesFromFolder(string folder, string pattern, string altPattern)
        {
            List<string> shapefiles = new List<string>();
            List<string> alters = new List<string>();
            List<string> shapes2 = new List<string>();
            List<string> alters2 = new List<string>();
            int folderl = folder.Length;
            shapefiles.AddRange(Directory.GetFiles(folder, pattern, SearchOption.AllDirectories));
            if (!string.IsNullOrEmpty(altPattern))
            {
                alters.AddRange(Directory.GetFiles(folder, altPattern, SearchOption.AllDirectories));
            }
            shapefiles.RemoveAll(delegate(string a)
                {
                    return alters.Contains(a);
                });
            shapefiles.ForEach(delegate(string a)
                {
                    shapes2.Add(a.Substring(folderl));
                });
            alters.ForEach(delegate(string a)
                {
                    alters2.Add(a.Substring(folderl));
                });
            return new List<string>[] { shapes2, alters2 };
        }

        /// <summary>
        /// Returns a box spanning the smallest and largest latitude and longitude among all points
        /// of the shape, or null when the shape is null or has fewer than two points.
        /// </summary>
        SqlGeography GetMBRFromGeography(SqlGeography shape)
        {
            SqlGeography mbr = null;
            List<double> latvals = new List<double>();
            List<double> lonvals = new List<double>();
            if (shape != null && shape.STNumPoints() >= 2)
            {
                // STPointN is 1-based, so the loop runs from 1 up to STNumPoints inclusive.
                for (int i = 1; i <= shape.STNumPoints(); i++)
                {
                    latvals.Add((double)shape.STPointN(i).Lat);
                    lonvals.Add((double)shape.STPointN(i).Long);
                }
                latvals.Sort();
                lonvals.Sort();
                double N = latvals[latvals.Count - 1];
                double S = latvals[0];
                double E = lonvals[lonvals.Count - 1];
                double W = lonvals[0];
                // Each corner array holds longitude then latitude: the first is the west-south
                // corner, the second the east-north corner.
                double[] ne = new double[] { W, S };
                double[] sw = new double[] { E, N };
                mbr = VALREREL.ZenneLor.Common.Core.Geographics.SqlGeographies.SqlGeographyUtils.CreateBox(ne, sw);
            }
            return mbr;
        }

        /// <summary>
        /// Thread body for one alternative-table row. It populates the slot's row from the raw
        /// dBase values, passing UIDMatching and the file index so Populate can link the row to
        /// main-pass ids, and inserts it into the "_Alt" table. Counting, the periodic connection
        /// close and the repeated-error rule work as in ReadAndInsertRecord.
        /// </summary>
        void ReadAndInsertRecordAlt(object o)
        {
            string query = null;
            string tablename;
            int l;
            ImporterThreadIOAlt io = (ImporterThreadIOAlt)o;
            try{
                dataRow[io.ThreadID].Populate(io.Records, input.AlternativeMapping, new object[] { UIDMatching, io.FileID });
                if (input.TableMultiplicityMode == TableMultiplicityModes.OneTablePerState)
                {
                    // The per-state alternative name puts the state before the suffix, for example
                    // "roads_TX_Alt".
                    tablename = input.TableBaseName + "_" + dataRow[io.ThreadID].Address.State + "_Alt";
                }
                else
                {
                    tablename = input.TableBaseName + "_Alt";
                }
                // The file id argument is -1 and the true flag selects the alternative insert
                // form; no shape parameter is used in this pass.
                query = dataRow[io.ThreadID].GetAsInsertQuery(tablename, -1, true, input);
                lock (status)
                {
                    status.PrematureResult.ProcessedRecordCount++;
                }
                if (qm[io.ThreadID].Connection.State != ConnectionState.Open)
                {
                    qm[io.ThreadID].Connection.Open();
                }
                l = qm[io.ThreadID].ExecuteNonQuery(CommandType.Text, query, 0, false);
                lock (status)
                {
                    status.PrematureResult.ProcessedInsertCount += l;
                    if (status.PrematureResult.ProcessedInsertCount % 1000 == 999)
                    {
                        qm[io.ThreadID].Connection.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                lock (this)
                {
                    status.PrematureResult.Fails++;
                    msg = PrepareErrorMessage(ex);
                    trace.TraceEvent(TraceEventType.Error, 0, DateTime.Now.ToLongTimeString() + "> An error occured during alternative table record process: " + msg);
                    if (pmsg == msg)
                    {
                        mcount++;
                    }
                    else
                    {
                        pmsg = msg;
                        mcount = 0;
                    }
                    // set an exception if the same error occurred more than 5 times
                    if (mcount > 4)
                    {
                        mcount = 0;
                        io.Ex = new Exception("Repeated error found in this table. " + ex.Message + ". Breaking the loop. Look in the log file for more detail.");
                    }
                }
            }
        }

        /// <summary>
        /// Opens a forward-only ODBC reader over every row of a dBase table through the dBase
        /// driver, storing the connection in conn for Run to close. Any other extension is replaced
        /// by ".dbf", so a ".shp" path reads its attribute table.
        /// </summary>
        OdbcDataReader GetDataReaderDBF(string FileName)
        {
            string tempfn=null;
            if(!FileName.EndsWith(".dbf"))
            {
                FileName=string.Format("{0}\\{1}.dbf",Path.GetDirectoryName(FileName),Path.GetFileNameWithoutExtension(FileName));
            }
            if (!File.Exists(FileName))
            {
                throw new FileNotFoundException("File not found: " + FileName);
            }
            // A base name longer than 8 characters is first copied to temp.dbf in the current
            // directory, after any old copy is deleted, and the copy is read instead;
            // AltTempCreated records it for deletion.
            if(Path.GetFileNameWithoutExtension(FileName).Length>8)
            {
                tempfn=Directory.GetCurrentDirectory()+"\\temp.dbf";
                if(File.Exists(tempfn)) File.Delete(tempfn);
                File.SetAttributes(FileName,FileAttributes.Normal);
                File.Copy(FileName,tempfn,true);
                AltTempCreated=tempfn;
                File.SetAttributes(tempfn,FileAttributes.Temporary);
            }
            else
            {
                tempfn=FileName;
            }
            // The driver's DBQ is the directory, and the table is selected by its base name in
            // brackets, with any "]" doubled so the name stays one identifier.
            conn = new OdbcConnection(
                    "DBQ=" + Path.GetDirectoryName(tempfn) + "\\" +
                    ";Driver={Microsoft dBASE Driver (*.dbf)};" +
                    "DriverId=277;" +
                    "FIL=dBase4.0");
            OdbcCommand myCommand = new OdbcCommand();
            myCommand.CommandText = "SELECT * FROM [" + Path.GetFileNameWithoutExtension(tempfn).Replace("]", "]]") + "]";
            myCommand.Connection = conn;
            conn.Open();
            return myCommand.ExecuteReader();
        }

        /// <summary>
        /// Uses the same path, temp-copy and connection steps as GetDataReaderDBF, but runs a count
        /// query and closes its connection before returning. Its temp copy is not deleted here; the
        /// next GetDataReaderDBF call deletes and recopies it.
        /// </summary>
        int GetRecordCount(string FileName)
        {
            int i=-1;
            string tempfn=null;
            if(!FileName.EndsWith(".dbf"))
            {
                FileName=string.Format("{0}\\{1}.dbf",Path.GetDirectoryName(FileName),Path.GetFileNameWithoutExtension(FileName));
            }
            if (!File.Exists(FileName))
            {
                throw new FileNotFoundException("File not found: " + FileName);
            }
            if(Path.GetFileNameWithoutExtension(FileName).Length>8)
            {
                tempfn=Directory.GetCurrentDirectory()+"\\temp.dbf";
                if(File.Exists(tempfn)) File.Delete(tempfn);
                File.SetAttributes(FileName,FileAttributes.Normal);
                File.Copy(FileName,tempfn,true);
                AltTempCreated=tempfn;
                File.SetAttributes(tempfn,FileAttributes.Temporary);
            }
            else
            {
                tempfn=FileName;
            }
            conn = new OdbcConnection(
                    "DBQ=" + Path.GetDirectoryName(tempfn) + "\\" +
                    ";Driver={Microsoft dBASE Driver (*.dbf)};" +
                    "DriverId=277;" +
                    "FIL=dBase4.0");
            OdbcCommand myCommand = new OdbcCommand();
            myCommand.CommandText = "SELECT count(*) FROM [" + Path.GetFileNameWithoutExtension(tempfn).Replace("]", "]]") + "]";
            myCommand.Connection = conn;
            conn.Open();
            i=Convert.ToInt32(myCommand.ExecuteScalar());
            conn.Close();
            return i;
        }

        /// <summary>
        /// Projects remaining minutes from elapsed time and percent done. It returns an estimating
        /// text while nothing is done, or while under 2 percent within the first 2 minutes.
        /// </summary>
        protected static string GetRemainingTime(ImporterProgressReport s)
        {
            string info = "";
            double elapsed = (DateTime.Now - s.Start).TotalMinutes;
            if (s.Percent <= 0d || (s.Percent < 2d && elapsed < 2d))
            {
                info = "(estimating remaining time ...)";
            }
            else
            {
                // For example, 10 minutes elapsed at 20 percent gives 10 / 20 * 80 = 40, shown as
                // "40 min(s)".
                int time = Convert.ToInt32((elapsed / s.Percent) * (100 - s.Percent));
                if (time < 1)
                {
                    info = "Almost Done";
                }
                else if (time < 60)
                {
                    info = time + " min(s)";
                }
                else if (time < 24 * 60)
                {
                    // Minutes are rounded down to a multiple of 5: 137 minutes gives "2 hour(s)
                    // and 15 min(s)".
                    info = (time / 60) + " hour(s) and " + ((int)(((double)(time % 60)) / 5) * 5) + " min(s)";
                }
                else
                {
                    // For 3000 minutes this gives 3000 / 1440 = 2 days and (3000 % 1440) / 60 = 2
                    // hours.
                    info = (time / 1440) + " day(s) and " + ((time % 1440) / 60) + " hour(s)";
                }
            }
            return info;
        }

        /// <summary>
        /// Builds a one-line-per-part log text: the exception message, the innermost message when
        /// there is an inner exception, and a comma-separated list of the file:line locations found
        /// in the stack trace.
        /// </summary>
        internal static string PrepareErrorMessage(Exception ex)
        {

            string[] drow = null;
            string[] srow = null;
            if (ex.StackTrace != null)
            {
                srow = ex.StackTrace.Split(new string[] { System.Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
            }
            else
            {
                srow = new string[0];
            }
            string msg = ex.Message;
            for (int j = 0; j < srow.Length; j++)
            {
                try
                {
                    drow = srow[j].Split(new string[] { ") in " }, 2, StringSplitOptions.RemoveEmptyEntries);
                    drow = drow[1].Split(new string[] { ":line " }, 2, StringSplitOptions.RemoveEmptyEntries);
                    srow[j] = FileUtils.GetFileName(drow[0]) + ":" + drow[1];
                }
                catch
                {
                    srow[j] = string.Empty;
                }
            }
            if (ex.InnerException != null)
            {
                msg += System.Environment.NewLine + "Base: " + ex.GetBaseException().Message;
            }
            msg += System.Environment.NewLine + "Stack: ";
            for (int j = 0; j < srow.Length; j++)
            {
                if (!StringUtils.IsEmpty(srow[j])) msg += srow[j] + ", ";
            }
            if (msg.EndsWith(", ")) msg = msg.Substring(0, msg.Length - 2);
            // When no location was found, the newline and the 7 characters of "Stack: " are
            // removed; the 9 assumes a two-character newline.
            if (msg.EndsWith(System.Environment.NewLine + "Stack: ")) msg = msg.Substring(0, msg.Length - 9);
            return msg;
        }
    }
}
