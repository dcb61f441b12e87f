// Stand-in for Microsoft.SqlServer.Types.SqlGeography (the served package needs native Windows
// code): only the members this project's code uses.
namespace Microsoft.SqlServer.Types
{
    /// <summary>
    /// A geodetic (latitude/longitude) value of a SQL Server geography column.
    /// </summary>
    public class SqlGeography
    {
    }
}
