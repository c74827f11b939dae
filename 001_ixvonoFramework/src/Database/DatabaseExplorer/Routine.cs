/*
 * Models a database routine, built either from its parameter rows or from its result column rows;
 * the first row gives its name and schema. The Database passed in serves as both parent and owning
 * database. The collection the chosen constructor doesn't fill stays empty, though PopulateColumns
 * is internal so code in the assembly can fill columns later. Text asks the database's provider on
 * every read and caches nothing.
 */
using System.Web;
using System.Data.Common;
using ixvono.Framework.Database.InformationSchema;
using ixvono.Framework.Scripting;

namespace ixvono.Framework.Database.DatabaseExplorer
{
    public class Routine : SchemaBase 
    {
        #region Private Variables
        private readonly string _schema;
        private RoutineColumnCollection _columns = new RoutineColumnCollection();
        private RoutineParameterColumnCollection _parameters = new RoutineParameterColumnCollection();        

        #endregion

        #region Constructors

        /// <summary>
        /// parameters must hold at least one row, because row 0 supplies the name and schema.
        /// </summary>
        public Routine(Database parent, RoutineParameterColumnSchemaCollection parameters) : base(parameters[0].TableName, parent, parent)
        {
            _schema = parameters[0].TableSchema;
            PopulateParameters(parameters);
        }

        /// <summary>
        /// columns must hold at least one row for the same reason.
        /// </summary>
        public Routine(Database parent, ColumnSchemaCollection columns) : base(columns[0].TableName, parent, parent)
        {
            _schema = columns[0].TableSchema;
            PopulateColumns(columns);
        }

        #endregion

        #region Private Methods

        private void PopulateParameters(RoutineParameterColumnSchemaCollection parameters)
        {
            _parameters = new RoutineParameterColumnCollection(this, parameters);
        }

        internal void PopulateColumns(ColumnSchemaCollection columns)
        {
            _columns = new RoutineColumnCollection(this, columns);
        }

        #endregion

        #region Public Methods

        public Database Parent
        {
            get
            {
                return base.Parent as Database;
            }
        }

        public string Schema
        {
            get
            {
                return _schema;
            }
        }

        public RoutineColumnCollection Columns
        {
            get
            {
                return _columns;
            }
        }

        public RoutineParameterColumnCollection Parameters
        {
            get
            {
                return _parameters;
            }
        }

        /// <summary>
        /// E.g. schema "dbo" and name "GetOrders" give "dbo.GetOrders"; RoutineCollection keys
        /// routines on this value.
        /// </summary>
        public override string FullName
        {
            get
            {
                return Schema +"."+Name;
            }
        }

        public string SafeFullName
        {
            get
            {
                // E.g. "[dbo].[GetOrders]".
                return string.Format("[{0}].[{1}]", Schema, Name); 
            }
        }

        public string Text
        {
            get
            {
                return Parent.Provider.RetrieveText(this);
            }
        }
        #endregion
    }
}
