using System;
using System.Data;

namespace ixvono.Framework.Database.Interface
{
	/// <summary>
	/// Reads a database's schema and maps its column types.
	/// </summary>
	public interface IInformationSchemaProvider
	{
		#region Public Properties

		string ConnectionString { get;set; }

		#endregion
	
		#region Public Methods

		InformationSchema.ColumnSchemaCollection RetrieveColumnSchema();
		InformationSchema.ConstraintSchemaCollection RetrieveConstraintSchema();
		InformationSchema.ForeignConstraintSchemaCollection RetrieveForeignConstraintSchema();
		InformationSchema.IndexSchemaCollection RetrieveIndexSchema();
		/// <summary>
		/// Returns the column collection type again, now holding view columns.
		/// </summary>
		InformationSchema.ColumnSchemaCollection RetrieveViewColumnSchema();
		/// <summary>
		/// Extended properties are read in their own call.
		/// </summary>
		InformationSchema.ExtendedPropertySchemaCollection RetrieveExtendedPropertySchema();
		
		// Accessors

		string DatabaseName {get; }
		
		// Return the .Net type of the passed database type
		System.Type DotNetType(string dataType);

		// Return the generic SQL data type for the corresponding DBMS data type
		string SQLType(InformationSchema.ColumnSchema column);

		/// <summary>
		/// Runs raw SQL text with no parameters, so the caller must close the returned open reader.
		/// </summary>
		IDataReader ExecuteSQL(string sqlStatement);
		#endregion
	}
}
