/*
 * Describes a foreign-key link between two tables and classifies it lazily. The tests run in a
 * fixed order: many-to-many, one-to-one, recursive, many-to-one, then one-to-many, and the first
 * match is cached. The public constructor also registers a reverse Relationship on the primary-key
 * table unless the link is one-to-one. For a self-referencing table it adds a mirror flagged as
 * recursive, so the two entries classify differently. LeftConstraint and RightConstraint then
 * order the two constraints for joins according to the resulting type.
 */
using System;

using ixvono.Framework.Collections;

namespace ixvono.Framework.Database.DatabaseExplorer
{
    /// <summary>
    /// Relationship Class.
    /// </summary>
    public class Relationship : SchemaBase
    {
        #region Private Variables

        private Constraint _primaryKey;
        private Constraint _foreignKey;
        private Table _intermediateTable;
        /// <summary>
        /// Unknown means not yet classified; RelationshipType recomputes on every read while the
        /// value stays Unknown.
        /// </summary>
        private RelationshipTypeEnum _relationshipType = RelationshipTypeEnum.Unknown;
        /// <summary>
        /// Set only through the private constructor, and only for the mirror of a self-referencing
        /// link.
        /// </summary>
        private bool _isRecursiveMirror;

        #endregion

        /// <summary>
        /// parent is the table whose Relationships list will hold this instance; PrimaryKey.Parent
        /// receives the reverse entry.
        /// </summary>
        public Relationship(Table parent, Constraint primaryKey, Constraint foreignKey)
            : base(foreignKey.Name, parent, parent.Database)
        {
            _primaryKey = primaryKey;
            _foreignKey = foreignKey;

            // Reading RelationshipType here computes and caches the type, so a later
            // IntermediateTable assignment changes it only while it is still Unknown. The reverse
            // entry's parent is the primary-key table and its flag is false, so the recursive and
            // many-to-one tests fail and it classifies as OneToMany.
            if ((this.RelationshipType != RelationshipTypeEnum.OneToOne) && (this.RelationshipType != RelationshipTypeEnum.Recursive))
            {
                PrimaryKey.Parent.Relationships.Add(new Relationship(PrimaryKey.Parent, PrimaryKey, ForeignKey, false));
            }
            if (this.RelationshipType == RelationshipTypeEnum.Recursive)
            {
                // The foreign key is renamed only while the mirror is built, so the mirror takes a
                // distinct name, for example FK_X becomes FK_X1toM. The shared constraint then
                // gets its own name back.
                string name = ForeignKey.Name;
                ForeignKey.Name = name + "1toM";
                PrimaryKey.Parent.Relationships.Add(new Relationship(PrimaryKey.Parent, PrimaryKey, ForeignKey, true));
                ForeignKey.Name = name;
            }
        }

        /// <summary>
        /// Adds no reverse entries itself, so building a reverse entry or mirror never triggers
        /// further relationships.
        /// </summary>
        private Relationship(Table parent, Constraint primaryKey, Constraint foreignKey, bool recursive)
            : base(foreignKey.Name, parent, parent.Database)
        {
            _primaryKey = primaryKey;
            _foreignKey = foreignKey;

            if (recursive)
            {
                IsRecursiveMirror  = true;
            }
            
        }

        protected bool IsRecursiveMirror
        {
            get { return _isRecursiveMirror; }
            set { _isRecursiveMirror = value; }
        }
        /// <summary>
        /// Gets the Parent Object
        /// </summary>
        public new Table Parent
        {
            get { return base.Parent as Table; }
        }

        public Constraint PrimaryKey
        {
            get { return _primaryKey; }
        }

        public Constraint ForeignKey
        {
            get { return _foreignKey; }
            internal set { _foreignKey = value; }
        }

        public Table IntermediateTable
        {
            get { return _intermediateTable; }
            internal set { _intermediateTable = value; }
        }

        public RelationshipTypeEnum RelationshipType
        {
            get
            {
                // Order matters here: one-to-one wins over recursive, and recursive wins over
                // many-to-one. Without that order, a self-referencing key would match many-to-one
                // as well.
                if (_relationshipType == RelationshipTypeEnum.Unknown)
                {
                    if (IsManyToManyRelationship())
                        _relationshipType = RelationshipTypeEnum.ManyToMany;

                    if (_relationshipType == RelationshipTypeEnum.Unknown && IsOneToOneRelationship())
                        _relationshipType = RelationshipTypeEnum.OneToOne;

                    if (_relationshipType == RelationshipTypeEnum.Unknown && IsRecursiveRelationship())
                        _relationshipType = RelationshipTypeEnum.Recursive;

                    if (_relationshipType == RelationshipTypeEnum.Unknown && IsManyToOneRelationship())
                        _relationshipType = RelationshipTypeEnum.ManyToOne;

                    if (_relationshipType == RelationshipTypeEnum.Unknown && IsOneToManyRelationship())
                        _relationshipType = RelationshipTypeEnum.OneToMany;
                }

                return _relationshipType;
            }
        }
        /// <summary>
        /// Returns Left Constraint for use in Joins
        /// </summary>
        public Constraint LeftConstraint
        {
            get
            {
                // The join starts from the primary key for one-to-many and many-to-many links.
                // Every other type, including Unknown, starts from the foreign key.
                if (RelationshipType == RelationshipTypeEnum.OneToMany ||
                    RelationshipType == RelationshipTypeEnum.ManyToMany)
                    return PrimaryKey;
                else
                    return ForeignKey;
            }
        }
        /// <summary>
        /// Returns Right Constraint for use in Joins
        /// </summary>
        public Constraint RightConstraint
        {
            get
            {
                if (RelationshipType == RelationshipTypeEnum.OneToMany ||
                    RelationshipType == RelationshipTypeEnum.ManyToMany)
                    return ForeignKey;
                else
                    return PrimaryKey;
            }
        }

        private bool IsRecursiveRelationship()
        {
            // The mirror is excluded, so it falls through to one-to-many instead of being classed
            // as recursive again.
            return !IsRecursiveMirror && ForeignKey.Parent.FullName == PrimaryKey.Parent.FullName;
        }
        private bool IsManyToOneRelationship()
        {
            return !IsRecursiveMirror && ForeignKey.Parent.FullName == this.Parent.FullName;// compare to this.Parent.FullName
        }

        private bool IsOneToManyRelationship()
        {
            // A mirror always counts as one-to-many, even though both constraints sit on the same
            // table.
            return IsRecursiveMirror || PrimaryKey.Parent.FullName == this.Parent.FullName;// compare to this.Parent.FullName
        }

        private bool IsManyToManyRelationship()
        {
            return this.IntermediateTable != null;
        }

        private bool IsOneToOneRelationship()
        {
            // True when the foreign-key table's primary key has as many columns as the referenced
            // key, and every foreign-key column is part of a primary key. Example:
            // PersonDetail.PersonId, both key and reference to Person.Id, gives one-to-one.
            if (ForeignKey.Parent.HasPrimaryKey && PrimaryKey.Columns.Count == ForeignKey.Parent.PrimaryKey.Columns.Count)
            {
                foreach (TableColumn column in ForeignKey.Columns)
                {
                    if (!column.InPrimaryKey)
                        return false;
                }
                return true;
            }
            return false;
        }

    }
}
