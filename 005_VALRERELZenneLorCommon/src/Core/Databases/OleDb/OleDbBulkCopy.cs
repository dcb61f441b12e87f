/*
 * Copies rows into a destination table over OleDb by running one parameterized INSERT per row.
 * Rows come from a DataRow array, a DataTable (optionally filtered by row state) or an
 * IDataReader, and both DataTable overloads end in the row-array path. Each write opens the
 * QueryManager built in the constructor, rebuilds its parameters for every row and closes it again
 * whether the write succeeds or fails. Column mappings are never used, so every source column is
 * written under its converted name.
 */
using System;
using System.Data;
using System.Data.OleDb;

using VALREREL.ZenneLor.Common.Core.Databases.BulkCopys;
using VALREREL.ZenneLor.Common.Databases.QueryManagers;
using VALREREL.ZenneLor.Common.Utils.Databases;

namespace VALREREL.ZenneLor.Common.Core.Databases.OleDb
{

	public class OleDbBulkCopy : AbstractBulkCopy
	{

		#region Constructors

		protected OleDbBulkCopy()
			: base()
		{
		}

		public OleDbBulkCopy(DatabaseType databaseType, OleDbConnection conn)
			: base()
		{

			this.DatabaseType = databaseType;
			this.Connection = conn;
			// The QueryManager gets only the connection string, not conn itself, so Close checks
			// and shuts both connections.
			QueryManager = new QueryManager(DataProviderType.OleDb, DatabaseType, Connection.ConnectionString);

		}


		#endregion

		#region Methods

		public override void Close()
		{
			// State is checked first, so a connection that is already closed is left as it is.
			if (Connection != null)
			{
				if (Connection.State != ConnectionState.Closed)
				{
					Connection.Close();
				}
			}
			if (QueryManager != null)
			{
				if (QueryManager.Connection != null)
				{
					if (QueryManager.Connection.State != ConnectionState.Closed)
					{
						QueryManager.Close();
					}
				}
			}
		}

		public override void GenerateColumnMappings()
		{
			// Both overloads clear the mappings; the write methods take the column names straight
			// from the source.
			this.ColumnMappings = null;
		}

		public override void GenerateColumnMappings(string[] excludeColumns)
		{
			this.ColumnMappings = null;
		}

		public override void WriteToServer(DataRow[] rows)
		{
			string sql = "";
			string c = "";
			string v = "";

			try
			{
				QueryManager.Open();
				for (int i = 0; i < rows.Length; i++)
				{
					sql = "";
					c = "";
					v = "";

					// Parameters are recreated for each row with one slot per column, and
					// AddParameters fills slot j, so values from one row never reach the next.
					QueryManager.CreateParameters(rows[i].Table.Columns.Count);

					for (int j = 0; j < rows[i].Table.Columns.Count; j++)
					{
						if (j != 0)
						{
							c += ",";
							v += ",";
						}
						string colName = rows[i].Table.Columns[j].ColumnName;
						colName = DatabaseUtils.AsDbColumnName(colName);

						c += colName;

						object val = rows[i][j];

						// If AsDbColumnName leaves columns A and B unchanged, c becomes "A,B" and
						// v becomes "@A,@B".
						v += "@" + colName;

						QueryManager.AddParameters(j, "@" + colName, val);

					}

					// Closing brackets in the table name are doubled so it stays one bracketed
					// identifier, e.g. "a]b" becomes "[a]]b]"; a null name gives "[]".
					sql += " INSERT INTO [" + (DestinationTableName ?? "").Replace("]", "]]") + "]";
					sql += " (" + c + ")";
					sql += " VALUES";
					sql += " (" + v + ")";

					// A failing row stops the loop, and rows before it have already been sent as
					// separate commands.
					object t = QueryManager.ExecuteNonQuery(CommandType.Text, sql, false);

				}
			}
			catch (Exception exc)
			{
				if (QueryManager != null)
				{
					if (QueryManager.Connection.State != ConnectionState.Closed)
					{
						QueryManager.Close();
					}
				}
				// The original exception is kept as the inner exception, and its message is added
				// to the new one.
				throw new Exception("An exception occurred in WriteToServer: " + exc.Message, exc);
			}
			finally
			{
				// The query manager is only closed, not disposed, so a later write opens it again;
				// Close and Dispose of this bulk copy release it.
				if (QueryManager != null)
				{
					if (QueryManager.Connection.State != ConnectionState.Closed)
					{
						QueryManager.Close();
					}
				}
			}

		}



		public override void WriteToServer(DataTable dataTable)
		{
			DataRow[] rows = new DataRow[dataTable.Rows.Count];
			// The rows are copied into an array so the DataRow[] overload does the work.
			dataTable.Rows.CopyTo(rows, 0);
			WriteToServer(rows);
		}

		public override void WriteToServer(DataTable dataTable, DataRowState dataRowState)
		{
			// DataViewRowState gives Unchanged, Added, Deleted and Modified (current) the values
			// DataRowState gives them, so only rows in that state are written.
			WriteToServer(dataTable.Select(null, null, (DataViewRowState)dataRowState));
		}

		public override void WriteToServer(IDataReader dataReader)
		{
			try
			{
				string sql = "";
				string c = "";
				string v = "";

				QueryManager.Open();

				// A null reader opens and closes the query manager without writing anything.
				if (dataReader != null)
				{
					while (dataReader.Read())
					{
						sql = "";
						c = "";
						v = "";
						// The column names and the number of parameters come from each read row,
						// so the INSERT is rebuilt row by row as in the DataRow path.
						QueryManager.CreateParameters(dataReader.FieldCount);

						for (int i = 0; i < dataReader.FieldCount; i++)
						{
							if (i != 0)
							{
								c += ",";
								v += ",";
							}

							string colName = dataReader.GetName(i);
							colName = DatabaseUtils.AsDbColumnName(colName);

							c += colName;

							object val = dataReader.GetValue(i);

							v += "@" + colName;

							QueryManager.AddParameters(i, "@" + colName, val);

						}
						sql += " INSERT INTO [" + DestinationTableName + "]";
						sql += " (" + c + ")";
						sql += " VALUES";
						sql += " (" + v + ")";

						QueryManager.ExecuteNonQuery(CommandType.Text, sql, false);
					}
				}

			}
			catch (Exception exc)
			{
				if (QueryManager != null)
				{
					if (QueryManager.Connection.State != ConnectionState.Closed)
					{
						QueryManager.Close();
					}
				}
				throw new Exception("An exception occurred in WriteToServer: " + exc.Message, exc);
			}
			finally
			{
				if (QueryManager != null)
				{
					if (QueryManager.Connection.State != ConnectionState.Closed)
					{
						QueryManager.Close();
					}
				}
			}
		}

		#endregion
	}
}
