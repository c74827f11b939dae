/*
 * One row of constraint metadata: a column covered by a constraint, together with its table,
 * schema, catalog, constraint name, type text and ordinal position. Strings start empty and the
 * position starts at 0. Constraint uses the table and column fields to find the column and the
 * type text to choose its enum.
 */
using System.Xml.Serialization;


namespace ixvono.Framework.Database.InformationSchema
{
	public class ConstraintSchema
	{
		public ConstraintSchema()
		{
		}


		string _tableCatalog = "";
		string _tableSchema = "";
		string _tableName = "";
		string _constraintType = "";
		string _columnName = "";
		string _constraintName = "";
		int _ordinalPosition = 0;

		public string TableCatalog
		{
			get
			{
				return _tableCatalog;
			}

			set
			{
				_tableCatalog = value;
			}
		}

		public string TableSchema
		{
			get
			{
				return _tableSchema;
			}

			set
			{
				_tableSchema = value;
			}
		}

		public string TableName
		{
			get
			{
				return _tableName;
			}

			set
			{
				_tableName = value;
			}
		}

		public string ConstraintName
		{
			get
			{
				return _constraintName;
			}

			set
			{
				_constraintName = value;
			}
		}

		public int OrdinalPosition
		{
			get
			{
				return _ordinalPosition;
			}

			set
			{
				_ordinalPosition = value;
			}
		}

		public string ConstraintType
		{
			get
			{
				return _constraintType;
			}

			set
			{
				_constraintType = value;
			}
		}

		public string ColumnName
		{
			get
			{
				return _columnName;
			}

			set
			{
				_columnName = value;
			}
		}
	}
}
