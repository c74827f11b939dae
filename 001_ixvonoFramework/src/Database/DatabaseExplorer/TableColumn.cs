/*
 * A column of a table that works out its index and key membership from its parent table. The index
 * flags scan the table's Indexes on every read. The list of constraints naming this column is
 * built on first read and cached, so constraints added to the table afterwards are not seen.
 * InPrimaryKey and InForeignKey go through that cached list and check each constraint's
 * ConstraintType.
 */
using System;
using System.Data;
using System.Xml.Serialization;
using ixvono.Framework.Database.InformationSchema;

namespace ixvono.Framework.Database.DatabaseExplorer
{
    public class TableColumn : Column
    {
        private ConstraintCollection _constraints;

        public TableColumn(Table parent, ColumnSchema columnSchema) : base(parent, parent.Database, columnSchema)
        {
        }

        #region Public Methods

        public override bool InUnquieIndex
        {
            get
            {
                foreach (Index index in Parent.Indexes)
                {
                    if (index.Columns.Contains(this.Name) && index.IsUnique)
                    {
                        return true;
                    }
                }

                return false;
            }
        }

        public Table Parent
        {
            get
            {
                return base.Parent as Table;
            }
        }

        public ConstraintCollection Constraints
        {
            get
            {
                // Cached after the first read, so Parent.Constraints must be complete before any
                // key flag is read.
                if (_constraints == null)
                {
                    _constraints = new ConstraintCollection();

                    foreach (Constraint constraint in Parent.Constraints)
                    {
                        if (constraint.Columns.Contains(this.Name))
                        {
                            _constraints.Add(constraint);
                        }
                    }
                }

                return _constraints;
            }
        }
        #endregion

        #region Protected Methods

        public override bool InPrimaryKey
        {
            get
            {
                return HasConstraintType(ConstraintTypeEnum.PrimaryKey);
            }
        }

        /// <summary>
        /// True as soon as one constraint on this column has the given type.
        /// </summary>
        private bool HasConstraintType(ConstraintTypeEnum constraintType)
        {
            foreach (Constraint constraint in Constraints)
            {
                if (constraint.ConstraintType == constraintType)
                {
                    return true;
                }
            }

            return false;
        }

        public override bool InForeignKey
        {
            get
            {
                return HasConstraintType(ConstraintTypeEnum.ForeignKey);
            }
        }

        public override bool HasIndex
        {
            get
            {
                // True for any index that contains the column, unique or not.
                foreach (Index index in Parent.Indexes)
                {
                    if (index.Columns.Contains(Name))
                    {
                        return true;
                    }
                }

                return false;
            }
        }
        #endregion
    }
}
