/*
 * A result column of a routine, whose parent is the routine and whose database is the routine's.
 * Every index and key flag returns false.
 */
using ixvono.Framework.Database.InformationSchema;

namespace ixvono.Framework.Database.DatabaseExplorer
{
    public class RoutineColumn : Column
    {
        public RoutineColumn(Routine parent, ColumnSchema columnSchema)
            : base(parent, parent.Database, columnSchema)
        {
        }

        /// <summary>
        /// Casts the stored parent back to Routine, so a parent of any other type makes this getter
        /// throw.
        /// </summary>
        public Routine Parent
        {
            get
            {
                return (Routine)base.Parent;
            }
            protected set
            {
                base.Parent = value;
            }
        }

        public override bool InUnquieIndex
        {
            get
            {
                return false;
            }
        }

        public override bool InPrimaryKey
        {
            get
            {
                return false;
            }
        }

        public override bool InForeignKey
        {
            get
            {
                return false;
            }
        }

        public override bool HasIndex
        {
            get
            {
                return false;
            }
        }
    }
}
