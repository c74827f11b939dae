/*
 * Extends ColumnSchema with a RoutineParameterDirection, so a routine parameter carries the same
 * column metadata plus its direction.
 */
using ixvono.Framework.Database.DatabaseExplorer;

namespace ixvono.Framework.Database.InformationSchema
{
    public class RoutineParameterColumnSchema : ColumnSchema
    {
        private RoutineParameterDirection _direction;

        public RoutineParameterDirection Direction
        {
            get { return _direction; }
            set { _direction = value; }
        }
    }
}
