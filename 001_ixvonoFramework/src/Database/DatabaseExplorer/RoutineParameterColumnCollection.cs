/*
 * Wraps each RoutineParameterColumnSchema of a routine in a RoutineParameterColumn tied to the
 * parent Routine.
 */
using ixvono.Framework.Collections;
using ixvono.Framework.Database.InformationSchema;

namespace ixvono.Framework.Database.DatabaseExplorer
{
    public class RoutineParameterColumnCollection : MultiKeyedCollection<RoutineParameterColumn>
    {
        public RoutineParameterColumnCollection(Routine parent, RoutineParameterColumnSchemaCollection parameters) : base("Name")
        {
            // A list whose only entry has a null or empty ColumnName yields an empty collection;
            // with two or more entries, unnamed ones are still added.
            if (parameters.Count == 1 && string.IsNullOrEmpty(parameters[0].ColumnName))
            {
                return;
            }

            foreach (RoutineParameterColumnSchema routineParameter in parameters)
            {
                this.Add(new RoutineParameterColumn(parent, routineParameter));
            }
        }

        public RoutineParameterColumnCollection() : base("Name")
        {
        }
    }
}
