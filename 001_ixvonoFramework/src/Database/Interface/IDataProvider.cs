/*
 * Declares what a database provider supplies: read-write connection and error properties, command
 * and parameter factories, and execution that returns a reader, a scalar, a row count or a typed
 * object.
 */
using System.Data;

namespace ixvono.Framework.Database.Interface
{
	/// <summary>
	/// Interface for database data providers.
	/// </summary>
	public interface IDataProvider
	{
		string DatabaseName {get; set;}
		string ConnectionString {get; set;}
		string ErrorMessage {get; set;}
		IDataReader Execute(IDbCommand cmd);
		/// <summary>
		/// Takes only a procedure name, so parameters can be passed only through the IDbCommand
		/// overload.
		/// </summary>
		IDataReader Execute(string storedProcedure);
		object ExecuteScalar(IDbCommand cmd);
		int ExecuteNonQuery(IDbCommand cmd);
		IDbCommand CreateCommand();
		IDataParameter CreateParameter();
		IDataParameter CreateParameter(IDbCommand command, string parameterName, DbType dbType);
		T DeserializeObject<T>(IDbCommand command);
	}
}
