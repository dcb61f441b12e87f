/*
 * Turns a DataTable into simple outputs. One is an array of its column names. The other is a text
 * dump with the column and row counts, a header of column names and one line of values per row.
 */
using System;
using System.Data;
using System.Text;

namespace VALREREL.ZenneLor.Common.Core.Data.DataTables
{
    public class DataTableUtils
    {

        /// <summary>
        /// Returns null, not an empty array, when the table is null or has no columns; otherwise
        /// the names come in column order.
        /// </summary>
        public static string[] GetColumns(DataTable dataTable)
        {
            string[] columns = null;

            if (dataTable != null)
            {
                if (dataTable.Columns.Count > 0)
                {
                    columns = new string[dataTable.Columns.Count];
                    for (int i = 0; i < dataTable.Columns.Count; i++)
                    {
                        columns[i] = dataTable.Columns[i].ColumnName;
                    }
                }
            }
            return columns;
        }


        public static string DisplayDataTable(DataTable t) {
           
			StringBuilder sb = new StringBuilder();
	        // Print out the name of each column. 

	        sb.AppendFormat("\n Number of columns in Data Table: {0}", t.Columns.Count);
			sb.AppendFormat("\n Number of rows in Data Table: {0}", t.Rows.Count);
			sb.AppendFormat("\n ");
		    foreach(DataColumn col in t.Columns) {
				sb.Append(col.ColumnName + " : ");
		    }
	        sb.AppendFormat("\n ===============================================================================");
	        // Print out the column values for each row. 
			foreach(DataRow row in t.Rows) {
				sb.AppendFormat("\n");
				
			    // Each value is followed by " : "; null and DBNull values add only that separator,
			    // since both turn into empty text.
			    foreach (Object value in row.ItemArray) {
				    sb.Append(value + " : ");
			    }
				sb.AppendFormat("\n");
	        }
            return sb.ToString();
        }
    }
}
