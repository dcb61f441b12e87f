/*
 * Adds an id threshold text and an enabled flag to the inherited database and table choice
 * settings, with a reset to defaults and a short text form.
 */
using System;
using VALREREL.ZenneLor.Common.Core.Databases;
using VALREREL.ZenneLor.Common.Databases.Configurations.Interfaces;

namespace VALREREL.ZenneLor.Common.Databases.Configurations
{
    [Serializable]
    public class DatabaseInputConfiguration : DatabaseTableChooserConfiguration
    {
        #region Properties

        public string IdGreaterThanValue { get; set; }

        public bool Enabled { get; set; }

        #endregion Properties

        #region Constructors

        public DatabaseInputConfiguration()
        {
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// Sets the database type both as text and as enum so the two stay matched;
        /// IdGreaterThanValue is left as it was.
        /// </summary>
        public override void SetToDefault()
        {
            DatabaseTypeString = "Access";
            DatabaseType = DatabaseType.Access;
            Enabled = false;
        }

        /// <summary>
        /// After SetToDefault this gives "DatabaseTypeString Access, DatabaseType: Access".
        /// </summary>
        public override string ToString()
        {
            string s = "DatabaseTypeString " + DatabaseTypeString;
            s = s + ", DatabaseType: " + DatabaseType;
            return s;
        }

        #endregion Methods
    }
}
