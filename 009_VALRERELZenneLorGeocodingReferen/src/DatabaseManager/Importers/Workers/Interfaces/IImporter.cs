/*
 * Declares the shared state and operations of an importer. The state covers progress, per-slot row
 * objects and query managers, the last error message and its repeat count, the round-robin slot
 * index and the UID matcher. DatabaseImporter shows the call order: Run calls CreateOutputTables,
 * GetRecordCount and GetDataReader, then starts ReadAndInsertRecord on worker threads, passing a
 * parameter set as an object.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using VALREREL.ZenneLor.Common.Databases.QueryManagers;
using VALREREL.ZenneLor.Geocoding.ReferenceData.DatabaseManager.Importers.Results;
using VALREREL.ZenneLor.Geocoding.ReferenceData.DataStructure;
using System.Data;
using System.Data.Odbc;


namespace VALREREL.ZenneLor.Geocoding.ReferenceData.DatabaseManager.Importers.Workers.Interfaces
{
    public interface IImporter
    {
        ImporterProgressReport Status { get; set; }
        AbstractReferenceDataRow[] DataRow { get; set; }
        string PMsg { get; set; }
        string LocalUID { get; set; }
        string Msg { get; set; }
        QueryManager[] QueryManagers  { get; set; }
        int MCount { get; set; }
        int TId { get; set; }

        UIDMatcherTable UIDMatching { get; set; }

        ReferenceDataConfiguration Input { get; set; }
        BackgroundWorker Worker { get; set; }
        TraceSource Trace { get; set; }
        string AltTempCreated { get; set; }
        OdbcConnection Conn { get; set; }

        ImporterResult Run();

        void CreateOutputTables();
        void ReadAndInsertRecord(object o);
        void ReadAndInsertRecordAlt(Object o);
        int GetRecordCount(string FileName);
        String GetRemainingTime(ImporterProgressReport s);
        IDataReader GetDataReader(Object[] parameters);
    }
}
