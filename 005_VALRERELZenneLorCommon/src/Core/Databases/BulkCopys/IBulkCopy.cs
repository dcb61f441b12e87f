using System;
using System.Data;
using System.Data.SqlClient;
using VALREREL.ZenneLor.Common.Core.Databases;
using VALREREL.ZenneLor.Common.Databases.QueryManagers;

namespace VALREREL.ZenneLor.Common.Core.Databases.BulkCopys
{
    /// <summary>
    /// Copies rows into a destination table in bulk.
    /// </summary>
    public interface IBulkCopy : IDisposable
    {
        event SqlRowsCopiedEventHandler SqlRowsCopied;
        bool ShouldAbortOnError { get; set; }
        int BatchSize { get; set; }
        int BulkCopyTimeout { get; set; }
        string DestinationTableName { get; set; }
        int NotifyAfter { get; set; }
        SqlBulkCopyColumnMappingCollection ColumnMappings { get; }
        IDbConnection Connection { get; set; }
        SqlBulkCopyOptions SqlBulkCopyOptions { get; set; }
        IDbTransaction Transaction { get; set; }
        DatabaseType DatabaseType { get; set; }
        IQueryManager QueryManager { get; set; }

        void Close();
        void GenerateColumnMappings();
        void GenerateColumnMappings(string[] excludeColumns);
        void WriteToServer(DataRow[] rows);
        void WriteToServer(DataTable dataTable);
        void WriteToServer(IDataReader dataReader);
        void WriteToServer(DataTable dataTable, DataRowState dataRowState);
    }
}
