/*
 * Checks the schema model that DatabaseExplorer.Database reads from the sample database. It covers
 * tables, columns, constraints, indexes, relationships, views, routines, schemas, extended
 * properties and the table order for inserts and deletes. Most tests read the shared _database,
 * built from the configured "Sample" entry with ModifiedOn as its only system field. Others build
 * a Database from ConnectionString with a provider name or an InformationSchema provider instance,
 * with no system fields or with an ignored table list. They show how those inputs change
 * intersection tables and relationship types.
 */
using System;
using System.Collections.Generic;
using IDataReader = System.Data.IDataReader;
using System.Linq;
using ixvono.Framework.Database.DatabaseExplorer;
using ixvono.Framework.Scripting;
using Xunit;
using SchemaProvider = ixvono.Framework.Database.InformationSchema.SQLServerProvider;

namespace ixvono.Framework.Tests
{
    [Collection("SqlServer")]
    public class DatabaseExplorerTests
    {
        /// <summary>
        /// Points at the same port as SqlServerFixture; it is used where a Database is built from a
        /// provider and connection string instead of a configured name.
        /// </summary>
        const string ConnectionString = "Data Source=127.0.0.1,14331;Initial Catalog=Sample;User ID=sa;Password=x";

        /// <summary>
        /// Returns a new collection on each call, so no two Database objects share one; ModifiedOn
        /// being a system field is what lets OrderProducts count as an intersection table.
        /// </summary>
        static SystemFieldCollection SystemFields()
        {
            var fields = new SystemFieldCollection();
            fields.Add(new SystemField("ModifiedOn"));
            return fields;
        }

        /// <summary>
        /// Written in full because inside this namespace a bare Database names the
        /// ixvono.Framework.Database namespace.
        /// </summary>
        readonly Database.DatabaseExplorer.Database _database = new Database.DatabaseExplorer.Database("Sample", SystemFields());

        /// <summary>
        /// Tables are keyed by schema-qualified name, while Table.Name holds the bare name.
        /// </summary>
        Table Table(string name) { return _database.Tables["dbo." + name]; }

        [Fact]
        public void DatabaseReadsTheModelOfTheConfiguredDatabase()
        {
            Assert.Equal("Sample", _database.Name);
            // Tables come back in name order, but columns keep their order in the table, which is
            // why OrderId precedes CustomerId.
            Assert.Equal(new[] { "CustomerProfiles", "Customers", "Documents", "Employees", "OrderProducts", "Orders", "Products", "Visits" }, _database.Tables.Select(t => t.Name));
            Assert.Equal(new[] { "OrderId", "CustomerId", "OrderDate", "Total" }, Table("Orders").Columns.Select(c => c.Name));
            Assert.Equal("CustomerOrders", _database.Views.Single().Name);
            Assert.Equal(new[] { "dbo.GetCustomerOrders", "dbo.ListProducts", "dbo.OrdersOfCustomer" }, _database.Routines.Select(r => r.FullName));
            Assert.Throws<KeyNotFoundException>(() => new Database.DatabaseExplorer.Database("Missing", null));
        }

        [Fact]
        public void ColumnsCarryTheirTypesAndSizes()
        {
            // Size is the byte length the server reports: 9 for decimal (18,2), 100 for nvarchar
            // (50) at two bytes a character, and -2 for an nvarchar (MAX) column.
            TableColumn total = Table("Orders").Columns["Total"];
            Assert.Equal(typeof(decimal), total.DotNetType);
            Assert.Equal("decimal (18,2)", total.SqlType);
            Assert.Equal(9, total.Size);
            // DateTimePrecision exists only for date columns and throws NotSupportedException on
            // any other; OrderDate below reports 3.
            Assert.Throws<NotSupportedException>(() => total.DateTimePrecision);

            TableColumn name = Table("Customers").Columns["Name"];
            Assert.Equal(typeof(string), name.DotNetType);
            Assert.Equal("nvarchar (50)", name.SqlType);
            Assert.Equal(100, name.Size);
            Assert.False(name.IsNullable);
            Assert.Equal("varchar (100)", Table("Customers").Columns["Email"].SqlType);
            Assert.True(Table("Customers").Columns["Email"].IsNullable);
            Assert.True(Table("Customers").Columns["CustomerId"].IsIdentity);
            Assert.Equal("nvarchar (MAX)", Table("CustomerProfiles").Columns["Bio"].SqlType);
            Assert.Equal(-2, Table("CustomerProfiles").Columns["Bio"].Size);

            TableColumn orderDate = Table("Orders").Columns["OrderDate"];
            Assert.Equal(typeof(DateTime), orderDate.DotNetType);
            // The default is kept as the server's raw text, parentheses included.
            Assert.Equal("(getdate())", orderDate.ColumnDefault);
            Assert.Equal(3, orderDate.DateTimePrecision);
        }

        [Fact]
        public void ConstraintsAndIndexesBelongToTheirTables()
        {
            Table customers = Table("Customers");
            Assert.Equal("PK_Customers", customers.PrimaryKey.Name);
            Assert.Equal("UQ_Customers_Name", customers.UniqueConstraints.Single().Name);
            Assert.Equal(new[] { "Total" }, Table("Orders").CheckConstraints.Single().Columns.Select(c => c.Name));
            Assert.Equal(new[] { "OrderId", "ProductId" }, Table("OrderProducts").PrimaryKey.Columns.Select(c => c.Name));
            Assert.True(customers.Columns["CustomerId"].InPrimaryKey);

            // Constraints are typed as the common base, so the cast is needed to reach PrimaryKey.
            // Assert.Same shows the foreign key points to the very object that Customers holds as
            // its PrimaryKey.
            var foreignKey = (ForeignKeyConstraint)Table("Orders").Constraints["FK_Orders_Customers"];
            Assert.Equal(ConstraintTypeEnum.ForeignKey, foreignKey.ConstraintType);
            Assert.Same(customers.PrimaryKey, foreignKey.PrimaryKey);
            Assert.True(Table("Orders").Columns["CustomerId"].InForeignKey);
            Assert.False(Table("Orders").Columns["CustomerId"].InPrimaryKey);

            Index primary = customers.Indexes["PK_Customers"], unique = customers.Indexes["UQ_Customers_Name"], plain = Table("Orders").Indexes["IX_Orders_CustomerId"];
            // IsUnique stays false on the primary-key index, so a check for uniqueness has to look
            // at IsPrimaryKey as well.
            Assert.True(primary.IsPrimaryKey && primary.IsClustered && !primary.IsUnique);
            Assert.True(unique.IsUnique && !unique.IsClustered && !unique.IsPrimaryKey);
            Assert.Equal(90, unique.FillFactor);
            Assert.False(plain.IsUnique || plain.IsClustered || plain.IsPrimaryKey);
            Assert.True(customers.Columns["Name"].InUnquieIndex);
            Assert.True(Table("Orders").Columns["CustomerId"].HasIndex);
            Assert.False(Table("Orders").Columns["CustomerId"].InUnquieIndex);
            Assert.False(Table("Orders").Columns["OrderDate"].HasIndex);

            // Visits has a single index, which is unique but not a primary key.
            Index heapIndex = Table("Visits").Indexes.Single();
            Assert.True(heapIndex.IsUnique && !heapIndex.IsPrimaryKey);
            // Builds a second model through the subclass below, showing that the overridden index
            // query is what fills each table's Indexes.
            var withViewIndexes = new Database.DatabaseExplorer.Database(new IndexedViewsProvider(), ConnectionString, null);
            Assert.Equal("PK_CustomerProfiles", withViewIndexes.Tables["dbo.CustomerProfiles"].Indexes.Single().Name);
        }

        class IndexedViewsProvider : SchemaProvider
        {
            /// <summary>
            /// Widens the base query's object-type filter by plain text replacement; it changes
            /// nothing unless the base SQL contains exactly "o.type = 'U'".
            /// </summary>
            protected override string IndexSchemaSQL() { return base.IndexSchemaSQL().Replace("o.type = 'U'", "o.type IN ('U', 'V')"); }
        }

        [Fact]
        public void RelationshipsHaveTheirTypeSidesAndNames()
        {
            // One foreign key appears on both tables under its own name, with the sides mirrored:
            // the referenced table sees OneToMany with its primary key on the left.
            Relationship orders = Table("Customers").Relationships["FK_Orders_Customers"];
            Assert.Equal(RelationshipTypeEnum.OneToMany, orders.RelationshipType);
            Assert.Equal("PK_Customers", orders.LeftConstraint.Name);
            Assert.Equal("FK_Orders_Customers", orders.RightConstraint.Name);
            Assert.Equal("Orders", Naming.RelationshipName(orders));
            // Changing the referenced table's alias leaves the name unchanged, so RelationshipName
            // here depends on the other side. _database belongs to this test instance only, so the
            // change does not reach other tests.
            Table("Customers").Alias = "Customers2";
            Assert.Equal("Orders", Naming.RelationshipName(orders));

            Relationship customer = Table("Orders").Relationships["FK_Orders_Customers"];
            Assert.Equal(RelationshipTypeEnum.ManyToOne, customer.RelationshipType);
            Assert.Equal("FK_Orders_Customers", customer.LeftConstraint.Name);
            Assert.Equal("PK_Customers", customer.RightConstraint.Name);
            Assert.Equal("Customer", Naming.RelationshipName(customer));

            // A one-to-one link is listed only on CustomerProfiles, not on Customers.
            Relationship profile = Table("CustomerProfiles").Relationships.Single();
            Assert.Equal(RelationshipTypeEnum.OneToOne, profile.RelationshipType);
            Assert.Equal("OneToOne", Naming.RelationshipName(profile));
            Assert.False(Table("Customers").Relationships.Contains("FK_CustomerProfiles_Customers"));

            // Through the intersection table OrderProducts, Orders reaches Products directly:
            // RightConstraint is the far table's primary key and the name is that table's plural.
            Relationship products = Table("Orders").Relationships["FK_OrderProducts_Orders"];
            Assert.Equal(RelationshipTypeEnum.ManyToMany, products.RelationshipType);
            Assert.Same(Table("OrderProducts"), products.IntermediateTable);
            Assert.Equal("PK_Products", products.RightConstraint.Name);
            Assert.Equal("Products", Naming.RelationshipName(products));
            Assert.Equal("Orders", Naming.RelationshipName(Table("Products").Relationships["FK_OrderProducts_Products"]));

            // A self-referencing foreign key yields two relationships on Employees: a Recursive
            // one under the constraint name and a OneToMany one under the name with "1toM"
            // appended.
            Relationship manager = Table("Employees").Relationships["FK_Employees_Employees"];
            Assert.Equal(RelationshipTypeEnum.Recursive, manager.RelationshipType);
            Assert.Equal("Manager", Naming.RelationshipName(manager));
            Relationship reports = Table("Employees").Relationships["FK_Employees_Employees1toM"];
            Assert.Equal(RelationshipTypeEnum.OneToMany, reports.RelationshipType);
            Assert.Equal("EmployeeManagers", Naming.RelationshipName(reports));
        }

        [Fact]
        public void SystemFieldsAndTheIgnoredListDecideTheIntersectionTable()
        {
            // OrderProducts counts as an intersection table only when ModifiedOn is a system
            // field; without system fields the link through it falls back to OneToMany.
            Assert.True(Table("OrderProducts").IsIntersectionTable);
            Assert.True(_database.IsSystemField("ModifiedOn"));

            var withoutSystemFields = new Database.DatabaseExplorer.Database("SQLServer", ConnectionString, null);
            Assert.False(withoutSystemFields.Tables["dbo.OrderProducts"].IsIntersectionTable);
            Assert.Equal(RelationshipTypeEnum.OneToMany, withoutSystemFields.Tables["dbo.Orders"].Relationships["FK_OrderProducts_Orders"].RelationshipType);

            // Naming OrderProducts in the ignored list stops it being treated as an intersection
            // table even when system fields are given.
            var ignoring = new Database.DatabaseExplorer.Database(new SchemaProvider(), ConnectionString, SystemFields(), new[] { "OrderProducts" });
            Assert.False(ignoring.Tables["dbo.OrderProducts"].IsIntersectionTable);
        }

        [Fact]
        public void ViewsAndRoutinesHaveColumnsParametersAndText()
        {
            View view = _database.Views["dbo.CustomerOrders"];
            Assert.Equal(new[] { "CustomerId", "Name", "OrderId", "Total" }, view.Columns.Select(c => c.Name));
            Assert.Equal("decimal (18,2)", view.Columns["Total"].SqlType);
            Assert.StartsWith("CREATE VIEW dbo.CustomerOrders", view.Text);

            Routine procedure = _database.Routines["dbo.GetCustomerOrders"];
            // Parameters keep their declared order, and an output parameter is reported as InOut.
            Assert.Equal(new[] { RoutineParameterDirection.In, RoutineParameterDirection.InOut }, procedure.Parameters.Select(p => p.ParameterType).ToArray());
            // PropertyName is the parameter name without its leading @.
            Assert.Equal("CustomerId", procedure.Parameters["@CustomerId"].PropertyName);
            Assert.Equal(typeof(int), procedure.Parameters["@OrderCount"].DotNetType);
            // A procedure has no result columns here, while the table-valued function below does.
            Assert.Empty(procedure.Columns);
            Assert.Empty(_database.Routines["dbo.ListProducts"].Parameters);
            Assert.StartsWith("CREATE PROCEDURE dbo.ListProducts", _database.Routines["dbo.ListProducts"].Text);

            Routine function = _database.Routines["dbo.OrdersOfCustomer"];
            Assert.Equal("@CustomerId", function.Parameters.Single().Name);
            Assert.Equal(new[] { "OrderId", "Total" }, function.Columns.Select(c => c.Name));
            Assert.Equal(typeof(decimal), function.Columns["Total"].DotNetType);
        }

        [Fact]
        public void SchemasAndExtendedPropertiesAreAssigned()
        {
            // The single dbo schema holds all eight tables, and Assert.Same shows it holds the
            // same view objects as the database rather than copies.
            DatabaseSchema dbo = _database.Schemas.Single();
            Assert.Equal("dbo", dbo.Name);
            Assert.Equal(8, dbo.Tables.Count);
            Assert.Same(_database.Views["dbo.CustomerOrders"], dbo.Views.Single());

            // Descriptions and aliases come from extended properties. A table with none gets an
            // empty description and its own name as alias.
            Assert.Equal("People who place orders", Table("Customers").Description);
            Assert.Equal("Where invoices are sent", Table("Customers").Columns["Email"].Description);
            Assert.Equal("EmailAddress", Table("Customers").Columns["Email"].Alias);
            Assert.Equal("Profiles", Table("CustomerProfiles").Alias);
            Assert.Equal("", Table("Orders").Description);
            Assert.Equal("Orders", Table("Orders").Alias);
        }

        [Fact]
        public void OrderedTablesPutReferencedTablesFirstForInserts()
        {
            // In this data the five tables that reference no other come first in name order, and
            // the self reference does not hold back Employees. CustomerProfiles and Orders follow
            // because they need Customers, and OrderProducts comes last because it needs Orders
            // and Products.
            string[] insert = { "Customers", "Documents", "Employees", "Products", "Visits", "CustomerProfiles", "Orders", "OrderProducts" };
            Assert.Equal(insert, _database.OrderedTables(TableOrderEnum.InsertOrder).Select(t => t.Name));
            // The delete order is the exact reverse of the insert order.
            Assert.Equal(insert.Reverse(), _database.OrderedTables(TableOrderEnum.DeleteOrder).Select(t => t.Name));
            // A value outside the enum is rejected with ArgumentException.
            Assert.Throws<ArgumentException>(() => _database.OrderedTables((TableOrderEnum)5));
        }

        [Fact]
        public void ExecuteSQLReadsThroughTheProvider()
        {
            var names = new List<string>();
            // The reader comes from the database's provider and must be disposed by the caller, as
            // the using block does.
            using (IDataReader reader = _database.ExecuteSQL("SELECT Name FROM dbo.Employees ORDER BY EmployeeId"))
            {
                while (reader.Read()) names.Add((string)reader[0]);
            }
            Assert.Equal(new[] { "Eve", "Bob" }, names);
        }
    }
}
