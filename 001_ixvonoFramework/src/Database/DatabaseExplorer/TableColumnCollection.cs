/*
 * Wraps every ColumnSchema of a table in a TableColumn tied to the parent Table; the parameterless
 * constructor gives an empty collection. Both constructors pass "Name" to MultiKeyedCollection.
 */
using ixvono.Framework.Collections;
using ixvono.Framework.Database.InformationSchema;

namespace ixvono.Framework.Database.DatabaseExplorer
{
    public class TableColumnCollection : MultiKeyedCollection<TableColumn>
    {
        public TableColumnCollection(Table parent, ColumnSchemaCollection columns) : base("Name")
        {
            foreach (ColumnSchema column in columns)
            {
                this.Add(new TableColumn(parent, column));
            }
        }

        public TableColumnCollection() : base("Name")
        {
        }
    }
}
