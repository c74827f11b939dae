/*
 * Holds one named property and its description, attached to a catalog, schema, table and column,
 * as plain settable strings.
 */
namespace ixvono.Framework.Database.InformationSchema
{
    public class ExtendedPropertySchema
    {
        /// <summary>
        /// Every field starts as an empty string, so a fresh instance returns empty strings, not
        /// null, from every property; nothing checks or trims assigned values.
        /// </summary>
        private string _tableCatalog = "";
        private string _tableSchema = "";
        private string _tableName = "";
        private string _columnName = "";
        private string _propertyName = "";
        private string _propertyDescription = "";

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
        /// ColumnName may stay empty; the class itself puts no rule on which of the four location
        /// fields are filled.
        /// </summary>
        public string ColumnName
        {
            get { return _columnName; }
            set { _columnName = value; }
        }
        public string PropertyName
        {
            get { return _propertyName; }
            set { _propertyName = value; }
        }
        public string PropertyDescription
        {
            get { return _propertyDescription; }
            set { _propertyDescription = value; }
        }
    }
}
