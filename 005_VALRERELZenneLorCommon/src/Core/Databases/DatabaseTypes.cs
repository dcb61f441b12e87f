/*
 * Converts a source or file extension into either a DatabaseType value or a display name. Both
 * conversions strip one leading dot and then test the extension against the DatabaseExtensions
 * constants in a fixed order, where the first match wins. The two methods differ in three ways:
 * only the display-name method trims whitespace, only the enum method lets the caller avoid an
 * exception, and only the display-name method tells CSV apart from plain text.
 */
using System;



namespace VALREREL.ZenneLor.Common.Core.Databases
{
    public class DatabaseTypes
    {

        /// <summary>
        /// Display names returned by GetDatabaseNameFromDatabaseExtension. They are mutable public
        /// statics, so assigning a new value changes what later calls return.
        /// </summary>
        public static String DATABASE_NAME_ACCESS = "MS Access";
        public static String DATABASE_NAME_ACCESS2007 = "MS Access 2007";
        public static String DATABASE_NAME_CSV = "CSV File";
        public static String DATABASE_NAME_DATATABLE = "DataTable";
        public static String DATABASE_NAME_DBF = "DBF";
        public static String DATABASE_NAME_EXCEL = "MS Excel";
        public static String DATABASE_NAME_EXCEL2007 = "MS Excel 2007";
        public static String DATABASE_NAME_MSSQL = "MS Sql Server";
        public static String DATABASE_NAME_TERADATA = "Teradata";
        public static String DATABASE_NAME_MYSQL = "MySQL";
        public static String DATABASE_NAME_ORACLE = "Oracle";
        public static String DATABASE_NAME_POSTGRESQL = "PostgreSql";
        public static String DATABASE_NAME_SHP = "ESRI Shapefile";
        public static String DATABASE_NAME_TEXT = "Text File";
        
        /// <summary>
        /// Starting value of the result in GetDatabaseNameFromDatabaseExtension, before any
        /// extension match replaces it.
        /// </summary>
        public static String DATABASE_NAME_UNKNOWN = "Unknown";


        /// <summary>
        /// Strict form: an extension that matches nothing throws instead of returning Unknown.
        /// </summary>
        public static DatabaseType FromDatabaseExtension(String ext)
        {
            return FromDatabaseExtension(ext, true);
        }

        /// <summary>
        /// The result starts as Unknown and is replaced by the first matching branch. With
        /// shouldThrowExtension false, an unmatched extension returns Unknown. A null ext throws at
        /// StartsWith.
        /// </summary>
        public static DatabaseType FromDatabaseExtension(String ext, bool shouldThrowExtension)
        {
            DatabaseType databaseType = DatabaseType.Unknown;
            // Only one dot is removed, so "..x" is compared as ".x". The input is not trimmed, so
            // " .x" keeps its space and matches nothing.
            if (ext.StartsWith("."))
            {
                ext = ext.Substring(1);
            }
            // String.Compare with two arguments is case-sensitive, so an extension differing only
            // in letter case falls through to the unmatched branch.
            if (String.Compare(ext, DatabaseExtensions.Access) == 0)
            {
                databaseType = DatabaseType.Access;
            }
            else if (String.Compare(ext, DatabaseExtensions.Access2007) == 0)
            {
                databaseType = DatabaseType.Access2007;
            }
            else if (String.Compare(ext, DatabaseExtensions.CSV) == 0 || String.Compare(ext, DatabaseExtensions.Text) == 0)
            {
                databaseType = DatabaseType.Text;
            }
            else if (String.Compare(ext, DatabaseExtensions.Excel) == 0)
            {
                databaseType = DatabaseType.Excel;
            }
            else if (String.Compare(ext, DatabaseExtensions.DBF) == 0)
            {
                databaseType = DatabaseType.Dbf;
            }
            else if (String.Compare(ext, DatabaseExtensions.ShapeFile) == 0)
            {
                databaseType = DatabaseType.Shapefile;
            }
            else if (String.Compare(ext, DatabaseExtensions.MSSqlServer) == 0)
            {
                databaseType = DatabaseType.SqlServer;
            }
            else if (String.Compare(ext, DatabaseExtensions.Teradata) == 0)
            {
                databaseType = DatabaseType.Teradata;
            }
            else if (String.Compare(ext, DatabaseExtensions.MySql) == 0)
            {
                databaseType = DatabaseType.MySql;
            }
            else if (String.Compare(ext, DatabaseExtensions.Oracle) == 0)
            {
                databaseType = DatabaseType.Oracle;
            }
            else
            {
                // This is the only exit where the flag matters; every matched branch returns
                // normally whatever its value.
                if (shouldThrowExtension)
                {
                    throw new Exception("Unexpected or unimpleneted database extension: " + ext);
                }
            }

            return databaseType;
        }




        /// <summary>
        /// Follows the same matching steps as FromDatabaseExtension but returns a display name. It
        /// has no non-throwing option.
        /// </summary>
        public static String GetDatabaseNameFromDatabaseExtension(String ext)
        {
            String databaseType = DATABASE_NAME_UNKNOWN;

            // Trimming comes before the dot check, so " .x " becomes "x".
            ext = ext.Trim();
            if (ext.StartsWith("."))
            {
                ext = ext.Substring(1);
            }
            if (String.Compare(ext, DatabaseExtensions.Access) == 0)
            {
                databaseType = DATABASE_NAME_ACCESS;
            }
            else if (String.Compare(ext, DatabaseExtensions.Access2007) == 0)
            {
                databaseType = DATABASE_NAME_ACCESS2007;
            }
            else if (String.Compare(ext, DatabaseExtensions.CSV) == 0)
            {
                databaseType = DATABASE_NAME_CSV;
            }
            else if (String.Compare(ext, DatabaseExtensions.DBF) == 0)
            {
                databaseType = DATABASE_NAME_DBF;
            }
            else if (String.Compare(ext, DatabaseExtensions.Excel) == 0)
            {
                databaseType = DATABASE_NAME_EXCEL;
            }
            else if (String.Compare(ext, DatabaseExtensions.ShapeFile) == 0)
            {
                databaseType = DATABASE_NAME_SHP;
            }
            else if (String.Compare(ext, DatabaseExtensions.Text) == 0)
            {
                databaseType = DATABASE_NAME_TEXT;
            }
            else if (String.Compare(ext, DatabaseExtensions.MSSqlServer) == 0)
            {
                databaseType = DATABASE_NAME_MSSQL;
            }
            else if (String.Compare(ext, DatabaseExtensions.Teradata) == 0)
            {
                databaseType = DATABASE_NAME_TERADATA;
            }
            else if (String.Compare(ext, DatabaseExtensions.MySql) == 0)
            {
                databaseType = DATABASE_NAME_MYSQL;
            }
            else if (String.Compare(ext, DatabaseExtensions.Oracle) == 0)
            {
                databaseType = DATABASE_NAME_ORACLE;
            }
            else
            {
                // Any extension that matches no branch ends here, whatever its value.
                throw new Exception("Unexpected or unimpleneted database extension: " + ext);
            }

            return databaseType;
        }

    }
}
