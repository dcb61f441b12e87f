/*
 * Oracle type converter whose constructor tags it with the Oracle DatabaseType and
 * DataProviderType. Every conversion member it overrides throws NotImplementedException, so any
 * call to one of them ends in an exception.
 */
using System;
using VALREREL.ZenneLor.Common.Databases.TypeConverters;
using VALREREL.ZenneLor.Common.Diagnostics.TraceEvents;
using VALREREL.ZenneLor.Common.Core.Databases;

namespace VALREREL.ZenneLor.Common.Databases.Oracle
{
	/// <summary>
	/// Derives from AbstractDatabaseDataProviderTypeConverterManager. It also overrides four
	/// members that OdbcTypeConverter does not: GetDefaultLength, GetDefaultPrecision, ConvertType
	/// and GetTypeAsString.
	/// </summary>
	public class OracleTypeConverter : AbstractDatabaseDataProviderTypeConverterManager
	{
		/// <summary>
		/// DatabaseType and DataProviderType are not declared here, so they come from the base
		/// class. The constructor is the only code in this class that sets them.
		/// </summary>
		public OracleTypeConverter()
		{
            DatabaseType = DatabaseType.Oracle;
            DataProviderType = DataProviderType.Oracle;
		}

		public override int GetDefaultLength(DatabaseSuperDataType type)
		{
			throw new NotImplementedException();
		}

		public override int GetDefaultPrecision(DatabaseSuperDataType type)
		{
			throw new NotImplementedException();
		}

		public override Type GetSystemType(object dbType)
		{
			throw new NotImplementedException();
		}

		public override object ConvertType(object dbType, DatabaseType databaseType)
		{
			throw new NotImplementedException();
		}

		public override string GetTypeAsString(DatabaseSuperDataType type)
		{
			throw new NotImplementedException();
		}

		public override DatabaseSuperDataType ToSuperType(object dbType)
		{
			throw new NotImplementedException();
		}

		public override object FromDatabaseSuperDataType(DatabaseSuperDataType type)
		{
			throw new NotImplementedException();
		}

		public override Type ToSystemTypeFromDbTypeString(string dbTypeString)
		{
			throw new NotImplementedException("See SqlServerTypeConverter for example implementation");
		}

		public override DatabaseSuperDataType ToSuperTypeFromdbTypeString(string dbTypeString)
		{
			throw new NotImplementedException("See SqlServerTypeConverter for example implementation");
		}
	}
}
