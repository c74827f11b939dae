/*
 * A parameter of a routine. Like a result column it returns false for every index and key flag,
 * and it adds a property-style name and the parameter direction taken from its schema row.
 */
using System.Xml.Serialization;
using ixvono.Framework.Database.InformationSchema;

namespace ixvono.Framework.Database.DatabaseExplorer
{
    public class RoutineParameterColumn : Column
    {
        public RoutineParameterColumn(Routine parent, RoutineParameterColumnSchema columnSchema) : base(parent, parent.Database, columnSchema)
        {
        }

        #region Public Methods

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

        public string PropertyName
        {
            get
            {
                // Drops the first character, e.g. "@CustomerId" gives "CustomerId"; an empty name
                // throws ArgumentOutOfRangeException.
                return Name.Substring(1);
            }
        }

        public RoutineParameterDirection ParameterType
        {
            get
            {
                // The cast holds because the only constructor takes a
                // RoutineParameterColumnSchema.
                return ((RoutineParameterColumnSchema)ColumnSchema).Direction;
            }
        }
        #endregion
    }
}
