/*
 * Loads rows into a SQL Server table through SqlBulkCopy, while the base class holds the
 * destination, batch size, timeout and notify settings. GenerateColumnMappings reads the
 * destination's non-computed columns from INFORMATION_SCHEMA and maps each one to a source column
 * of the same name. Each WriteToServer overload opens the connection, copies the base settings
 * onto the SqlBulkCopy, writes, and closes the connection again, so the connection is expected to
 * be closed between calls. Failures come back as a new Exception carrying the original message
 * text.
 */
using System;
using System.Text;
using System.Data.SqlClient;
using System.Data;
using VALREREL.ZenneLor.Common.Databases;
using VALREREL.ZenneLor.Common.Utils.Databases;
using VALREREL.ZenneLor.Common.Core.Databases.BulkCopys;

namespace VALREREL.ZenneLor.Common.Core.Databases.SqlServer
{
    public class SqlServerBulkCopy : AbstractBulkCopy
    {
        private SqlBulkCopy _SqlBulkCopy;

        public SqlBulkCopy SqlBulkCopy
        {
            get { return _SqlBulkCopy; }
            set { _SqlBulkCopy = value; }
        }

        /// <summary>
        /// The SqlBulkCopy is bound to the same connection held in Connection, which is why each
        /// write opens that connection first: SqlBulkCopy needs it open when given an external
        /// connection.
        /// </summary>
        public SqlServerBulkCopy(DatabaseType databaseType, SqlConnection conn)
        {
            DatabaseType = databaseType;
            Connection = conn;

            SqlBulkCopy = new SqlBulkCopy(conn);

        }

        /// <summary>
        /// Closes only the SqlBulkCopy; the connection is already closed by the end of each write.
        /// </summary>
        public override void Close()
        {
            SqlBulkCopy.Close();

        }

        public override void GenerateColumnMappings()
        {
            GenerateColumnMappings(null);

        }

        public override void GenerateColumnMappings(string[] excludeColumns)
        {
            try
            {
                // Opening here means the connection must be closed on entry, since opening an open
                // SqlConnection throws.
                Connection.Open();
                string sql = "SELECT COLUMN_NAME,COLUMNPROPERTY(OBJECT_ID(@tableName),COLUMN_NAME,'IsComputed')AS 'IsComputed' FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_SCHEMA = 'dbo' AND TABLE_NAME = @tableName";

                SqlCommand cmd = new SqlCommand(sql, (SqlConnection)Connection);
                // A null destination name is sent as empty text, so the query returns no columns
                // and no mappings are added.
                cmd.Parameters.AddWithValue("@tableName", DestinationTableName ?? string.Empty);
                SqlDataReader dr = cmd.ExecuteReader();
                while (dr.Read())
                {
                    int isComputed = dr.GetInt32(1);
                    // Computed columns are skipped because SQL Server does not accept inserted
                    // values for them.
                    if (isComputed != 1)
                    {

                        if (excludeColumns != null)
                        {
                            string sqlColumnName = dr.GetString(0);
                            bool shouldInlcude = true;
                            for (int i = 0; i < excludeColumns.Length; i++)
                            {
                                // The exclusion match ignores case, so excluding "id" also drops a
                                // column named "ID".
                                if (string.Compare(excludeColumns[i], sqlColumnName, true) == 0)
                                {
                                    shouldInlcude = false;
                                    break;
                                }
                            }
                            if (shouldInlcude)
                            {
                                // Source and destination names are the same, so the source must
                                // carry columns named as in the table. Mappings are appended and
                                // never cleared, so a second call adds them again.
                                SqlBulkCopy.ColumnMappings.Add(sqlColumnName, sqlColumnName);
                            }

                        }
                        else
                        {
                            string sqlColumnName = dr.GetString(0);

                            SqlBulkCopy.ColumnMappings.Add(sqlColumnName, sqlColumnName);

                        }
                    }
                }
                dr.Close();

            }
            catch (Exception e)
            {
                Connection.Close();
                string msg = "Error occured GereratingColumnMappings: " + e.Message;
                throw new Exception(msg);
            }
            finally
            {
                // Closing an already closed SqlConnection does nothing, so closing in both catch
                // and finally causes no error.
                Connection.Close();
            }
        }

        public override void WriteToServer(DataRow[] rows)
        {
            try
            {
                Connection.Open();
                // Each write reapplies the settings; the SqlRowsCopied handler is taken off before
                // it is added, so each notification is raised once however many writes ran.
                InitSqlBulkCopy();
                SqlBulkCopy.WriteToServer(rows);
            }
            catch (Exception e)
            {
                Connection.Close();
                string msg = "Error occured WriteToServer: " + e.Message;
                throw new Exception(msg);
            }
            finally
            {
                Connection.Close();
            }
        }

        public override void WriteToServer(DataTable dataTable)
        {
            try
            {
                Connection.Open();
                InitSqlBulkCopy();
                SqlBulkCopy.WriteToServer(dataTable);
            }
            catch (Exception e)
            {
                Connection.Close();
                string msg = "Error occured WriteToServer: " + e.Message;
                throw new Exception(msg);
            }
            finally
            {
                Connection.Close();
            }
        }

        public override void WriteToServer(IDataReader dataReader)
        {
            try
            {
                Connection.Open();
                InitSqlBulkCopy();
                SqlBulkCopy.WriteToServer(dataReader);
            }
            catch (Exception e)
            {
                Connection.Close();
                string msg = "Error occured WriteToServer: " + e.Message;
                throw new Exception(msg);
            }
            finally
            {
                Connection.Close();
            }
        }

        public override void WriteToServer(DataTable dataTable, DataRowState dataRowState)
        {
            try
            {
                Connection.Open();
                InitSqlBulkCopy();
                SqlBulkCopy.WriteToServer(dataTable, dataRowState);
            }
            catch (Exception e)
            {
                Connection.Close();
                string msg = "Error occured WriteToServer: " + e.Message;
                throw new Exception(msg);
            }
            finally
            {
                Connection.Close();
            }
        }

        /// <summary>
        /// Copies the base settings onto the SqlBulkCopy just before each write, so changes made
        /// between writes take effect. The destination is always put in the dbo schema, the same
        /// schema the mapping query reads.
        /// </summary>
        private void InitSqlBulkCopy()
        {

            SqlBulkCopy.BatchSize = BatchSize;
            SqlBulkCopy.BulkCopyTimeout = BulkCopyTimeout;
            SqlBulkCopy.DestinationTableName = "[dbo]." + DatabaseUtils.AsDbTableName(DestinationTableName, true, false);
            SqlBulkCopy.NotifyAfter = NotifyAfter;
            SqlBulkCopy.SqlRowsCopied -= new SqlRowsCopiedEventHandler(sqlBulkCopy_SqlRowsCopied);
            SqlBulkCopy.SqlRowsCopied += new SqlRowsCopiedEventHandler(sqlBulkCopy_SqlRowsCopied);
        }

        /// <summary>
        /// Passes each progress notification on to the base class's OnSqlRowsCopied.
        /// </summary>
        void sqlBulkCopy_SqlRowsCopied(object sender, SqlRowsCopiedEventArgs e)
        {
            OnSqlRowsCopied(sender, e);
        }
    }
}
