/*
 * Turns a DataTable into comma-separated text: a header line of column names followed by one line
 * per row, each line ended with Environment.NewLine.
 */
using System;
using System.Data;
using VALREREL.ZenneLor.Common.Diagnostics.TraceEvents;

namespace VALREREL.ZenneLor.Common.Databases.Text
{
    public class TextUtils
    {
        public static string GetCSVFromDataTable(DataTable data)
        {
            string result = string.Empty;
            // A null table gives an empty string, and a table with no rows gives only the header
            // line.
            if (data != null)
            {
                string[] elements = new string[data.Columns.Count];
                bool[] quoteElements = new bool[data.Columns.Count];
                for (int i = 0; i < elements.Length; i++)
                {
                    elements[i] = data.Columns[i].ColumnName;
                    // Only string and DateTime columns get single quotes. A single quote inside a
                    // value is doubled, so its commas and line breaks stay within the quotes.
                    quoteElements[i] = data.Columns[i].DataType.Equals(typeof(string)) || data.Columns[i].DataType.Equals(typeof(DateTime));
                }
                // Column names are written unquoted, and the elements array is then reused to hold
                // each row's values.
                result = String.Join(",", elements) + System.Environment.NewLine;

                for (int k = 0; k < data.Rows.Count; k++)
                {
                    for (int i = 0; i < elements.Length; i++)
                    {
                        if (quoteElements[i])
                        {
                            // A string column value O'Neil becomes 'O''Neil'. DBNull becomes ''
                            // because its ToString is empty, while unquoted columns use each
                            // value's ToString as it is.
                            elements[i] = "'" + data.Rows[k].ItemArray[i].ToString().Replace("'", "''") + "'";
                        }
                        else
                        {
                            elements[i] = data.Rows[k].ItemArray[i].ToString();
                        }
                    }

                    result = result + String.Join(",", elements) + System.Environment.NewLine;
                }
            }
            return result;


        }
    }
}
