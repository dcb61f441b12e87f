/*
 * Maps a database file extension to the data provider type that opens it: the shapefile extension
 * gives ESRI, the other recognised extensions give OleDb, and anything else either throws or
 * yields Unknown.
 */
using System;
using System.Data.OleDb;
using System.Data.SqlClient;


namespace VALREREL.ZenneLor.Common.Core.Databases
{
    public class DataProviderTypes
    {
        /// <summary>
        /// Shorthand that throws on an unrecognised extension.
        /// </summary>
        public static DataProviderType FromDatabaseExtension(string ext)
        {
            return FromDatabaseExtension(ext, true);
        }

        public static DataProviderType FromDatabaseExtension(string ext, bool shouldThrowException)
        {
            DataProviderType dpt = DataProviderType.Unknown;

            // Only one leading dot is removed, so ".xyz" and "xyz" are looked up the same way; ext
            // must not be null.
            if (ext.StartsWith("."))
            {
                ext = ext.Substring(1);
            }

            // string.Compare without a flag is case-sensitive, so the extension's case must match
            // the DatabaseExtensions value exactly.
            if (string.Compare(ext, DatabaseExtensions.Access) == 0)
            {
                dpt = DataProviderType.OleDb;
            }
            else if (string.Compare(ext, DatabaseExtensions.Access2007) == 0)
            {
                dpt = DataProviderType.OleDb;
            }
            else if (string.Compare(ext, DatabaseExtensions.CSV) == 0 || string.Compare(ext, DatabaseExtensions.Text) == 0)
            {
                dpt = DataProviderType.OleDb;
            }
            else if (string.Compare(ext, DatabaseExtensions.Excel) == 0)
            {
                dpt = DataProviderType.OleDb;
            }
            else if (string.Compare(ext, DatabaseExtensions.DBF) == 0)
            {
                dpt = DataProviderType.OleDb;
            }
            else if (string.Compare(ext, DatabaseExtensions.ShapeFile) == 0)
            {
                dpt = DataProviderType.ESRI;
            }
            else
            {
                // With throwing turned off, an unrecognised extension returns Unknown.
                if (shouldThrowException)
                {
                    throw new Exception("Unexpected or unimpleneted database extension: " + ext);
                }
            }

            return dpt;
        }

    }
}
