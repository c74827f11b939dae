/*
 * Serializable holder that pairs a collection of databases with a collection of data providers;
 * both start empty and their setters replace them whole.
 */
using System;
using System.Web.Configuration;
using System.Web;

namespace ixvono.Framework.Database.DataProvider.Configuration
{
	[Serializable]
	public class DatabaseDefinitions
	{

		private DatabaseCollection _databases = new DatabaseCollection();
		private DataProviderCollection _dataProviders = new DataProviderCollection();

		public DatabaseCollection Databases
		{
			get { return _databases; }
			set { _databases = value; }
		}

		public DataProviderCollection DataProviders
		{
            get { return _dataProviders; }
            set { _dataProviders = value; }
        }
	}
}
