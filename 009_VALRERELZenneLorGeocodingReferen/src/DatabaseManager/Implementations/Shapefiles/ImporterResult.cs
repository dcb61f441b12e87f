/*
 * Plain carriers for an import run. ImporterResult accumulates counts and the final status.
 * ImporterThreadIO and ImporterThreadIOAlt each carry one unit of work with its file and thread
 * ids and a slot for an exception. ImporterProgressReport snapshots progress and can embed a
 * partial ImporterResult. Apart from display formatting they hold no logic, and every field is
 * public and mutable, so the owner of an instance updates it directly.
 */
using System;
using VALREREL.ZenneLor.Common.Core.Databases;
using VALREREL.ZenneLor.Common.Exceptions.Databases;
using VALREREL.ZenneLor.Common.Diagnostics.TraceEvents;
using VALREREL.ZenneLor.Common.Specialized.Addresses.PennyLane.DatabaseManager.Implementations.Points.Bases;
using VALREREL.ZenneLor.Common.Databases.QueryBuilders;
using System.Data.SqlClient;
using System.IO;
using VALREREL.ZenneLor.Common.Utils.Strings;
using VALREREL.ZenneLor.Common.Utils.Directories;
using VALREREL.ZenneLor.Common.Utils.Databases;
using Tellelin.Esri;
using Microsoft.SqlServer.Server;
using Microsoft.SqlServer.Types;
using Tellelin.Shp2Kml;
using VALREREL.ZenneLor.Common.Core.Strings.Lists;
using VALREREL.ZenneLor.Common.Geographics.Shapes.Polygons;
using VALREREL.ZenneLor.Common.Core.Geometries;
using VALREREL.ZenneLor.Common.Core.Geographics.Features.Points;
using VALREREL.ZenneLor.Common.Geographics.ClauseFilter;
using VALREREL.ZenneLor.Common.Databases.Connections;
using VALREREL.ZenneLor.Common.Core.Databases.Vendors;
using VALREREL.ZenneLor.Common.Databases.Constants;
using VALREREL.ZenneLor.Common.Databases.NoSql;
using VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.Components.Calculators;
using VALREREL.ZenneLor.Common.Addresses;
using VALREREL.ZenneLor.Common.Core.Databases.Geocoders;
using VALREREL.ZenneLor.Common.Geographics.PolygonCalculators;
using VALREREL.ZenneLor.Common.Databases.QueryBuilders.Select;
using VALREREL.ZenneLor.Common.Addresses.Standardizing.StandardizedAddressComponents;
using VALREREL.ZenneLor.Geocoding.ReferenceData.DataStructure;
using VALREREL.ZenneLor.Common.Census;
using VALREREL.ZenneLor.Geocoding.ReferenceData.AddressMatching.Matchers;
using VALREREL.ZenneLor.Geocoding.ReferenceData.Core;
using VALREREL.ZenneLor.Common.Core.Addresses.VectorData.MatchRunners;
using Tellelin.Shp2Kml.Exceptions;
using VALREREL.ZenneLor.Common.Diagnostics.Performance;
using VALREREL.ZenneLor.Common.Core.Databases.SchemaManagers.ColumnNames;
using VALREREL.ZenneLor.Common.Core.Databases.SchemaManagers;
using VALREREL.ZenneLor.Common.Core.Databases.SchemaManagers.Columns;
using VALREREL.ZenneLor.Common.Core.Diagnostics.TraceEvents;
using VALREREL.ZenneLor.Common.Databases.SchemaManagers;

namespace VALREREL.ZenneLor.Geocoding.ReferenceData.DatabaseManager.Implementations.Shapefiles
{
    public class ImporterResult
    {
        /// <summary>
        /// Nothing in this class keeps the counters consistent with one another; each is set
        /// independently by whoever fills the result.
        /// </summary>
        public int Fails = 0;
        public int ProcessedInsertCount = 0;
        public int ProcessedFileCount = 0;
        public int ProcessedRecordCount = 0;
        public string Message = string.Empty;
        public bool CriticalError = false;
        public bool Canceled = false;

        public override string ToString()
        {
            string ret = string.Empty;

            // CriticalError takes precedence over Canceled: when both are set, only the
            // critical-error header appears, and Message is printed in no other case.
            if (CriticalError)
            {
                ret = "A critical error occurred and process ended:" + Environment.NewLine + Message;
            }
            else if (Canceled)
            {
                ret = "Process canceled.";
            }
            else
            {
                ret = "Process ended successfully.";
            }

            // The counts are appended for every outcome, so a canceled or failed run still reports
            // how far it got.
            ret += Environment.NewLine + "Number of processed records: " + ProcessedRecordCount;
            ret += Environment.NewLine + "Number of record fails: " + Fails;
            ret += Environment.NewLine + "Number of insert queries: " + ProcessedInsertCount;
            ret += Environment.NewLine + "Number of processed files: " + ProcessedFileCount;

            return ret;
        }
    }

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
            // Ex starts as null, so an item reads as error-free until something assigns an
            // exception.
            Ex = null;
        }

        /// <summary>
        /// The parameterless form uses -1 for both ids and carries no record.
        /// </summary>
        public ImporterThreadIO()
            : this(-1, null, -1)
        {
        }
    }

    /// <summary>
    /// Same shape as ImporterThreadIO, except that the work item is a raw object array of values
    /// instead of a ShapefileRecord.
    /// </summary>
    public class ImporterThreadIOAlt
    {
        public int FileID;
        public object[]  Records;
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

    public class ImporterProgressReport
    {
        public string Message = string.Empty;
        public double Percent = 0.0;
        public string RemTime = string.Empty;
        public DateTime Start = DateTime.MinValue;
        public string ProcessingFile = string.Empty;
        public ImporterResult PrematureResult = null;

        public int CompletedPercent
        {
            get
            {
                // Convert.ToInt32 rounds half to even rather than truncating, so 12.5 becomes 12
                // and 13.5 becomes 14.
                return Convert.ToInt32(Percent);
            }
        }

        public override string ToString()
        {
            string ret = Message;
            ret += Environment.NewLine + "Remaining Time: " + RemTime;
            // F2 prints two decimals, e.g. 37.456 shows as 37.46.
            ret += Environment.NewLine + "Percent Completed: " + Percent.ToString("F2");
            ret += Environment.NewLine + "Processing File: " + ProcessingFile;

            // PrematureResult is optional; when set, its four counts are appended on a single
            // line.
            if (PrematureResult != null)
            {
                ret += Environment.NewLine + "processed records: " + PrematureResult.ProcessedRecordCount;
                ret += ", record fails: " + PrematureResult.Fails;
                ret += ", insert queries: " + PrematureResult.ProcessedInsertCount;
                ret += ", processed files: " + PrematureResult.ProcessedFileCount;
            }

            return ret;
        }
    }


}
