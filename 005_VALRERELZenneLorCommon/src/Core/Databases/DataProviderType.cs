namespace VALREREL.ZenneLor.Common.Core.Databases
{
    /// <summary>
    /// The data providers (client libraries) a connection is made through. Ole is another spelling
    /// of OleDb; Ado, as the census step names it, is SQL Server's own provider.
    /// </summary>
    public enum DataProviderType
    {
        Unknown,
        DataTable,
        ESRI,
        MySql,
        Odbc,
        OleDb,
        Oracle,
        SqlServer,
        Teradata,
        Ole = OleDb,
        Ado = SqlServer,
    }
}
