/*
 * Holds ODBC driver names, the text that goes in the Driver={...} part of an ODBC connection
 * string, with one public static field per driver. Some databases have several entries, such as
 * MySQL, Oracle, SQL Server and Sybase, because each installed driver registers under its own
 * name. The Text value matches the driver name that TextConnectionStringManager writes into its
 * connection string.
 */
using VALREREL.ZenneLor.Common.Core.Databases;

namespace VALREREL.ZenneLor.Common.Databases.Odbc
{
    public class Drivers
    {
        /// <summary>
        /// The fields are not readonly, so an assignment anywhere changes the value for every later
        /// reader in the process.
        /// </summary>
        public static string Access = "Microsoft Access Driver (*.mdb, *.accdb)";
        public static string AS_400 = "Client Access ODBC Driver (32-bit)";
        public static string dBASE = "Microsoft dBASE Driver (*.dbf)";
        public static string Excel = "Microsoft Excel Driver (*.xls)";
        public static string Informix = "INFORMIX 3.30 32 BIT";
        public static string Interbase_Easysoft = "Easysoft IB6 ODBC";
        public static string Interbase_InterSolv = "INTERSOLV InterBase ODBC Driver (*.gdb)";
        public static string Lotus_Notes = "Lotus NotesSQL 3.01 (32-bit) ODBC DRIVER (*.nsf)";
        public static string Mimer = "MIMER";
        public static string MySQL = "MySQL ODBC 3.51 Driver";
        public static string MySQL2 = "mySQL";
        public static string Oracle_Microsoft = "Microsoft ODBC for Oracle";
        public static string Oracle = "Oracle ODBC Driver";
        public static string Oracle_Rdb = "Oracle ODBC Driver for Rdb";
        public static string Paradox = "Microsoft Paradox Driver (*.db )";
        public static string SQL_Server = "SQL Native Client";
        public static string SQL_Server1 = "SQL Server";
        public static string Sybase = "SYBASE ASE ODBC Driver";
        public static string Sybase1 ="SYBASE SYSTEM 11";
        public static string Sybase2 = "INTERSOLV 3.10 32-BIT Sybase";
        public static string Sybase_SQL_Anywhere = "Sybase SQL Anywhere 5.0";
        public static string Text = "Microsoft Text Driver (*.txt; *.csv)";

        public static string Teradata = "Teradata";
        public static string Visual_FoxPro = "Microsoft Visual FoxPro Driver";
    }
}
