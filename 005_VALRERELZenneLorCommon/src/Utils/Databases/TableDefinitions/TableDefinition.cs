/*
 * Describes a table by name, provider type, columns, indexes and statistics. FromDataTable builds
 * one from a DataTable. Each column not in an optional skip list has its .NET type turned into a
 * DatabaseSuperDataType through the converter for DataTable providers. Its name is passed through
 * DatabaseUtils.AsDbColumnName, and its default, null rule and maximum length are copied. The
 * result is tagged DataProviderType.DataTable, and the first unique column can optionally be
 * flagged as primary key.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;
using VALREREL.ZenneLor.Common.Databases.TypeConverters.DataProviderTypeConverters;
using VALREREL.ZenneLor.Common.Core.Databases;
using VALREREL.ZenneLor.Common.Core.Utils.Arrays;

namespace VALREREL.ZenneLor.Common.Utils.Databases.TableDefinitions
{
    public class TableDefinition
    {

        private TableColumn[] _TableColumns;
        private TableIndex[] _TableIndexes;
        private TableStatistic[] _TableStatistics;
        private string _Name;
        private DataProviderType _DataProviderType;

        public DataProviderType DataProviderType
        {
            get { return _DataProviderType; }
            set { _DataProviderType = value; }
        }
        

        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }

        public TableStatistic[] TableStatistics
        {
            get { return _TableStatistics; }
            set { _TableStatistics = value; }
        }

        public TableIndex[] TableIndexes
        {
            get { return _TableIndexes; }
            set { _TableIndexes = value; }
        }

        public TableColumn[] TableColumns
        {
            get { return _TableColumns; }
            set { _TableColumns = value; }
        }

        /// <summary>
        /// Name stays null with this constructor.
        /// </summary>
        public TableDefinition(DataProviderType dataProviderType)
        {
            DataProviderType = dataProviderType;
        }
        public TableDefinition(DataProviderType dataProviderType, string name)
        {
            DataProviderType = dataProviderType;
            // A null or empty name becomes "Table".
            if (!string.IsNullOrEmpty(name))
            {
                Name = name;
            }
            else
            {
                Name = "Table";
            }
        }
        /// <summary>
        /// Builds a new array one longer, copies the old entries in order and puts c last, so
        /// adding n columns copies on the order of n squared entries; c is appended even when null.
        /// </summary>
        public void AddTableColumn(TableColumn c)
        {
            if (TableColumns == null)
            {
                TableColumns = new TableColumn[0];
            }

            TableColumn[] tcs = new TableColumn[TableColumns.Length + 1];

            for (int i = 0; i < TableColumns.Length; i++)
            {
                tcs[i] = TableColumns[i];
            }
            tcs[tcs.Length - 1] = c;

            TableColumns = tcs;
        }

        public static TableDefinition FromDataTable(DataTable dataTable)
        {
            // Uses the DataTable's own TableName; a null dataTable throws here, outside the
            // wrapping try.
            return FromDataTable(dataTable, dataTable.TableName, null);
        }

        public static TableDefinition FromDataTable(DataTable dataTable, bool AssumeFirstUniqeColumnAsPrimaryKey)
        {
            return FromDataTable(dataTable, dataTable.TableName, null, AssumeFirstUniqeColumnAsPrimaryKey);

        }

        public static TableDefinition FromDataTable(DataTable dataTable, string tableName, string[] skipFields)
        {
            return FromDataTable(dataTable, tableName, skipFields,false);

        }

        public static TableDefinition FromDataTable(DataTable dataTable, string tableName, string[] skipFields, bool AssumeFirstUniqeColumnAsPrimaryKey)
        {

            TableDefinition td = null;

            try
            {
                // The flag is inverted into hasPriamryKey. When the flag is false, it starts true
                // and no column is flagged. When the flag is true, for columns A (not unique), B
                // (unique) and C (unique), only B becomes the primary key.
                bool hasPriamryKey = !AssumeFirstUniqeColumnAsPrimaryKey;

                DataColumnCollection dcs = dataTable.Columns;
                if (dcs != null)
                {
                    td = new TableDefinition(DataProviderType.DataTable, tableName);

                    for (int i = 0; i < dcs.Count; i++)
                    {
                        DataColumn dc = dcs[i];

                        TableColumn tc = null;

                        // A column is kept when there is no skip list or when ArrayUtils.Contains
                        // does not find its name in it; the check uses the DataTable's raw name,
                        // before AsDbColumnName changes it.
                        bool skipField = true;

                        if (skipFields != null)
                        {
                            if (!ArrayUtils.Contains(skipFields, dc.ColumnName, true))
                            {
                                skipField = false;
                            }
                        }
                        else
                        {
                            skipField = false;
                        }

                        if (!skipField)
                        {
                            VALREREL.ZenneLor.Common.Databases.TypeConverters.DataProviderTypeConverters.IDataProviderTypeConverterManager dpTypeConverter = VALREREL.ZenneLor.Common.Databases.TypeConverters.DataProviderTypeConverters.DataProviderTypeConverterManagerFactory.GetDataProviderTypeConverterManager(DataProviderType.DataTable);
                            VALREREL.ZenneLor.Common.Databases.TypeConverters.DatabaseSuperDataType dt = dpTypeConverter.ToSuperType(dc.DataType);
                            string clmnName = DatabaseUtils.AsDbColumnName(dc.ColumnName);
                            // MaxLength is -1 for columns with no length limit, and that value is
                            // passed on as is.
                            tc = new TableColumn(clmnName, dt, dc.DefaultValue, dc.AllowDBNull, dc.MaxLength);

                            if (dc.Unique)
                            {
                                if (!hasPriamryKey)
                                {
                                    tc.IsPrimaryKey = true;
                                    hasPriamryKey = true;
                                }
                            }
                        }

                        // A skipped column leaves tc null and adds nothing.
                        if (tc != null)
                        {
                            td.AddTableColumn(tc);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Any failure, including one from the type converter, is rethrown with its message
                // prefixed and the original kept as the inner exception.
                throw new Exception("Error getting table definition of datatable: " + e.Message, e);
            }

            // Returns null only when the column collection is null.
            return td;

        }

    }
}
