/*
 * Holds a table's columns, indexes, constraints and relationships, built from column schema rows;
 * the first row supplies the table name and schema. The primary key, the unique and check
 * constraint lists and the intersection-table flag are all derived from other collections on first
 * read and then cached. Constraints and Relationships must therefore be filled before those
 * properties are read, or the cached results will miss later entries. FullName joins schema and
 * name with a dot; Relationship compares tables by this value.
 */
using System;

using ixvono.Framework.Database.InformationSchema;

namespace ixvono.Framework.Database.DatabaseExplorer
{
    /// <summary>
    /// Table Class
    /// </summary>
    public class Table : SchemaBase
    {
        #region Private Variables

        private TableColumnCollection _Columns;
        private string _Schema;
        private RelationshipCollection _Relationships = new RelationshipCollection();
        private IndexCollection _Indexes = new IndexCollection();
        private ConstraintCollection _constraints = new ConstraintCollection();
        private Constraint _PrimaryKey;
        /// <summary>
        /// Built lazily from Constraints by UniqueConstraints; setting Constraints later does not
        /// rebuild it.
        /// </summary>
        private ConstraintCollection _uniqueContraints;
        private ConstraintCollection _checkContraints;
        private bool _isIntersectionTable = false;
        /// <summary>
        /// A separate flag lets a computed false be cached as well as true.
        /// </summary>
        private bool _isIntersectionTableCalculated = false;

        #endregion

        #region Contructor(s)

        /// <summary>
        /// columns must hold at least one row; the Database serves as both parent and owning
        /// database.
        /// </summary>
        public Table(Database parent, ColumnSchemaCollection columns) : base(columns[0].TableName, parent, parent)
        {
            _Columns = new TableColumnCollection(this, columns);
            Schema = columns[0].TableSchema;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets the Parent Object
        /// </summary>
        public new Database Parent
        {
            get { return base.Parent as Database; }
        }

        /// <summary>
        /// Determines if this table is an intersection table
        /// </summary>
        private bool IsSimpleJoin()
        {
            // Tables listed by plain name, not schema-qualified, never count as intersection
            // tables.
            foreach (string s in Database.IgnoredTablesForManyToManyCalcs)
            {
                if (s == this.Name)
                    return false;
            }
            
            // System fields are left out of the count. Example: OrderId, ProductId and a system
            // field, with a two-column primary key and exactly two relationships, gives 3 − 1 = 2,
            // so the table is an intersection.
            int columnCount = Columns.Count;
            foreach (TableColumn column in Columns)
	        {
                if (Database.IsSystemField(column.Name))
                    columnCount --;
	        }

            // A table without a primary key is never treated as an intersection table.
            if (this.HasPrimaryKey)
                return (this.PrimaryKey.Columns.Count == columnCount) && this.Relationships.Count == 2;
            else
                return false;
        }
        
        /// <summary>
        /// Gets/sets the Namespace for the Table
        /// </summary>
        public string Schema
        {
            get { return _Schema; }
            set { _Schema = value; }
        }
        

        /// <summary>
        /// Provides an indexer for all of the Columns in the Table
        /// </summary>
        public TableColumnCollection Columns
        {
            get { return _Columns; }
            internal set { _Columns = value; }
        }

        /// <summary>
        /// Provides an indexer for all of the Indexes in the Table
        /// </summary>
        public IndexCollection Indexes
        {
            get { return _Indexes; }
            internal set { _Indexes = value; }
        }

        /// <summary>
        /// Provides an indexer for all of the Constraints in the Table
        /// </summary>
        public ConstraintCollection Constraints
        {
            get { return _constraints; }
            internal set { _constraints = value; }
        }

        public Constraint PrimaryKey
        {
            get 
            {
                // Takes the first primary-key constraint found. A null result is not cached, so
                // each read rescans while the table has none.
                if (_PrimaryKey == null)
                {
                    foreach (Constraint constraint in this.Constraints)
                    {
                        if (constraint.ConstraintType == ConstraintTypeEnum.PrimaryKey)
                        {
                            _PrimaryKey = constraint;
                            break;
                        }
                    }
                }
                return _PrimaryKey; 
            }
        }

        public ConstraintCollection UniqueConstraints
        {
            get 
            {
                if (_uniqueContraints == null)
                {
                    _uniqueContraints = new ConstraintCollection();
                    // Collected once on first read; constraints added afterwards are not
                    // reflected.
                    foreach (Constraint constraint in this.Constraints)
                    {
                        if (constraint.ConstraintType == ConstraintTypeEnum.Unique)
                        {
                            _uniqueContraints.Add(constraint);
                        }
                    }
                }
                return _uniqueContraints; 
            }
        }
        public ConstraintCollection CheckConstraints
        {
            get 
            {
                if (_checkContraints == null)
                {
                    _checkContraints = new ConstraintCollection();
                    // Cached the same way as UniqueConstraints, so it shares the same first-read
                    // timing rule.
                    foreach (Constraint constraint in this.Constraints)
                    {
                        if (constraint.ConstraintType == ConstraintTypeEnum.Check)
                        {
                            _checkContraints.Add(constraint);
                        }
                    }
                }
                return _checkContraints; 
            }
        }

        /// <summary>
        /// Provides a collection of relationships for the current Table.
        /// </summary>
        public RelationshipCollection Relationships
        {
            get { return _Relationships; }
            internal set { _Relationships = value; }
        }

        public override string FullName
        {
            get
            {
                // Unquoted form, for example dbo.Orders; SafeFullName gives [dbo].[Orders].
                return this.Schema + "." + this.Name;
            }
        }
        /// <summary>
        /// Is Table a simple intesection table
        /// </summary>
        public bool IsIntersectionTable
        {
            get
            {
                if (!_isIntersectionTableCalculated)
                {
                    // IsSimpleJoin reads Relationships.Count, so a read made before relationships
                    // are added caches a result based on a partial list.
                    _isIntersectionTable = IsSimpleJoin();
                    _isIntersectionTableCalculated = true;
                }
                return _isIntersectionTable;
            }
        }

        public bool HasPrimaryKey
        {
            get
            {
                return this.PrimaryKey != null;
            }
        }
        public string SafeFullName
        {
            get
            {
                return string.Format("[{0}].[{1}]",Schema,this.Name);
            }
        }
        #endregion
    }
}
