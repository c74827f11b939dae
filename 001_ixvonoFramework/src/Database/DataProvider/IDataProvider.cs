/*
 * Contract for database access: callers set connection details, create commands and parameters
 * through the provider, and run them for a reader, a scalar, an int result or a deserialized
 * object of type T.
 */
using System.Data;
using System.Data.SqlClient;
using ixvono.Framework.Database.DatabaseExplorer;
using ixvono.Framework.Database.InformationSchema;

namespace ixvono.Framework.Database.DataProvider
{
	public interface IDataProvider
	{
		string DatabaseName { get; set; }
		string ConnectionString { get; set; }
		string ErrorMessage { get; set; }


		IDataReader Execute(IDbCommand cmd);
		IDataReader Execute(string storedProcedure);
		object ExecuteScalar(IDbCommand cmd);
		int ExecuteNonQuery(IDbCommand cmd);
		IDbCommand CreateCommand();
		IDataParameter CreateParameter();
		IDataParameter CreateParameter(IDbCommand command, string parameterName, DbType dbType);
		T DeserializeObject<T>(IDbCommand command);
	}
}
