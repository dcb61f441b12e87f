/*
 * Schema manager for text-file tables. Most queries return null, and only adding columns is
 * implemented. To add columns it reads the whole table into a DataTable through QueryManager,
 * appends the new columns, and rewrites the file as quoted comma-separated text. The folder comes
 * from the DataSource of the base-class Connection, which must be an OdbcConnection or
 * OleDbConnection that matches DataProviderType, or the cast fails.
 */
using System;
using System.Data;
using System.Data.Odbc;
using System.Data.OleDb;
using System.IO;
using VALREREL.ZenneLor.Common.Core.Databases;
using VALREREL.ZenneLor.Common.Databases.SchemaManagers;
using VALREREL.ZenneLor.Common.Databases.QueryManagers;
using VALREREL.ZenneLor.Common.Databases.Text;
using VALREREL.ZenneLor.Common.Databases.SqlServer;
using VALREREL.ZenneLor.Common.Databases.TypeConverters;
using VALREREL.ZenneLor.Common.Utils.Databases;
using VALREREL.ZenneLor.Common.Utils.Databases.TableDefinitions;

namespace VALREREL.ZenneLor.Common.Databases.Text
{
    public class TextSchemaManager : AbstractSchemaManager
    {
        /// <summary>
        /// ConnectionString and DataProviderType are assigned before QueryManager is built, because
        /// the QueryManager is created from those values.
        /// </summary>
        public TextSchemaManager(DataProviderType dataProviderType, string connectionString)
        {
            ConnectionString = connectionString;
            DatabaseType = DatabaseType.Text;
            DataProviderType = dataProviderType;
            QueryManager = new QueryManager(DataProviderType, DatabaseType, ConnectionString);
        }

        /// <summary>
        /// Table definitions are not available for text data, so callers must handle null from this
        /// method and from the other lookups below.
        /// </summary>
        public override TableDefinition GetTableDefinition(string table)
        {
            return null;
        }

        public override  TableColumn[] GetColumns(string table)
        {
            return null;
        }

        public override TableColumn[] GetColumns(string table, bool shouldOpenAndClose)
        {
            return null;
        }

        public override string BuildCreateTableStatement(TableDefinition tableDefinition)
        {
            return null;
        }

        public override void AddColumnsToTable(string tableName, string[] columnNames, VALREREL.ZenneLor.Common.Databases.TypeConverters.DatabaseSuperDataType[] dataTypes)
        {
            try
            {

                string filename = "";
                // The connection's DataSource is used as a folder, and the table name is used as
                // the file name inside it. For example, DataSource C:\data and table orders.csv
                // give C:\data\orders.csv.
                switch (DataProviderType)
                {
                    case DataProviderType.Odbc:
                        filename = ((OdbcConnection)Connection).DataSource;
                        break;

                    case DataProviderType.OleDb:
                        filename = ((OleDbConnection)Connection).DataSource;
                        break;

                    default:
                        throw new Exception("Unsupported text DataProviderType: " + DataProviderType);
                }
              
               
             

                // The existing rows are read before the file is overwritten. A ] in the name is
                // doubled, so a]b becomes [a]]b].
                DataTable dataTable = QueryManager.ExecuteDataTable(CommandType.Text, "select * from [" + tableName.Replace("]", "]]") + "]", true);
                // Names and types are paired by index, so dataTypes must be at least as long as
                // columnNames. A name that already exists makes Columns.Add throw
                // DuplicateNameException.
                for (int i = 0; i < columnNames.Length; i++)
                {
                    Type dataType = DatabaseDataTypes.DatabaseSuperDataTypeAsSystemType(dataTypes[i]);
                    DataColumn col = new DataColumn(columnNames[i], dataType);
                    dataTable.Columns.Add(col);
                }

                // Passing false for append truncates the file, so the whole table is rewritten
                // from the DataTable.
                StreamWriter streamWriter = new StreamWriter(Path.Combine(filename, tableName), false);

                #region column headers
                // Each header is wrapped in quotes and separated by commas, with quotes inside a
                // name left as they are.
                for (int i = 0; i < dataTable.Columns.Count; i++)
                {
                    if (i > 0)
                    {
                        streamWriter.Write(",");
                    }
                    streamWriter.Write("\"");
                    streamWriter.Write(dataTable.Columns[i].ColumnName);
                    streamWriter.Write("\"");
                }
                streamWriter.Write(Environment.NewLine);
                #endregion

                #region rows
                for (int i = 0; i < dataTable.Rows.Count; i++)
                {
                    for (int j = 0; j < dataTable.Columns.Count; j++)
                    {
                        // New columns hold DBNull in every existing row, and Convert.ToString
                        // turns that into an empty string, which is written as "". A quote in a
                        // value is doubled, so He said "hi" is written as "He said ""hi""".
                        string val = Convert.ToString(dataTable.Rows[i][j]);
                        val = val.Replace("\"", "\"\"");
                        if (j > 0)
                        {
                            streamWriter.Write(",");
                        }
                        streamWriter.Write("\"");
                        streamWriter.Write(val);
                        streamWriter.Write("\"");
                    }
                    streamWriter.Write(Environment.NewLine);
                }
                #endregion
                
               streamWriter.Flush();
               streamWriter.Close();
               


            }
            catch (Exception exc)
            {
                // The original exception is kept as the inner exception. When called through
                // AddColumnToTable, the message carries this prefix twice.
                string msg = "Error adding column to table: " + exc.Message;
                throw new Exception(msg, exc);
            }

        }

        public override void AddColumnToTable(string tableName, string columnName, VALREREL.ZenneLor.Common.Databases.TypeConverters.DatabaseSuperDataType dataType)
        {
            // Defaults to a nullable column with maxLength and precision of 0.
            AddColumnToTable(tableName, columnName, dataType, true, 0, 0);
        }

        public override void AddColumnToTable(string tableName, string columnName, VALREREL.ZenneLor.Common.Databases.TypeConverters.DatabaseSuperDataType dataType, bool nullable, int maxLength, int precision)
        {

            try
            {
                string dataTypeAsString = DatabaseTypeConverter.GetTypeAsString(dataType);
                string[] columnNames = new string[] { columnName };
                VALREREL.ZenneLor.Common.Databases.TypeConverters.DatabaseSuperDataType[] dataTypes = new VALREREL.ZenneLor.Common.Databases.TypeConverters.DatabaseSuperDataType[] { dataType };
                // A single column is sent through the multi-column path, so the rewritten file
                // records only column names and text values.
                AddColumnsToTable(tableName, columnNames, dataTypes);

            }
            catch (Exception exc)
            {
                string msg = "Error adding column to table: " + exc.Message;
                throw new Exception(msg, exc);
            }

        }

        /// <summary>
        /// Listing databases is not supported for text sources, and this returns null.
        /// </summary>
        public override string[] GetDatabases()
        {
            return null;
        }

        public override string[] GetDatabases(bool shouldOpenAndClose)
        {
            return null;
        }

        /// <summary>
        /// Listing tables is not supported here either, and this returns null in every overload,
        /// including the DataTable forms.
        /// </summary>
        public override string[] GetTables()
        {
            return null;
        }

        public override string[] GetTables(bool shouldOpenAndClose)
        {
            return null;
        }

        public override DataTable GetTablesAsDataTable()
        {
            return null;
        }

        public override DataTable GetTablesAsDataTable(bool shouldOpenAndClose)
        {
            return null;
        }
    }
}
