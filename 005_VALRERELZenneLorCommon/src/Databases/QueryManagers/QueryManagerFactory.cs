/*
 * Creates ADO.NET provider objects (connections, commands, data adapters, parameters and
 * transactions) behind the provider-neutral System.Data interfaces, picked by a DataProviderType
 * value. SQL Server, OLE DB and ODBC types are built directly, and ESRI shares the ODBC classes.
 * Teradata and MySQL types are loaded by assembly and type name through reflection, so those
 * assemblies are resolved only when that provider is asked for. GetTransaction builds on
 * GetConnection and GetParameters on GetParameter, and no state is kept between calls.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;
using VALREREL.ZenneLor.Common.Core.Databases;
using System.Reflection;
using System.Data.Odbc;

namespace VALREREL.ZenneLor.Common.Databases.QueryManagers
{
	public sealed class QueryManagerFactory
	{
		#region Constructors
		/// <summary>
		/// Private so the class cannot be instantiated; every member is static.
		/// </summary>
		private QueryManagerFactory()
		{

		}
		#endregion

		#region Factory Methods
		public static IDbConnection GetConnection(DataProviderType providerType)
		{
			IDbConnection retval = null;

			switch (providerType)
			{
				case DataProviderType.SqlServer:
					retval = new SqlConnection();
					break;
				case DataProviderType.Teradata:

					// Assembly.Load throws if this assembly cannot be found, while CreateInstance
					// returns null if the type name is not in it, and the cast passes that null
					// through.
					System.Reflection.Assembly teradataAssembly = System.Reflection.Assembly.Load("Teradata.Client.Provider");
					retval = (IDbConnection)teradataAssembly.CreateInstance("Teradata.Client.Provider.TdConnection");
					break;
				case DataProviderType.OleDb:
					retval = new OleDbConnection();
					break;
				case DataProviderType.Odbc:
				case DataProviderType.ESRI:
					retval = new OdbcConnection();
					break;
				case DataProviderType.MySql:
					System.Reflection.Assembly mySqlAssembly = System.Reflection.Assembly.Load("MySql.Data");
					retval = (IDbConnection)mySqlAssembly.CreateInstance("MySql.Data.MySqlClient.MySqlConnection");
					break;
				// Oracle is accepted but leaves retval null, so the caller gets null just as for
				// an unrecognised provider.
				case DataProviderType.Oracle:
					break;

				default:{
					return null;
				}
			}
			return retval;
		}

		public static IDbCommand GetCommand(DataProviderType providerType)
		{
			switch (providerType)
			{
				case DataProviderType.SqlServer:
					return new SqlCommand();
				case DataProviderType.Teradata:
					System.Reflection.Assembly teradataAssembly = System.Reflection.Assembly.Load("Teradata.Client.Provider");
					return (IDbCommand)teradataAssembly.CreateInstance("Teradata.Client.Provider.TdCommand");
				case DataProviderType.OleDb:
					return new OleDbCommand();
				case DataProviderType.Odbc:
				case DataProviderType.ESRI:
					return new OdbcCommand();
				case DataProviderType.MySql:
					System.Reflection.Assembly mySqlAssembly = System.Reflection.Assembly.Load("MySql.Data");
					return (IDbCommand)mySqlAssembly.CreateInstance("MySql.Data.MySqlClient.MySqlCommand");
				// Oracle has no case here, so it reaches default and gets null like an unknown
				// provider.
				default:
					return null;
			}
		}

		public static IDbDataAdapter GetDataAdapter(DataProviderType providerType)
		{
			switch (providerType)
			{
				case DataProviderType.SqlServer:
					return new SqlDataAdapter();
				case DataProviderType.Teradata:
					System.Reflection.Assembly teradataAssembly = System.Reflection.Assembly.Load("Teradata.Client.Provider");
					return (IDbDataAdapter)teradataAssembly.CreateInstance("Teradata.Client.Provider.TdDataAdapter");
				case DataProviderType.OleDb:
					return new OleDbDataAdapter();
				case DataProviderType.Odbc:
				case DataProviderType.ESRI:
					return new OdbcDataAdapter();
				case DataProviderType.MySql:
					System.Reflection.Assembly mySqlAssembly = System.Reflection.Assembly.Load("MySql.Data");
					return (IDbDataAdapter)mySqlAssembly.CreateInstance("MySql.Data.MySqlClient.MySqlDataAdapter");
				default:
					return null;
			}
		}

		public static IDbTransaction GetTransaction(DataProviderType providerType, string connectionString)
		{
			// The connection is opened here and stays open for the transaction; the caller reaches
			// it through the transaction's Connection property to close it after commit or
			// rollback.
			IDbConnection conn = GetConnection(providerType);
			conn.ConnectionString = connectionString;
			conn.Open();
			return conn.BeginTransaction();
		}

		public static IDbDataParameter[] GetParameters(DataProviderType providerType, int paramsCount)
		{
			// A count of zero gives an empty array, and a negative count makes this allocation
			// throw OverflowException. Each slot gets its own new parameter, so 3 for SqlServer
			// yields three distinct SqlParameter objects.
			IDbDataParameter[] iDbParams = new IDbDataParameter[paramsCount];
			for (int i = 0; i < paramsCount; i++)
			{
				iDbParams[i] = GetParameter(providerType);
			}

			return iDbParams;

		}
		public static IDbDataParameter GetParameter(DataProviderType providerType)
		{
			IDbDataParameter retval = null;

			switch (providerType)
			{
				case DataProviderType.SqlServer:
					retval = new SqlParameter();
					break;
				case DataProviderType.Teradata:
					System.Reflection.Assembly teradataAssembly = System.Reflection.Assembly.Load("Teradata.Client.Provider");
					retval = (IDbDataParameter)teradataAssembly.CreateInstance("Teradata.Client.Provider.TdParameter");
					break;
				case DataProviderType.OleDb:
					retval = new OleDbParameter();
					break;
				case DataProviderType.Odbc:
				case DataProviderType.ESRI:
					retval = new OdbcParameter();
					break;
				case DataProviderType.MySql:
					System.Reflection.Assembly mySqlAssembly = System.Reflection.Assembly.Load("MySql.Data");
					retval = (IDbDataParameter)mySqlAssembly.CreateInstance("MySql.Data.MySqlClient.MySqlParameter");
					break;
				case DataProviderType.Oracle:
					break;
				// Unlike the other factory methods, an unrecognised provider throws here instead
				// of returning null, while Oracle still returns null.
				default:
					throw new Exception("Unexpected DataPtoviderType: " + providerType);
			}
			return retval;
		}



		#endregion
	}
}
