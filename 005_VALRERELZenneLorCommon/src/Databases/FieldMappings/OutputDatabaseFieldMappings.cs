using System;
using System.Collections.Generic;

namespace VALREREL.ZenneLor.Common.Databases.FieldMappings
{
    /// <summary>
    /// One group of output fields (geocode, address, census, ...), whether the group is written
    /// at all, and for each field the column chosen to receive it (FieldMapping.Value).
    /// </summary>
    [Serializable()]
    public class OutputDatabaseFieldMappings
    {
        #region Properties

        /// <summary>
        /// Whether the group is written; true until a caller or a bound check box clears it.
        /// </summary>
        public bool Enabled { get; set; }

        public List<DatabaseFieldMapping> FieldMappings { get; set; }

        #endregion

        #region Constructors

        /// <summary>
        /// Keeps the given list (a null list gives an empty group).
        /// </summary>
        public OutputDatabaseFieldMappings(List<DatabaseFieldMapping> fieldMappings)
        {
            FieldMappings = fieldMappings ?? new List<DatabaseFieldMapping>();
            Enabled = true;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// The mapping of the field named name, compared without regard to case ("NaaccrQualCode"
        /// finds "NAACCRQualCode"); throws ArgumentException when the group has no such field.
        /// </summary>
        public DatabaseFieldMapping GetFieldMapping(string name)
        {
            foreach (DatabaseFieldMapping fieldMapping in FieldMappings)
            {
                if (String.Compare(fieldMapping.Name, name, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    return fieldMapping;
                }
            }

            throw new ArgumentException("No output field named '" + name + "'.", "name");
        }

        #endregion
    }
}
