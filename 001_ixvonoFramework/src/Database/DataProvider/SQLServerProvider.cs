/*
 * SQL Server version of the data provider. It creates SqlCommand and SqlParameter objects, maps
 * generic DbType values to SqlDbType, and shares one SqlConnection per provider instance across
 * all commands. The connection is created on first use. Whenever it is found closed, for instance
 * after the base class disposes it or a reader opened with CloseConnection is closed, it is
 * reopened with the current ConnectionString.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Runtime.Serialization.Formatters.Soap;

namespace ixvono.Framework.Database.DataProvider
{
    public class SQLServerProvider : DataProviderBase
    {

        /// <summary>
        /// Shared by every command this instance runs; while a reader from Execute is still open,
        /// the next command gets this same open connection.
        /// </summary>
        SqlConnection _connection;

        public SQLServerProvider()
		{
		}

        public SQLServerProvider(string databaseName) : base(databaseName)
        {
        }

        protected override void SetDatabaseConnection(IDbCommand cmd)
        {
            if (_connection == null)
            {
                _connection = new SqlConnection();
            }

            // A connection is only given a ConnectionString and opened when it is Closed; in any
            // other state it is handed over as it is.
            if (_connection.State == ConnectionState.Closed)
            {
                // This is assigned on every reopen, so a change to ConnectionString takes effect
                // the next time the connection has been closed.
                _connection.ConnectionString = this.ConnectionString;
                _connection.Open();
            }

            cmd.Connection = _connection;
        }
        #region Creation Methods

        public override IDbCommand CreateCommand()
        {
            return new SqlCommand();
        }

        public override IDataParameter CreateParameter()
        {
            return new SqlParameter();
        }

        public override IDataParameter CreateParameter(IDbCommand command,string parameterName, DbType dbType)
        {
            SqlDbType sqlType;

            // Unsigned types map to the signed SQL type of the same width, SByte widens to
            // SmallInt, and Date, Time and DateTime all become DateTime; any DbType not listed,
            // such as Xml or DateTime2, throws.
            switch (dbType)
            {
                case DbType.AnsiString: sqlType = SqlDbType.VarChar; break;
                case DbType.AnsiStringFixedLength: sqlType = SqlDbType.Char; break;
                case DbType.Binary: sqlType = SqlDbType.Binary; break;
                case DbType.Boolean: sqlType = SqlDbType.Bit; break;
                case DbType.Byte: sqlType = SqlDbType.TinyInt; break;
                case DbType.Currency: sqlType = SqlDbType.Money; break;
                case DbType.Date: sqlType = SqlDbType.DateTime; break;
                case DbType.DateTime: sqlType = SqlDbType.DateTime; break;
                case DbType.Decimal: sqlType = SqlDbType.Decimal; break;
                case DbType.Double: sqlType = SqlDbType.Float; break;
                case DbType.Guid: sqlType = SqlDbType.UniqueIdentifier; break;
                case DbType.Int16: sqlType = SqlDbType.SmallInt; break;
                case DbType.Int32: sqlType = SqlDbType.Int; break;
                case DbType.Int64: sqlType = SqlDbType.BigInt; break;
                case DbType.Object: sqlType = SqlDbType.Variant; break;
                case DbType.SByte: sqlType = SqlDbType.SmallInt; break;
                case DbType.Single: sqlType = SqlDbType.Real; break;
                case DbType.String: sqlType = SqlDbType.NVarChar; break;
                case DbType.StringFixedLength: sqlType = SqlDbType.NChar; break;
                case DbType.Time: sqlType = SqlDbType.DateTime; break;
                case DbType.UInt16: sqlType = SqlDbType.SmallInt; break;
                case DbType.UInt32: sqlType = SqlDbType.Int; break;
                case DbType.UInt64: sqlType = SqlDbType.BigInt; break;
                case DbType.VarNumeric: sqlType = SqlDbType.Decimal; break;
                default:
                    throw new ArgumentException("Unknown type: " + dbType);
            }

            SqlParameter sqlParam = new SqlParameter(parameterName, sqlType);
            // The parameter is already attached to command when it is returned, so callers only
            // set its value and must not add it again.
            command.Parameters.Add(sqlParam);

            return sqlParam;
        }

        public override T DeserializeObject<T>(IDbCommand command)
        {
            // The reader from Execute goes to the DeserializeObject extension on IDataReader,
            // which builds the T.
            IDataReader dr = Execute(command);

            return dr.DeserializeObject<T>();
        }

        #endregion
    }
}
