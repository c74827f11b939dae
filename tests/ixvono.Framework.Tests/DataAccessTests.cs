/*
 * Tests the data provider that DataProviderFactory builds for the "Sample" entry against the
 * database served by the "SqlServer" collection fixture. Each test builds commands through the
 * Command helper and binds typed values with CreateParameter. It runs them through
 * ExecuteNonQuery, ExecuteScalar, Execute or DeserializeObject and checks what comes back. All
 * classes in the collection talk to the same served database, so the inserts here assume customer
 * 10 and document 1 are not already present when the test runs.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Data.SqlClient;
using ixvono.Framework.Database;
using ixvono.Framework.Database.DataProvider;
using ixvono.Framework.Reflection;
using Xunit;

namespace ixvono.Framework.Tests
{
    /// <summary>
    /// Joins the collection whose fixture starts the served database once before its tests; xUnit
    /// does not run tests of one collection in parallel.
    /// </summary>
    [Collection("SqlServer")]
    public class DataAccessTests
    {
        /// <summary>
        /// xUnit creates a new class instance per test, so each test gets its own provider; an
        /// unknown name makes the factory throw KeyNotFoundException, as AnUnknownDatabaseFails
        /// shows.
        /// </summary>
        readonly IDataProvider _provider = DataProviderFactory.GetDataProvider("Sample");

        /// <summary>
        /// Sets only the text, so the command starts with no parameters; CreateParameter later
        /// appends to it, as the count of six in CreateParameterMapsDbTypesToSqlDbTypes shows.
        /// </summary>
        IDbCommand Command(string sql)
        {
            IDbCommand command = _provider.CreateCommand();
            command.CommandText = sql;
            return command;
        }

        [Fact]
        public void DataProviderWritesAndReadsRowsOfTheConfiguredDatabase()
        {
            // The connection string must name port 14331, the port SqlServerFixture serves, or
            // every query below fails to connect.
            Assert.IsType<SQLServerProvider>(_provider);
            Assert.Equal("Sample", _provider.DatabaseName);
            Assert.Contains("127.0.0.1,14331", _provider.ConnectionString);

            IDbCommand insert = Command("INSERT INTO dbo.Customers (CustomerId, Name, Email) VALUES (@Id, @Name, @Email)");
            _provider.CreateParameter(insert, "@Id", DbType.Int32).Value = 10;
            _provider.CreateParameter(insert, "@Name", DbType.String).Value = "Linus";
            // DatabaseValue(null) must reach the server as NULL: the IS NULL count below finds the
            // row and the reader returns DBNull for it.
            _provider.CreateParameter(insert, "@Email", DbType.AnsiString).Value = DataAccessExtension.DatabaseValue(null);
            // ExecuteNonQuery returns the number of affected rows, one for a single-row insert.
            Assert.Equal(1, _provider.ExecuteNonQuery(insert));

            // The lower bound on CustomerId keeps the count to the row just inserted; the scalar
            // goes through Convert because its boxed type depends on the server.
            IDbCommand count = Command("SELECT COUNT(*) FROM dbo.Customers WHERE Email IS NULL AND CustomerId >= @From");
            _provider.CreateParameter(count, "@From", DbType.Int32).Value = 10;
            Assert.Equal(1, Convert.ToInt32(_provider.ExecuteScalar(count)));

            using (IDataReader reader = _provider.Execute(Command("SELECT Name, Email FROM dbo.Customers WHERE CustomerId = 10")))
            {
                Assert.True(reader.Read());
                Assert.Equal("Linus", reader["Name"]);
                // A NULL column reads back as DBNull.Value, not as a null reference.
                Assert.Equal(DBNull.Value, reader["Email"]);
            }
        }

        [Fact]
        public void ExecuteByNameReadsTheProceduresRows()
        {
            var names = new List<string>();
            // The string overload runs a stored procedure by name; the expected list keeps the
            // order in which the procedure returns its rows.
            using (IDataReader reader = _provider.Execute("dbo.ListProducts"))
            {
                while (reader.Read()) names.Add((string)reader["Name"]);
            }
            Assert.Equal(new[] { "Pen", "Paper" }, names);
        }

        [Fact]
        public void ParametersOfEachMappedTypeReachTheDatabase()
        {
            // Each parameter is echoed back as a column of one row, so every value makes a full
            // trip through the provider's type mapping and back.
            IDbCommand select = Command("SELECT @Text AS Text, @Ansi AS Ansi, @Big AS Big, @Flag AS Flag, @Real AS Real"
                + ", @Dec AS Dec, @Money AS Money, @Date AS Date, @Guid AS Guid, @Bin AS Bin, @NoDate AS NoDate"
                + ", @VarText AS VarText, @VarInt AS VarInt, @VarDec AS VarDec, @VarDate AS VarDate, @NoVar AS NoVar");
            _provider.CreateParameter(select, "@Text", DbType.String).Value = "Grüße";
            _provider.CreateParameter(select, "@Ansi", DbType.AnsiString).Value = "plain";
            _provider.CreateParameter(select, "@Big", DbType.Int64).Value = 5000000000L;
            _provider.CreateParameter(select, "@Flag", DbType.Boolean).Value = true;
            _provider.CreateParameter(select, "@Real", DbType.Double).Value = 2.5;
            // Kept in a variable because the reader returns the Guid as text, which is compared
            // with guid.ToString().
            var guid = Guid.NewGuid();
            _provider.CreateParameter(select, "@Dec", DbType.Decimal).Value = -12.34m;
            _provider.CreateParameter(select, "@Money", DbType.Currency).Value = 5000000.25m;
            _provider.CreateParameter(select, "@Date", DbType.DateTime).Value = new DateTime(2024, 4, 1, 9, 30, 15, 500);
            _provider.CreateParameter(select, "@Guid", DbType.Guid).Value = guid;
            _provider.CreateParameter(select, "@Bin", DbType.Binary).Value = new byte[] { 1, 2, 255 };
            // DBNull.Value on a typed parameter is sent as NULL and comes back as DBNull.
            _provider.CreateParameter(select, "@NoDate", DbType.DateTime).Value = DBNull.Value;
            // The DbType.Object parameters leave the value's own runtime type to decide what the
            // server sees: a string, an int read back as a long, a decimal and a DateTime read
            // back as text.
            _provider.CreateParameter(select, "@VarText", DbType.Object).Value = "any";
            _provider.CreateParameter(select, "@VarInt", DbType.Object).Value = 42;
            _provider.CreateParameter(select, "@VarDec", DbType.Object).Value = 1.5m;
            _provider.CreateParameter(select, "@VarDate", DbType.Object).Value = new DateTime(2024, 4, 1);
            _provider.CreateParameter(select, "@NoVar", DbType.Object).Value = DBNull.Value;

            using (IDataReader reader = _provider.Execute(select))
            {
                Assert.True(reader.Read());
                Assert.Equal("Grüße", reader["Text"]);
                Assert.Equal("plain", reader["Ansi"]);
                Assert.Equal(5000000000L, Convert.ToInt64(reader["Big"]));
                // A Boolean comes back as the number 1, so it is compared as a long rather than as
                // true.
                Assert.Equal(1L, Convert.ToInt64(reader["Flag"]));
                Assert.Equal(2.5, reader["Real"]);
                // The invariant culture keeps the decimal conversion independent of the machine's
                // culture in case the column arrives as text, where a comma-decimal culture would
                // read "-12.34" differently.
                Assert.Equal(-12.34m, Convert.ToDecimal(reader["Dec"], CultureInfo.InvariantCulture));
                Assert.Equal(5000000.25m, Convert.ToDecimal(reader["Money"], CultureInfo.InvariantCulture));
                // DateTime values come back as text with milliseconds, so the expected value is
                // the formatted string.
                Assert.Equal("2024-04-01 09:30:15.500", reader["Date"]);
                Assert.Equal(guid.ToString(), reader["Guid"]);
                // Binary values come back as Base64 text and are decoded before the byte
                // comparison.
                Assert.Equal(new byte[] { 1, 2, 255 }, Convert.FromBase64String((string)reader["Bin"]));
                Assert.Equal(DBNull.Value, reader["NoDate"]);
                Assert.Equal("any", reader["VarText"]);
                Assert.Equal(42L, Convert.ToInt64(reader["VarInt"]));
                Assert.Equal(1.5m, Convert.ToDecimal(reader["VarDec"], CultureInfo.InvariantCulture));
                Assert.Equal("2024-04-01 00:00:00.000", reader["VarDate"]);
                Assert.Equal(DBNull.Value, reader["NoVar"]);
            }
        }

        [Fact]
        public void CreateParameterMapsDbTypesToSqlDbTypes()
        {
            IDbCommand command = _provider.CreateCommand();
            // The mapping widens where the server has no exact type: Date becomes DateTime, SByte
            // becomes SmallInt and UInt64 becomes BigInt.
            Assert.Equal(SqlDbType.VarChar, ((SqlParameter)_provider.CreateParameter(command, "@a", DbType.AnsiString)).SqlDbType);
            Assert.Equal(SqlDbType.Bit, ((SqlParameter)_provider.CreateParameter(command, "@b", DbType.Boolean)).SqlDbType);
            Assert.Equal(SqlDbType.DateTime, ((SqlParameter)_provider.CreateParameter(command, "@c", DbType.Date)).SqlDbType);
            Assert.Equal(SqlDbType.SmallInt, ((SqlParameter)_provider.CreateParameter(command, "@d", DbType.SByte)).SqlDbType);
            Assert.Equal(SqlDbType.BigInt, ((SqlParameter)_provider.CreateParameter(command, "@e", DbType.UInt64)).SqlDbType);
            Assert.Equal(SqlDbType.NChar, ((SqlParameter)_provider.CreateParameter(command, "@g", DbType.StringFixedLength)).SqlDbType);
            // Six parameters were created, so every successful CreateParameter call appended one
            // to the command.
            Assert.Equal(6, command.Parameters.Count);
            // DbType.Xml has no mapping and is rejected with ArgumentException.
            Assert.Throws<ArgumentException>(() => _provider.CreateParameter(command, "@f", DbType.Xml));
        }

        [Fact]
        public void DeserializeObjectJoinsTheXmlKeptInRows()
        {
            string xml = Serializer.Serialize(new Greeting { Text = "stored", Count = 7 });
            // Stores the XML of one Greeting split across two rows. DeserializeObject can only
            // rebuild it by joining the Body values of all rows in result order.
            for (int part = 0; part < 2; part++)
            {
                IDbCommand insert = Command("INSERT INTO dbo.Documents (DocumentId, Part, Body) VALUES (1, @Part, @Body)");
                _provider.CreateParameter(insert, "@Part", DbType.Int32).Value = part;
                // The split point is the integer half of the length: for a 101-character string,
                // part 0 holds characters 0 to 49 and part 1 holds 50 to 100.
                _provider.CreateParameter(insert, "@Body", DbType.String).Value = part == 0 ? xml.Substring(0, xml.Length / 2) : xml.Substring(xml.Length / 2);
                _provider.ExecuteNonQuery(insert);
            }

            // ORDER BY Part makes the halves arrive in the order they were cut; reversed, the
            // joined text would not be valid XML.
            Greeting greeting = _provider.DeserializeObject<Greeting>(Command("SELECT Body FROM dbo.Documents WHERE DocumentId = 1 ORDER BY Part"));
            Assert.Equal("stored", greeting.Text);
            Assert.Equal(7, greeting.Count);
            // A query that finds no rows yields null rather than throwing.
            Assert.Null(_provider.DeserializeObject<Greeting>(Command("SELECT Body FROM dbo.Documents WHERE DocumentId = 2")));
        }

        [Fact]
        public void AnUnknownDatabaseFails()
        {
            Assert.Throws<KeyNotFoundException>(() => DataProviderFactory.GetDataProvider("Missing"));
        }
    }
}
