/*
 * Names OLE DB providers as plain strings, one public static field per product, with no logic
 * around them.
 */
namespace VALREREL.ZenneLor.Common.Databases.OleDb
{
    public class Providers
    {
        /// <summary>
        /// All members are static, so the constructor has nothing to set up and no instance is
        /// needed to read them.
        /// </summary>
        public Providers()
        {
        }

        /// <summary>
        /// These are static fields, neither constants nor read-only, so any code can reassign one
        /// and the change holds for the whole process.
        /// </summary>
        public static string ActiveDirectoryService = "ADSDSOObject";
        public static string Advantage = "Advantage OLE DB Provider";
        public static string IBM_AS_400 = "IBMDA400";
        public static string Microsoft_AS_400_VSAM = "SNAOLEDB";
        public static string Commerce_Server = "Commerce.DSO.1";
        public static string DB2 = "DB2OLEDB";
        public static string DTS_Packages = "DTSPackageDSO";
        public static string Exchange = "EXOLEDB.DataSource";
        public static string Excel = "";
        public static string Internet_Publishing = "MSDAIPP.DSO";
        public static string Index_Server = "MSIDXS";
        public static string Microsoft_Jet = "Microsoft.Jet.OLEDB.4.0";
        public static string Access2007 = "Microsoft.ACE.OLEDB.12.0";
        public static string Microsoft_Project = "Microsoft.Project.OLEDB.9.0";
        public static string MySQL = "MySQLProv";
        public static string ODBC_Databases = "MSDASQL";
        public static string OLAP_Services = "MSOLAP";
        public static string Microsoft_Oracle = "msdaora";
        public static string Oracle = "OraOLEDB.Oracle";
        public static string Pervasive = "PervasiveOLEDB";
        public static string Simple_Provider = "MSDAOSP";
        public static string SQLBase = "SQLBaseOLEDB";
        public static string SQL_Server = "sqloledb";
        public static string SQL_Server_SQLXMLOLEDB = "SQLXMLOLEDB.3.0";
        public static string Sybase_Adaptive_Server_Anywhere = "ASAProv";
        public static string Sybase_Adaptive_Server_Enterprise = "Sybase ASE OLE DB Provider";
        /// <summary>
        /// Text_Files holds the same provider name as Access2007, so text files and newer Access
        /// files go through one provider.
        /// </summary>
        public static string Text_Files = "Microsoft.ACE.OLEDB.12.0";
        public static string UniData_UniVerse = "Ardent.UniOLEDB";
        public static string Visual_FoxPro = "vfpoledb";
    }
}
