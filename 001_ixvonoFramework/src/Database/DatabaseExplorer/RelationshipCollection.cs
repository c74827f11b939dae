/*
 * Holds Relationship entries, passing "Name" to MultiKeyedCollection like the other collections
 * here.
 */
using ixvono.Framework.Collections;

namespace ixvono.Framework.Database.DatabaseExplorer
{
    public class RelationshipCollection : MultiKeyedCollection<Relationship>
    {
        public RelationshipCollection() : base("Name")
        {
        }
    }
}
