/*
 * Common members of schema objects: naming, description, owning Database, extended properties and
 * an untyped Parent.
 */
namespace ixvono.Framework.Database.DatabaseExplorer
{
	public interface ISchemaBase
	{
		string Alias { get; }
		string Description { get; }
		string Name { get; }
		Database Database { get; }
		ExtendedPropertyCollection ExtendedProperties { get; }
		object Parent { get; }
		string FullName { get; }
	}
}
