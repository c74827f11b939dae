/*
 * Routines keyed on FullName, so a lookup passes "schema.name", e.g. routines["dbo.GetOrders"].
 */
using ixvono.Framework.Collections;

namespace ixvono.Framework.Database.DatabaseExplorer
{
    public class RoutineCollection : MultiKeyedCollection<Routine>
    {
        public RoutineCollection()
            : base(new string[] { "FullName" })
        {
        }
    }
}
