namespace ixvono.Framework.Database.InformationSchema
{
    /// <summary>
    /// Describes a table index and index column
    /// </summary>
    public class IndexSchema
    {
        #region Private Variables

        private string _tableCatalog = "";
        private string _tableSchema = "";
        private string _tableName = "";
        private string _constraintName = "";
        private string _columnName = "";
        private int _ordinalPosition;
        private int _fillFactor;
        private string _indexType;
        private bool _isClustered;
        private bool _isDisabled;

        #endregion Private Variables

        #region Public Properties

        /// <summary>
        /// The name of the catalog containing the index table.
        /// </summary>
        public string TableCatalog
        {
            get { return _tableCatalog; }
            set { _tableCatalog = value; }
        }

        /// <summary>
        /// The name of the schema containing the table.
        /// </summary>
        public string TableSchema
        {
            get { return _tableSchema; }
            set { _tableSchema = value; }
        }

        /// <summary>
        /// The name of the table containing the index.
        /// </summary>
        public string TableName
        {
            get { return _tableName; }
            set { _tableName = value; }
        }

        /// <summary>
        /// The name of the index constraint.
        /// </summary>
        public string ConstraintName
        {
            get { return _constraintName; }
            set { _constraintName = value; }
        }

        /// <summary>
        /// The name of the index column.
        /// </summary>
        public string ColumnName
        {
            get { return _columnName; }
            set { _columnName = value; }
        }

        /// <summary>
        /// The approximate relative position of the index column in the index.
        /// </summary>
        public int OrdinalPosition
        {
            get { return _ordinalPosition; }
            set { _ordinalPosition = value; }
        }

        /// <summary>
        /// A percentage value denoting a percent of index page utilization used as a soft 
        /// threshold for considering index fragmentation. sysname.
        /// </summary>
        public int FillFactor
        {
            get { return _fillFactor; }
            set { _fillFactor = value; }
        }

        /// <summary>
        /// The type of an index. SQL Server currently supports the following index types: 
        /// UNIQUE, CLUSTERED, NONCLUSTERED, Primary Key, Foreign Key and unknown.
        /// </summary>
        public string IndexType
        {
            get { return _indexType; }
            set { _indexType = value; }
        }

        /// <summary>
        /// TRUE if this is a clustered index; otherwise it is FALSE.
        /// </summary>
        public bool IsClustered
        {
            get { return _isClustered; }
            set { _isClustered = value; }
        }

        /// <summary>
        /// TRUE if this index is disabled; otherwise it is FALSE.
        /// </summary>
        public bool IsDisabled
        {
            get { return _isDisabled; }
            set { _isDisabled = value; }
        }
        #endregion
    }
}
