/*
 * Represents one table constraint, built from its ConstraintSchema rows with one row per covered
 * column. The first row supplies the name and the schema data. Each row is resolved to a
 * TableColumn by looking up the owning table in the database's Tables under "schema.table" and
 * then the column by name. ConstraintType turns the schema's text type into an enum the first time
 * it is read and caches the result.
 */
using System;
using System.Data;
using ixvono.Framework.Database.InformationSchema;

namespace ixvono.Framework.Database.DatabaseExplorer
{
    public class Constraint : SchemaBase
    {
        private TableColumnCollection _columns = new TableColumnCollection();
        private ConstraintSchema _constraintSchema;
        private ConstraintTypeEnum _constraintType = ConstraintTypeEnum.None;

        public Constraint()
        { }

        /// <summary>
        /// schema must hold at least one row, because schema[0] supplies the name; the names on
        /// later rows are not compared with the first.
        /// </summary>
        public Constraint(Table parent, ConstraintSchemaCollection schema) : base(schema[0].ConstraintName, parent, parent.Database)
        {
            ConstraintSchema = schema[0];

            foreach (ConstraintSchema constraintSchema in schema)
            {
                ProcessConstraint(constraintSchema);
            }
        }

        #region Public Methods

        public Table Parent
        {
            get
            {
                return base.Parent as Table;
            }
            protected set
            {
                base.Parent = value;
            }
        }

        protected ConstraintSchema ConstraintSchema
        {
            get
            {
                return _constraintSchema;
            }
            set
            {
                _constraintSchema = value;
            }
        }

        protected void ProcessConstraint(ConstraintSchema constraintSchema)
        {
            // Database.Tables must already hold this table and its columns when the constraint is
            // built, so tables are loaded before their constraints.
            TableColumn column = Database.Tables[constraintSchema.TableSchema + "." + constraintSchema.TableName].Columns[constraintSchema.ColumnName];
            Columns.Add(column);
        }

        public string TableName
        {
            get { return Parent.Name; }
        }

        public string TableFullName
        {
            get { return TableSchema + "." + TableName; }
        }

        public string TableSchema
        {
            get { return Parent.Schema; }
        }

        public TableColumnCollection Columns
        {
            get
            {
                return _columns;
            }
        }

        /// <summary>
        /// Taken from the first row only.
        /// </summary>
        public int Position
        {
            get
            {
                return _constraintSchema.OrdinalPosition;
            }
        }

        public ConstraintTypeEnum ConstraintType
        {
            get
            {
                // None also means "not yet worked out", so a type text that maps to None is
                // switched on again at every read, with the same result.
                if (_constraintType == ConstraintTypeEnum.None)
                {
                    // Lower-casing makes the match case-insensitive, so "PRIMARY KEY" and "Primary
                    // Key" both match; any other text, such as "default", gives None.
                    switch (_constraintSchema.ConstraintType.ToLower())
                    {
                        case "unique":
                            _constraintType = ConstraintTypeEnum.Unique;
                            break;
                        case "foreign key":
                            _constraintType = ConstraintTypeEnum.ForeignKey;
                            break;
                        case "primary key":
                            _constraintType = ConstraintTypeEnum.PrimaryKey;
                            break;
                        case "check":
                            _constraintType = ConstraintTypeEnum.Check;
                            break;
                        default:
                            _constraintType = ConstraintTypeEnum.None;
                            break;
                    }
                }
                return _constraintType;
            }
        }
        #endregion
    }
}
