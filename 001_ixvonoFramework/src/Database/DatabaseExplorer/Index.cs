using System;

using ixvono.Framework.Collections;
using ixvono.Framework.Database.InformationSchema;

namespace ixvono.Framework.Database.DatabaseExplorer
{
    public class Index : SchemaBase
    {
        #region Private Variables

        private IndexSchemaCollection _indexSchema;
        private TableColumnCollection _columns = new TableColumnCollection();

        #endregion


        #region Constructor

        /// <summary>
        /// Initializes the Index, Indexed Columns
        /// </summary>
        /// <param name="parent">Table which the Index is attached to.</param>
        /// <param name="schema">IndexSchemaCollection(s) that will define the structure of the Index</param>
        public Index(Table parent, IndexSchemaCollection schema) : base(schema[0].ConstraintName, parent, parent.Database)
        {
            _indexSchema = schema;

            foreach (IndexSchema index in schema)
            {
                TableColumn c = this.Database.Tables[index.TableSchema + "." + index.TableName].Columns[index.ColumnName];
                this.Columns.Add(c);
            }
        }

        #endregion
        /// <summary>
        /// Gets the Parent Object
        /// </summary>
        public new Table Parent
        {
            get { return base.Parent as Table; }
        }

        /// <summary>
        /// A percentage value denoting a percent of index page utilization used as a soft 
        /// threshold for considering index fragmentation. sysname.
        /// </summary>
        public int FillFactor
        {
            // Index-level values are read from the first row only, and every row is assumed to
            // carry the same values.
            get { return _indexSchema[0].FillFactor; }
        }

        /// <summary>
        ///Gets the UniqueFlag of an index.
        /// </summary>
        public bool IsUnique
        {
            // Only the exact string "UNIQUE" counts as unique. Primary key indexes report false
            // here.
            get { return _indexSchema[0].IndexType == "UNIQUE"; }
        }

        /// <summary>
        /// TRUE if this is a clustered index; otherwise it is FALSE.
        /// </summary>
        public bool IsClustered
        {
            get { return _indexSchema[0].IsClustered; }
        }
        
        /// <summary>
        /// TRUE if this index is disabled; otherwise it is FALSE.
        /// </summary>
        public bool IsDisabled
        {
            get { return _indexSchema[0].IsDisabled; }
        }

        public bool IsPrimaryKey
        {
            // A table without a primary key has a null PrimaryKey, so none of its indexes is one.
            get { return this.Parent.PrimaryKey != null && this.Parent.PrimaryKey.Name == this.Name; }
        }

        public TableColumnCollection Columns
        {
            get { return _columns; }
        }
    }
}
