/*
 * Table collection whose base is given the single key "FullName", not "Name".
 */
namespace ixvono.Framework.Database.DatabaseExplorer
{
	public class TableCollection : Collections.MultiKeyedCollection<Table>
	{
		public TableCollection() : base(new[] {"FullName"}) { }
	}
}
