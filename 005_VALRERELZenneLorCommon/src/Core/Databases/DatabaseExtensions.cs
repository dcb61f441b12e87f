namespace VALREREL.ZenneLor.Common.Core.Databases
{
    /// <summary>
    /// The file extensions, without their dot, that name each kind of database.
    /// </summary>
    public static class DatabaseExtensions
    {
        public const string Access = "mdb";
        public const string Access2007 = "accdb";
        public const string CSV = "csv";
        public const string Text = "txt";
        public const string Excel = "xls";
        public const string DBF = "dbf";
        public const string ShapeFile = "shp";
        public const string MSSqlServer = "mdf";
        public const string Teradata = "tdb";
        public const string MySql = "myd";
        public const string Oracle = "ora";
    }
}
