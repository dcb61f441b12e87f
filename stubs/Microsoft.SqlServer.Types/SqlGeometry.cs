// Stand-in for Microsoft.SqlServer.Types.SqlGeometry (the served package needs native Windows
// code): only the members this project's code uses.
namespace Microsoft.SqlServer.Types
{
    /// <summary>
    /// A planar geometry value of a SQL Server geometry column.
    /// </summary>
    public class SqlGeometry
    {
    }
}
