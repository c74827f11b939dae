/*
 * Represents a database view built from its column schema rows. It exposes the view's columns, its
 * names and its definition text, which is read through the owning Database's provider.
 */
using ixvono.Framework.Database.DataProvider.Configuration;
using ixvono.Framework.Database.InformationSchema;

namespace ixvono.Framework.Database.DatabaseExplorer
{

	public class View : SchemaBase
	{

		private ViewColumnCollection _columns;
		private string _schema;

		/// <summary>
		/// Needs at least one column row, since columns[0] supplies both the name and the schema.
		/// </summary>
		public View(DatabaseExplorer.Database parent, ColumnSchemaCollection columns) : base(columns[0].TableName, parent, parent)
		{
			_columns = new ViewColumnCollection(this, columns);
			_schema = columns[0].TableSchema;
		}

		public new DatabaseExplorer.Database Parent
		{
			get { return base.Parent as DatabaseExplorer.Database; }
		}

		public string Schema
		{
			get { return _schema; }
		}

		public ViewColumnCollection Columns
		{
			get { return _columns; }
		}

        public override string FullName
        {
            get { return Schema + "." + Name; }
        }

		public string SafeFullName
		{
			get { return string.Format("[{0}].[{1}]", Schema, Name); }
		}

		public string Text
		{
			// Asks the provider again on every read; nothing is cached.
			get { return Parent.Provider.RetrieveText(this); }
		}
    }

}
