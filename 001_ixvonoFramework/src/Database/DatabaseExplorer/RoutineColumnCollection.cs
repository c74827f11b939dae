/*
 * Holds a routine's RoutineColumn objects keyed by Name. It can build one RoutineColumn per
 * ColumnSchema row, each with the owning routine as parent.
 */
using ixvono.Framework.Collections;
using ixvono.Framework.Database.InformationSchema;

namespace ixvono.Framework.Database.DatabaseExplorer
{

    /// <summary>
    /// A KeyedCollection of RoutineColumns
    /// </summary>
    public class RoutineColumnCollection : MultiKeyedCollection<RoutineColumn>
    {

        public RoutineColumnCollection(Routine parent, ColumnSchemaCollection columns)
            : base(new string[] { "Name" })
        {

            // Rows are wrapped in input order, and no rows gives an empty collection.
            foreach (ColumnSchema c in columns)
            {
                Add(new RoutineColumn(parent, c));
            }

        }

        public RoutineColumnCollection()
            : base(new string[] { "Name" })
        {

        }

    }

}
