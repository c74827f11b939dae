/*
 * Adds the referenced side of a foreign key to a constraint row: the catalog, schema, table,
 * column and constraint name it points at, all starting empty.
 */
namespace ixvono.Framework.Database.InformationSchema
{
    public class ForeignConstraintSchema : ConstraintSchema
    {
        public ForeignConstraintSchema()
            : base()
        {
        }


        string _uniqueCatalog = "";
        string _uniqueSchema = "";
        string _uniqueColumnName = "";
        string _uniqueTableName = "";
        string _uniqueConstraintName = "";

        public string UniqueCatalog
        {
            get
            {
                return _uniqueCatalog;
            }
            set
            {
                _uniqueCatalog = value;
            }
        }

        /// <summary>
        /// ForeignKeyConstraint joins this with UniqueTableName as "schema.table" to find the
        /// referenced table, e.g. "dbo" and "Customers" give "dbo.Customers".
        /// </summary>
        public string UniqueSchema
        {
            get
            {
                return _uniqueSchema;
            }
            set
            {
                _uniqueSchema = value;
            }
        }

        public string UniqueColumnName
        {
            get
            {
                return _uniqueColumnName;
            }
            set
            {
                _uniqueColumnName = value;
            }
        }

        public string UniqueTableName
        {
            get
            {
                return _uniqueTableName;
            }
            set
            {
                _uniqueTableName = value;
            }
        }

        public string UniqueConstraintName
        {
            get
            {
                return _uniqueConstraintName;
            }
            set
            {
                _uniqueConstraintName = value;
            }
        }
    }
}
