/*
 * ViewColumn collection whose base is given the single key "Name"; the two-argument constructor
 * wraps every column schema entry for the given view, in enumeration order.
 */
namespace ixvono.Framework.Database.DatabaseExplorer
{
	public class ViewColumnCollection : Collections.MultiKeyedCollection<ViewColumn>
	{
		public ViewColumnCollection(View parent, InformationSchema.ColumnSchemaCollection columns)
			: base(new[] { "Name" })
		{
			foreach (var column in columns)
			{
				Add(new ViewColumn(parent, column));
			}
		}

		public ViewColumnCollection()
			: base(new[] { "Name" })
		{
		}
	}
}
