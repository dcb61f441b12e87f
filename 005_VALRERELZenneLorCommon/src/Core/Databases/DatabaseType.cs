namespace VALREREL.ZenneLor.Common.Core.Databases
{
    /// <summary>
    /// The kinds of database the common layer reaches. Sql, Sql_Server and Sqlserver2008 are other
    /// spellings callers use for the members they stand for.
    /// </summary>
    public enum DatabaseType
    {
        Unknown,
        Access,
        Access2007,
        Dbf,
        Excel,
        MySql,
        Oracle,
        Postgresql,
        Shapefile,
        SqlServer,
        SqlServer2008,
        SqlServer2012,
        Teradata,
        Text,
        Sql = SqlServer,
        Sql_Server = SqlServer,
        Sqlserver2008 = SqlServer2008,
    }
}
