/*
 * Builds the six bookkeeping column mappings: time taken, a processed flag, source, version,
 * transaction id and error message. An optional prefix is put in front of every column name.
 */
using System;
using System.Collections.Generic;
using VALREREL.ZenneLor.Common.Databases.FieldMappings;
using VALREREL.ZenneLor.Common.Databases.SchemaManagers;
using VALREREL.ZenneLor.Common.Databases.TypeConverters;
using VALREREL.ZenneLor.Common.Utils.Databases;

namespace VALREREL.ZenneLor.Common.Databases.Runners.Metadata.OutputFields
{
    [Serializable]
    public class OutputBookKeepingFields
    {

        /// <summary>
        /// Assumes no prefix is needed (generally true for the Output fields)
        /// </summary>
        /// <returns></returns>
        public static List<DatabaseFieldMapping> GetOutputFields()
        {
            return GetOutputFields(null);
        }

        /// <summary>
        /// Allows usage of an additional prefix (generally useful for the Input fields)
        /// </summary>
        /// <param name="prefix"></param>
        /// <returns></returns>
        public static List<DatabaseFieldMapping> GetOutputFields(string prefix)
        {
            // A new list is built on each call, so callers may change it freely.
            List<DatabaseFieldMapping> output = new List<DatabaseFieldMapping>();

            // Concatenating a null prefix gives the bare name, e.g. TimeTaken, while a prefix of
            // In gives InTimeTaken.
            output.Add(new DatabaseFieldMapping(prefix + "TimeTaken", DatabaseSuperDataType.Decimal));
            output.Add(new DatabaseFieldMapping(prefix + "Processed", DatabaseSuperDataType.BOOLEAN));
            output.Add(new DatabaseFieldMapping(prefix + "Source", DatabaseSuperDataType.STRING, 50));
            output.Add(new DatabaseFieldMapping(prefix + "Version", DatabaseSuperDataType.STRING, 10));
            output.Add(new DatabaseFieldMapping(prefix + "TransactionId", DatabaseSuperDataType.STRING, 50));

            output.Add(new DatabaseFieldMapping(prefix + "ErrorMessage", DatabaseSuperDataType.TEXT));

            return output;
        }
    }
}
