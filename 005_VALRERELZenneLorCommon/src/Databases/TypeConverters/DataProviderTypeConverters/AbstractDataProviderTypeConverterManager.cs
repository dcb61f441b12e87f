/*
 * Base for per-provider type converters: it records which data provider a converter serves and
 * leaves every type mapping abstract for subclasses. The provider is set through the constructor
 * or the property; the parameterless constructor leaves the enum type's default value.
 */
namespace VALREREL.ZenneLor.Common.Databases.TypeConverters.DataProviderTypeConverters
{
    using System;
    using System.Linq;
    using VALREREL.ZenneLor.Common.Databases.TypeConverters;
    using VALREREL.ZenneLor.Common.Core.Databases;



    public abstract class AbstractDataProviderTypeConverterManager : IDataProviderTypeConverterManager
    {
        private DataProviderType _DataProviderType;

        public DataProviderType DataProviderType
        {
            get { return _DataProviderType; }
            set { _DataProviderType = value; }
        }

        public AbstractDataProviderTypeConverterManager()
        {
        }

        public AbstractDataProviderTypeConverterManager(DataProviderType dataProviderType)
        {
            DataProviderType = dataProviderType;
        }

        /// <summary>
        /// dbType is typed object so each subclass can cast it to its own provider enum.
        /// </summary>
        public abstract System.Type GetSystemType(object dbType);
        public abstract DatabaseSuperDataType ToSuperType(object dbType);
        /// <summary>
        /// Returns object so each provider can hand back its own enum value boxed, which callers
        /// cast back.
        /// </summary>
        public abstract object FromDatabaseSuperDataType(DatabaseSuperDataType type);



        // start to converter from system type methods
        public abstract Type ToSystemTypeFromDbTypeString(string dbTypeString);
        public abstract DatabaseSuperDataType ToSuperTypeFromdbTypeString(string dbTypeString);
        // end to converter from system type methods


    }
}
