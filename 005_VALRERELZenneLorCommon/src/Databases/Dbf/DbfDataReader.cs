/*
 * Reads dBase rows through the ODBC dBase driver by copying the .dbf to temp.dbf in the working
 * directory and querying that copy. GetSchemaTable opens the connection, stores the row count in
 * TotalRecordCount and keeps the open reader in FileDataReader. It must therefore run before
 * NextFeature, which then fills CurrentRow one record at a time.
 */
using System;
using System.IO;
using System.Data.Odbc;
using VALREREL.ZenneLor.Common.Databases.DataReaders;
using System.Data;

namespace VALREREL.ZenneLor.Common.Databases.Dbf
{
    public abstract class DbfDataReader : AbstractDataReader
    {
        public DbfDataReader(string fileName)
            : base(fileName)
        {
            // ToLower makes the check case-insensitive, so DATA.DBF passes while data.csv throws.
            if (System.IO.Path.GetExtension(FileName).ToLower() != ".dbf")
            {
                throw new Exception("The filename must point to a .dbf file");
            }
        }

        #region Public Method(s)

        public override bool NextFeature()
        {
            bool ret = true;

            try
            {
                // HasRows is false for an empty table, so NextFeature returns false and leaves
                // CurrentRow as it was.
                if (((OdbcDataReader)FileDataReader).HasRows)
                {
                    // The index advances before Read, so it also moves on the call that finds no
                    // further row.
                    CurrentRecordIndex++;
                    // A fresh array per record means a CurrentRow kept by a caller is not
                    // overwritten by later reads.
                    CurrentRow = new object[FileDataReader.FieldCount];
                    if (FileDataReader.Read())
                    {
                        FileDataReader.GetValues(CurrentRow);
                    }
                    else
                    {
                        ret = false;
                    }
                }
                else
                {
                    ret = false;
                }
            }
            catch (Exception e)
            {
                throw new Exception("Exception occured in NextFeature: " + e.Message, e);
            }
            return ret;
        }

        public override System.Data.DataTable GetSchemaTable()
        {

            try
            {
                // The connection, count and reader are built once; later calls return the cached
                // table.
                if (SchemaTable == null)
                {
                    // Rebuilds the path with a lowercase .dbf extension in the same directory.
                    string path = string.Format("{0}\\{1}.dbf", Path.GetDirectoryName(FileName), Path.GetFileNameWithoutExtension(FileName));
                    if (File.Exists(path))
                    {
                        // The queries below run against this copy, which is overwritten on each
                        // first call, not against the source file.
                        TempDbfFile = Directory.GetCurrentDirectory() + @"\temp.dbf";
                        // Clearing the source's attributes first removes flags such as read-only
                        // before it is copied.
                        File.SetAttributes(path, FileAttributes.Normal);
                        File.Copy(path, TempDbfFile, true);
                        File.SetAttributes(TempDbfFile, FileAttributes.Temporary);

                        // DBQ points the driver at the current directory, where the copy was
                        // written.
                        FileDataConnection = new OdbcConnection(string.Format("DBQ={0};Driver={{Microsoft dBase Driver (*.dbf)}}; DriverId=277;FIL=dBase4.0", System.IO.Directory.GetCurrentDirectory()));
                        FileDataConnection.Open();
                        System.Data.Odbc.OdbcCommand command = new OdbcCommand();
                        command.CommandText = "SELECT count(*) FROM [temp.dbf]";
                        command.Connection = (OdbcConnection)FileDataConnection;
                        TotalRecordCount = Convert.ToInt32(command.ExecuteScalar());
                        command = new OdbcCommand();
                        command.CommandText = "SELECT * FROM [temp.dbf]";
                        command.Connection = (OdbcConnection)FileDataConnection;
                        FileDataReader = command.ExecuteReader();
                        SchemaTable = FileDataReader.GetSchemaTable();
                    }


                }
            }
            catch (Exception e)
            {
                throw new Exception("Exception occured GetSchemaTable: " + e.Message, e);
            }

            // Returns null when the file is missing, since nothing above sets SchemaTable in that
            // case.
            return SchemaTable;

        }
        #endregion

    }
}
