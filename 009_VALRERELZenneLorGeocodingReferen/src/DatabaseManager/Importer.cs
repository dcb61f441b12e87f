/*
 * Supplies the import's shared helpers. Two small carrier types pass one work item to a thread: a
 * file id, either a shapefile record or raw row values, an exception slot and a thread id. A
 * progress report object holds the percent, the remaining-time text and partial counts, and turns
 * them into a multi-line status message. Importer's static methods list shapefiles under a folder,
 * estimate the remaining time and condense exceptions into one line. Its private methods open a
 * dBASE table over ODBC, first copying long-named files to a temp.dbf, and record that copy and
 * the open connection in instance fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using SQLSpatialTools;
using System.IO;
using VALREREL.ZenneLor.Geocoding.ReferenceData.DataStructure;
using SQLSpatialTools.Mappers;
using VALREREL.ZenneLor.Geocoding.ReferenceData.DatabaseManager.Importers.Results;
using VALREREL.ZenneLor.Common.Utils.Directories;
using Microsoft.SqlServer.Types;
using VALREREL.ZenneLor.Common.Utils.Databases;
using Tellelin.Esri;
using VALREREL.ZenneLor.Common.Utils.Strings;
using VALREREL.ZenneLor.Common.Utils.Files;
using System.Data.Odbc;
using System.Diagnostics;
using VALREREL.ZenneLor.Common.Databases.QueryManagers;
using VALREREL.ZenneLor.Common.Databases.SchemaManagers;
using VALREREL.ZenneLor.Common.Databases.SchemaManagers.Tables.Columns;
using VALREREL.ZenneLor.Common.Diagnostics.TraceEvents;
using VALREREL.ZenneLor.Common.Core.Databases;
using VALREREL.ZenneLor.Common.Databases.QueryBuilders.SelectQueries.TableExpressions;
using VALREREL.ZenneLor.Common.Databases.SchemaManagers.Tables;
using VALREREL.ZenneLor.Common.Databases.QueryBuilders;

namespace VALREREL.ZenneLor.Geocoding.ReferenceData.DatabaseManager
{
    /// <summary>
    /// One work item for the main tables: the source file id, one shapefile record, the thread slot
    /// that handles it, and Ex, which stays null unless processing fails.
    /// </summary>
    public class ImporterThreadIO
    {
        public int FileID;
        public ShapefileRecord Record;
        public Exception Ex;
        public int ThreadID;

        public ImporterThreadIO(int fileID, ShapefileRecord rec, int threadID)
        {
            FileID = fileID;
            Record = rec;
            ThreadID = threadID;
            Ex = null;
        }

        /// <summary>
        /// Sets both ids to -1 and the record to null, so an unassigned item can be told apart from
        /// a real one.
        /// </summary>
        public ImporterThreadIO()
            : this(-1, null, -1)
        {
        }
    }

    /// <summary>
    /// This works like ImporterThreadIO but carries a raw object[] of row values instead of a
    /// parsed shapefile record.
    /// </summary>
    public class ImporterThreadIOAlt
    {
        public int FileID;
        public object[] Records;
        public Exception Ex;
        public int ThreadID;

        public ImporterThreadIOAlt(int fileID, object[] rec, int threadID)
        {
            FileID = fileID;
            Records = rec;
            ThreadID = threadID;
            Ex = null;
        }

        public ImporterThreadIOAlt()
            : this(-1, null, -1)
        {
        }
    }

    /// <summary>
    /// Progress snapshot. Percent is meant to run from 0 to 100, and Start is the reference time
    /// that remaining-time estimates measure from. PrematureResult carries running counts while the
    /// import is still going.
    /// </summary>
    public class ImporterPregressReport
    {
        public double Percent;
        public string Message = string.Empty;
        public string RemTime = string.Empty;
        public DateTime Start = DateTime.MinValue;
        public string ProcessingFile = string.Empty;
        public ImporterResult PrematureResult;
        
        public int CompletedPercent
        {
            get
            {
                // Convert.ToInt32 rounds to the nearest integer, with ties going to the even
                // number: 49.5 becomes 50, but 50.5 also becomes 50.
                return Convert.ToInt32(Percent);
            }
        }

        /// <summary>
        /// Message comes first, then one line each for remaining time, percent with two decimals
        /// and current file. A line of counts is added only when PrematureResult is set.
        /// </summary>
        public override string ToString()
        {
            string s = Message;
            s += Environment.NewLine + "Remaining Time: " + RemTime;
            s += Environment.NewLine + "Percent Completed: " + Percent.ToString("F2");
            s += Environment.NewLine + "Processing File: " + ProcessingFile;
            if (PrematureResult != null)
            {
                s += Environment.NewLine + "processed records: " + PrematureResult.ProcessedRecordCount;
                s += ", record fails: " + PrematureResult.Fails;
                s += ", insert queries: " + PrematureResult.ProcessedInsertCount;
                s += ", processed files: " + PrematureResult.ProcessedFileCount;
            }
            return s;
        }
    }

    public class Importer
    {
        private ReferenceDataConfiguration input;
        private BackgroundWorker worker;
        private TraceSource trace;
        private string AltTempCreated;
        private OdbcConnection conn;

        public Importer(ReferenceDataConfiguration theInput, BackgroundWorker theWorker, TraceSource theTrace)
        {
            input = theInput;
            worker = theWorker;
            trace = theTrace;
            AltTempCreated = null;
            conn = null;
        }

        /// <summary>
        /// Searches the folder and all its subfolders, and returns two lists: main shapefile paths
        /// first, alternative ones second. Each path loses its first folder.Length characters,
        /// which works because Directory.GetFiles returns paths that begin with the folder string
        /// it was given. For example, folder "C:\data" and file "C:\data\a\x.shp" give "\a\x.shp":
        /// the leading separator stays when the folder has no trailing backslash.
        /// </summary>
        public static List<string>[] GetShapefilenamesFromFolder(string folder, string pattern, string altPattern)
        {
            #region temporary
            List<string> n = new List<string>();
            List<string> alters = new List<string>();
            List<string> shapes2 = new List<string>();
            List<string> alters2 = new List<string>();
            int len = folder.Length;

            //get the main shapefiles
            n.AddRange(Directory.GetFiles(folder, pattern, SearchOption.AllDirectories));
            //get the list of shapefiles for alternative addresses
            if (!string.IsNullOrEmpty(altPattern))
            {
                // With a null or empty altPattern, the alternative list stays empty and the main
                // list is left unfiltered.
                alters.AddRange(Directory.GetFiles(folder, altPattern, SearchOption.AllDirectories));
            }
            //the main shapefiles must not include the alternative shapefiles
            n.RemoveAll(delegate (string a)
            {
                return alters.Contains(a);
            });
            n.ForEach(delegate (string a)
            {
                shapes2.Add(a.Substring(len));
            });
            alters.ForEach(delegate (string a)
            {
                alters2.Add(a.Substring(len));
            });
            #endregion temporary

            //return these 2 lists
            return new List<string>[] { shapes2, alters2 };
        }

        /// <summary>
        /// Extrapolates linearly from the time spent so far: minutes left = elapsed / percent ×
        /// (100 − percent). For example, 10 minutes elapsed at 25% gives 10/25×75 = 30 "min(s)". At
        /// 0% or below, or when both the percent and the elapsed minutes are under 2, only a
        /// placeholder is returned, because early figures swing too much.
        /// </summary>
        protected static string GetRemainingTime(ImporterPregressReport s)
        {
            string time = "";
            double span = (DateTime.Now - s.Start).TotalMinutes; //minutes
            if (s.Percent <= 0 || (s.Percent < 2 && span < 2))
            {
                time = "(estimating remaining time ...)";
            }
            else
            {
                int min = Convert.ToInt32((span / s.Percent) * (100 - s.Percent));
                if (min < 1)
                {
                    time = "Almost Done";
                }
                else if (min < 60)
                {
                    time = min + " min(s)";
                }
                else if (min < 24 * 60)
                {
                    // Under a day, minutes are rounded down to a multiple of 5 with integer
                    // division: 137 minutes gives 2 hours and 17/5×5 = 15 minutes.
                    time = (min / 60) + " hour(s) and " + ((min % 60) / 5) * 5 + " min(s)";
                }
                else
                {
                    // Over a day, the minutes are dropped: 1500 minutes gives 1500/60/24 = 1 day
                    // and (1500 % 1440)/60 = 1 hour.
                    time = (min / 60 / 24) + " day(s) and " + ((min % (24 * 60)) / 60) + " hour(s)";
                }
            }
            return time;
        }
        /// <summary>
        /// Builds one string from the exception message, the innermost exception's message when
        /// there is an inner exception, and the stack frames shortened to "file:line" and joined
        /// with ", ". A frame without source information has no ") in " part, so indexing words[1]
        /// throws; the catch then blanks that frame, and the join skips it.
        /// </summary>
        internal static string PrepareErrorMessage(Exception ex)
        {
            string[] words = null;
            string[] stk;
            if (ex.StackTrace != null)
            {
                stk = ex.StackTrace.Split(new string[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
            }
            else
            {
                stk = new string[0];
            }
            string msg = ex.Message;
            for (int i = 0; i < stk.Length; i++)
            {
                try
                {
                    words = stk[i].Split(new string[] { ") in " }, 2, StringSplitOptions.RemoveEmptyEntries);
                    words = words[1].Split(new string[] { ":line " }, 2, StringSplitOptions.RemoveEmptyEntries);
                    stk[i] = FileUtils.GetFileName(words[0]) + ":" + words[1];
                }
                catch
                {
                    stk[i] = string.Empty;
                }
            }
            if (ex.InnerException != null)
            {
                msg += Environment.NewLine + "Base: " + ex.GetBaseException().Message;
            }
            msg += Environment.NewLine + "Stack: ";
            for (int i = 0; i < stk.Length; i++)
            {
                if (!StringUtils.IsEmpty(stk[i]))
                {
                    msg += stk[i] + ", ";
                }
            }
            if (msg.EndsWith(", "))
            {
                msg = msg.Substring(0, (msg.Length - 2));
            }
            // When no frame survives, the trailing newline and "Stack: " are cut off. The 9
            // characters equal "Stack: " plus a two-character Environment.NewLine, as on Windows.
            if (msg.EndsWith(Environment.NewLine + "Stack: "))
            {
                msg = msg.Substring(0, msg.Length - 9);
            }
            return msg;
        }
        /// <summary>
        /// Opens a reader over the .dbf file that sits beside the given file. The result depends on
        /// the state this leaves behind: the connection stays open in conn for the reader's
        /// lifetime, and a second call overwrites conn and the shared temp.dbf.
        /// </summary>
        private OdbcDataReader GetDataReaderDBF(string FileName)
        {
            string temp = null;
            // EndsWith is case-sensitive, so "roads.shp" and "roads.DBF" both become
            // "<dir>\roads.dbf".
            if (!FileName.EndsWith(".dbf"))
            {
                FileName = string.Format("{0}\\{1}.dbf", Path.GetDirectoryName(FileName), Path.GetFileNameWithoutExtension(FileName));
            }
            if (!File.Exists(FileName)) throw new System.IO.FileNotFoundException("File not found: " + FileName);

            // Base names longer than eight characters (the dBASE 8.3 limit) are copied to temp.dbf
            // in the current directory, replacing any earlier copy. AltTempCreated records the
            // copy's path, and the copy is marked Temporary.
            if (Path.GetFileNameWithoutExtension(FileName).Length > 8)
            {
                temp = Directory.GetCurrentDirectory() + "\\temp.dbf";
                if (File.Exists(temp))
                {
                    File.Delete(temp);
                }
                File.SetAttributes(FileName, FileAttributes.Normal);
                File.Copy(FileName, temp, true);
                AltTempCreated = temp;

                File.SetAttributes(temp, FileAttributes.Temporary);
            }
            else
            {
                temp = FileName;
            }

            // The dBASE driver treats the folder (DBQ) as the database and each file as a table.
            // In the bracketed table name, "]" is doubled so the name can't end the brackets
            // early.
            conn = new OdbcConnection(@"DBQ=" + Path.GetDirectoryName(temp) + @"\;Driver={Microsoft dBASE Driver (*.dbf)};DriverId=277;FIL=dBase4.0");

            OdbcCommand cmd = new OdbcCommand();
            cmd.CommandText = "SELECT * FROM [" + Path.GetFileNameWithoutExtension(temp).Replace("]", "]]") + "]";
            cmd.Connection = conn;
            conn.Open();
            return cmd.ExecuteReader();
        }

        /// <summary>
        /// Prepares the file the same way as GetDataReaderDBF, with the same temp.dbf copy and
        /// overwrite of conn. It returns the table's row count and closes the connection itself.
        /// </summary>
        private int GetRecordCount(string FileName)
        {
            int count = -1;
            string temp = null;
            if (!FileName.EndsWith(".dbf"))
            {
                FileName = string.Format("{0}\\{1}.dbf", Path.GetDirectoryName(FileName), Path.GetFileNameWithoutExtension(FileName));
            }
            if (!File.Exists(FileName)) throw new System.IO.FileNotFoundException("File not found: " + FileName);

            if (Path.GetFileNameWithoutExtension(FileName).Length > 8)
            {
                temp = Directory.GetCurrentDirectory() + "\\temp.dbf";
                if (File.Exists(temp))
                {
                    File.Delete(temp);
                }
                File.SetAttributes(FileName, FileAttributes.Normal);
                File.Copy(FileName, temp, true);
                AltTempCreated = temp;

                File.SetAttributes(temp, FileAttributes.Temporary);
            }
            else
            {
                temp = FileName;
            }

            conn = new OdbcConnection(@"DBQ=" + Path.GetDirectoryName(temp) + @"\;Driver={Microsoft dBASE Driver (*.dbf)};DriverId=277;FIL=dBase4.0");

            OdbcCommand cmd = new OdbcCommand();
            cmd.CommandText = "SELECT count(*) FROM [" + Path.GetFileNameWithoutExtension(temp).Replace("]", "]]") + "]";
            cmd.Connection = conn;
            conn.Open();
            count = Convert.ToInt32(cmd.ExecuteScalar());
            conn.Close();
            return count;
        }
    }
}
