/*
 * Adapts the information-schema base class to SQL Server: it builds and caches a SQL Server data
 * provider on the stored connection string, pulls the catalog name out of that string, and returns
 * the query text for each kind of schema metadata from embedded resources. The database name is
 * set only inside DataProvider(), so DatabaseName stays empty until that method has run once.
 */
using ixvono.Framework.Database.DataProvider;
using ixvono.Framework.IO;
using System.Text.RegularExpressions;

namespace ixvono.Framework.Database.InformationSchema
{
	public class SQLServerProvider : InformationSchemaProviderBase
	{

		public SQLServerProvider(string connectionString) { ConnectionString = connectionString; }
		public SQLServerProvider() { }

		private IDataProvider _provider;
		private string _databaseName = "";
		/// <summary>
		/// Built on the first call and reused afterwards, so ConnectionString must be set before
		/// then; later changes to it reach neither the cached provider nor the name.
		/// </summary>
		protected override IDataProvider DataProvider()
		{
			if (_provider == null)
			{
				_provider = new ixvono.Framework.Database.DataProvider.SQLServerProvider();
				_provider.ConnectionString = ConnectionString;
				_databaseName = DetermineDatabaseName();
			}
			return _provider;
		}

		private string DetermineDatabaseName()
		{
			// Case-sensitive and matches word characters only: "Initial Catalog=Sales;" gives
			// "Sales", "Catalog=My-Db" gives "My", and no match gives an empty name.
			var regex = new Regex("Catalog\\s*=\\s*(\\w+);?");
			Match match = regex.Match(ConnectionString);
			if (match.Success) return match.Groups[1].ToString();
			return "";
		}

		public override string DatabaseName { get { return _databaseName; } }

		/// <summary>
		/// Each query override returns its embedded resource text unchanged.
		/// </summary>
		protected override string ColumnSchemaSQL()
		{
			return EmbeddedResources.GetResourceString("InformationSchema.Columns.sql");
		}

		protected override string ConstraintSchemaSQL()
		{
			return EmbeddedResources.GetResourceString("InformationSchema.Constraints.sql");
		}
		protected override string ForeignConstraintSchemaSQL()
		{
			return EmbeddedResources.GetResourceString("InformationSchema.ForeignConstraints.sql");
		}
		protected override string IndexSchemaSQL()
		{
			return EmbeddedResources.GetResourceString("InformationSchema.Indexes.sql");
		}
		protected override string ViewColumnSchemaSQL()
		{
			return EmbeddedResources.GetResourceString("InformationSchema.ViewColumns.sql");
		}


		protected override string ExtendedProperties()
		{
			return EmbeddedResources.GetResourceString("InformationSchema.ExtendedProperties.sql");
		}

		protected override string ViewTextSQL()
		{
			return EmbeddedResources.GetResourceString("InformationSchema.View.Text.sql");
		}

		protected override string RoutineColumnsSQL()
		{
			return EmbeddedResources.GetResourceString("InformationSchema.RoutineColumns.sql");
		}

		protected override string RoutineParametersSQL()
		{
			return EmbeddedResources.GetResourceString("InformationSchema.RoutineParameters.sql");
		}
	}
}
