/*
 * Declares the shared base for converters that map between provider-specific type values, System
 * types, DatabaseSuperDataType and type-name strings. It stores only two settable values,
 * DataProviderType and DatabaseType, and leaves every conversion and default length or precision
 * to subclasses. The parameterless constructor leaves DataProviderType at the enum's default,
 * while the other sets it from its argument.
 */
using System;
using VALREREL.ZenneLor.Common.Databases.TypeConverters.DataProviderTypeConverters;
using VALREREL.ZenneLor.Common.Databases.TypeConverters.DatabaseTypeConverters;
using VALREREL.ZenneLor.Common.Diagnostics.TraceEvents;
using VALREREL.ZenneLor.Common.Core.Databases;

namespace VALREREL.ZenneLor.Common.Databases.TypeConverters
{
    public abstract class AbstractDatabaseDataProviderTypeConverterManager : IDataProviderTypeConverterManager, IDatabaseTypeConverterManager
    {

        #region Public Methods
        #region Properties

        private DataProviderType _DataProviderType;
        private DatabaseType _DatabaseType;

        public DatabaseType DatabaseType
        {
            get { return _DatabaseType; }
            set { _DatabaseType = value; }
        }
        #endregion

        public abstract Type GetSystemType(object dbType);
        public abstract DatabaseSuperDataType ToSuperType(object dbType);
        /// <summary>
        /// The target database comes in as an argument rather than from the DatabaseType property.
        /// </summary>
        public abstract object ConvertType(object dbType, DatabaseType databaseType);

        #region IDataTypeConverter Members


        public abstract string GetTypeAsString(DatabaseSuperDataType type);
        #endregion
        #region IDataTypeConverter Members


        public abstract object FromDatabaseSuperDataType(DatabaseSuperDataType type);

        #endregion

        #region IDataProviderTypeConverter Members

        /// <summary>
        /// These two work from a type name string instead of a provider type object.
        /// </summary>
        public abstract Type ToSystemTypeFromDbTypeString(string dbTypeString);
        public abstract DatabaseSuperDataType ToSuperTypeFromdbTypeString(string dbTypeString);
        public DataProviderType DataProviderType
        {
            get
            {
                return _DataProviderType;
            }
            set
            {
                _DataProviderType = value;
            }
        }
        #endregion

        public AbstractDatabaseDataProviderTypeConverterManager()
        {
        }

        public AbstractDatabaseDataProviderTypeConverterManager(DataProviderType dataProviderType)
        {
            DataProviderType = dataProviderType;
        }



        /// <summary>
        /// Subclasses supply defaults for length and precision per super type.
        /// </summary>
        public abstract int GetDefaultLength(DatabaseSuperDataType type);

        public abstract int GetDefaultPrecision(DatabaseSuperDataType type);
        #endregion
    }
}
