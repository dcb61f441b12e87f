/*
 * Fixes one source database type and sends each type conversion or lookup to the static
 * DatabaseTypeConverterManagerFactory, with that type as the first argument. Calls made before
 * DatabaseType is set pass the enum's default value.
 */
using VALREREL.ZenneLor.Common.Core.Databases;
using VALREREL.ZenneLor.Common.Databases.TypeConverters.DatabaseTypeConverters;
using VALREREL.ZenneLor.Common.Databases.TypeConverters;

namespace VALREREL.ZenneLor.Common.Databases.TypeConverters.DatabaseTypeConverters
{
	public sealed class DatabaseTypeConverterManager : IDatabaseTypeConverterManager
	{
		#region Properties
		public DatabaseType DatabaseType { get; set; }
		#endregion

		#region Constructors
		public DatabaseTypeConverterManager()
		{

		}

		public DatabaseTypeConverterManager(DatabaseType databaseType)
		{
			this.DatabaseType = databaseType;
		}
		#endregion

		#region Exposed Methods
		/// <summary>
		/// dbType is a type value of the bound DatabaseType. The result comes back as object
		/// because each output database type has its own representation of a type.
		/// </summary>
		public object ConvertType(object dbType, DatabaseType outputDatabaseType)
		{
			return DatabaseTypeConverterManagerFactory.ConvertType(this.DatabaseType, dbType, outputDatabaseType);
		}

		public string GetTypeAsString(DatabaseSuperDataType type)
		{
			return DatabaseTypeConverterManagerFactory.GetTypeAsString(this.DatabaseType, type);
		}

		public int GetDefaultPrecision(DatabaseSuperDataType type)
		{
			return DatabaseTypeConverterManagerFactory.GetDefaultPrecision(this.DatabaseType, type);
		}

		public int GetDefaultLength(DatabaseSuperDataType type)
		{
			return DatabaseTypeConverterManagerFactory.GetDefaultLength(this.DatabaseType, type);
		}
		#endregion
	}
}
