namespace ixvono.Framework.Database.DatabaseExplorer
{

	/// <summary>
	/// A node in the Database->Schema->Table/View path
	/// that wraps a representation of the database Schema
	/// in the SchemaExplorer object model.
	/// </summary>
	public class DatabaseSchema : SchemaBase
	{

		private TableCollection _tables = new TableCollection();
		private ViewCollection _views = new ViewCollection();
		private RoutineCollection _routines = new RoutineCollection();

		/// <summary>
		/// The Database is both the parent and the second base argument. The shown Database fills
		/// only Tables and Views, not Routines.
		/// </summary>
		public DatabaseSchema(string name, DatabaseExplorer.Database parent) : base(name, parent, parent){}

		public TableCollection Tables
		{
			get{ return _tables; }
		}

		public ViewCollection Views
		{
			get{ return _views; }
		}

		public RoutineCollection Routines
		{
			get{ return _routines; }
		}

	}

}
