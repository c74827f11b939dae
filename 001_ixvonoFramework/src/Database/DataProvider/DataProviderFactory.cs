/*
 * Builds a configured IDataProvider for a named database: it reads the DatabaseDefinitions
 * section, finds the database, creates the provider from the matching DataProviders entry, and
 * sets the database name and connection string on it.
 */
using System;
using ixvono.Framework.Configuration;
using ixvono.Framework.Database.DataProvider.Configuration;
using ixvono.Framework.Reflection;

namespace ixvono.Framework.Database.DataProvider
{
    public class DataProviderFactory
    {
        /// <summary>
        /// Loaded on the first call and reused by every later call in the process.
        /// </summary>
        private static DatabaseDefinitions _config;
        public static IDataProvider GetDataProvider(string databaseName)
        {
            if (_config == null)
            {
                _config = Framework.Configuration.ConfigurationManager.RetrieveSection<DatabaseDefinitions>("ixvono.Framework/DatabaseDefinitions");
            }

            DatabaseCollection databases = _config.Databases;
            Framework.Database.DataProvider.Configuration.Database db = databases[databaseName];

            if (db == null)
            {
                throw new ArgumentException("Unknown database: " + databaseName);
            }

            // Each call creates a new instance, so callers do not share provider state.
            IDataProvider result = (IDataProvider)ixvono.Framework.Reflection.Assembly.CreateInstanceFromString(_config.DataProviders[db.DataProvider].Assembly);

            result.DatabaseName = db.Name;
            result.ConnectionString = db.ConnectionString;

            return result;
        }
    }
}
