using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using ixvono.Framework.Database;
using ixvono.Framework.Database.DataProvider;
using ixvono.Framework.Reflection;
using Xunit;

namespace ixvono.Framework.Tests
{
    [Collection("SqlServer")]
    public class DataAccessTests
    {
        readonly IDataProvider _provider = DataProviderFactory.GetDataProvider("Sample");

        IDbCommand Command(string sql)
        {
            IDbCommand command = _provider.CreateCommand();
            command.CommandText = sql;
            return command;
        }

        [Fact]
        public void DataProviderWritesAndReadsRowsOfTheConfiguredDatabase()
        {
            Assert.IsType<SQLServerProvider>(_provider);
            Assert.Equal("Sample", _provider.DatabaseName);
            Assert.Contains("127.0.0.1,14331", _provider.ConnectionString);

            IDbCommand insert = Command("INSERT INTO dbo.Customers (CustomerId, Name, Email) VALUES (@Id, @Name, @Email)");
            _provider.CreateParameter(insert, "@Id", DbType.Int32).Value = 10;
            _provider.CreateParameter(insert, "@Name", DbType.String).Value = "Linus";
            _provider.CreateParameter(insert, "@Email", DbType.AnsiString).Value = DataAccessExtension.DatabaseValue(null);
            Assert.Equal(1, _provider.ExecuteNonQuery(insert));

            IDbCommand count = Command("SELECT COUNT(*) FROM dbo.Customers WHERE Email IS NULL AND CustomerId >= @From");
            _provider.CreateParameter(count, "@From", DbType.Int32).Value = 10;
            Assert.Equal(1, Convert.ToInt32(_provider.ExecuteScalar(count)));

            using (IDataReader reader = _provider.Execute(Command("SELECT Name, Email FROM dbo.Customers WHERE CustomerId = 10")))
            {
                Assert.True(reader.Read());
                Assert.Equal("Linus", reader["Name"]);
                Assert.Equal(DBNull.Value, reader["Email"]);
            }
        }

        [Fact]
        public void ExecuteByNameReadsTheProceduresRows()
        {
            var names = new List<string>();
            using (IDataReader reader = _provider.Execute("dbo.ListProducts"))
            {
                while (reader.Read()) names.Add((string)reader["Name"]);
            }
            Assert.Equal(new[] { "Pen", "Paper" }, names);
        }

        [Fact]
        public void ParametersOfEachMappedTypeReachTheDatabase()
        {
            IDbCommand select = Command("SELECT @Text AS Text, @Ansi AS Ansi, @Big AS Big, @Flag AS Flag, @Real AS Real");
            _provider.CreateParameter(select, "@Text", DbType.String).Value = "Grüße";
            _provider.CreateParameter(select, "@Ansi", DbType.AnsiString).Value = "plain";
            _provider.CreateParameter(select, "@Big", DbType.Int64).Value = 5000000000L;
            _provider.CreateParameter(select, "@Flag", DbType.Boolean).Value = true;
            _provider.CreateParameter(select, "@Real", DbType.Double).Value = 2.5;

            using (IDataReader reader = _provider.Execute(select))
            {
                Assert.True(reader.Read());
                Assert.Equal("Grüße", reader["Text"]);
                Assert.Equal("plain", reader["Ansi"]);
                Assert.Equal(5000000000L, Convert.ToInt64(reader["Big"]));
                Assert.Equal(1L, Convert.ToInt64(reader["Flag"]));
                Assert.Equal(2.5, reader["Real"]);
            }
        }

        [Fact]
        public void CreateParameterMapsDbTypesToSqlDbTypes()
        {
            IDbCommand command = _provider.CreateCommand();
            Assert.Equal(SqlDbType.VarChar, ((SqlParameter)_provider.CreateParameter(command, "@a", DbType.AnsiString)).SqlDbType);
            Assert.Equal(SqlDbType.Bit, ((SqlParameter)_provider.CreateParameter(command, "@b", DbType.Boolean)).SqlDbType);
            Assert.Equal(SqlDbType.DateTime, ((SqlParameter)_provider.CreateParameter(command, "@c", DbType.Date)).SqlDbType);
            Assert.Equal(SqlDbType.SmallInt, ((SqlParameter)_provider.CreateParameter(command, "@d", DbType.SByte)).SqlDbType);
            Assert.Equal(SqlDbType.BigInt, ((SqlParameter)_provider.CreateParameter(command, "@e", DbType.UInt64)).SqlDbType);
            Assert.Equal(5, command.Parameters.Count);
            Assert.Throws<ArgumentException>(() => _provider.CreateParameter(command, "@f", DbType.Xml));
        }

        [Fact]
        public void DeserializeObjectJoinsTheXmlKeptInRows()
        {
            string xml = Serializer.Serialize(new Greeting { Text = "stored", Count = 7 });
            for (int part = 0; part < 2; part++)
            {
                IDbCommand insert = Command("INSERT INTO dbo.Documents (DocumentId, Part, Body) VALUES (1, @Part, @Body)");
                _provider.CreateParameter(insert, "@Part", DbType.Int32).Value = part;
                _provider.CreateParameter(insert, "@Body", DbType.String).Value = part == 0 ? xml.Substring(0, xml.Length / 2) : xml.Substring(xml.Length / 2);
                _provider.ExecuteNonQuery(insert);
            }

            Greeting greeting = _provider.DeserializeObject<Greeting>(Command("SELECT Body FROM dbo.Documents WHERE DocumentId = 1 ORDER BY Part"));
            Assert.Equal("stored", greeting.Text);
            Assert.Equal(7, greeting.Count);
            Assert.Null(_provider.DeserializeObject<Greeting>(Command("SELECT Body FROM dbo.Documents WHERE DocumentId = 2")));
        }

        [Fact]
        public void AnUnknownDatabaseFails()
        {
            Assert.Throws<KeyNotFoundException>(() => DataProviderFactory.GetDataProvider("Missing"));
        }
    }
}
