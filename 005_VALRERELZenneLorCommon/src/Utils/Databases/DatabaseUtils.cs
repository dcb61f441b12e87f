using System;
using System.Collections;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.ComponentModel;
using System.Web.UI.WebControls;


using VALREREL.ZenneLor.Common.Utils.Files;
using VALREREL.ZenneLor.Common.Utils.Strings;
using VALREREL.ZenneLor.Common.Databases;
using VALREREL.ZenneLor.Common.Core.Databases;
using VALREREL.ZenneLor.Common.Databases.DatabaseHelpers;
using VALREREL.ZenneLor.Common.Databases.SchemaManagers;



namespace VALREREL.ZenneLor.Common.Utils.Databases
{
    public class DatabaseUtils
    {


        private static string SafeSqlLikeClauseLiteral(string inputSQL)
        {
            string safeSQL = inputSQL;
            safeSQL = inputSQL.Replace("'", "''");   // (escape single quotes)
            safeSQL = safeSQL.Replace("[", "[[]");   // (escape square bracket, must be first of these three replacements)
            safeSQL = safeSQL.Replace("%", "[%]");   // (escape LIKE wildcard)
            safeSQL = safeSQL.Replace("_", "[_]");   // (escape LIKE wildcard)
            return safeSQL;
        }








        #region public static methods

        public static string GetSortDirectionString(SortDirection sortDirection)
        {
            string retVal = "ASC";


            if (sortDirection == SortDirection.Ascending)
            {
                retVal = "ASC";
            }
            else if (sortDirection == SortDirection.Descending)
            {
                retVal = "DESC";
            }


            return retVal;
        }



        public static SortDirection GetSortDirectionReverse(SortDirection sortDirection)
        {
            SortDirection retVal = SortDirection.Ascending;


            if (sortDirection == SortDirection.Ascending)
            {
                retVal = SortDirection.Descending;
            }
            else if (sortDirection == SortDirection.Descending)
            {
                retVal = SortDirection.Ascending;
            }


            return retVal;
        }


        public static SortDirection GetSortDirectionFromString(string sortDirection)
        {
            return GetSortDirectionFromString(sortDirection, false);
        }

        public static SortDirection GetSortDirectionFromString(string sortDirection, bool shouldThrowException)
        {
            SortDirection retVal = SortDirection.Ascending;


            if (string.Compare(sortDirection, "ASC", true) == 0 || string.Compare(sortDirection, "Ascending", true) == 0)
            {
                retVal = SortDirection.Ascending;
            }
            else if (string.Compare(sortDirection, "DESC", true) == 0 || string.Compare(sortDirection, "Descending", true) == 0)
            {
                retVal = SortDirection.Descending;
            }
            else
            {
                if (shouldThrowException)
                {
                    throw new Exception("Invalid sort direction encountered: " + sortDirection);
                }
                
            }


            return retVal;
        }


        public static string AsDbString(string s)
        {
            if (!StringUtils.IsEmpty(s))
            {
                s = s.Trim();
                s = s.Replace("'", "''");
                s = s.ToUpper();
                s = StringUtils.CleanWhitespaces(s);
            }


            return s;
        }



        public static string AsDbStringWithoutTable(string s)
        {
            string retVal = "";

            if (!StringUtils.IsEmpty(s))
            {
                retVal = s.Trim();
                retVal = retVal.Replace("'", "''");
                retVal = retVal.ToUpper();
                retVal = StringUtils.CleanWhitespaces(retVal);

                if (retVal.IndexOf('.') > 0)
                {
                    string[] split = retVal.Split(new char[] { '.' });
                    retVal = split[1];
                }

                
            }


            return retVal;
        }



        public static string AsDbString(int i)
        {
            string retVal = i.ToString();

            if (!StringUtils.IsEmpty(retVal))
            {
                retVal = retVal.Trim();
                retVal = retVal.Replace("'", "''");
                retVal = retVal.ToUpper();
                retVal = StringUtils.CleanWhitespaces(retVal);
            }


            return retVal;
        }



        public static string AsDbSpecificTableName(string s, DatabaseType databaseType)
        {
            string retVal = "";

            if (databaseType == DatabaseType.MySql)
            {
                retVal = "`" + AsDbTableName(s, false, false) + "`";
            }
            else if (databaseType != DatabaseType.Teradata)
            {
                retVal = AsDbTableName(s, true, false);
            }
            else
            {
                retVal = AsDbTableName(s, false, false);
            }

            return retVal;
        }



        public static string AsDbTableName(string s)
        {
            return AsDbTableName(s, false, false);
        }



        public static string AsDbTableName(string s, bool wrapWithBrackets)
        {
            return AsDbColumnName(s, wrapWithBrackets, false);
        }



        public static string AsDbTableName(string s, bool wrapWithBrackets, bool wrapWithSapce)
        {
            return AsDbColumnName(s, wrapWithBrackets, wrapWithSapce);
        }



        public static string AsDbTableName(string s, bool wrapWithBrackets, bool wrapWithSapce, bool allowSpaces)
        {
            return AsDbColumnName(s, wrapWithBrackets, wrapWithSapce, allowSpaces);
        }





        public static string RemoveColumnNameIllegalsChars(string s)
        {
            string retVal = s;

            return RemoveColumnNameIllegalsChars(retVal, new char[] { '_', '-' });
        }


        public static string RemoveColumnNameIllegalsChars(string s, char[] allowedChars)
        {
            string retVal = "";


            if (!String.IsNullOrEmpty(s))
            {
                // http://msdn.microsoft.com/en-us/library/aa258253(SQL.80).aspx

                int charIndex = 0;

                foreach (char ch in s.ToCharArray())
                {
                    if (Char.IsLetterOrDigit(ch))
                    {
                        retVal += ch.ToString();
                    }
                    else
                    {
                        if (charIndex == 0 && ch.Equals('['))
                        {
                            retVal += ch.ToString();
                        }

                        if (charIndex == s.Length - 1 && ch.Equals(']'))
                        {
                            retVal += ch.ToString();
                        }

                        foreach (char allowedChar in allowedChars)
                        {
                            if (ch.Equals(allowedChar))
                            {
                                retVal += ch.ToString();
                                break;
                            }

                        }
                    }
                    charIndex++;
                }
            }

            return retVal;
        }




        public static string AsDbColumnName(string s)
        {
            return AsDbColumnName(s, false, false, true);
        }



        public static string AsDbColumnName(string s, bool wrapWithBrackets)
        {
            return AsDbColumnName(s, wrapWithBrackets, false, true);
        }



        public static string AsDbColumnName(string s, bool wrapWithBrackets, bool wrapWithSapce)
        {
            return AsDbColumnName(s, wrapWithBrackets, wrapWithSapce, true);
        }



        public static string AsDbColumnName(string s, bool wrapWithBrackets, bool wrapWithSapce, bool allowSpaces)
        {
            string retVal = "";


            if (!String.IsNullOrEmpty(s))
            {

                // http://msdn.microsoft.com/en-us/library/aa258253(SQL.80).aspx

                retVal = s.Trim();

                if (allowSpaces)
                {
                    retVal = RemoveColumnNameIllegalsChars(retVal, new char[] { '_', '-', ' ' });
                }
                else
                {
                    retVal = RemoveColumnNameIllegalsChars(retVal);
                }

                if (retVal.Contains(" ") || wrapWithBrackets)
                {
                    if (!retVal.StartsWith("["))
                    {
                        if (wrapWithSapce)
                        {
                            retVal = "[ " + retVal;
                        }
                        else
                        {
                            retVal = "[" + retVal;
                        }
                    }

                    if (!retVal.EndsWith("]"))
                    {
                        if (wrapWithSapce)
                        {
                            retVal += " ]";
                        }
                        else
                        {
                            retVal += "]";
                        }
                    }

                }
            }


            return retVal;
        }







        public static string StringIfNull(object o)
        {
            string retVal = String.Empty;

            if (o != null && o != DBNull.Value)
            {
                retVal = o.ToString();
            }


            return retVal;
        }



        public static double DoubleIfNull(object o)
        {
            double retVal = double.NaN;

            // this jsut does not work with a cast of dbnull to a double. just test it!
            if (o != null && o != DBNull.Value)
            {
                retVal = Convert.ToDouble(o);
            }

            return retVal;
        }


        public static double DoubleIfNull(string s)
        {
            double retVal = double.NaN;

            if (!String.IsNullOrEmpty(s) && StringUtils.IsDouble(s))
            {
                retVal = Convert.ToDouble(s);
            }

            return retVal;
        }



        public static string ValueEqualOrIsNull(string parameter, string valueString)
        {
            string retVal = " " + parameter + " ";

            if (StringUtils.IsEmpty(valueString))
            {
                retVal += "is null";
            }
            else
            {
                retVal += "= '" + AsDbString(valueString) + "'";
            }


            return retVal;
        }



        public static string ValueBlankOrIsNull(string parameter)
        {
            string retVal = "";

            retVal += " " + parameter + " is null ";
            retVal += " OR ";
            retVal += " " + parameter + " = ''";

            return retVal;
        }



        public static string ValueLikeOrIsNull(string parameter, string valueString)
        {
            string retVal = " " + parameter + " ";

            if (StringUtils.IsEmpty(valueString))
            {
                retVal += "is null";
            }
            else
            {
                retVal += "LIKE '%" + AsDbString(valueString) + "%'";
            }


            return retVal;
        }





        public static string ParameterOrBlank(string parameterName, string parameterValue, bool includeAnd, bool includeEqualBlank)
        {
            return ParameterOrBlank(parameterName, parameterValue, includeAnd, includeEqualBlank, false);
        }


        public static string ParameterOrBlank(string parameterName, string parameterValue, bool includeAnd, bool includeEqualBlank, bool includeIfEmpty)
        {
            string retVal = "";

            if (!String.IsNullOrEmpty(parameterValue))
            {
                if (includeAnd)
                {
                    retVal += " AND ";
                }

                retVal += " ( ";
                if (includeEqualBlank)
                {
                    retVal += parameterName + " = '' OR ";
                }

                if (!StringUtils.IsEmpty(parameterValue))
                {
                    retVal += parameterName + " = '" + parameterValue.Replace("'", "''") + "' ";
                }
                retVal += " ) ";
            }
            else if (includeIfEmpty && parameterValue != null)
            {
                // if empty, but not null

                if (includeAnd)
                {
                    retVal += " AND ";
                }

                retVal += " ( ";
                if (includeEqualBlank)
                {
                    retVal += parameterName + " = '' OR ";
                }

                retVal += parameterName + " is null ";
                retVal += " ) ";
            }


            return retVal;
        }



        public static string ParameterLikeOrBlank(string parameterName, string parameterValue, bool includeAnd, bool includeEqualBlank, bool includeAsEmptyIfNull)
        {
            string retVal = "";



            if (!StringUtils.IsEmpty(parameterValue))
            {
                if (includeAnd)
                {
                    retVal += " AND ";
                }

                retVal += " ( ";
                if (includeEqualBlank)
                {
                    retVal += parameterName + " = '' OR ";
                }


                retVal += parameterName + " LIKE '%" + parameterValue.Replace("'", "''") + "%' ";
                retVal += " ) ";
            }
            else if (includeAsEmptyIfNull)
            {
                // empty parameter, include as null

                if (includeAnd)
                {
                    retVal += " AND ";
                }

                retVal += " ( ";
                if (includeEqualBlank)
                {
                    retVal += parameterName + " = '' OR ";
                }



                retVal += parameterName + " is null ";
                retVal += " ) ";
            }

            return retVal;
        }



        #region table based methods

        public static void AddTablesToDatabase(string database, ArrayList tableNames)
        {

            try
            {
                AddTablesToDatabase(getOleDbConnection(database), tableNames, true);
            }
            catch (Exception e)
            {
                string msg = "Error creating tables in output database: " + e.Message;
                throw new Exception(msg, e);
            }

        }

        public static void AddTablesToDatabase(OleDbConnection conn, ArrayList tableNames, bool shouldOpenAndClose)
        {

            try
            {

                for (int i = 0; i < tableNames.Count; i++)
                {
                    AddTableToDatabase(conn, (string)tableNames[i], shouldOpenAndClose);
                }
            }
            catch (Exception e)
            {
                string msg = "Error adding tables to database: " + e.Message;
                throw new Exception(msg, e);
            }

        }




        public static bool AddTableToDatabase(string database, string tableName)
        {
            try
            {
                return AddTableToDatabase(getOleDbConnection(database), tableName, true);
            }
            catch (Exception e)
            {
                string msg = "Error creating tables in output database: " + e.Message;
                throw new Exception(msg, e);
            }
        }



        public static bool AddTableToDatabase(OleDbConnection conn, string tableName, bool shouldOpenAndClose)
        {
            return AddTableToDatabase(conn, tableName, true, shouldOpenAndClose);
        }


        public static bool AddTableToDatabase(OleDbConnection conn, string tableName, bool includeUniqueId, bool shouldOpenAndClose)
        {
            bool retVal = false;


            string sql = null;

            try
            {
                if (shouldOpenAndClose)
                {
                    conn.Open();
                }


                sql = "CREATE TABLE [" + tableName + "] ";

                if (includeUniqueId)
                {
                    sql += " (UniqueID COUNTER NOT NULL) ";
                }

                sql += ";";


                OleDbCommand cmd = new OleDbCommand(sql, conn);
                cmd.ExecuteNonQuery();

                retVal = true;

            }
            catch (Exception e)
            {
                if (shouldOpenAndClose)
                {
                    conn.Close();
                }

                string msg = "Error creating tables in output database: " + e.Message;
                throw new Exception(msg, e);
            }
            finally
            {
                if (shouldOpenAndClose)
                {
                    conn.Close();
                }
            }


            return retVal;
        }





        public static bool DeleteTable(string database, string tableName)
        {
            try
            {
                return DeleteTable(getOleDbConnection(database), tableName, true);
            }
            catch (Exception e)
            {
                string msg = "Error removing table from database: " + e.Message;
                throw new Exception(msg, e);
            }
        }

        public static bool DeleteTable(OleDbConnection conn, string tableName, bool shouldOpenAndClose)
        {
            bool retVal = false;

            string sql = null;
            try
            {
                if (shouldOpenAndClose)
                {
                    conn.Open();
                }

                sql = "DROP TABLE [" + tableName + "] ";

                OleDbCommand cmd = new OleDbCommand(sql, conn);
                cmd.ExecuteNonQuery();

                retVal = true;

            }
            catch (Exception e)
            {
                if (shouldOpenAndClose)
                {
                    conn.Close();
                }

                string msg = "Error removing table from database: " + e.Message;
                throw new Exception(msg, e);
            }
            finally
            {
                if (shouldOpenAndClose)
                {
                    conn.Close();
                }
            }


            return retVal;
        }






        #endregion




        #region columns methods

        public static void AddColumnsToDatabase(string database, string tableName, string[] outputColumns)
        {
            try
            {

                for (int i = 0; i < outputColumns.Length; i++)
                {
                    string outputColumn = outputColumns[i];

                    bool shouldAdd = true;
                    ArrayList fieldNames = GetFieldNames(database, tableName);
                    for (int fni = 0; fni < fieldNames.Count; fni++)
                    {
                        if (outputColumn.ToLower().Equals(((string)fieldNames[fni]).ToLower()))
                        {
                            shouldAdd = false;
                        }
                    }

                    if (shouldAdd)
                    {
                        AddColumnToDatabase(database, tableName, outputColumn);
                    }
                }
            }
            catch (Exception e)
            {
                string msg = "Error adding columns to database: " + e.Message;
                throw new Exception(msg, e);
            }

        }





        public static bool CreateTableCopy(string database, string inputTable, string outputTable, ArrayList skipFields)
        {
            bool retVal = false;

            
            try
            {
                retVal = CreateTableCopy(getOleDbConnection(database), inputTable, outputTable, skipFields, true);
            }
            catch (Exception e)
            {
                throw new Exception("Error adding appending table data: " + e.Message, e);
            }


            return retVal;


        }


        public static bool CreateTableCopy(OleDbConnection conn, string inputTable, string outputTable, ArrayList skipFields, bool shouldOpenAndClose)
        {
            bool retVal = false;


            try
            {
                if (shouldOpenAndClose)
                {
                    conn.Open();
                }


                DataTable dt = DatabaseUtils.GetTableAsDataTable(conn, inputTable, false);

                // make sure its gone
                if (TableExists(conn, outputTable, false))
                {
                    throw new Exception("Error creating table copy: table already exists - " + outputTable);
                }

                AddTableToDatabase(conn, outputTable, false);
                AddColumnsFromDataTable(conn, outputTable, dt, skipFields, false);

                retVal = true;

            }
            catch (Exception e)
            {
                if (shouldOpenAndClose)
                {
                    conn.Close();
                }

                throw new Exception("Error creating table copy: " + e.Message, e);
            }
            finally
            {
                if (shouldOpenAndClose)
                {
                    conn.Close();
                }
            }


            return retVal;
        }





        public static bool AppendTableData(string database, string inputTable, string outputTable, ArrayList skipFields)
        {
            bool retVal = false;


            try
            {
                retVal = AppendTableData(getOleDbConnection(database), inputTable, outputTable, skipFields, true);
            }
            catch (Exception e)
            {
                throw new Exception("Error adding appending table data: " + e.Message, e);
            }


            return retVal;
        }



        public static bool AppendTableData(OleDbConnection conn, string inputTable, string outputTable, ArrayList skipFields, bool shouldOpenAndClose)
        {
            bool retVal = false;

            try
            {
                if (shouldOpenAndClose)
                {
                    conn.Open();
                }


                DataTable dt = DatabaseUtils.GetTableAsDataTable(conn, inputTable, false);

                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    DataRow row = dt.Rows[i];
                    InsertRow(conn, outputTable, row, skipFields, false);
                }

                retVal = true;

            }
            catch (Exception e)
            {
                if (shouldOpenAndClose)
                {
                    conn.Close();
                }
                throw new Exception("Error adding appending table data: " + e.Message, e);
            }
            finally
            {
                if (shouldOpenAndClose)
                {
                    conn.Close();
                }
            }


            return retVal;

        }


        public static bool AddColumnsFromDataTable(string database, string tableName, DataTable dataTable)
        {
            bool retVal = false;


            try
            {
                retVal = AddColumnsFromDataTable(getOleDbConnection(database), tableName, dataTable, true);
            }
            catch (Exception e)
            {
                throw new Exception("Error adding appending table data: " + e.Message, e);
            }


            return retVal;
        }


        public static bool AddColumnsFromDataTable(OleDbConnection conn, string tableName, DataTable dataTable, bool shouldOpenAndClose)
        {
            return AddColumnsFromDataTable(conn, tableName, dataTable, null, shouldOpenAndClose);

        }


        public static bool AddColumnsFromDataTable(string database, string tableName, DataTable dataTable, ArrayList skipFields)
        {
            bool retVal = false;


            try
            {
                retVal = AddColumnsFromDataTable(getOleDbConnection(database), tableName, dataTable, skipFields, true);
            }
            catch (Exception e)
            {
                throw new Exception("Error adding appending table data: " + e.Message, e);
            }


            return retVal;
        }


        public static bool AddColumnsFromDataTable(OleDbConnection conn, string tableName, DataTable dataTable, ArrayList skipFields, bool shouldOpenAndClose)
        {
            bool retVal = false;

            try
            {

                DataColumnCollection columns = dataTable.Columns;

                for (int column = 0; column < columns.Count; column++)
                {
                    DataColumn dc = columns[column];

                    if (skipFields != null)
                    {
                        if (!skipFields.Contains(dc.ColumnName))
                        {
                            AddColumnToDatabase(conn, tableName, dc.ColumnName, dc.DataType, shouldOpenAndClose);
                        }
                    }
                    else
                    {
                        AddColumnToDatabase(conn, tableName, dc.ColumnName, dc.DataType, shouldOpenAndClose);
                    }
                }

                retVal = true;

            }
            catch (Exception e)
            {

                throw new Exception("Error adding columns to output database: " + e.Message, e);
            }

            return retVal;
        }



        public static bool AddColumnToDatabase(string database, string tableName, string outputVariable)
        {
            bool retVal = false;


            try
            {
                retVal = AddColumnToDatabase(getOleDbConnection(database), tableName, outputVariable, true);
            }
            catch (Exception e)
            {
                throw new Exception("Error adding appending table data: " + e.Message, e);
            }


            return retVal;
        }


        public static bool AddColumnToDatabase(OleDbConnection conn, string tableName, string outputVariable, bool shouldOpenAndClose)
        {
            // defaults to string db type
            bool retVal = false;


            string sql = "";
            try
            {
                if (shouldOpenAndClose)
                {
                    conn.Open();
                }


                sql = "ALTER TABLE [" + tableName + "] ADD  " + outputVariable + " text;";

                OleDbCommand cmd = new OleDbCommand(sql, conn);
                cmd.ExecuteNonQuery();

                retVal = true;

            }
            catch (Exception e)
            {
                if (shouldOpenAndClose)
                {
                    conn.Close();
                }

                string msg = "Error adding columns to output database: " + e.Message;
                throw new Exception(msg, e);
            }
            finally
            {
                if (shouldOpenAndClose)
                {
                    conn.Close();
                }
            }


            return retVal;
        }


        public static string GetDbTypeFromText(string type)
        {
            string retVal = "";

            if (string.Compare(type, "integer", true) == 0)
            {
                retVal = "INTEGER";
            }
            else if (string.Compare(type, "wchar", true) == 0)
            {
                retVal = "TEXT";
            }
            else if (string.Compare(type, "double", true) == 0)
            {
                retVal = "DOUBLE";
            }
            else if (string.Compare(type, "decimal", true) == 0)
            {
                retVal = "DECIMAL";
            }
            else if (string.Compare(type, "single", true) == 0)
            {
                retVal = "SINGLE";
            }
            else if (string.Compare(type, "memo", true) == 0)
            {
                retVal = "MEMO";
            }
            else if (string.Compare(type, "date/time", true) == 0)
            {
                retVal = "DATETIME";
            }
            else
            {
                throw new Exception("GetDbType error - Unknown type: " + type.ToString());
            }



            return retVal;
        }



        public static string GetDbType(Type type)
        {
            string retVal = "";

            if (type.Equals(typeof(int)))
            {
                retVal = "INTEGER";
            }
            else if (type.Equals(typeof(string)))
            {
                retVal = "TEXT";
            }
            else if (type.Equals(typeof(double)))
            {
                retVal = "DOUBLE";
            }
            else if (type.Equals(typeof(decimal)))
            {
                retVal = "DECIMAL";
            }
            else if (type.Equals(typeof(float)))
            {
                retVal = "SINGLE";
            }
            else
            {
                throw new Exception("GetDbType error - Unknown type: " + type.ToString());
            }



            return retVal;
        }



        public static string GetDbInsertValue(object value, Type type)
        {
            string retVal = "";

            if (type.Equals(typeof(int)))
            {
                retVal = value.ToString();
            }
            else if (type.Equals(typeof(string)))
            {
                retVal = "'" + value.ToString().Replace("'", "''") + "'";
            }
            else if (type.Equals(typeof(double)))
            {
                retVal = value.ToString();
            }
            else if (type.Equals(typeof(decimal)))
            {
                retVal = value.ToString();
            }
            else if (type.Equals(typeof(float)))
            {
                retVal = value.ToString();
            }
            else
            {
                throw new Exception("getDbInsertValue error - Unknown type: " + type.ToString());
            }



            return retVal;
        }


        public static bool AddColumnToDatabase(string database, string tableName, string columnName, Type columnType)
        {
            return AddColumnToDatabase(database, tableName, columnName, GetDbType(columnType));
        }



        public static bool AddColumnToDatabase(string database, string tableName, string columnName, string columnType)
        {
            bool retVal = false;


            try
            {
                retVal = AddColumnToDatabase(getOleDbConnection(database), tableName, columnName, columnType, true);
            }
            catch (Exception e)
            {
                throw new Exception("Error adding appending table data: " + e.Message, e);
            }

            return retVal;
        }


        public static bool AddColumnToDatabase(OleDbConnection conn, string tableName, string columnName, System.Type columnType, bool shouldOpenAndClose)
        {
            return AddColumnToDatabase(conn, tableName, columnName, GetDbType(columnType), shouldOpenAndClose);

        }

        public static bool AddColumnToDatabase(OleDbConnection conn, string tableName, string columnName, string columnType, bool shouldOpenAndClose)
        {
            bool retVal = false;

            string sql = "";
            try
            {
                if (shouldOpenAndClose)
                {
                    conn.Open();
                }

                if (!IsColumn(conn, tableName, columnName, false))
                {
                    sql = "ALTER TABLE [" + tableName + "] ADD [" + columnName + "] " + columnType + ";";

                    OleDbCommand cmd = new OleDbCommand(sql, conn);
                    cmd.ExecuteNonQuery();

                    retVal = true;
                }

            }
            catch (Exception e)
            {
                if (shouldOpenAndClose)
                {
                    conn.Close();
                }

                string msg = "Error adding columns to output database: " + e.Message;
                throw new Exception(msg, e);
            }
            finally
            {
                if (shouldOpenAndClose)
                {
                    conn.Close();
                }
            }


            return retVal;
        }



        #endregion




        #region DoCommand methods





        public static bool DoUpdate(string database, string sql, string[][] parameterValues)
        {
            bool retVal;

            OleDbConnection conn = null;

            try
            {
                conn = getOleDbConnection(database);
                conn.Open();


                OleDbCommand cmd = new OleDbCommand(sql, conn);
                for (int i = 0; i < parameterValues.Length; i++)
                {
                    string[] parameterValue = parameterValues[i];

                    string parameter = parameterValue[0];
                    string val = parameterValue[1];

                    cmd.Parameters.Add(new OleDbParameter(parameter, val));

                }

                cmd.ExecuteNonQuery();

                retVal = true;

            }
            catch (Exception e)
            {
                if (conn != null)
                {
                    conn.Close();
                }

                string msg = "Error DoUpdate: " + e.Message;
                throw new Exception(msg, e);
            }
            finally
            {
                if (conn != null)
                {
                    conn.Close();
                }
            }


            return retVal;
        }







        public static DataTable DoSelectRows(string database, OleDbCommand cmd)
        {
            return DoSelectRows(getOleDbConnection(database), cmd, true);
        }




        public static int DoSelectMaxId(string database, string table)
        {
            int retVal = -1;


            try
            {
                retVal = DoSelectMaxId(getOleDbConnection(database), table, true);
            }
            catch (Exception ex)
            {
                string msg = "Error getting max: " + ex.Message;
                throw new Exception(msg, ex);
            }

            return retVal;
        }




        public static int DoSelectMaxId(OleDbConnection conn, string table, bool shouldOpenAndClose)
        {
            int retVal = -1;

            try
            {
                OleDbCommand cmd = new OleDbCommand("SELECT MAX(ID) FROM " + table);

                retVal = Convert.ToInt32(DoSelectScalar(conn, cmd, shouldOpenAndClose));

            }
            catch (Exception ex)
            {
                string msg = "Error getting max: " + ex.Message;
                throw new Exception(msg, ex);
            }

            return retVal;
        }




        public static int DoSelectMaxId(SqlConnection conn, string table, bool shouldOpenAndClose)
        {
            return DoSelectMaxId(conn, null, table, shouldOpenAndClose);
        }




        public static int DoSelectMaxId(SqlConnection conn, SqlTransaction tx, string table, bool shouldOpenAndClose)
        {
            int retVal = -1;

            try
            {
                SqlCommand cmd = new SqlCommand("SELECT MAX(ID) FROM " + table);

                if (tx != null)
                {
                    cmd.Transaction = tx;
                }
                retVal = Convert.ToInt32(DoSelectScalar(conn, cmd, shouldOpenAndClose));

            }
            catch (Exception ex)
            {
                string msg = "Error getting max: " + ex.Message;
                throw new Exception(msg, ex);
            }

            return retVal;
        }





        public static object DoSelectScalar(string database, OleDbCommand cmd)
        {
            return DoSelectScalar(getOleDbConnection(database), cmd, true);
        }






        public static object DoSelectScalar(SqlConnection conn, SqlCommand cmd, bool shouldOpenAndClose)
        {
            object o = null;

            try
            {
                if (shouldOpenAndClose)
                {
                    conn.Open();
                }


                cmd.Connection = conn;
                o = cmd.ExecuteScalar();


            }
            catch (Exception e)
            {
                if (shouldOpenAndClose && conn != null)
                {
                    conn.Close();
                }

                string msg = "Error getting scalar: " + e.Message;
                throw new Exception(msg, e);
            }
            finally
            {
                if (shouldOpenAndClose && conn != null)
                {
                    conn.Close();
                }
            }

            return o;
        }







        public static object DoSelectScalar(OleDbConnection conn, OleDbCommand cmd, bool shouldOpenAndClose)
        {
            object o = null;

            try
            {
                if (shouldOpenAndClose)
                {
                    conn.Open();
                }

                cmd.Connection = conn;
                o = cmd.ExecuteScalar();


            }
            catch (Exception e)
            {
                if (shouldOpenAndClose && conn != null)
                {
                    conn.Close();
                }

                string msg = "Error getting scalar: " + e.Message;
                throw new Exception(msg, e);
            }
            finally
            {
                if (shouldOpenAndClose && conn != null)
                {
                    conn.Close();
                }
            }

            return o;
        }




        public static DataTable DoSelectRows(SqlConnection conn, SqlCommand cmd, bool shouldOpenAndClose)
        {
            DataTable dt;

            try
            {




                if (shouldOpenAndClose)
                {
                    conn.Open();
                }


                cmd.Connection = conn;

                dt = new DataTable();
                SqlDataAdapter cnt = new SqlDataAdapter();
                cnt.SelectCommand = cmd;
                cnt.Fill(dt);


            }
            catch (Exception e)
            {
                if (shouldOpenAndClose && conn != null)
                {
                    conn.Close();
                }

                string msg = "Error getting rows as datatable: " + e.Message;
                throw new Exception(msg, e);
            }
            finally
            {
                if (shouldOpenAndClose && conn != null)
                {
                    conn.Close();
                }
            }


            return dt;
        }




        public static DataTable DoSelectRows(OleDbConnection conn, OleDbCommand cmd, bool shouldOpenAndClose)
        {
            DataTable dt;

            try
            {

                if (shouldOpenAndClose)
                {
                    conn.Open();
                }


                cmd.Connection = conn;

                dt = new DataTable();
                OleDbDataAdapter cnt = new OleDbDataAdapter();
                cnt.SelectCommand = cmd;
                cnt.Fill(dt);


            }
            catch (Exception e)
            {
                if (shouldOpenAndClose && conn != null)
                {
                    conn.Close();
                }

                string msg = "Error getting rows as datatable: " + e.Message;
                throw new Exception(msg, e);
            }
            finally
            {
                if (shouldOpenAndClose && conn != null)
                {
                    conn.Close();
                }
            }


            return dt;
        }






        public static void DoInsert(string database, OleDbCommand cmd)
        {
            DoNonQuery(getOleDbConnection(database), cmd, true);
        }
        public static void DoDelete(string database, OleDbCommand cmd)
        {
            DoNonQuery(getOleDbConnection(database), cmd, true);
        }

        public static void DoUpdate(string database, OleDbCommand cmd)
        {
            DoNonQuery(getOleDbConnection(database), cmd, true);
        }

        public static void DoNonQuery(string database, OleDbCommand cmd)
        {
            DoNonQuery(getOleDbConnection(database), cmd, true);
        }



        public static void DoNonQuery(IDbConnection conn, IDbCommand cmd, bool shouldOpenAndClose)
        {


            try
            {

                SqlConnection sqlConn = conn as SqlConnection;
                OleDbConnection oleDbConn = conn as OleDbConnection;

                SqlCommand sqlCmd = null;
                OleDbCommand oleDbCmd = null;

                if (sqlConn != null)
                {
                    sqlCmd = cmd as SqlCommand;
                    if (sqlCmd != null)
                    {
                        DoNonQuery(sqlConn, sqlCmd, shouldOpenAndClose);
                    }
                }
                else if (oleDbConn != null)
                {
                    oleDbCmd = cmd as OleDbCommand;
                    if (oleDbCmd != null)
                    {
                        DoNonQuery(oleDbConn, oleDbCmd, shouldOpenAndClose);
                    }
                }
 



            }

            catch (Exception e)
            {
                if (shouldOpenAndClose && conn != null)
                {
                    conn.Close();
                }

                string msg = "Error doing nonquery: " + e.Message;
                throw new Exception(msg, e);
            }

        }





        public static void DoNonQuery(OleDbConnection conn, OleDbCommand cmd, bool shouldOpenAndClose)
        {

            try
            {
                if (shouldOpenAndClose)
                {
                    conn.Open();
                }

                cmd.Connection = conn;
                cmd.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                if (shouldOpenAndClose && conn != null)
                {
                    conn.Close();
                }

                string msg = "Error doing nonquery: " + e.Message;
                throw new Exception(msg, e);
            }
            finally
            {
                if (shouldOpenAndClose && conn != null)
                {
                    conn.Close();
                }
            }
        }




        public static void DoNonQuery(SqlConnection conn, SqlCommand cmd, bool shouldOpenAndClose)
        {

            try
            {

                if (shouldOpenAndClose)
                {
                    conn.Open();
                }

                cmd.Connection = conn;
                cmd.ExecuteNonQuery();
            }
            catch (Exception e)
            {
                if (shouldOpenAndClose && conn != null)
                {
                    conn.Close();
                }

                string msg = "Error doing nonquery: " + e.Message;
                throw new Exception(msg, e);
            }
            finally
            {
                if (shouldOpenAndClose && conn != null)
                {
                    conn.Close();
                }
            }
        }



        #endregion


        public static DataTable GetTableAsDataTable(string database, string tableName)
        {
            DataTable dt = null;

            try
            {
                if (TableExists(database, tableName))
                {
                    dt = GetTableAsDataTable(getOleDbConnection(database), tableName, true);
                }
                else
                {
                    throw new Exception("Table does not exist - " + tableName);
                }

            }
            catch (Exception e)
            {
                string msg = "Error getting table as datatable: " + e.Message;
                throw new Exception(msg, e);
            }
            return dt;
        }



        public static DataTable GetTableAsDataTable(OleDbConnection conn, string tableName, bool shouldOpenAndClose)
        {
            DataTable dt;

            try
            {
                if (shouldOpenAndClose)
                {
                    conn.Open();
                }


                if (TableExists(conn, tableName, false))
                {
                    ArrayList fieldNames = GetFieldNames(conn, tableName, false);
                    string flds = "";

                    int i;
                    for (i = 0; i < fieldNames.Count; i++)
                    {
                        if (i > 0)
                        {
                            flds += ", ";
                        }
                        flds += "[" + (string)fieldNames[i] + "]";
                    }

                    string sql = "SELECT " + flds + " FROM " + tableName;



                    OleDbCommand cmd = new OleDbCommand(sql, conn);

                    dt = new DataTable();
                    OleDbDataAdapter cnt = new OleDbDataAdapter();
                    cnt.SelectCommand = cmd;
                    cnt.Fill(dt);

                }
                else
                {
                    throw new Exception("Table does not exist - " + tableName);
                }

            }
            catch (Exception e)
            {
                if (shouldOpenAndClose && conn != null)
                {
                    conn.Close();
                }

                string msg = "Error getting table as datatable: " + e.Message;
                throw new Exception(msg, e);
            }
            finally
            {
                if (shouldOpenAndClose && conn != null)
                {
                    conn.Close();
                }
            }

            return dt;
        }



        public static bool CreateDatabaseFromDataTable(string database, string tableName, DataTable dataTable, BackgroundWorker worker)
        {
            bool retVal = false;


            OleDbConnection conn = null;

            try
            {
            }
            finally
            {
                if (conn != null)
                {
                    conn.Close();
                }

            }


            return retVal;
        }


        public static DataTable GetDBFAsDataTable(string database, string tableName)
        {
            return GetDBFAsDataTable(database, tableName, null);
        }

  
        
        public static DataTable GetDBFAsDataTable(string database, string tableName, string fields)
        {
            DataTable dt = null;
            OleDbConnection conn = null;
            try
            {


                if (FileUtils.FileExists(database + tableName))
                {

                    OleDbDataAdapter cnt = null;
                    string cs = @"Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + database + ";Extended Properties=dBASE IV;User ID=Admin;Password=;";


                    conn = new OleDbConnection(cs);
                    conn.Open();


                    if (fields == null || fields == "")
                    {
                        fields = "[VALUE],[COUNT],[AREA],[MIN],[MAX],[RANGE],[MEAN],[STD],[SUM],[VARIETY],[MAJORITY],[MINORITY],[MEAN]";
                    }

                    string sql = "SELECT " + fields + " FROM " + tableName;

                    OleDbCommand cmd = new OleDbCommand(sql, conn);





                    dt = new DataTable();
                    cnt = new OleDbDataAdapter();
                    cnt.SelectCommand = cmd;
                    cnt.Fill(dt);

                }
                else
                {
                    throw new Exception("Table does not exist - " + tableName);
                }

            }
            catch (Exception e)
            {
                if (conn != null)
                {
                    conn.Close();
                }

                string msg = "Error getting table as datatable: " + e.Message;
                throw new Exception(msg, e);
            }
            finally
            {
                if (conn != null)
                {
                    conn.Close();
                }
            }

            return dt;
        }






        public static bool InsertRow(string database, string tableName, DataRow row)
        {
            return InsertRow(database, tableName, row, null);
        }







        public static SqlConnection getSqlConnection(string dataSource, string catalog, string userName, string password)
        {
            SqlConnection conn = null;

            try
            {
                string connectionString = "Data Source=" + dataSource + "; Initial Catalog=" + catalog + ";uid=" + userName + ";pwd=" + password;
                conn = new SqlConnection(connectionString);

            }
            catch (Exception e)
            {
                string msg = "Error getting sql server database connection: " + e.Message;
            }

            return conn;
        }



        public static SqlConnection getSqlConnection(string connectionString)
        {
            SqlConnection conn = null;

            try
            {
                conn = new SqlConnection(connectionString);

            }
            catch (Exception e)
            {
                string msg = "Error getting sql server database connection: " + e.Message;
                throw new Exception(msg, e);
            }

            return conn;
        }


        public static OleDbConnection getOleDbConnection(string database)
        {
            OleDbConnection retVal = null;

            try
            {


                if (FileUtils.FileExists(database))
                {
                    
                    retVal = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + database);
                }
                else
                {
                    throw new Exception("Requested database does not exist: " + database);
                }




            }
            catch (Exception e)
            {
                if (retVal != null)
                {
                    retVal.Close();
                }
                string msg = "Error getting ole database connection: " + e.Message;
                throw new Exception(msg, e);
            }

            return retVal;
        }



        public static bool InsertRow(string database, string tableName, DataRow row, ArrayList skipFields)
        {
            bool retVal = false;


            try
            {
                retVal = InsertRow(getOleDbConnection(database), tableName, row, skipFields, true);
            }
            catch (Exception e)
            {
                string msg = "Error inserting row into output database: " + e.Message;
                throw new Exception(msg, e);
            }


            return retVal;
        }



        public static bool InsertRow(OleDbConnection conn, string tableName, DataRow row, ArrayList skipFields, bool shouldOpenAndClose)
        {
            bool retVal = false;

            string sql = null;
            try
            {
                if (shouldOpenAndClose)
                {
                    conn.Open();
                }


                sql = "INSERT INTO [" + tableName + "] (" + BuildSQLAttributeNames(row, skipFields) + ") VALUES (" + BuildSQLAttributeValues(row, skipFields) + ");";

                OleDbCommand cmd = new OleDbCommand(sql, conn);
                cmd.ExecuteNonQuery();

                retVal = true;

            }
            catch (Exception e)
            {
                if (shouldOpenAndClose && conn != null)
                {
                    conn.Close();
                }

                string msg = "Error inserting row into output database: " + e.Message;
                throw new Exception(msg, e);
            }
            finally
            {
                if (shouldOpenAndClose && conn != null)
                {
                    conn.Close();
                }
            }


            return retVal;
        }




        public static string BuildSQLAttributeNames(DataRow row)
        {
            return BuildSQLAttributeNames(row, null);
        }


        public static string BuildSQLAttributeNames(DataRow row, ArrayList skipFields)
        {
            string attributeNames = "";


            try
            {
                int columnIndex;
                for (columnIndex = 0; columnIndex < row.Table.Columns.Count; columnIndex++)
                {

                    DataColumn dc = row.Table.Columns[columnIndex];


                    if (skipFields != null)
                    {
                        if (!skipFields.Contains(dc.ColumnName))
                        {
                            if (attributeNames.Length > 0)
                            {
                                attributeNames += ",";
                            }

                            attributeNames += "[" + dc.ColumnName + "]";
                        }
                    }
                    else
                    {
                        if (columnIndex > 0)
                        {
                            attributeNames += ",";
                        }

                        attributeNames += "[" + dc.ColumnName + "]";
                    }
                  
                }

            }
            catch (Exception e)
            {
                string msg = "Error building sql attribute names: " + e.Message;
                throw new Exception(msg, e);
            }

            return attributeNames;
        }




        public static string BuildSQLAttributeValues(DataRow row)
        {
            return BuildSQLAttributeValues(row, null);
        }


        public static string BuildSQLAttributeValues(DataRow row, ArrayList skipFields)
        {
            string attributeValues = "";


            try
            {
                int columnIndex;
                for (columnIndex = 0; columnIndex < row.Table.Columns.Count; columnIndex++)
                {
                    DataColumn dc = row.Table.Columns[columnIndex];

                    if (skipFields != null)
                    {
                        if (!skipFields.Contains(dc.ColumnName))
                        {
                            object o = row.ItemArray[columnIndex];

                            if (attributeValues.Length > 0)
                            {
                                attributeValues += ",";
                            }

                            attributeValues += DatabaseUtils.GetDbInsertValue(o, dc.DataType);

                        }
                    }
                    else
                    {
                        object o = row.ItemArray[columnIndex];

                        if (columnIndex > 0)
                        {
                            attributeValues += ",";
                        }

                        attributeValues += DatabaseUtils.GetDbInsertValue(o, dc.DataType);
                    }


                }

            }
            catch (Exception e)
            {
                string msg = "Error building sql attribute values: " + e.Message;
                throw new Exception(msg, e);
            }

            return attributeValues;
        }












        public static bool IsColumnName(string fieldValue, ArrayList fieldNames)
        {
            bool retVal = false;

            try
            {
                for (int i = 0; i < fieldNames.Count; i++)
                {
                    if (string.Compare(fieldValue, (string)fieldNames[i], true) == 0)
                    {
                        retVal = true;
                    }
                }

            }
            catch (Exception e)
            {
                string msg = "Error testing column name: " + e.Message;
                throw new Exception(msg, e);
            }


            return retVal;
        }





        public static bool IsTableName(string tableName, ArrayList tableNames)
        {
            bool retVal = false;

            try
            {
                if (tableNames != null)
                {

                for (int i = 0; i < tableNames.Count; i++)
                {
                    
                        if (string.Compare(tableName, (string)tableNames[i], true) == 0)
                        {
                            retVal = true;
                        }
                    }
                }

            }
            catch (Exception e)
            {
                string msg = "Error testing table name: " + e.Message;
                throw new Exception(msg, e);
            }


            return retVal;
        }


        public static void InsertRow(OleDbConnection conn, string sql, bool shouldOpenAndClose)
        {

            try
            {
                if (shouldOpenAndClose)
                {
                    conn.Open();
                }

                OleDbCommand cmd = conn.CreateCommand();
                cmd.CommandText = sql;
                cmd.ExecuteNonQuery();


            }
            catch (Exception e)
            {
                if (shouldOpenAndClose)
                {
                    conn.Close();
                }

                string msg = "Error inserting row into database: " + e.Message;
                throw new Exception(msg, e);
            }
            finally
            {
                if (shouldOpenAndClose)
                {
                    conn.Close();
                }
            }

        }



        public static void InsertRow(string database, string sql)
        {

            try
            {
                InsertRow(getOleDbConnection(database), sql, true);

            }
            catch (Exception e)
            {
                string msg = "Error inserting row into datatable: " + e.Message;
                throw new Exception(msg, e);
            }

        }



        public static ArrayList GetFieldNames(string database, string tableName)
        {
            ArrayList retVal = null;

            try
            {
                retVal = GetFieldNames(getOleDbConnection(database), tableName, true);

            }
            catch (Exception e)
            {
                string msg = "Error getting field names: " + e.Message;
                throw new Exception(msg, e);
            }


            return retVal;
        }


        public static ArrayList GetFieldNames(OleDbConnection conn, string tableName, bool shouldOpenAndClose)
        {
            ArrayList fieldNames = new ArrayList();

            try
            {
                if (shouldOpenAndClose)
                {
                    conn.Open();
                }


                DataTable dt = conn.GetOleDbSchemaTable(System.Data.OleDb.OleDbSchemaGuid.Columns, new object[] { null, null, tableName, null });
                for (int fieldIndex = 0; fieldIndex < dt.Rows.Count; fieldIndex++)
                {
                    fieldNames.Add(dt.Rows[fieldIndex].ItemArray[3].ToString().ToUpper());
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
            finally
            {
                if (shouldOpenAndClose)
                {
                    conn.Close();
                }
            }

            return fieldNames;
        }






        public static string[] GetPrimaryKeyField(SqlConnection conn, string tableName, bool shouldOpenAndClose)
        {

            string[] pkField = null;

            try
            {

                if (shouldOpenAndClose)
                {
                    conn.Open();
                }

                DataTable tbl = conn.GetSchema(SqlClientMetaDataCollectionNames.IndexColumns, new string[] { null, null, tableName });


                if (tbl != null)
                {
                    for (int indexIndex = 0; indexIndex < tbl.Rows.Count; indexIndex++)
                    {
                        DataRow row = tbl.Rows[indexIndex];

                        string pkName = Convert.ToString(row["column_name"]);
                        string pkIdx = row["index_name"].ToString();
                        bool isPK = row["constraint_name"].ToString().StartsWith("PK");
                        if (isPK)
                        {
                            pkField = new string[] { pkName, pkIdx };
                            break;
                        }
                    }
                }


            }
            catch (Exception e)
            {
                if (shouldOpenAndClose)
                {
                    conn.Close();
                }

                string msg = "Error getting primary key field: " + e.Message;
                throw new Exception(msg, e);
            }
            finally
            {
                if (shouldOpenAndClose)
                {
                    conn.Close();
                }
            }

            return pkField;
        }


        public static string GetCreateTableStatement(SqlConnection conn, string tableName, bool shouldOpenAndClose)
        {

            string retVal = "";

            try
            {
                string[] pkField = GetPrimaryKeyField(conn, tableName, shouldOpenAndClose);

                if (shouldOpenAndClose)
                {
                    conn.Open();
                }


                DataTable tbl = conn.GetSchema(SqlClientMetaDataCollectionNames.Columns, new string[] { null, null, tableName });


                if (tbl != null)
                {

                    retVal += "CREATE TABLE [dbo].[" + tableName + "](";


                    for (int fieldIndex = 0; fieldIndex < tbl.Rows.Count; fieldIndex++)
                    {
                        DataRow row = tbl.Rows[fieldIndex];

                        string columnName = Convert.ToString(row["column_name"]);
                        string columnDefault = Convert.ToString(row["column_default"]);
                        string isNullable = Convert.ToString(row["is_nullable"]);
                        string dataType = Convert.ToString(row["data_type"]);
                        string characterMaximumLength = Convert.ToString(row["character_maximum_length"]);
                        string characterOctetLength = Convert.ToString(row["character_octet_length"]);
                        string numericPrecision = Convert.ToString(row["numeric_precision"]);

                        if (fieldIndex > 0)
                        {
                            retVal += ", ";
                        }

                        retVal += "[" + columnName + "] ";
                        retVal += "[" + dataType + "] ";

                        if (pkField != null)
                        {
                            if (String.Compare(pkField[0], columnName, true) == 0)
                            {
                                retVal += " IDENTITY (1,1) ";
                            }
                        }

                        if (dataType.IndexOf("char") > -1)
                        {
                            if (characterMaximumLength != null && characterMaximumLength.ToString() != String.Empty)
                            {
                                if (characterMaximumLength == "-1")
                                {
                                    retVal += "(max) ";
                                }
                                else
                                {
                                    if (Convert.ToInt32(characterMaximumLength) > 8000)
                                    {
                                        retVal += "(max) ";
                                    }
                                    else
                                    {
                                        retVal += "(" + characterMaximumLength + ") ";
                                    }
                                }
                            }

                        }
                        else if (dataType.IndexOf("decimal") > -1)
                        {
                            retVal += "(";
                            if (numericPrecision != "")
                            {
                                retVal += numericPrecision;
                            }
                            else
                            {
                                retVal += "0";
                            }

                            retVal += ",";
                            if (characterOctetLength != "")
                            {
                                retVal += characterOctetLength;
                            }
                            else
                            {
                                retVal += "0";
                            }

                            retVal += ") ";
                        }


                        if (String.Compare(isNullable, "no", true) == 0)
                        {
                            retVal += " NOT NULL ";
                        }


                     

                    }


                    retVal += ")";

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
            finally
            {
                if (shouldOpenAndClose)
                {
                    conn.Close();
                }
            }

            return retVal;
        }


        public static ArrayList GetFieldNames(SqlConnection conn, string tableName, bool shouldOpenAndClose)
        {
            ArrayList fieldNames = new ArrayList();

            try
            {
                if (shouldOpenAndClose)
                {
                    conn.Open();
                }


                DataTable dt = conn.GetSchema(SqlClientMetaDataCollectionNames.Columns, new string[] { null, null, tableName });
                for (int fieldIndex = 0; fieldIndex < dt.Rows.Count; fieldIndex++)
                {
                    fieldNames.Add(dt.Rows[fieldIndex].ItemArray[3].ToString().ToUpper());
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
            finally
            {
                if (shouldOpenAndClose)
                {
                    conn.Close();
                }
            }

            return fieldNames;
        }





        public static void CreateTable(SqlConnection conn, string tableName, string createTableSql, bool dropIfExists, bool shouldOpenAndClose)
        {

            try
            {
                if (dropIfExists)
                {
                    string sql = " IF EXISTS (SELECT * FROM sysobjects WHERE type = 'U' AND name = @tableName) DROP TABLE [" + tableName + "]; ";

                    createTableSql = sql + createTableSql;
                }

                SqlCommand cmd = new SqlCommand(createTableSql);
                if (dropIfExists)
                {
                    cmd.Parameters.AddWithValue("@tableName", (object)tableName ?? DBNull.Value);
                }

                DoNonQuery(conn, cmd, shouldOpenAndClose);

            }
            catch (Exception e)
            {               
                string msg = "Error creating table: " + e.Message;
                throw new Exception(msg, e);
            }


        }



        public static bool IsColumn(OleDbConnection conn, string tableName, string columnName, bool shouldOpenAndClose)
        {
            bool retVal = false;

            ArrayList columns = GetFieldNames(conn, tableName, shouldOpenAndClose);
            if (columns.Contains(columnName.ToUpper()))
            {
                retVal = true;
            }

            return retVal;
        }


        public static ColumnList GetColumns(string database, string table)
        {
            ColumnList retVal = new ColumnList();


            OleDbConnection conn = null;
            OleDbDataReader reader = null;

            database = DatabaseUtils.AsDbString(database);
            table = DatabaseUtils.AsDbString(table);

            try
            {



                if (database != null && !database.Equals(String.Empty))
                {
                    conn = getOleDbConnection(database);
                    conn.Open();


                    object[] restrictions = new object[] { null, null, table, null };
                    DataTable dt = conn.GetOleDbSchemaTable(OleDbSchemaGuid.Columns, restrictions);


                    foreach (DataRow dr in dt.Rows)
                    {
                        string columnName = (string)dr["COLUMN_NAME"];
                        string columnType = ((OleDbType)dr[11]).ToString();

                        ColumnHelper c = new ColumnHelper(columnName, columnType);
                        retVal.addColumn(c);
                    }


                }

            }
            catch (Exception e)
            {
                
                if (reader != null)
                {
                    reader.Close();
                }

                if (conn != null)
                {
                    conn.Close();
                }

                string msg = "Error getting columns: " + e.Message;
                throw new Exception(msg, e);
            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                }

                if (conn != null)
                {
                    conn.Close();
                }
            }


            return retVal;
        }


        public static int GetColumnCount(string database, string tableName)
        {
            int retVal = 0;
            
            OleDbConnection conn = null;

            try
            {
                conn = getOleDbConnection(database);
                conn.Open();

                DataTable dt = conn.GetOleDbSchemaTable(System.Data.OleDb.OleDbSchemaGuid.Columns, new object[] { null, null, tableName, null });
                retVal = dt.Rows.Count;

            }
            catch (Exception e)
            {
                if (conn != null)
                {
                    conn.Close();
                }

                string msg = "Error getting column count: " + e.Message;
                throw new Exception(msg, e);
            }
            finally
            {
                if (conn != null)
                {
                    conn.Close();
                }
            }

            return retVal;
        }



        public static bool TableExists(string database, string table)
        {
            bool retVal = false;


            try
            {

                if (database == null || database.Equals(String.Empty))
                {
                    throw new Exception("database parameter is null or empty");
                }


                retVal = TableExists(getOleDbConnection(database), table, true);
            }
            catch (Exception e)
            {
                string msg = "Error getting column count: " + e.Message;
                throw new Exception(msg, e);
            }

            return retVal;
        }



        public static bool TableExists(OleDbConnection conn, string table, bool shouldOpenAndClose)
        {
            bool retVal = false;

            try
            {
                if (shouldOpenAndClose)
                {
                    conn.Open();
                }


                if (table == null || table.Equals(String.Empty))
                {
                    throw new Exception("table parameter is null or empty");
                }

                ArrayList tables = GetTableNames(conn, false); // already opened
                for (int i = 0; i < tables.Count; i++)
                {
                    if (((string)tables[i]).ToLower().Equals(table.ToLower()))
                    {
                        retVal = true;
                        break;
                    }
                }
            }
            catch (Exception e)
            {
                if (shouldOpenAndClose)
                {
                    conn.Close();
                }

                string msg = "Error testing table exists: " + e.Message;
                throw new Exception(msg, e);
            }
            finally
            {
                if (shouldOpenAndClose)
                {
                    conn.Close();
                }

            }


            return retVal;
        }


        public static bool TableExists(SqlConnection conn, string catalog, string table, bool shouldOpenAndClose)
        {
            bool retVal = false;

            try
            {
                if (table == null || table.Equals(String.Empty))
                {
                    throw new Exception("table parameter is null or empty");
                }


                string sql = "";


                sql = "";


                sql = sql + "IF EXISTS (SELECT 1 FROM [" + catalog + "].INFORMATION_SCHEMA.TABLES WHERE TABLE_TYPE='BASE TABLE' AND TABLE_NAME=@tableName)";
                sql += " SELECT 'true' ELSE SELECT 'false' ";

                SqlCommand cmd = new SqlCommand(sql);
                cmd.Parameters.AddWithValue("@tableName", table);

                retVal = Convert.ToBoolean(DatabaseUtils.DoSelectScalar(conn, cmd, shouldOpenAndClose));



            }
            catch (Exception e)
            {
                string msg = "Error testing table exists: " + e.Message;
                throw new Exception(msg, e);
            }

            return retVal;
        }



        public static ArrayList GetTableNames(string database)
        {
            ArrayList retVal = null;


            try
            {
                retVal = GetTableNames(getOleDbConnection(database), true);
            }
            catch (Exception e)
            {
                string msg = "Error getting table names: " + e.Message;
                throw new Exception(msg, e);
            }

            return retVal;
        }




        public static ArrayList GetTables(SqlConnection conn, bool shouldOpenAndClose)
        {
            ArrayList names = null;

            try
            {
                if (shouldOpenAndClose)
                {
                    conn.Open();
                }

                DataTable dt = GetTables(conn);

                if (dt != null)
                {
                    names = new ArrayList();
                    for (int fieldIndex = 0; fieldIndex < dt.Rows.Count; fieldIndex++)
                    {
                        names.Add(dt.Rows[fieldIndex].ItemArray[2].ToString());
                    }
                }


            }
            catch (Exception e)
            {
                if (shouldOpenAndClose)
                {
                    conn.Close();
                }

                string msg = "Error getting table names: " + e.Message;
                throw new Exception(msg, e);
            }
            finally
            {
                if (shouldOpenAndClose)
                {
                    conn.Close();
                }
            }

            return names;
        }




        public static DataTable GetTables(SqlConnection conn)
        {
            DataTable retVal = null;

            try
            {


                SqlDataAdapter dataAdapter = new SqlDataAdapter("SELECT * FROM Information_Schema.Tables where Table_Type = 'BASE TABLE'", conn);

                retVal = new DataTable();
                dataAdapter.Fill(retVal);



            }
            catch (Exception e)
            {
                if (conn != null)
                {
                    conn.Close();
                }

                string msg = "Error getting table schema: " + e.Message;
                throw new Exception(msg, e);
            }
            finally
            {
                if (conn != null)
                {
                    conn.Close();
                }
            }

            return retVal;
        }


        public static DataTable GetTables(string database)
        {
            DataTable retVal = null;


            OleDbConnection conn = null;
            OleDbDataReader reader = null;
            database = DatabaseUtils.AsDbString(database);
            try
            {



                if (database != null && !database.Equals(String.Empty))
                {
                    conn = getOleDbConnection(database);
                    conn.Open();

                    object[] restrictions = new object[] { null, null, null, "TABLE" };
                    retVal = conn.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, restrictions);
                }

            }
            catch (Exception e)
            {
                if (reader != null)
                {
                    reader.Close();
                }

                if (conn != null)
                {
                    conn.Close();
                }

                string msg = "Error getting table schema: " + e.Message;
                throw new Exception(msg, e);
            }
            finally
            {
                if (reader != null)
                {
                    reader.Close();
                }

                if (conn != null)
                {
                    conn.Close();
                }
            }


            return retVal;
        }







        public static ArrayList GetTableNames(OleDbConnection conn, bool shouldOpenAndClose)
        {
            ArrayList names = null;

            try
            {
                if (shouldOpenAndClose)
                {
                    conn.Open();
                }

                DataTable dt = conn.GetOleDbSchemaTable(System.Data.OleDb.OleDbSchemaGuid.Tables, new object[] { null, null, null, "TABLE" });

                if (dt != null)
                {
                    names = new ArrayList();
                    for (int fieldIndex = 0; fieldIndex < dt.Rows.Count; fieldIndex++)
                    {
                        names.Add(dt.Rows[fieldIndex].ItemArray[2].ToString().ToUpper());
                    }
                }


            }
            catch (Exception e)
            {
                if (shouldOpenAndClose)
                {
                    conn.Close();
                }

                string msg = "Error getting table names: " + e.Message;
                throw new Exception(msg, e);
            }
            finally
            {
                if (shouldOpenAndClose)
                {
                    conn.Close();
                }
            }
            

            return names;
        }






        public static string DbValueAsString(object value)
        {
            string retVal = "";

            try
            {
                if (value != null && value != DBNull.Value)
                {
                    retVal = Convert.ToString(value);
                }
            }
            catch (Exception e)
            {
                throw new Exception("Exception occurred converting to String: " + e.Message, e);
            }

            return retVal;
        }



        public static int DbValueAsInt(object value)
        {
            int retVal = -1;

            try
            {
                if (value != null && value != DBNull.Value)
                {
                    retVal = Convert.ToInt32(value);
                }
            }
            catch (Exception e)
            {
                throw new Exception("Exception occurred DbValueAsInt: " + e.Message, e);
            }

            return retVal;

        }


        public static double DbValueAsDouble(object value)
        {
            double retVal = -1;

            try
            {
                if (value != null && value != DBNull.Value)
                {
                    retVal = Convert.ToDouble(value);
                }
            }
            catch (Exception e)
            {
                throw new Exception("Exception occurred DbValueAsDouble: " + e.Message, e);
            }

            return retVal;

        }

        public static DateTime DbValueAsDateTime(object value)
        {
            DateTime retVal = new DateTime();

            try
            {
                if (value != null && value != DBNull.Value)
                {
                    retVal = Convert.ToDateTime(value);
                }
            }
            catch (Exception e)
            {
                throw new Exception("Exception occurred DbValueAsDateTime: " + e.Message, e);
            }

            return retVal;

        }


        public static bool DbValueAsBoolean(object value)
        {
            bool retVal = false;

            try
            {
                if (value != null && value != DBNull.Value)
                {
                    retVal = Convert.ToBoolean(value);
                }
            }
            catch (Exception e)
            {
                throw new Exception("Exception occurred DbValueAsBoolean: " + e.Message, e);
            }

            return retVal;

        }


        #endregion
    }
}
