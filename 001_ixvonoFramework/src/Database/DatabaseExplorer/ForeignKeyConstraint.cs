/*
 * A constraint that also points at the primary key of the table it references. It sets its parent,
 * database, name and schema row itself instead of going through the base constructor, then
 * resolves each column row and looks up the referenced table's PrimaryKey. Each row overwrites
 * _primaryKey, so the table named on the last row decides the result.
 */
using System.Data;
using ixvono.Framework.Database.InformationSchema;

namespace ixvono.Framework.Database.DatabaseExplorer
{
    public class ForeignKeyConstraint : Constraint
    {
        private Constraint _primaryKey = null;

        public ForeignKeyConstraint(Table parent, ForeignConstraintSchemaCollection schema)
            : base()
        {
            Parent = parent;
            Database = Parent.Database;
            Name = schema[0].ConstraintName;
            ConstraintSchema = schema[0];

            foreach (ForeignConstraintSchema constraintSchema in schema)
            {
                ProcessConstraint(constraintSchema);

                _primaryKey = Database.Tables[constraintSchema.UniqueSchema + "." + constraintSchema.UniqueTableName].PrimaryKey;
            }
        }

        public Constraint PrimaryKey
        {
            get
            {
                return _primaryKey;
            }
        }
    }
}
