/*
 * Holds one column's catalog metadata as plain settable properties with no validation: where the
 * column lives, its position, default, nullability, type and size details, collation, and
 * identity, table and computed flags. TableColumnCollection wraps each instance in a TableColumn,
 * and RoutineParameterColumnSchema extends it with a parameter direction. Most property names
 * match the columns of the SQL INFORMATION_SCHEMA.COLUMNS view.
 */
using System.Data.SqlClient;


namespace ixvono.Framework.Database.InformationSchema
{
    public class ColumnSchema
    {
        /// <summary>
        /// Location and name strings start empty rather than null.
        /// </summary>
        private string _tableCatalog = "";
        private string _tableSchema = "";
        private string _tableName = "";
        private string _columnName = "";
        private int _ordinalPosition;
        /// <summary>
        /// Unlike the name strings, columnDefault and _collationName start as null, so callers must
        /// allow null from ColumnDefault and CollationName.
        /// </summary>
        private string columnDefault;
        private bool isNullable;
        private string dataType = "";
        /// <summary>
        /// The nullable sizes stay null until set, which keeps "not set" apart from a stored 0.
        /// </summary>
        private int? _characterMaximumLength;
        private int? _numericPrecision;
        private int? _numericScale;
        private int? _dateTimePrecision;
        private string _collationName;
        private bool _isIdentity = false;
        private bool _isTable = false;
        private bool _isComputed = false;
        /// <summary>
        /// Unlike the nullable size fields, Size is a plain int and reads 0 when unset.
        /// </summary>
        private int _size;

        public bool IsIdentity
        {
            get { return _isIdentity; }
            set { _isIdentity = value; }
        }
        public string TableCatalog
        {
            get { return _tableCatalog; }
            set { _tableCatalog = value; }
        }
        public string TableSchema
        {
            get { return _tableSchema; }
            set { _tableSchema = value; }
        }
        public string TableName
        {
            get { return _tableName; }
            set { _tableName = value; }
        }
        /// <summary>
        /// RoutineParameterColumnCollection checks this for null or empty to decide whether a
        /// one-entry parameter list is added at all.
        /// </summary>
        public string ColumnName
        {
            get { return _columnName; }
            set { _columnName = value; }
        }
        public int OrdinalPosition
        {
            get { return _ordinalPosition; }
            set { _ordinalPosition = value; }
        }
        public string ColumnDefault
        {
            get { return columnDefault; }
            set { columnDefault = value; }
        }
        public bool IsNullable
        {
            get { return isNullable; }
            set { isNullable = value; }
        }
        public string DataType
        {
            get { return dataType; }
            set { dataType = value; }
        }
        public int? CharacterMaximumLength
        {
            get { return _characterMaximumLength; }
            set { _characterMaximumLength = value; }
        }
        public int? NumericPrecision
        {
            get { return _numericPrecision; }
            set { _numericPrecision = value; }
        }
        public int? NumericScale
        {
            get { return _numericScale; }
            set { _numericScale = value; }
        }
        public int? DateTimePrecision
        {
            get { return _dateTimePrecision; }
            set { _dateTimePrecision = value; }
        }
        public int Size
        {
            get { return _size; }
            set { _size = value; }
        }
        public string CollationName
        {
            get { return _collationName; }
            set { _collationName = value; }
        }
        public bool IsTable
        {
            get { return _isTable; }
            set { _isTable = value; }
        }

        public bool IsComputed
        {
            get { return _isComputed; }
            set { _isComputed = value; }
        }
    }
}
