/*
 * Plain list of routine parameter rows; Routine reads the first row for its name and schema.
 */
using System.Collections.Generic;

namespace ixvono.Framework.Database.InformationSchema
{
    public class RoutineParameterColumnSchemaCollection : List<RoutineParameterColumnSchema>
    {
        public RoutineParameterColumnSchemaCollection()
        {
        }
    }
}
