/*
 * Opens and inspects ODBC sources read through a text driver: each file in a directory acts as a
 * table. GetConnection builds an unopened connection whose DBQ is the directory of a file.
 * GetTextAsDataTable reads a whole file into a DataTable. GetFieldNames returns a table's column
 * names, using the driver's schema in a 32-bit process and reading the file's first line in a
 * 64-bit one.
 */
using System;
using System.IO;
using System.Data;
using System.Collections;
using System.Data.Odbc;
using VALREREL.ZenneLor.Common.Utils.Files;

namespace VALREREL.ZenneLor.Common.Databases.Odbc
{
	public class OdbcUtils
	{
		#region Database Connection



		#region DatabaseIsValid

		/// <summary>
		/// Tests a connection by opening it, and returns true only if Open succeeds. A connection
		/// opened here is closed before returning. A null conn throws inside the try block, is
		/// caught, and gives false.
		/// </summary>
		public static bool DatabaseIsValid(OdbcConnection conn)
		{
			bool rtn = false;
			try
			{
				conn.Open();
				rtn = true;
			}
			catch (Exception)
			{
				if (conn != null && conn.State == ConnectionState.Open)
				{
					conn.Close();
				}
			}
			finally
			{
				if (rtn && conn != null)
				{
					conn.Close();
				}
			}

			return rtn;
		}
		#endregion

		#region GetTextAsDataTable

		public static DataTable GetTextAsDataTable(string file)
		{
			FileInfo finfo = new FileInfo(file);

			// The file name becomes a bracket-quoted table name with any ] doubled, so a.b]c.csv
			// becomes [a.b]]c.csv].
			string sqlStatement = "select * from [" + finfo.Name.Replace("]", "]]") + "]";
			// DBQ is the file's directory, and the table named in the query is the file itself.
			OdbcDataAdapter da = new OdbcDataAdapter(sqlStatement, "Driver={" + Drivers.Text + "};DBQ=" + finfo.DirectoryName);
			DataTable dt = new DataTable();

			da.Fill(dt);
			return dt;
		}

		#endregion

		#region GetConnection

		public static OdbcConnection GetConnection(string database)
		{
			OdbcConnection connection = null;

			try
			{
				if (FileUtils.FileExists(database))
				{
					// The connection string uses only the file's directory. The connection is
					// returned unopened, so callers must open it.
					string connString = "Driver={" + Drivers.Text + "};DBQ=" + FileUtils.GetDirectoryPath(database);
					connection = new OdbcConnection(connString);
				}
				else
				{
					throw new Exception("Requested database does not exist: " + database);
				}
			}
			catch (Exception e)
			{
				if (connection != null)
				{
					connection.Close();
				}
				string msg = "Error getting ole database connection: " + e.Message;
				// Both the missing-file case and any other failure are rethrown with this prefix
				// and the original exception as the inner exception.
				throw new Exception(msg, e);
			}

			return connection;
		}
		#endregion

		#endregion

		#region Field Utils

		#region GetFieldNames

		public static ArrayList GetFieldNames(OdbcConnection conn, string tableName, bool shouldOpenAndClose)
		{
			ArrayList fields = new ArrayList();
			try
			{
				try
				{
					// A pointer size of 4 bytes means a 32-bit process, so this choice depends on
					// how the process runs, not on the data. The 32-bit branch uppercases the
					// names, while the 64-bit branch returns them as written in the file.
					if (IntPtr.Size == 4)
					{
						// 32 bit
						if (shouldOpenAndClose)
						{
							conn.Open();
						}
						DataTable schemaTable = conn.GetSchema("Columns", new string[] { null, null, tableName, null });
						for (int i = 0; i < schemaTable.Rows.Count; i++)
						{
							// Column 3 of the "Columns" schema row holds the column name, and it
							// is uppercased. The schema is restricted to tableName.
							fields.Add(schemaTable.Rows[i].ItemArray[3].ToString().ToUpper());
						}
					}
					else
					{
						// 64 bit
						StreamReader reader = File.OpenText(conn.ConnectionString.Substring(4 + conn.ConnectionString.IndexOf("DBQ=")) + tableName);
						// The file path is the connection string's DBQ value followed directly by
						// tableName. The names are the first line split on commas, with no
						// handling of quoted commas.
						string s = reader.ReadLine();
						string[] colnames = s.Split(new char[] {','});
						reader.Close();

						for (int i = 0; i < colnames.Length; i++)
						{
							fields.Add(colnames[i]);
						}
					}
				}
				catch (Exception e)
				{
					if (shouldOpenAndClose)
					{
						conn.Close();
					}
					string msg = "Error getting field names: " + e.Message;
					throw new Exception(msg, e);
				}
			}
			finally
			{
				if (shouldOpenAndClose)
				{
					conn.Close();
				}
			}
			return fields;
		}
		#endregion    

		#region GetFieldNames

		/// <summary>
		/// Builds its own connection and lets the three-argument overload open and close it. Errors
		/// are wrapped again, so a failure message begins with the prefix twice.
		/// </summary>
		public static ArrayList GetFieldNames(string databasePath, string tableName)
		{
			ArrayList results = null;

			try
			{
				OdbcConnection connection = GetConnection(databasePath);
				results = GetFieldNames(connection, tableName, true);

			}
			catch (Exception e)
			{
				string msg = "Error getting field names: " + e.Message;
				throw new Exception(msg, e);
			}

			return results;
		}

		#endregion  

		#endregion
	}
}
