using System;
using System.IO;
using System.Data;
using System.Data.OleDb;

namespace VALREREL.ZenneLor.Common.Databases.Excel
{
	public class ExcelUtils
	{
        /// <summary>
        /// Returns null on any failure instead of throwing, so callers get null for both a missing
        /// file and a read error.
        /// </summary>
        public static string[] GetExcelSheetNames(string ExcelFilePath)
        {
            OleDbConnection objConn = null;
            DataTable dt = null;

            try
            {
                // Connection String.
                String connString = "Provider=Microsoft.Jet.OLEDB.4.0;" +
                  "Data Source=" + ExcelFilePath + ";Extended Properties=\"Excel 8.0;HDR=Yes;IMEX=1\";";

                // Create connection object by using the preceding connection string.
                objConn = new OleDbConnection(connString);
                // Open connection with the database.
                objConn.Open();
                // Get the data table containg the schema
                dt = objConn.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, null);

                if (dt == null)
                {
                    return null;
                }

                String[] excelSheets = new String[dt.Rows.Count];
                int i = 0;

                // Add the sheet name to the string array.
                foreach (DataRow row in dt.Rows)
                {
                    excelSheets[i] = row["TABLE_NAME"].ToString();
                    i++;
                }

                return excelSheets;
            }
            catch
            {
                return null;
            }
            finally
            {
                // Clean up.
                if (objConn != null)
                {
                    objConn.Close();
                    objConn.Dispose();
                }
                if (dt != null)
                {
                    dt.Dispose();
                }
            }
        }
        
        /// <summary>
        /// The sheet name is placed in brackets, so it must not itself contain a closing bracket.
        /// Callers pass names as returned by GetExcelSheetNames, which may already end in '$'.
        /// </summary>
        public static DataTable ReadExcelToDataTable(string ExcelFilePath, string sheetName)
        {
            // Connection String.
            String connString = "Provider=Microsoft.Jet.OLEDB.4.0;" +
              "Data Source=" + ExcelFilePath + ";Extended Properties=\"Excel 8.0;HDR=Yes;IMEX=1\";";

            // Create the data set and table
            string sql = "Select * from [" + sheetName + "]";


            // Create new OleDbDataAdapter that is used to build the DataSet
            // based on the preceding SQL SELECT statement and connection string.
            OleDbDataAdapter oleDbDataAdapter = new OleDbDataAdapter(sql, connString);

            DataTable dataTable = new DataTable();

            // Fill the DataSet.
            oleDbDataAdapter.Fill(dataTable);

            return dataTable;
        }

        public static DataTable ReadCSVToDataTable(string csvfile)
        {
            return ReadCSVToDataTable(csvfile, "Delimited");
        }

        /// <summary>
        /// The folder is the data source and the file name is the table, so the Jet text driver
        /// reads any file in that folder by name. Format is the FMT value, "Delimited" by default.
        /// </summary>
        public static DataTable ReadCSVToDataTable(string csvfile, string Format)
        {

            if (!File.Exists(csvfile))
            {
                throw new FileNotFoundException("CSV file not found");
            }

            string path = Path.GetFullPath(csvfile);
            string file = Path.GetFileName(path);
            string dir = Path.GetDirectoryName(path);

            //create the "database" connection string
            string connString = "Provider=Microsoft.Jet.OLEDB.4.0;" +
                "Data Source=\"" + dir + "\\\";" +
                "Extended Properties=\"text;HDR=Yes;FMT=" + Format + ";\";";

            //create the database query
            string query = "SELECT * FROM [" + file + "]";

            //create a DataTable to hold the query results
            DataTable dTable = new DataTable();

            //create an OleDbDataAdapter to execute the query
            OleDbDataAdapter dAdapter = new OleDbDataAdapter(query, connString);

            dAdapter.Fill(dTable);

            dAdapter.Dispose();

            return dTable;
        }






        /// <summary>
        /// A null sheet list from GetExcelSheetNames makes the foreach throw. Sheet names here are
        /// bracketed, as in ReadExcelToDataTable.
        /// </summary>
        public static DataSet ReadExcelToDataSet(string ExcelFilePath)
		{
			// Connection String.
			String connString = "Provider=Microsoft.Jet.OLEDB.4.0;" +
				"Data Source=" + ExcelFilePath + ";Extended Properties=\"Excel 8.0;HDR=Yes;IMEX=1\";" ;

			// Create the adapter to retrieve the data
			// (we will use an empty sql SELECT string for now).
			OleDbDataAdapter dataAdapter = new OleDbDataAdapter("", connString);

			// Create the data set and table
			DataSet dataSet = new DataSet();
			DataTable dataTable = null;

			// Build a string array from the excel sheets.
            string[] excelSheets = GetExcelSheetNames(ExcelFilePath);

			// Loop through all of the sheets
			foreach (string sheetName in excelSheets)
			{
				// Build the query string and fill the DataSet.
				dataTable = new DataTable();

				dataAdapter.SelectCommand.CommandText = "Select * from [" + sheetName + "]";
				dataAdapter.Fill(dataTable);
				dataSet.Tables.Add(dataTable);
			}

			return dataSet;
		}


	}
}
