/*
 * Contract for reading database catalog metadata from a connection string: one Retrieve method per
 * kind of schema collection, plus helpers that map a data type or column to a .NET Type, a size or
 * SQL type text, return a schema object's text, and run a SQL statement for a reader.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using ixvono.Framework.Database.DatabaseExplorer;

namespace ixvono.Framework.Database.InformationSchema
{
	public interface IInformationSchemaProvider
	{
		string ConnectionString { get; set; }

		ColumnSchemaCollection RetrieveColumnSchema();
		ConstraintSchemaCollection RetrieveConstraintSchema();
		ForeignConstraintSchemaCollection RetrieveForeignConstraintSchema();
		IndexSchemaCollection RetrieveIndexSchema();
		ColumnSchemaCollection RetrieveViewColumnSchema();
		ColumnSchemaCollection RetrieveRoutineColumnSchema();
		RoutineParameterColumnSchemaCollection RetrieveRoutineParametersSchema();
		ExtendedPropertySchemaCollection RetrieveExtendedPropertySchema();

		string DatabaseName { get; }
		Type DotNetType(string dataType);
		int Size(ColumnSchema column);
		string SQLType(ColumnSchema column);
		string RetrieveText(SchemaBase schema);
		IDataReader ExecuteSQL(string sqlStatement);
	}

}
