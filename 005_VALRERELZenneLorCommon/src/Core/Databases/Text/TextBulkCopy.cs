/*
 * Writes a DataTable to a delimited text file at FileLocation, named after DestinationTableName
 * with Extension as the file suffix. The rows, row-state and data-reader overloads of
 * WriteToServer each first build a DataTable and then pass it to the DataTable overload, which
 * does all the writing. In that overload every cell is written as its string form, with Seperator
 * between columns and a newline after each row. Only columns whose CLR type maps to a text super
 * type are wrapped in TextQualifier. Column mappings are not used, and Close touches only an OleDb
 * connection given to the constructor.
 */
using System;
using System.Data;
using System.Data.OleDb;
using VALREREL.ZenneLor.Common.Core.Databases.BulkCopys;
using VALREREL.ZenneLor.Common.Databases;
using VALREREL.ZenneLor.Common.Databases.DataTables;
using VALREREL.ZenneLor.Common.Databases.TypeConverters;
using VALREREL.ZenneLor.Common.Databases.QueryManagers;
using VALREREL.ZenneLor.Common.Core.Databases;
using System.IO;

namespace VALREREL.ZenneLor.Common.Core.Databases.Text
{
    public class TextBulkCopy : AbstractBulkCopy
    {
        #region Properties
        private string _TextQualifier = null;
        public string TextQualifier
        {
            get { return _TextQualifier; }
            set { _TextQualifier = value; }
        }
        private string _Seperator = null;
        public string Seperator
        {
            get { return _Seperator; }
            set { _Seperator = value; }
        }
        private string _Extension = null;
        public string Extension
        {
            get { return _Extension; }
            set { _Extension = value; }
        }
        private string _FileLocation = null;
        public string FileLocation
        {
            get { return _FileLocation; }
            set { _FileLocation = value; }
        }
        private bool _FirstRowHeader = false;
        public bool FirstRowHeader
        {
            get { return _FirstRowHeader; }
            set { _FirstRowHeader = value; }
        }
        public string DestinationFilePath
        {
            // For example, FileLocation "exports", DestinationTableName "Orders" and Extension
            // "csv" give "exports\Orders.csv" on Windows.
            get { return Path.Combine(this.FileLocation, this.DestinationTableName + "." + this.Extension); }
        }
        #endregion

        #region Constructors
        public TextBulkCopy()
        {
        }

        public TextBulkCopy(DatabaseType databaseType)
        {
            this.DatabaseType = databaseType;

        }

        public TextBulkCopy(DatabaseType databaseType, OleDbConnection conn)
        {
            this.DatabaseType = databaseType;
            this.Connection = conn;
            // The query manager is built from the connection's own connection string, so conn must
            // not be null here.
            QueryManager = new QueryManager(VALREREL.ZenneLor.Common.Core.Databases.DataProviderType.OleDb, this.DatabaseType, this.Connection.ConnectionString);
        }
        #endregion

        #region Implemented Abstract Methods

        public override void GenerateColumnMappings()
        {
            // Columns are written by position in table order, so no mapping is kept.
            ColumnMappings = null;
        }

        public override void GenerateColumnMappings(string[] excludeColumns)
        {
            ColumnMappings = null;
        }

        /// <summary>
        /// Each write opens and closes its own file, so only a connection given to the
        /// constructor is left to close.
        /// </summary>
        public override void Close()
        {
            if (Connection != null && Connection.State != ConnectionState.Closed)
            {
                Connection.Close();
            }
        }

#endregion


        #region Exposed Methods
        /// <summary>
        /// The rows are written as a table of their own table's columns; no rows give an empty
        /// file.
        /// </summary>
        public override void WriteToServer(DataRow[] rows)
        {
            // Clone copies only the schema, so the new table starts empty, and ImportRow then adds
            // copies of the rows' values and states.
            DataTable dataTable = rows.Length > 0 ? rows[0].Table.Clone() : new DataTable();
            foreach (DataRow row in rows)
            {
                dataTable.ImportRow(row);
            }
            WriteToServer(dataTable);
        }

        public override void WriteToServer(DataTable dataTable, DataRowState dataRowState)
        {
            // DataViewRowState gives Unchanged, Added, Deleted and Modified (current) the values
            // DataRowState gives them, so only rows in that state are written.
            DataTable selected = dataTable.Clone();
            foreach (DataRow row in dataTable.Select(null, null, (DataViewRowState)dataRowState))
            {
                selected.ImportRow(row);
            }
            WriteToServer(selected);
        }

        public override void WriteToServer(IDataReader dataReader)
        {
            DataTable dataTable = new DataTable();
            // Load reads the reader through to its end, building columns from the reader's schema
            // before the rows are written.
            dataTable.Load(dataReader);
            WriteToServer(dataTable);
        }

        public override void WriteToServer(DataTable dataTable)
        {
            try
            {
                string destinationFilePath = DestinationFilePath;

                // Passing false overwrites any file already at that path rather than appending to
                // it.
                StreamWriter sw = new StreamWriter(destinationFilePath, false);
                if (FirstRowHeader)
                {
                    // Column names are wrapped in the qualifier whenever one is set, whatever the
                    // column's type.
                    for (int j = 0; j < dataTable.Columns.Count; j++)
                    {
                        if (j > 0)
                        {
                            sw.Write(Seperator);
                        }

                        if (!string.IsNullOrEmpty(TextQualifier))
                        {
                            sw.Write(TextQualifier);
                        }


                        sw.Write(dataTable.Columns[j].ColumnName);

                        if (!string.IsNullOrEmpty(TextQualifier))
                        {
                            sw.Write(TextQualifier);

                        }
                    }
                    sw.Write(Environment.NewLine);
                }


                for (int i = 0; i < dataTable.Rows.Count; i++)
                {


                    for (int j = 0; j < dataTable.Columns.Count; j++)
                    {

                        Type t = dataTable.Columns[j].DataType;

                        // The column's CLR type is mapped to a super type so that the quoting
                        // decision below does not depend on the provider.
                        DataTableTypeConverter dtc = new DataTableTypeConverter();
                        DatabaseSuperDataType dt = dtc.ToSuperType(t);
                        // Convert.ToString turns DBNull into an empty string, so null cells become
                        // empty fields.
                        string val = Convert.ToString(dataTable.Rows[i][j]);
                        if (!string.IsNullOrEmpty(TextQualifier))
                        {
                            // Embedded qualifiers are doubled for every column, even for columns
                            // that are not wrapped: with a qualifier of " the value a"b becomes
                            // a""b.
                            val = val.Replace(TextQualifier, TextQualifier + TextQualifier);
                        }


                        if (j > 0)
                        {
                            sw.Write(Seperator);
                        }

                        bool isText = DatabaseDataTypes.IsTextType(dt);
                        // With the qualifier " and Seperator ",", a row ("Bob", 5) with a text
                        // column and a numeric column is written as "Bob",5.
                        bool addQualifier = (!string.IsNullOrEmpty(TextQualifier)) && isText;

                        if (addQualifier)
                        {
                            sw.Write(TextQualifier);
                        }


                        sw.Write(val);

                        if (addQualifier)
                        {
                            sw.Write(TextQualifier);
                        }

                    }
                    sw.Write(Environment.NewLine);


                }
                sw.Flush();
                sw.Close();
            }
            catch (Exception e)
            {


                // Any failure, including one from opening the file, is rethrown with a prefixed
                // message and the original exception as the inner exception.
                throw new Exception("An error occured in textBulkCopy: " + e.Message, e);
            }
        }
        #endregion
    }
}
