/*
 * Constraint collection whose base is given the single key "Name".
 */
namespace ixvono.Framework.Database.DatabaseExplorer
{
	public class ConstraintCollection : Collections.MultiKeyedCollection<Constraint>
	{
		public ConstraintCollection() : base(new[] {"Name"}) { }
	}
}
