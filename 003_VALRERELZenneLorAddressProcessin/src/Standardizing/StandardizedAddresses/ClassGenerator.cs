/*
 * Builds C# source text by filling a template string with values read from a SQL Server database
 * reached by DSN name, making one template copy per row or per distinct value. The general
 * generateCode maps result columns onto placeholder strings. The other two read the
 * street_suffixes_full table: one emits a line per suffix spelling, the other a line per official
 * abbreviation with its list of common names. Each method can start the output with a block
 * comment, joins lines with CRLF, and closes readers and the connection in finally. A SqlException
 * is written to the console, and the text built so far is returned.
 */
using System;
using System.Windows.Forms;

using System.Collections;
using System.Data.SqlClient;
using System.Data.Odbc;

using VALREREL.ZenneLor.Common.Databases;
using VALREREL.ZenneLor.Common.Databases.SqlServer;

namespace VALREREL.ZenneLor.AddressProcessing.Core.Standardizing.StandardizedAddresses
{
    public class ClassGenerator
    {

        /// <summary>
        /// Same as the five-argument overload, but with no header comment block.
        /// </summary>
        public static string generateCode(string dsnName, string commonCode, string sql, string[] replacementChars)
        {
            return generateCode(dsnName, commonCode, sql, replacementChars, null);
        }

        /// <summary>
        /// The query's columns map in order onto replacementChars, so a row needs at least
        /// replacementChars.Length columns. On a SqlException the message goes to the
        /// console and the text built so far is returned, never an exception.
        /// </summary>
        public static string generateCode(string dsnName, string commonCode, string sql, string[] replacementChars, string comments)
        {
            string ret = "";

            if (comments != null)
            {
                ret += "/*\r\n";
                ret += comments;
                ret += "\r\n";
                ret += "*/\r\n";
                ret += "\r\n";
                ret += "\r\n";
            }

            SqlConnection sqlConnection = null;
            SqlCommand sqlCommand = null;
            SqlDataReader sqlDataReader = null;


            try
            {
                sqlConnection = SqlServerUtils.GetConnection(dsnName);
                sqlConnection.Open();

                sqlCommand = new SqlCommand(sql, sqlConnection);

                sqlDataReader = sqlCommand.ExecuteReader();

                while (sqlDataReader.Read())
                {
                    // Token i comes from column i.
                    ArrayList tok = new ArrayList();
                    // Only the first replacementChars.Length columns are read, and any extra
                    // columns are ignored. A DBNull value becomes an empty string through
                    // ToString.
                    for (int i = 0; i < replacementChars.Length; i++)
                    {
                        tok.Add(sqlDataReader[i].ToString());
                    }

                    string code = commonCode;
                    // Replacements run in array order on the text produced so far, so a value that
                    // contains a later placeholder is itself replaced. With placeholders {"@",
                    // "#"}, template "@-#" and row ("A#", "B"), the text becomes "A#-#" and then
                    // "AB-B".
                    for (int i = 0; i < replacementChars.Length; i++)
                    {
                        string replacement = (string)tok[i];
                        code = code.Replace(replacementChars[i], replacement);
                    }

                    // Each filled template is echoed to the console as well as appended, followed
                    // by CRLF.
                    System.Console.WriteLine(code);
                    ret += code;
                    ret += "\r\n";
                }

            }
            catch (SqlException e)
            {
                // Closing here and again in finally does no harm, because the IsClosed and State
                // checks skip objects that are already closed. Exceptions other than SqlException
                // are not caught, so they leave the method after finally runs.
                if (sqlDataReader != null && !sqlDataReader.IsClosed)
                {
                    sqlDataReader.Close();
                }


                if (sqlConnection != null && (sqlConnection.State != System.Data.ConnectionState.Closed))
                {
                    sqlConnection.Close();
                }

                // The return value then holds the header plus every row completed before the
                // failure, and nothing tells the caller that it is partial.
                System.Console.WriteLine("SQLException: " + e.Message);
                System.Console.WriteLine("SQLState: " + e.State);
                System.Console.WriteLine("VendorError: " + e.ErrorCode);
            }
            finally
            {
                if (sqlDataReader != null && !sqlDataReader.IsClosed)
                {
                    sqlDataReader.Close();
                }

                if (sqlConnection != null && (sqlConnection.State != System.Data.ConnectionState.Closed))
                {
                    sqlConnection.Close();
                }

            }


            return ret;
        }


        /// <summary>
        /// Emits one line per distinct suffix spelling: every common name in sorted order, then
        /// each official abbreviation not already seen among them. Each value replaces every "@" in
        /// commonCode.
        /// </summary>
        public static string generateCode_Abbreviations(string dsnName, string commonCode, string comments)
        {

            string ret = "";
            ArrayList abbrv = new ArrayList();
            if (comments != null)
            {
                ret += "/*\r\n";
                ret += comments;
                ret += "\r\n";
                ret += "*/\r\n";
                ret += "\r\n";
                ret += "\r\n";
            }

            SqlConnection sqlConnection = null;
            SqlCommand sqlCommandCommon = null;
            SqlCommand sqlCommandOfficial = null;
            SqlDataReader sqlDataReaderCommon = null;
            SqlDataReader sqlDataReaderOfficial = null;

            try
            {
                sqlConnection = SqlServerUtils.GetConnection(dsnName);
                sqlConnection.Open();

                string sqlC = "SELECT commonname FROM [street_suffixes_full] ORDER BY commonname";
                sqlCommandCommon = new SqlCommand(sqlC, sqlConnection);

                sqlDataReaderCommon = sqlCommandCommon.ExecuteReader();

                while (sqlDataReaderCommon.Read())
                {
                    string common = sqlDataReaderCommon[0].ToString();
                    // ArrayList.Contains compares strings with Equals, so the check is
                    // case-sensitive; a value already present, including one from the common
                    // names, is skipped.
                    if (!abbrv.Contains(common))
                    {
                        abbrv.Add(common);
                    }
                }

                string sqlO = "SELECT officialabbreviation FROM [street_suffixes_full] ORDER BY officialabbreviation";
                sqlCommandOfficial = new SqlCommand(sqlO, sqlConnection);

                sqlDataReaderOfficial = sqlCommandOfficial.ExecuteReader();

                while (sqlDataReaderOfficial.Read())
                {
                    string official = sqlDataReaderOfficial[0].ToString();
                    if (!abbrv.Contains(official))
                    {
                        abbrv.Add(official);
                    }
                }

                // For example, commonCode "ABBRV_@," and values AV and AVE give the lines
                // "ABBRV_AV," and "ABBRV_AVE,". Unlike the other generators, this one echoes
                // nothing to the console.
                for (int i = 0; i < abbrv.Count; i++)
                {
                    string code = commonCode.Replace("@", (string)abbrv[i]);
                    
                    ret += code;
                    ret += "\r\n";
                }

            }
            catch (SqlException e)
            {
                if (sqlDataReaderCommon != null && !sqlDataReaderCommon.IsClosed)
                {
                    sqlDataReaderCommon.Close();
                }

                if (sqlDataReaderOfficial != null && !sqlDataReaderOfficial.IsClosed)
                {
                    sqlDataReaderOfficial.Close();
                }

                if (sqlConnection != null && (sqlConnection.State != System.Data.ConnectionState.Closed))
                {
                    sqlConnection.Close();
                }

                System.Console.WriteLine("SQLException: " + e.Message);
                System.Console.WriteLine("SQLState: " + e.State);
                System.Console.WriteLine("VendorError: " + e.ErrorCode);
            }
            finally
            {
                if (sqlDataReaderCommon != null && !sqlDataReaderCommon.IsClosed)
                {
                    sqlDataReaderCommon.Close();
                }

                if (sqlDataReaderOfficial != null && !sqlDataReaderOfficial.IsClosed)
                {
                    sqlDataReaderOfficial.Close();
                }

                if (sqlConnection != null && (sqlConnection.State != System.Data.ConnectionState.Closed))
                {
                    sqlConnection.Close();
                }

            }

            return ret;
        }

        /// <summary>
        /// Emits one line per row of official abbreviation and primary name. In each line "@"
        /// becomes the primary name, "#" the official abbreviation, and "%" a comma-separated list
        /// of ABBRV_-prefixed common names that share that official abbreviation.
        /// </summary>
        public static string generateCode_SynonymArrays(string dsnName, string commonCode, string comments)
        {

            string ret = "";

            if (comments != null)
            {
                ret += "/*\r\n";
                ret += comments;
                ret += "\r\n";
                ret += "*/\r\n";
                ret += "\r\n";
                ret += "\r\n";
            }

            SqlConnection sqlConnection = null;
            SqlCommand sqlCommandOfficial = null;
            SqlCommand sqlCommand = null;
            SqlDataReader sqlDataReaderOfficial = null;
            SqlDataReader sqlDataReader = null;


            try
            {
                sqlConnection = SqlServerUtils.GetConnection(dsnName);
                sqlConnection.Open();

                // DISTINCT applies to the whole selected row, not only to the column in
                // parentheses, so an abbreviation paired with two primary names yields two lines.
                string sqlOfficial = "SELECT DISTINCT(officialabbreviation), primaryname FROM [street_suffixes_full] ORDER BY officialabbreviation";
                sqlCommandOfficial = new SqlCommand(sqlOfficial, sqlConnection);

                sqlDataReaderOfficial = sqlCommandOfficial.ExecuteReader();

                while (sqlDataReaderOfficial.Read())
                {
                    string official = sqlDataReaderOfficial[0].ToString();
                    string primaryName = sqlDataReaderOfficial[1].ToString();

                    string code = commonCode;

                    // Replacement order matters: a primary name containing "#" or "%" would be
                    // rewritten by the later steps, and so would an official abbreviation
                    // containing "%".
                    code = code.Replace("@", primaryName);
                    code = code.Replace("#", official);

                    string syns = "";

                    // The inner query runs once per outer row with the abbreviation passed as a
                    // parameter, and sqlCommand and sqlDataReader are reassigned each time.
                    string sql = "SELECT commonname FROM [street_suffixes_full] WHERE officialabbreviation=@officialabbreviation ORDER BY commonname";
                    sqlCommand = new SqlCommand(sql, sqlConnection);
                    sqlCommand.Parameters.AddWithValue("@officialabbreviation", official);

                    sqlDataReader = sqlCommand.ExecuteReader();

                    while (sqlDataReader.Read())
                    {
                        syns += "ABBRV_";
                        syns += sqlDataReader[0].ToString();
                        syns += ", ";
                    }
                    
                    
                    
                    // Each name was appended with ", ", so Trim drops the final space and the next
                    // step drops the final comma. Names AV and AVE give "ABBRV_AV, ABBRV_AVE, "
                    // and then "ABBRV_AV, ABBRV_AVE"; with no matching rows, "%" becomes an empty
                    // string.
                    syns = syns.Trim();

                    if (syns.EndsWith(","))
                    {
                        syns = syns.Substring(0, syns.Length - 1);
                    }

                    code = code.Replace("%", syns);

                    System.Console.WriteLine(code);
                    ret += code;
                    ret += "\r\n";
                }

            }
            catch (SqlException e)
            {
                if (sqlDataReaderOfficial != null && !sqlDataReaderOfficial.IsClosed)
                {
                    sqlDataReaderOfficial.Close();
                }

                if (sqlDataReader != null && !sqlDataReader.IsClosed)
                {
                    sqlDataReader.Close();
                }


                if (sqlConnection != null && (sqlConnection.State != System.Data.ConnectionState.Closed))
                {
                    sqlConnection.Close();
                }

                System.Console.WriteLine("SQLException: " + e.Message);
                System.Console.WriteLine("SQLState: " + e.State);
                System.Console.WriteLine("VendorError: " + e.ErrorCode);
            }
            finally
            {
                // Both readers are checked, since the failure may come from the outer query or
                // from a per-abbreviation inner query.
                if (sqlDataReaderOfficial != null && !sqlDataReaderOfficial.IsClosed)
                {
                    sqlDataReaderOfficial.Close();
                }

                if (sqlDataReader != null && !sqlDataReader.IsClosed)
                {
                    sqlDataReader.Close();
                }

                if (sqlConnection != null && (sqlConnection.State != System.Data.ConnectionState.Closed))
                {
                    sqlConnection.Close();
                }

            }

            return ret;
        }

    }
}
