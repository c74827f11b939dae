/*
 * Reads database schema metadata into typed collections. Each Retrieve method asks the subclass
 * for a data provider and an SQL text, copies ConnectionString onto that provider, runs the query
 * and maps each result row by column name into a schema object. Subclasses supply the provider and
 * every query, while this base owns the mapping, so each query must return the exact column names
 * read here (Table_Name, Data_Type and so on). SQLType, DotNetType and Size turn a column's data
 * type name into a declaration string, a CLR type and a byte size, using SQL Server type names in
 * the base case. ConnectionString should be set before any Retrieve or ExecuteSQL call.
 */
using System;
using System.Data;
using System.Text;
using System.Xml;

using ixvono.Framework.Database.DatabaseExplorer;
using ixvono.Framework.Database.DataProvider;

namespace ixvono.Framework.Database.InformationSchema
{
	/// <summary>
	/// Base class used by information schema providers
	/// </summary>
	abstract public class InformationSchemaProviderBase : IInformationSchemaProvider
	{
		#region IInformationSchemaProvider Members

		/// <summary>
		/// Starts as an empty string rather than null. It is pushed onto the provider at the start
		/// of every query method, not when it is set.
		/// </summary>
		private string _connectionString = "";

		public string ConnectionString
		{
			get { return _connectionString; }
			set { _connectionString = value; }
		}

		// Data provider methods

		/// <summary>
		/// Gets the IDataProvider object for the underlying database
		/// </summary>
		/// <returns></returns>
		abstract protected IDataProvider DataProvider();

		
		/// <summary>
		/// Calls the database to retrieve a collection of ColumnchemaCollection.
		/// </summary>
		/// <returns>ColumnSchemaCollection</returns>
		public ColumnSchemaCollection RetrieveColumnSchema()
		{
			// Each call reassigns the connection string on the provider from DataProvider(), so
			// changing ConnectionString between calls redirects later queries.
			IDataProvider dp = this.DataProvider();
			dp.ConnectionString = this.ConnectionString;

			// The subclass query must return every column read below, including Is_Identity,
			// Is_Computed and Ordinal_Position.
			string sql = ColumnSchemaSQL();

			IDbCommand command = dp.CreateCommand();
			command.CommandText = sql;
			command.CommandType = CommandType.Text;

			ColumnSchemaCollection schema = new ColumnSchemaCollection();

			// Get the SqlDataReader
			using (IDataReader reader = dp.Execute(command))
			{
                // Rows are mapped one by one while the reader is open; the using block disposes
                // the reader before the filled collection is returned.
                while (reader.Read())
                {
                    ColumnSchema csc = new ColumnSchema();
                    // Nullable numeric metadata goes through ConvertToNullableInt32, so a DBNull
                    // becomes null instead of making Convert.ToInt32 throw.
                    csc.CharacterMaximumLength = ConvertToNullableInt32(reader["Character_Maximum_Length"]);
                    csc.CollationName = reader["Collation_Name"].ToString();
                    csc.ColumnDefault = reader["Column_Default"].ToString();
                    csc.ColumnName = reader["Column_Name"].ToString();
                    csc.DataType = reader["Data_Type"].ToString();
                    csc.DateTimePrecision = ConvertToNullableInt32(reader["DateTime_Precision"]);
                    // Flags are read as text: "yes", "true" and "1" in any letter case give true,
                    // and anything else, including DBNull, gives false.
                    csc.IsIdentity = ConvertToBool(reader["Is_Identity"]);
                    csc.IsNullable = ConvertToBool(reader["Is_Nullable"]);
                    csc.IsComputed = ConvertToBool(reader["Is_Computed"]);
                    csc.NumericPrecision = ConvertToNullableInt32(reader["Numeric_Precision"]);
                    csc.NumericScale = ConvertToNullableInt32(reader["Numeric_Scale"]);
                    // Unlike the nullable fields above, Ordinal_Position is converted directly, so
                    // the query must never return DBNull here.
                    csc.OrdinalPosition = Convert.ToInt32(reader["Ordinal_Position"]);
                    csc.TableCatalog = reader["Table_Catalog"].ToString();
                    csc.TableName = reader["Table_Name"].ToString();
                    csc.TableSchema = reader["Table_Schema"].ToString();
                    schema.Add(csc);
                }
			}
			return schema;
		}

		/// <summary>
		/// Calls the database to retrieve a collection of ConstraintSchema.
		/// </summary>
		/// <returns>ConstraintSchemaCollection</returns>
		public ConstraintSchemaCollection RetrieveConstraintSchema()
		{
			IDataProvider dp = this.DataProvider();
			dp.ConnectionString = this.ConnectionString;

			string sql = ConstraintSchemaSQL();

			IDbCommand command = dp.CreateCommand();
			command.CommandText = sql;
			command.CommandType = CommandType.Text;

			ConstraintSchemaCollection schema = new ConstraintSchemaCollection();

			// Get the SqlDataReader
            using (IDataReader reader = dp.Execute(command))
            {
                while (reader.Read())
                {
                    // Constraint rows carry no data type or length information, only names and the
                    // constraint type text.
                    ConstraintSchema csc = new ConstraintSchema();
                    csc.TableCatalog = reader["Table_Catalog"].ToString();
                    csc.TableName = reader["Table_Name"].ToString();
                    csc.TableSchema = reader["Table_Schema"].ToString();
                    csc.ConstraintName = reader["Constraint_Name"].ToString();
                    csc.ColumnName = reader["Column_Name"].ToString();
                    csc.ConstraintType = reader["Constraint_Type"].ToString();
                    // The ordinal is fixed at 1 and not read from the result, so
                    // ConstraintSchemaSQL need not return an Ordinal_Position column.
                    csc.OrdinalPosition = 1;
                    schema.Add(csc);
                }
			}
			return schema;
		}

		/// <summary>
		/// Calls the database to retrieve a collection of ForeignConstraintSchemaCollection.
		/// </summary>
		/// <returns>ForeignConstraintSchemaCollection</returns>
		public ForeignConstraintSchemaCollection RetrieveForeignConstraintSchema()
		{
			IDataProvider dp = this.DataProvider();
			dp.ConnectionString = this.ConnectionString;

			string sql = ForeignConstraintSchemaSQL();

			IDbCommand command = dp.CreateCommand();
			command.CommandText = sql;
			command.CommandType = CommandType.Text;

			ForeignConstraintSchemaCollection schema = new ForeignConstraintSchemaCollection();

			// Get the SqlDataReader
            using (IDataReader reader = dp.Execute(command))
            {
                while (reader.Read())
                {
                    ForeignConstraintSchema fcs = new ForeignConstraintSchema();
                    fcs.TableCatalog = reader["Table_Catalog"].ToString();
                    fcs.TableName = reader["Table_Name"].ToString();
                    fcs.TableSchema = reader["Table_Schema"].ToString();
                    fcs.ConstraintName = reader["Constraint_Name"].ToString();
                    fcs.ColumnName = reader["Column_Name"].ToString();
                    // The constraint type is set to a constant here, so ForeignConstraintSchemaSQL
                    // need not return a Constraint_Type column.
                    fcs.ConstraintType = "FOREIGN KEY";
                    fcs.OrdinalPosition = Convert.ToInt32(reader["Ordinal_Position"]);
                    // The Unique_* fields hold the referenced side of the relationship: the
                    // catalog, schema, table, constraint and column that the foreign key points
                    // to.
                    fcs.UniqueCatalog = reader["Unique_Table_Catalog"].ToString();
                    fcs.UniqueTableName = reader["Unique_Table_Name"].ToString();
                    fcs.UniqueSchema = reader["Unique_Table_Schema"].ToString();
                    fcs.UniqueConstraintName = reader["Unique_Constraint_Name"].ToString();
                    fcs.UniqueColumnName = reader["Unique_Column_Name"].ToString();
                    schema.Add(fcs);
                }
			}
			return schema;
		}

		/// <summary>
		/// Calls the database to retrieve a collection of IndexSchema.
		/// </summary>
		/// <returns>IndexSchemaCollection</returns>
		public IndexSchemaCollection RetrieveIndexSchema()
		{
			IDataProvider dp = this.DataProvider();
			dp.ConnectionString = this.ConnectionString;

			string sql = IndexSchemaSQL();

			IDbCommand command = dp.CreateCommand();
			command.CommandText = sql;
			command.CommandType = CommandType.Text;

			IndexSchemaCollection schema = new IndexSchemaCollection();

			// Get the SqlDataReader
            using (IDataReader reader = dp.Execute(command))
            {
                while (reader.Read())
                {
                    IndexSchema isc = new IndexSchema();
                    isc.TableCatalog = reader["Table_Catalog"].ToString();
                    isc.TableName = reader["Table_Name"].ToString();
                    isc.TableSchema = reader["Table_Schema"].ToString();
                    isc.ConstraintName = reader["Constraint_Name"].ToString();
                    isc.ColumnName = reader["Column_Name"].ToString();
                    isc.OrdinalPosition = Convert.ToInt32(reader["Ordinal_Position"]);
                    // Fill_Factor goes through plain Convert.ToInt32, so the index query must
                    // return a non-null number for every row.
                    isc.FillFactor = Convert.ToInt32(reader["Fill_Factor"]);
                    isc.IndexType = reader["Index_Type"].ToString();
                    // Clustered and disabled flags use the same text-based boolean mapping as the
                    // column flags.
                    isc.IsClustered = ConvertToBool(reader["Is_Clustered"]);
                    isc.IsDisabled = ConvertToBool(reader["Is_Disabled"]);
                    schema.Add(isc);
                }
			}
			return schema;
		}

		/// <summary>
		/// Calls the database to retrieve a collection of ColumnchemaCollection for views
		/// </summary>
		/// <returns>ColumnSchemaCollection</returns>
		public ColumnSchemaCollection RetrieveViewColumnSchema()
		{
			IDataProvider dp = this.DataProvider();
			dp.ConnectionString = this.ConnectionString;

			string sql = ViewColumnSchemaSQL();

			IDbCommand command = dp.CreateCommand();
			command.CommandText = sql;
			command.CommandType = CommandType.Text;

			ColumnSchemaCollection schema = new ColumnSchemaCollection();

			// Get the SqlDataReader
            using (IDataReader reader = dp.Execute(command))
            {
                while (reader.Read())
                {
                    // The same mapping as RetrieveColumnSchema, but the table identity fields are
                    // read first; view queries must return the same column set.
                    ColumnSchema csc = new ColumnSchema();
                    csc.TableCatalog = reader["Table_Catalog"].ToString();
                    csc.TableName = reader["Table_Name"].ToString();
                    csc.TableSchema = reader["Table_Schema"].ToString();
                    csc.CharacterMaximumLength = ConvertToNullableInt32(reader["Character_Maximum_Length"]);
                    csc.CollationName = reader["Collation_Name"].ToString();
                    csc.ColumnDefault = reader["Column_Default"].ToString();
                    csc.ColumnName = reader["Column_Name"].ToString();
                    csc.DataType = reader["Data_Type"].ToString();
                    csc.DateTimePrecision = ConvertToNullableInt32(reader["DateTime_Precision"]);
                    csc.IsIdentity = ConvertToBool(reader["Is_Identity"]);
                    csc.IsNullable = ConvertToBool(reader["Is_Nullable"]);
                    csc.IsComputed = ConvertToBool(reader["Is_Computed"]);
                    csc.NumericPrecision = ConvertToNullableInt32(reader["Numeric_Precision"]);
                    csc.NumericScale = ConvertToNullableInt32(reader["Numeric_Scale"]);
                    csc.OrdinalPosition = Convert.ToInt32(reader["Ordinal_Position"]);
                    schema.Add(csc);
                }
			}
			return schema;
		}

		/// <summary>
		/// Calls the database to retrieve a collection of ExtendedPropertySchema.
		/// </summary>
		/// <returns>ExtendedPropertySchemaCollection</returns>
		public ExtendedPropertySchemaCollection RetrieveExtendedPropertySchema()
		{
			IDataProvider dp = this.DataProvider();
			dp.ConnectionString = this.ConnectionString;

			string sql = ExtendedProperties();

			IDbCommand command = dp.CreateCommand();
			command.CommandText = sql;
			command.CommandType = CommandType.Text;

			ExtendedPropertySchemaCollection schema = new ExtendedPropertySchemaCollection();

			// Get the SqlDataReader
            using (IDataReader reader = dp.Execute(command))
            {
                while (reader.Read())
                {
                    // Extended properties are keyed by catalog, schema, table and column, with one
                    // row per property name and description.
                    ExtendedPropertySchema propertySchema = new ExtendedPropertySchema();
                    propertySchema.TableCatalog = reader["Table_Catalog"].ToString();
                    propertySchema.TableSchema = reader["Table_Schema"].ToString();
                    propertySchema.TableName = reader["Table_Name"].ToString();
                    propertySchema.ColumnName = reader["Column_Name"].ToString();
                    // Unlike the other queries, these two columns are read with upper-case names,
                    // which the ExtendedProperties query must match.
                    propertySchema.PropertyName = reader["PROPERTY_NAME"].ToString();
                    propertySchema.PropertyDescription = reader["PROPERTY_DESCRIPTION"].ToString();
                    schema.Add(propertySchema);
                }
			}
			return schema;
		}

		/// <summary>
		/// Builds the type text for a column declaration from DataType plus its length or
		/// precision.
		/// </summary>
		public string SQLType(ColumnSchema column)
		{
			string sqlType = "";
			switch (column.DataType)
			{
				case "char":
				case "nchar":
				case "nvarchar":
				case "varchar":
					// A maximum length of -1 means unlimited: nvarchar with length 50 gives
					// "nvarchar (50)", and with -1 gives "nvarchar (MAX)".
					if(column.CharacterMaximumLength == -1)
						sqlType = string.Format("{0} (MAX)", column.DataType);
					else
						sqlType = string.Format("{0} ({1})", column.DataType, column.CharacterMaximumLength);
					break;
				case "decimal":
				case "numeric":
					// Precision and scale are written in that order; a decimal with precision 18
					// and scale 2 gives "decimal (18,2)".
					sqlType = string.Format("{0} ({1},{2})", column.DataType, column.NumericPrecision, column.NumericScale);
					break;
				case "varbinary":
					// varbinary is always written as MAX, whatever length the column reports.
					sqlType = string.Format("{0} (MAX)", column.DataType);
					break;

				default:
					// Any other type name is returned bare, for example "int" or "datetime", with
					// no size suffix.
					sqlType = column.DataType;
					break;
			}
			return sqlType;
		}

		/// <summary>
		/// Maps a SQL Server type name to the CLR type used to hold its values. It is virtual so
		/// that providers for other databases can supply their own table. The name must match
		/// exactly in lower case, and an unlisted name throws ArgumentException.
		/// </summary>
		public virtual Type DotNetType(string dataType)
		{
			// NOTE: Base Class does SQL SERVER types
			switch (dataType)
			{
				case "bigint":	return typeof(System.Int64);
				case "binary":	return typeof(System.Byte[]);
				case "bit": 	return typeof(System.Boolean);
				case "char": 	return typeof(System.String);
				case "datetime":	return typeof(System.DateTime);
				case "decimal":	return typeof(System.Decimal);
				case "float":	return typeof(System.Double);
				case "image":	return typeof(System.Byte[]);
				case "int":	return typeof(System.Int32);
				case "money":	return typeof(System.Decimal);
				case "nchar":	return typeof(System.String);
				case "ntext":	return typeof(System.String);
				case "numeric":	return typeof(System.Decimal);
				case "nvarchar":	return typeof(System.String);
				// "nvarcharmax" is matched as its own name, separate from "nvarchar".
				case "nvarcharmax":	return typeof(System.String);
				case "real":	return typeof(System.Single);
				case "smalldatetime":	return typeof(System.DateTime);
				case "smallint":	return typeof(System.Int16);
				case "smallmoney":	return typeof(System.Decimal);
				case "sql_variant":	return typeof(System.Object);
				case "text":	return typeof(System.String);
				case "timestamp":	return typeof(System.Byte[]);
				case "tinyint":	return typeof(System.Byte);
				case "uniqueidentifier":	return typeof(System.Guid);
				case "varbinary":	return typeof(System.Byte[]);
				case "varchar":	return typeof(System.String);
				// xml columns map to XmlDocument rather than String.
				case "xml":	return typeof(System.Xml.XmlDocument);
				default:
					throw new ArgumentException("Unknown datatype: " + dataType);
			}
		}

		/// <summary>
		/// Returns a storage size in bytes. Fixed-width types use constants, and length-based types
		/// read CharacterMaximumLength.Value, which throws InvalidOperationException when the
		/// length is null. Unknown type names throw ArgumentException, the same as in DotNetType.
		/// </summary>
		public virtual int Size(ColumnSchema column)
		{
			switch (column.DataType)
			{
				case "bigint":	return 8;
				// For binary, char, varbinary and varchar, the size is the reported maximum length
				// itself.
				case "binary":	return column.CharacterMaximumLength.Value;
				case "bit": 	return 1;
				case "char": 	return column.CharacterMaximumLength.Value;
				case "datetime":	return 8;
				case "decimal":	return 9;
				case "float":	return 8;
				case "image":	return 16;
				case "int":	return 4;
				case "money":	return 8;
				// Unicode character types use two bytes per character: nchar(10) gives 10 * 2 = 20
				// bytes.
				case "nchar":	return column.CharacterMaximumLength.Value * 2;
				case "ntext":	return 16;
				case "numeric":	return 9;
				case "nvarchar":	return column.CharacterMaximumLength.Value * 2;
				// -1 marks a type with no fixed size, the same value SQLType uses to detect MAX
				// lengths.
				case "nvarcharmax":	return -1;
				case "real":	return 4;
				case "smalldatetime":	return 4;
				case "smallint":	return 2;
				case "smallmoney":	return 4;
				case "sql_variant":	return 8016;
				case "text":	return 16;
				case "timestamp":	return 8;
				case "tinyint":	return 1;
				case "uniqueidentifier":	return 16;
				case "varbinary":	return column.CharacterMaximumLength.Value;
				case "varchar":	return column.CharacterMaximumLength.Value;
				case "xml":	return -1;
				default:
					throw new ArgumentException("Unknown datatype: " + column.DataType);
			}
		}

		/// <summary>
		/// Runs arbitrary SQL text against the current connection string. The reader is returned
		/// open, so the caller owns it and must dispose it, unlike the Retrieve methods, which
		/// close their readers themselves.
		/// </summary>
		public IDataReader ExecuteSQL(string sqlStatement)
		{
			IDataProvider dp = this.DataProvider();
			dp.ConnectionString = this.ConnectionString;

			IDbCommand command = dp.CreateCommand();
			command.CommandText = sqlStatement;
			command.CommandType = CommandType.Text;

			return dp.Execute(command);
		}

		#endregion

		/// <summary>
		/// Used for nullable metadata such as lengths and precision: DBNull becomes null and any
		/// other value goes through Convert.ToInt32.
		/// </summary>
		private int? ConvertToNullableInt32(object value)
		{
			if (value == DBNull.Value)
				return null;

			return Convert.ToInt32(value);
		}

		/// <summary>
		/// Compares the value's lower-cased text against fixed spellings. DBNull's text is empty,
		/// so it falls to the default and gives false, as does any unrecognised text such as "Y".
		/// </summary>
		private bool ConvertToBool(object value)
		{
			switch (value.ToString().ToLower())
			{
				case "yes":
				case "true":
				case "1":
					return true;
				case "no":
				case "false":
				case "0":
					return false;
				default:
					return false;

			}
		}

		// SQL generator methods

		/// <summary>
		/// Gets the SQL used to get column information
		/// </summary>
		/// <returns></returns>
		abstract protected string ColumnSchemaSQL();

		/// <summary>
		/// Gets the SQL used to get constraint information
		/// </summary>
		/// <returns></returns>
		abstract protected string ConstraintSchemaSQL();

		/// <summary>
		/// Gets the SQL used to get foreign key relationship information
		/// </summary>
		/// <returns></returns>
		abstract protected string ForeignConstraintSchemaSQL();

		/// <summary>
		/// Gets the SQL used to get index infromation
		/// </summary>
		/// <returns></returns>
		abstract protected string IndexSchemaSQL();

		/// <summary>
		/// Gets the SQL used to get column information for views
		/// </summary>
		/// <returns></returns>
		abstract protected string ViewColumnSchemaSQL();

		/// <summary>
		/// Each subclass provides the database name.
		/// </summary>
		abstract public string DatabaseName {get;}

		/// <summary>
		/// Must return Table_Catalog, Table_Schema, Table_Name, Column_Name, PROPERTY_NAME and
		/// PROPERTY_DESCRIPTION columns for RetrieveExtendedPropertySchema.
		/// </summary>
		abstract protected string ExtendedProperties();

		/// <summary>
		/// Returns a template rather than finished SQL; RetrieveText evaluates it against a schema
		/// object before running it.
		/// </summary>
		abstract protected string ViewTextSQL();

		/// <summary>
		/// Calls the database to retrieve the text of the view or routine.
		/// </summary>
		/// <returns>String</returns>
		public string RetrieveText(SchemaBase schema)
		{
			IDataProvider dp = this.DataProvider();
			dp.ConnectionString = this.ConnectionString;

			// The template from ViewTextSQL is passed through the naming expression evaluator with
			// the given schema object, so one query text can serve any view or routine.
			string sql = Scripting.Naming.EvaluateNamingExpression(ViewTextSQL(), schema);

			IDbCommand command = dp.CreateCommand();
			command.CommandText = sql;
			command.CommandType = CommandType.Text;

			StringBuilder sqlText = new StringBuilder();

			// Get the SqlDataReader
			using (IDataReader reader = dp.Execute(command))
			{
				// Only the first column of each row is used. Rows are appended in reader order
				// with no separator, so definitions stored across several rows are joined back
				// into one text.
				while (reader.Read())
				{
					sqlText.Append(reader[0]);
				}
			}
			return sqlText.ToString();
		}



		/// <summary>
		/// Must return the same column set that RetrieveColumnSchema reads, since its rows are
		/// mapped the same way.
		/// </summary>
		abstract protected string RoutineColumnsSQL();

		/// <summary>
		/// Calls the database to retrieve a collection of ColumnchemaCollection.
		/// </summary>
		/// <returns>ColumnSchemaCollection</returns>
		public ColumnSchemaCollection RetrieveRoutineColumnSchema()
		{
			IDataProvider dp = this.DataProvider();
			dp.ConnectionString = this.ConnectionString;

			string sql = RoutineColumnsSQL();

			IDbCommand command = dp.CreateCommand();
			command.CommandText = sql;
			command.CommandType = CommandType.Text;

			ColumnSchemaCollection schema = new ColumnSchemaCollection();

			// Get the SqlDataReader
			using (IDataReader reader = dp.Execute(command))
			{
				while (reader.Read())
				{
					// Routine result columns are mapped exactly like table columns, including the
					// text-based flags and the non-null Ordinal_Position.
					ColumnSchema csc = new ColumnSchema();
					csc.CharacterMaximumLength = ConvertToNullableInt32(reader["Character_Maximum_Length"]);
                    csc.CollationName = reader["Collation_Name"].ToString();
					csc.ColumnDefault = reader["Column_Default"].ToString();
					csc.ColumnName = reader["Column_Name"].ToString();
					csc.DataType = reader["Data_Type"].ToString();
					csc.DateTimePrecision = ConvertToNullableInt32(reader["DateTime_Precision"]);
					csc.IsIdentity = ConvertToBool(reader["Is_Identity"]);
                    csc.IsNullable = ConvertToBool(reader["Is_Nullable"]);
                    csc.IsComputed = ConvertToBool(reader["Is_Computed"]);
					csc.NumericPrecision = ConvertToNullableInt32(reader["Numeric_Precision"]);
					csc.NumericScale = ConvertToNullableInt32(reader["Numeric_Scale"]);
					csc.OrdinalPosition = Convert.ToInt32(reader["Ordinal_Position"]);
					csc.TableCatalog = reader["Table_Catalog"].ToString();
					csc.TableName = reader["Table_Name"].ToString();
					csc.TableSchema = reader["Table_Schema"].ToString();
					schema.Add(csc);
				}
			}
			return schema;
		}

		/// <summary>
		/// Must return the column fields read below plus PARAMETER_MODE; Is_Identity, Is_Nullable
		/// and Is_Computed are not read.
		/// </summary>
		abstract protected string RoutineParametersSQL();

		/// <summary>
		/// Calls the database to retrieve a collection of RoutineParameterColumnSchemaCollection.
		/// </summary>
		/// <returns>RoutineParameterColumnSchemaCollection</returns>
		public RoutineParameterColumnSchemaCollection RetrieveRoutineParametersSchema()
		{
			IDataProvider dp = this.DataProvider();
			dp.ConnectionString = this.ConnectionString;

			string sql = RoutineParametersSQL();

			IDbCommand command = dp.CreateCommand();
			command.CommandText = sql;
			command.CommandType = CommandType.Text;

			RoutineParameterColumnSchemaCollection schema = new RoutineParameterColumnSchemaCollection();

			// Get the SqlDataReader
			using (IDataReader reader = dp.Execute(command))
			{
				while (reader.Read())
				{
					RoutineParameterColumnSchema csc = new RoutineParameterColumnSchema();
					csc.TableCatalog = reader["Table_Catalog"].ToString();
					csc.TableName = reader["Table_Name"].ToString();
					csc.TableSchema = reader["Table_Schema"].ToString();
					csc.CharacterMaximumLength = ConvertToNullableInt32(reader["Character_Maximum_Length"]);
                    csc.CollationName = reader["Collation_Name"].ToString();
					csc.ColumnDefault = reader["Column_Default"].ToString();
					csc.ColumnName = reader["Column_Name"].ToString();
					csc.DataType = reader["Data_Type"].ToString();
					csc.DateTimePrecision = ConvertToNullableInt32(reader["DateTime_Precision"]);
					// Parameters get fixed flags here (not identity, nullable, not computed)
					// instead of values read from the query.
					csc.IsIdentity = false;
                    csc.IsNullable = true;
                    csc.IsComputed = false;
					csc.NumericPrecision = ConvertToNullableInt32(reader["Numeric_Precision"]);
					csc.NumericScale = ConvertToNullableInt32(reader["Numeric_Scale"]);
					csc.OrdinalPosition = Convert.ToInt32(reader["Ordinal_Position"]);
					// PARAMETER_MODE is cast to string and parsed into RoutineParameterDirection,
					// ignoring letter case. A DBNull fails the cast, and text that matches no enum
					// name makes Enum.Parse throw.
					csc.Direction = (RoutineParameterDirection)(Enum.Parse(typeof(RoutineParameterDirection), (string)reader["PARAMETER_MODE"], true));
					schema.Add(csc);
				}
			}
			return schema;
		}



	}

}
