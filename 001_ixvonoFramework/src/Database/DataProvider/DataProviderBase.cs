/*
 * Runs ADO.NET commands through provider-neutral interfaces and leaves connection setup and
 * command and parameter creation to subclasses. Each execute method first calls
 * SetDatabaseConnection to attach a connection and then runs the command. ExecuteScalar and
 * ExecuteNonQuery dispose that connection when they finish. The reader-returning methods use
 * CommandBehavior.CloseConnection instead, so the connection closes when the caller closes the
 * reader.
 */
using System.Data;

namespace ixvono.Framework.Database.DataProvider
{
    public abstract class DataProviderBase : IDataProvider
    {
        string _databaseName = "";
        string _connectionString = "";
        string _errorMessage = "";

        public DataProviderBase()
        {
        }

        public DataProviderBase(string databaseName)
        {
            _databaseName = databaseName;
        }

        #region Public Methods

        public string DatabaseName
        {
            get
            {
                return _databaseName;
            }
            set
            {
                _databaseName = value;
            }
        }

        public string ConnectionString
        {
            get
            {
                return _connectionString;
            }
            set
            {
                _connectionString = value;
            }
        }

        /// <summary>
        /// No code in this class writes this value; it is only stored.
        /// </summary>
        public string ErrorMessage
        {
            get
            {
                return _errorMessage;
            }
            set
            {
                _errorMessage = value;
            }
        }

        public IDataReader Execute(IDbCommand cmd)
        {
            SetDatabaseConnection(cmd);

            // The connection stays open until the returned reader is closed, so callers must close
            // or dispose the reader.
            return cmd.ExecuteReader(CommandBehavior.CloseConnection);
        }

        public IDataReader Execute(string storedProcedure)
        {
            IDbCommand cmd = CreateCommand();
            cmd.CommandText = storedProcedure;
            cmd.CommandType = CommandType.StoredProcedure;

            // Execute(cmd) calls SetDatabaseConnection again, so on this path the subclass method
            // runs twice.
            SetDatabaseConnection(cmd);
            return Execute(cmd);
        }

        public object ExecuteScalar(IDbCommand cmd)
        {
            SetDatabaseConnection(cmd);

            // Disposing closes the connection the subclass attached, so the next command relies on
            // SetDatabaseConnection to reopen it.
            using (cmd.Connection)
            {
                return cmd.ExecuteScalar();
            }

        }

        public int ExecuteNonQuery(IDbCommand cmd)
        {
            SetDatabaseConnection(cmd);

            using (cmd.Connection)
            {
                return cmd.ExecuteNonQuery();
            }
        }
        #endregion

        #region Protected Methods

        /// <summary>
        /// Must leave an open, usable connection in cmd.Connection before any execute method runs
        /// the command.
        /// </summary>
        protected abstract void SetDatabaseConnection(IDbCommand cmd);
        #endregion

        #region Creation Methods

        public abstract IDbCommand CreateCommand();
        public abstract IDataParameter CreateParameter();
        public abstract IDataParameter CreateParameter(IDbCommand command, string parameterName, DbType dbType);
        /// <summary>
        /// Runs command and turns its results into a T.
        /// </summary>
        public abstract T DeserializeObject<T>(IDbCommand command);

        #endregion
    }
}
