/*
 * Reads a dBase table through the Microsoft dBase ODBC driver and can append phonetic codes for
 * chosen text columns, both to the schema and to every row read. GetSchemaTable must run first: it
 * copies the table to a working file, opens the connection, stores the record count, opens the
 * data reader and builds SchemaTable, adding one read-only string row per requested column.
 * NextFeature then reads each record into CurrentRow and appends the encoded values in the same
 * order as those schema rows, Soundex columns before Daitch-Mokotoff ones, so the extra values
 * line up with the extra columns. Both methods share the base class members FileDataConnection,
 * FileDataReader, SchemaTable and CurrentRow.
 */
using System;
using System.Data;
using System.Data.Odbc;
using System.IO;

using VALREREL.ZenneLor.Common.Core.TextEncodings.Soundex;

namespace VALREREL.ZenneLor.Common.Databases.Dbf
{
    /// <summary>
    /// Extends DbfDataReader with optional computed phonetic columns; the base reader supplies the
    /// shared connection, reader and row state.
    /// </summary>
    public class DbfDataReaderAddSoundex : DbfDataReader
	{
        #region Properties
        /// <summary>
        /// Enables the Soundex columns; this has effect only together with a non-null
        /// SoundexColumns.
        /// </summary>
        private bool _IncludeSoundex;
        public bool IncludeSoundex
        {
            get { return _IncludeSoundex; }
            set { _IncludeSoundex = value; }
        }

        /// <summary>
        /// Source column names to encode with Soundex; each adds one "&lt;name&gt;_Soundex" column,
        /// in array order.
        /// </summary>
        private string[] _SoundexColumns;
        public string[] SoundexColumns
        {
            get { return _SoundexColumns; }
            set { _SoundexColumns = value; }
        }

        /// <summary>
        /// Enables the Daitch-Mokotoff columns; this has effect only together with a non-null
        /// SoundexDMColumns.
        /// </summary>
        private bool _IncludeSoundexDM;
        public bool IncludeSoundexDM
        {
            get { return _IncludeSoundexDM; }
            set { _IncludeSoundexDM = value; }
        }

        /// <summary>
        /// Source column names to encode with the Daitch-Mokotoff encoder; each adds one
        /// "&lt;name&gt;_SoundexDM" column after all Soundex columns.
        /// </summary>
        private string[] _SoundexDMColumns;
        public string[] SoundexDMColumns
        {
            get { return _SoundexDMColumns; }
            set { _SoundexDMColumns = value; }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Only stores the file name; nothing is opened until GetSchemaTable is called.
        /// </summary>
        public DbfDataReaderAddSoundex(string fileName)
            : base(fileName)
		{
		}
     #endregion

        /// <summary>
        /// Opens the data source as a side effect, so NextFeature depends on this having run.
        /// Returns null when the .dbf file does not exist.
        /// </summary>
        public override DataTable GetSchemaTable()
        {
            try
            {

                // The work runs once; later calls return the cached table, so changing the Soundex
                // properties afterwards leaves the schema unchanged.
                if (SchemaTable == null)
                {
                    // Builds the .dbf path from FileName's directory and base name, e.g.
                    // "C:\data\roads.shp" becomes "C:\data\roads.dbf".
                    string dbfFile = String.Format("{0}\\{1}.dbf", System.IO.Path.GetDirectoryName(FileName), System.IO.Path.GetFileNameWithoutExtension(FileName));

                    if (System.IO.File.Exists(dbfFile))
                    {
                        // The copy always goes to temp.dbf in the current directory and overwrites
                        // any earlier copy; both queries below use that fixed table name with the
                        // current directory as DBQ.
                        TempDbfFile = System.Environment.CurrentDirectory + "\\temp.dbf";
                        // Resets the source file's attributes to Normal before copying, and the
                        // copy is marked Temporary afterwards.
                        File.SetAttributes(dbfFile, FileAttributes.Normal);
                        System.IO.File.Copy(dbfFile, TempDbfFile, true);
                        File.SetAttributes(TempDbfFile, FileAttributes.Temporary);

                        FileDataConnection = new OdbcConnection(string.Format("DBQ={0};Driver={{Microsoft dBase Driver (*.dbf)}}; DriverId=277;FIL=dBase4.0", System.Environment.CurrentDirectory));

                        FileDataConnection.Open();

                        OdbcCommand cmd = new OdbcCommand();
                        // The count is taken before the reader opens and is stored for the base
                        // class as TotalRecordCount.
                        cmd.CommandText = "SELECT count(*) FROM [temp.dbf]";
                        cmd.Connection = (OdbcConnection)FileDataConnection;
                        TotalRecordCount = Convert.ToInt32(cmd.ExecuteScalar()); 

                        cmd = new OdbcCommand();
                        cmd.CommandText = "SELECT * FROM [temp.dbf]";
                        cmd.Connection = (OdbcConnection)FileDataConnection;
                        FileDataReader = cmd.ExecuteReader();

                        // The driver's own schema comes first; the computed columns are appended
                        // after it, matching the order in which NextFeature appends their values.
                        SchemaTable = FileDataReader.GetSchemaTable();
                    }

                    if (SchemaTable != null)
                    {
                        DataRow newRow = SchemaTable.NewRow();

                        if (IncludeSoundex && SoundexColumns!=null)
                        {
                            for (int i = 0; i < SoundexColumns.Length; i++)
                            {
                                string columnName = SoundexColumns[i];
                                newRow = SchemaTable.NewRow();
                                // For example, source column "NAME" gives schema column
                                // "NAME_Soundex", typed string and read-only.
                                newRow["ColumnName"] = columnName + "_Soundex";
                                newRow["ColumnOrdinal"] = 0;
                                newRow["DataType"] = typeof(string);
                                newRow["IsReadOnly"] = true;
                                SchemaTable.Rows.Add(newRow);
                            }
                        }
                        // Daitch-Mokotoff rows follow every Soundex row, so for the same source
                        // name "NAME_SoundexDM" comes after "NAME_Soundex".
                        if (IncludeSoundexDM && SoundexDMColumns != null)
                        {
                            for (int i = 0; i < SoundexDMColumns.Length; i++)
                            {
                                string columnName = SoundexDMColumns[i];
                                newRow = SchemaTable.NewRow();
                                newRow["ColumnName"] = columnName + "_SoundexDM";
                                newRow["ColumnOrdinal"] = 0;
                                newRow["DataType"] = typeof(string);
                                newRow["IsReadOnly"] = true;
                                SchemaTable.Rows.Add(newRow);
                            }
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                // Every failure is rethrown with a method prefix and the original as inner
                // exception.
                throw new Exception("Exception occured GetSchemaTable: " + exc.Message, exc);
            }
            return SchemaTable;
        }

  



        /// <summary>
        /// Returns false when the reader has no rows or is exhausted; otherwise CurrentRow holds
        /// the driver values followed by the encoded ones.
        /// </summary>
        public override bool NextFeature()
        {
            bool hasNext = true;

            try
            {

                // An empty table returns false at once, without touching CurrentRecordIndex or
                // CurrentRow.
                if (((OdbcDataReader)FileDataReader).HasRows)
                {
                    // The index is incremented before Read, so it also advances on the final call,
                    // when Read returns false.
                    CurrentRecordIndex++;
                    // Sized to the driver's field count only; the computed values are appended by
                    // growing copies below.
                    CurrentRow = new object[FileDataReader.FieldCount];
                    if (FileDataReader.Read())
                    {
                        FileDataReader.GetValues(CurrentRow);

                        // With 5 driver fields, SoundexColumns {"NAME","CITY"} and
                        // SoundexDMColumns {"NAME"}, the row grows 5→6→7→8 and indices 5, 6 and 7
                        // hold NAME_Soundex, CITY_Soundex and NAME_SoundexDM.
                        if (IncludeSoundex && SoundexColumns!=null)
                        {
                            for (int i = 0; i < SoundexColumns.Length; i++)
                            {
                               
                                SoundexEncoder soundexEncoder = new SoundexEncoder();
                                string columnName = SoundexColumns[i];
                                string soundexValue = GetString(GetOrdinal(columnName));
                                string soundexEncodedValue = SoundexEncoder.ComputeEncoding(soundexValue);
                                
                                // Each encoded value costs one new array one element longer, with
                                // the earlier values copied across.
                                object[] outputRow = new object[CurrentRow.Length + 1];
                                System.Array.Copy(CurrentRow, outputRow, CurrentRow.Length);
                                outputRow[outputRow.Length - 1] = soundexEncodedValue;
                                CurrentRow = outputRow;
                            }
                        }

                        if (IncludeSoundexDM && SoundexDMColumns != null)
                        {
                            for (int i = 0; i < SoundexDMColumns.Length; i++)
                            {

                                DMSoundexEncoder soundexEncoder = new DMSoundexEncoder();
                                string columnName = SoundexDMColumns[i];
                                string soundexValue = GetString(GetOrdinal(columnName));
                                string soundexEncodedValue = soundexEncoder.compute(soundexValue);

                                object[] outputRow = new object[CurrentRow.Length + 1];
                                System.Array.Copy(CurrentRow, outputRow, CurrentRow.Length);
                                outputRow[outputRow.Length - 1] = soundexEncodedValue;
                                CurrentRow = outputRow;
                            }
                        }

                    }
                    else
                    {
                        // Read returned false: the reader is past the last record.
                        hasNext = false;
                    }
                }
                else
                {
                    hasNext = false;
                }

            }
            catch (Exception exc)
            {
                throw new Exception("Exception occured in NextFeature: " + exc.Message, exc);
            }

            return hasNext;
        }


    }
}
