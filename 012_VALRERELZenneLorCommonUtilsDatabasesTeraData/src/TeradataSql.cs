using System;

namespace VALREREL.ZenneLor.Common.Utils.Databases.TeraData
{
    /// <summary>
    /// SQL text both the data source and the schema manager build: quoted names and CREATE
    /// DATABASE.
    /// </summary>
    internal static class TeradataSql
    {
        #region Constants

        /// <summary>
        /// The permanent space, in bytes, a new database takes from its owner: 100 MB.
        /// </summary>
        public const long DefaultPermSpace = 100000000L;

        #endregion

        #region Public Methods

        /// <summary>
        /// A Teradata identifier in double quotes, each inner quote doubled: a"b becomes "a""b".
        /// </summary>
        public static string QuoteName(string name)
        {
            return "\"" + (name ?? "").Replace("\"", "\"\"") + "\"";
        }

        /// <summary>
        /// CREATE DATABASE "name" FROM "owner" AS PERM = space; without an owner the new
        /// database is the session user's.
        /// </summary>
        public static string BuildCreateDatabaseStatement(string databaseName, string ownerName, long permSpace)
        {
            if (string.IsNullOrEmpty(databaseName))
            {
                throw new Exception("No database name is given");
            }
            return "CREATE DATABASE " + QuoteName(databaseName) + (string.IsNullOrEmpty(ownerName) ? "" : " FROM " + QuoteName(ownerName)) + " AS PERM = " + permSpace;
        }

        #endregion
    }
}
