namespace VALREREL.ZenneLor.Common.Core.Databases
{
    /// <summary>
    /// The data providers (client libraries) a connection is made through. Ole is another spelling
    /// of OleDb.
    /// </summary>
    public enum DataProviderType
    {
        Unknown,
        Ado,
        DataTable,
        ESRI,
        MySql,
        Odbc,
        OleDb,
        Oracle,
        SqlServer,
        Teradata,
        Ole = OleDb,
    }
}
