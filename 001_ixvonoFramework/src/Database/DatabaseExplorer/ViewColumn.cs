/*
 * Column of a view: the constructor hands the view and its Database to the Column base, Parent is
 * recovered as a View by a cast, and the four key and index flags are always false.
 */
namespace ixvono.Framework.Database.DatabaseExplorer
{
	public class ViewColumn : Column
	{
		public ViewColumn(View parent, InformationSchema.ColumnSchema columnSchema)
			: base(parent, parent.Database, columnSchema)
		{
		}

		public new View Parent
		{
			get { return (View)base.Parent; }
			protected set { base.Parent = value; }
		}

		public override bool InUnquieIndex
		{
			get { return false; }
		}

		public override bool InPrimaryKey
		{
			get { return false;} 
		}

		public override bool InForeignKey
		{
			get { return false;} 
		}

		public override bool HasIndex
		{
			get { return false;}
		}
	}
}
