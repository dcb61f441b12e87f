using System;
using System.Data;
using VALREREL.ZenneLor.Common.Core.Databases;
using VALREREL.ZenneLor.Common.Core.Databases.BulkCopys;

namespace VALREREL.ZenneLor.Common.Databases.QueryManagers
{
    /// <summary>
    /// Runs SQL over one connection, command, reader, transaction and parameter array.
    /// </summary>
    public interface IQueryManager : IDisposable
    {
        DatabaseType DatabaseType { get; set; }
        IDbConnection Connection { get; set; }
        IDataReader DataReader { get; set; }
        DataProviderType ProviderType { get; set; }
        string ConnectionString { get; set; }
        IDbCommand Command { get; set; }
        IBulkCopy BulkCopy { get; set; }
        IDbTransaction Transaction { get; set; }
        IDbDataParameter[] Parameters { get; set; }

        void Open();
        void Close();
        void CreateParameters(int paramsCount);
        void AddParameters(int index, string paramName, object objValue);
        string BuildQueryBodyParameterText(string parameterName);
        string BuildQueryParameterText(string fieldName, string parameterName);
        void AddParameters(IDataParameterCollection parameters);
        void BeginTransaction();
        void CommitTransaction();
        IDataReader ExecuteReader(CommandType commandType, string commandText);
        IDataReader ExecuteReader(CommandType commandType, string commandText, bool shouldOpenAndClose);
        IDataReader ExecuteReader(CommandType commandType, string commandText, int commandTimeout, bool shouldOpenAndClose);
        void CloseReader();
        int ExecuteNonQuery(CommandType commandType, string commandText);
        int ExecuteNonQuery(CommandType commandType, string commandText, int commandTimeout);
        int ExecuteNonQuery(CommandType commandType, string commandText, bool shouldOpenAndClose);
        int ExecuteNonQueryEnd(IAsyncResult handle);
        IAsyncResult ExecuteNonQueryBegin(CommandType commandType, string commandText, int commandTimeout);
        IAsyncResult ExecuteDataTableBegin(CommandType commandType, string commandText, int commandTimeout);
        DataTable ExecuteDataTableEnd(IAsyncResult handle);
        int ExecuteNonQueryBatch(CommandType commandType, string commandText, int commandTimeout, bool shouldOpenAndClose);
        int ExecuteNonQuery(CommandType commandType, string commandText, int commandTimeout, bool shouldOpenAndClose);
        double ExecuteScalarDouble(CommandType commandType, string commandText);
        double ExecuteScalarDouble(CommandType commandType, string commandText, bool shouldOpenAndClose);
        double ExecuteScalarDouble(CommandType commandType, string commandText, int commandTimeout, bool shouldOpenAndClose);
        int ExecuteScalarInt(CommandType commandType, string commandText);
        int ExecuteScalarInt(CommandType commandType, string commandText, bool shouldOpenAndClose);
        int ExecuteScalarInt(CommandType commandType, string commandText, int commandTimeout, bool shouldOpenAndClose);
        DateTime ExecuteScalarDateTime(CommandType commandType, string commandText);
        DateTime ExecuteScalarDateTime(CommandType commandType, string commandText, bool shouldOpenAndClose);
        DateTime ExecuteScalarDateTime(CommandType commandType, string commandText, int commandTimeout, bool shouldOpenAndClose);
        string ExecuteScalarString(CommandType commandType, string commandText);
        string ExecuteScalarString(CommandType commandType, string commandText, bool shouldOpenAndClose);
        string ExecuteScalarString(CommandType commandType, string commandText, int commandTimeout, bool shouldOpenAndClose);
        bool ExecuteScalarBool(CommandType commandType, string commandText);
        bool ExecuteScalarBool(CommandType commandType, string commandText, bool shouldOpenAndClose);
        bool ExecuteScalarBool(CommandType commandType, string commandText, int commandTimeout, bool shouldOpenAndClose);
        object ExecuteScalar(CommandType commandType, string commandText);
        object ExecuteScalar(CommandType commandType, string commandText, bool shouldOpenAndClose);
        object ExecuteScalar(CommandType commandType, string commandText, int commandTimeout, bool shouldOpenAndClose);
        DataSet ExecuteDataSet(CommandType commandType, string commandText);
        DataSet ExecuteDataSet(CommandType commandType, string commandText, bool shouldOpenAndClose);
        DataSet ExecuteDataSet(CommandType commandType, string commandText, int commandTimeout, bool shouldOpenAndClose);
        DataTable ExecuteDataTable(CommandType commandType, string commandText);
        DataTable ExecuteDataTable(CommandType commandType, string commandText, bool shouldOpenAndClose);
        DataTable ExecuteDataTable(CommandType commandType, string commandText, int commnadTimeout, bool shouldOpenAndClose);
        void InsertDataRow(DataRow dataRow, string tableName);
        void InsertDataRow(DataRow dataRow, string tableName, bool shouldOpenAndClose);
        QueryManager Clone();
    }
}
