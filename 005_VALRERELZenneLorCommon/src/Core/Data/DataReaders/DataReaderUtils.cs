using System;
using System.Data;

namespace VALREREL.ZenneLor.Common.Core.Data.DataReaders
{
    /// <summary>
    /// Helpers for reading rows through an IDataReader.
    /// </summary>
    public class DataReaderUtils
    {
        /// <summary>
        /// Whether the reader has a column of that name, compared without regard to case.
        /// </summary>
        public static bool HasColumn(IDataReader dataReader, string columnName)
        {
            for (int i = 0; i < dataReader.FieldCount; i++)
            {
                if (String.Equals(dataReader.GetName(i), columnName, StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }
            }
            return false;
        }
    }
}
