namespace VALREREL.ZenneLor.Common.Databases.DatabaseHelpers
{
    /// <summary>
    /// One entry of a DatabaseList.
    /// </summary>
    public class DatabaseHelper
    {
    }
}
