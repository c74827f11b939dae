/*
 * DatabaseSchema collection whose base is given the single key "Name".
 */
namespace ixvono.Framework.Database.DatabaseExplorer
{
	public class DatabaseSchemaCollection : Collections.MultiKeyedCollection<DatabaseSchema>
	{
		public DatabaseSchemaCollection()
			: base(new[] { "Name" })
		{
		}
	}
}
