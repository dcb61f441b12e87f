using System;
using System.IO;
using System.Data;
using System.Windows.Forms;
using VALREREL.ZenneLor.Common.Core.Databases;
using VALREREL.ZenneLor.Common.Databases.SchemaManagers;
using VALREREL.ZenneLor.Common.Databases.Odbc;
using VALREREL.ZenneLor.Common.Databases.SqlServer;
using VALREREL.ZenneLor.Common.Databases.QueryManagers;
using VALREREL.ZenneLor.Common.Utils.Strings;
using VALREREL.ZenneLor.Common.Utils.Databases;
using VALREREL.ZenneLor.Common.Diagnostics.TraceEvents;
using VALREREL.ZenneLor.Common.Databases.TypeConverters;
using VALREREL.ZenneLor.Common.Utils.Databases.TableDefinitions;
using VALREREL.ZenneLor.Common.Databases.ConnectionStringManagers;
using VALREREL.ZenneLor.Common.Core.Utils.Arrays;

namespace VALREREL.ZenneLor.Common.Databases.Shapefiles
{
    /// <summary>
    /// Schema access for a shapefile. ConnectionString is the path of the shapefile itself, and the
    /// columns are read over ODBC from the .dbf file next to it.
    /// </summary>
    public class ShapefileSchemaManager : AbstractSchemaManager
    {

        public ShapefileSchemaManager()
            : base()
        {
            DataProviderType = DataProviderType.ESRI;
            DatabaseType = DatabaseType.Shapefile;
            QueryManager = new QueryManager();
        }

        public ShapefileSchemaManager(string connectionString)
            : base()
        {
            DataProviderType = DataProviderType.ESRI;
            DatabaseType = DatabaseType.Shapefile;
            ConnectionString = connectionString;
            QueryManager = new QueryManager(DataProviderType, DatabaseType, ConnectionString);
        }

        public override void  CreateDatabase()
        {
            throw new NotImplementedException();
        }

        public override VALREREL.ZenneLor.Common.Utils.Databases.TableDefinitions.TableDefinition GetTableDefinition(string table)
        {
            throw new NotImplementedException();
        }

        public override void RemoveTableFromDatabase(string tableName)
        {
            throw new NotImplementedException();
        }

        public override void RemoveIndexFromTable(string tableName, string indexName)
        {
            throw new NotImplementedException();
        }

        public override void RemoveSpatialIndexFromTable(string tableName, string indexName)
        {
            throw new NotImplementedException();
        }
        
        public override void RemoveConstraintFromTable(string tableName, string constraintName)
        {
            throw new NotImplementedException();
        }
        
        /// <summary>
        /// Opens and closes the connection around the read.
        /// </summary>
        public override TableColumn[] GetColumns(string table)
        {
            return GetColumns(table, true);
        }

        /// <summary>
        /// Returns null if anything fails, because the catch swallows every exception and closes
        /// the connection. The finally block then runs the same close check again.
        /// </summary>
        public override TableColumn[] GetColumns(string table, bool shouldOpenAndClose)
        {

            TableColumn[] tableColumns = null;
            try
            {

                if (shouldOpenAndClose)
                {
                    Connection.Open();
                }

                // Builds the .dbf path from the directory and base name of ConnectionString, for
                // example "C:\\maps\\rivers.shp" becomes "C:\\maps\\rivers.dbf".
                string path = Path.GetDirectoryName(ConnectionString);
                string file = Path.GetFileNameWithoutExtension(ConnectionString);

                string dbfName = path + "\\" + file + ".dbf";

                ConnectionStringManager tmpConnectionStringManager = new ConnectionStringManager(DatabaseType.Dbf, dbfName, null, null, null, null);

                
                string dbfConnectionString = tmpConnectionStringManager.GetConnectionString(DataProviderType.Odbc);

                OdbcSchemaManager osm = new OdbcSchemaManager(dbfConnectionString);
            
                // A null table name is passed, so the ODBC manager reads the columns of the single
                // .dbf file the connection names.
                tableColumns = osm.GetColumns(null);

                // The shapeType and shapeKML columns are appended after the .dbf columns, in this
                // order, so they are always the last two entries.
                if (tableColumns != null)
                {
                    TableColumn tcShapeType = new TableColumn("shapeType", DatabaseSuperDataType.Text);
                    TableColumn tcShapeKML = new TableColumn("shapeKML", DatabaseSuperDataType.LongText);

                    tableColumns = ArrayUtils.Add(tableColumns, tcShapeType);
                    tableColumns = ArrayUtils.Add(tableColumns, tcShapeKML);

                }

            }
            catch (Exception)
            {
                if (shouldOpenAndClose)
                {
                    
                    if ((Connection != null) && (Connection.State != ConnectionState.Closed))
                    {
                        Connection.Close();
                    }
                }
            }
            finally
            {
                if (shouldOpenAndClose)
                {
                    
                    if ((Connection != null) && (Connection.State != ConnectionState.Closed))
                    {
                        Connection.Close();
                    }
                }
            }

            return tableColumns;
        }

       
        public override string BuildCreateTableStatement(TableDefinition tableDefinition)
        {
            throw new NotImplementedException();
           
        }

        public override string[] GetDatabases()
        {
            throw new NotImplementedException();
        }

        public override string[] GetDatabases(bool shouldOpenAndClose)
        {
            throw new NotImplementedException();
        }

        public override string[] GetDatabases(DatabaseNameListingOptions opt)
        {
            throw new NotImplementedException();
        }

        public override string[] GetDatabases(bool shouldOpenAndClose, DatabaseNameListingOptions opt)
        {
            throw new NotImplementedException();
        }

        public override DataTable GetDatabasesAsDataTable()
        {
            throw new NotImplementedException();
        }

        public override DataTable GetDatabasesAsDataTable(bool shouldOpenAndClose)
        {
            throw new NotImplementedException();
        }

        public override DataTable GetDatabasesAsDataTable(bool shouldOpenAndClose, DatabaseNameListingOptions opt)
        {
            throw new NotImplementedException();
        }

        public override string[] GetTables()
        {
            throw new NotImplementedException();
        }

        public override string[] GetTables(bool shouldOpenAndClose)
        {
            throw new NotImplementedException();
        }

        public override DataTable GetTablesAsDataTable()
        {
            throw new NotImplementedException();
        }

        public override DataTable GetTablesAsDataTable(bool shouldOpenAndClose)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// columnNames and dataTypes are paired by index, so dataTypes must be at least as long as
        /// columnNames. Each call ends in the overload that throws NotImplementedException.
        /// </summary>
        public override void AddColumnsToTable(string tableName, string[] columnNames, DatabaseSuperDataType[] dataTypes)
        {
           
            for (int i = 0; i < columnNames.Length; i++)
            {
                AddColumnToTable(tableName, columnNames[i], dataTypes[i]);
            }
        }

        public override void AddColumnToTable(string tableName, string columnName, DatabaseSuperDataType dataType)
        {
            AddColumnToTable(tableName, columnName, dataType, true, 0, 0);
        }

        public override void AddColumnToTable(string tableName, string columnName, DatabaseSuperDataType dataType, bool nullable, int maxLength, int precision)
        {
            throw new NotImplementedException();
        }

        public override string[] GetTableIndexes(string tableName)
        {
            throw new NotImplementedException();
        }

        public override string[] GetTableIndexes(string tableName, bool shouldOpenAndClose)
        {
            throw new NotImplementedException();
        }

        public override string[] GetTableSpatialIndexes(string tableName)
        {
            throw new NotImplementedException();
        }

        public override string[] GetTableSpatialIndexes(string tableName, bool shouldOpenAndClose)
        {
            throw new NotImplementedException();
        }

        public override string GetTableClusteredIndex(string tableName)
        {
            throw new NotImplementedException();
        }

        public override string GetTableClusteredIndex(string tableName, bool shouldOpenAndClose)
        {
            throw new NotImplementedException();
        }

    }
}
