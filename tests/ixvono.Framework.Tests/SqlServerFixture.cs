using System;
using System.IO;
using SqlServer;
using Xunit;

namespace ixvono.Framework.Tests
{
    /// <summary>
    /// Serves the sample database on the port that App.config names, for the tests of one collection.
    /// </summary>
    public class SqlServerFixture : IDisposable
    {
        readonly TdsServer _server = new TdsServer(14331, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Sample.sql"));

        public SqlServerFixture()
        {
            _server.Start();
        }

        public void Dispose()
        {
            _server.Dispose();
        }
    }

    [CollectionDefinition("SqlServer")]
    public class SqlServerCollection : ICollectionFixture<SqlServerFixture>
    {
    }
}
