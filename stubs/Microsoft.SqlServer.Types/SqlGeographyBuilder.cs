// Stand-in for Microsoft.SqlServer.Types.SqlGeographyBuilder (the served package needs native
// Windows code): callers only construct it.
namespace Microsoft.SqlServer.Types
{
    /// <summary>
    /// Builds a geography point by point; the callers here create one and build nothing with it.
    /// </summary>
    public class SqlGeographyBuilder
    {
    }
}
