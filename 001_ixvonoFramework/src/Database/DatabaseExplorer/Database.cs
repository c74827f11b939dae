/*
 * Builds an in-memory model of a database's tables, views, routines, constraints, indexes,
 * relationships, schemas and extended properties from rows read through an
 * IInformationSchemaProvider. The loading constructors first resolve a provider. They do this from
 * configuration by database name, from configuration by provider name, or by taking a provider
 * object directly. They then give the provider the connection string and load everything through
 * PopulateDatabaseSchema. The populate steps run in a fixed order because later steps look up
 * objects created by earlier ones, such as constraints finding their table by schema.name. Once
 * loaded, the model can return its tables in an insert order that places referenced tables first,
 * or in the reverse order for deletes.
 */
using System;
using System.Collections.Generic;
using ixvono.Framework.Database.DataProvider.Configuration;
using ixvono.Framework.Database.InformationSchema;
using ixvono.Framework.Database.InformationSchema.Configuration;
using ixvono.Framework.Configuration;
using ixvono.Framework.Reflection;
using IDataReader=System.Data.IDataReader;

namespace ixvono.Framework.Database.DatabaseExplorer
{
    public class Database : SchemaBase
    {

        /// <summary>
        /// Set only by the last InitialiseProvider overload. Every populate step and ExecuteSQL go
        /// through it, so it stays null with the parameterless constructor.
        /// </summary>
        private IInformationSchemaProvider _Provider;
        private TableCollection _Tables = new TableCollection();
        private DatabaseSchemaCollection _schemas = new DatabaseSchemaCollection();
        private ViewCollection _views = new ViewCollection();
        /// <summary>
        /// Replaced only when a non-null collection is passed in. IsSystemField checks names
        /// against it.
        /// </summary>
        private SystemFieldCollection _systemFields = new SystemFieldCollection();
        private RoutineCollection _routines = new RoutineCollection();
        /// <summary>
        /// Starts empty, and a null argument keeps that default, so IgnoredTablesForManyToManyCalcs
        /// never returns null.
        /// </summary>
        private string[] _ignoredTablesForManyToManyCalcs = new string[0];

        /// <summary>
        /// Loads nothing: Provider stays null and every collection stays empty.
        /// </summary>
        public Database()
        {
            
        }

        /// <summary>
        /// Looks up the provider and connection string for the named database in configuration. A
        /// null ignored-tables list keeps the empty default.
        /// </summary>
        public Database(string databaseName, SystemFieldCollection systemFields)
        {
            InitialiseProvider(databaseName, systemFields, null);
        }

        public Database(string databaseName, SystemFieldCollection systemFields, string[] ignoredTablesForManyToManyCalcs)
        {
            InitialiseProvider(databaseName, systemFields, ignoredTablesForManyToManyCalcs);
        }

        /// <summary>
        /// Resolves the provider class from configuration by provider name and connects with the
        /// given string.
        /// </summary>
        public Database(string providerName, string connectionString, SystemFieldCollection systemFields)
        {
            InitialiseProvider(providerName, connectionString, systemFields, new string[0]);
        }

        public Database(string providerName, string connectionString, SystemFieldCollection systemFields, string[] ignoredTablesForManyToManyCalcs)
        {
            InitialiseProvider(providerName, connectionString, systemFields, ignoredTablesForManyToManyCalcs);
        }

        /// <summary>
        /// Uses an already created provider. Its ConnectionString is overwritten with
        /// connectionString before loading.
        /// </summary>
        public Database(IInformationSchemaProvider provider, string connectionString, SystemFieldCollection systemFields)
        {
            InitialiseProvider(provider, connectionString, systemFields, null);
        }

        public Database(IInformationSchemaProvider provider, string connectionString, SystemFieldCollection systemFields, string[] ignoredTablesForManyToManyCalcs)
        {
            InitialiseProvider(provider, connectionString, systemFields, ignoredTablesForManyToManyCalcs);
        }


        /// <summary>
        /// First of three chained steps. The named database's entry gives the key of its data
        /// provider and its connection string. The provider's Name is passed on so the next
        /// overload can find that provider's Assembly entry. Throws ArgumentException when either
        /// configuration section cannot be read.
        /// </summary>
        private void InitialiseProvider(string databaseName, SystemFieldCollection systemFields, string[] ignoredTablesForManyToManyCalcs)
        {

            DatabaseDefinitions databaseDefinitions = ConfigurationManager.RetrieveSection<DatabaseDefinitions>("ixvono.Framework/DatabaseDefinitions");
            InformationSchemaProviderCollection dataProviders = ConfigurationManager.RetrieveSection<InformationSchemaProviderCollection>("ixvono.Framework/InformationSchemaProviders");

            if (databaseDefinitions == null || dataProviders == null) throw new ArgumentException("Unable to read Dataprovider configuration.");
            
            string providerName = dataProviders[databaseDefinitions.Databases[databaseName].DataProvider].Name;
            string connectionString = databaseDefinitions.Databases[databaseName].ConnectionString;

            InitialiseProvider(providerName, connectionString, systemFields, ignoredTablesForManyToManyCalcs);

        }

        /// <summary>
        /// Reads the provider entry's Assembly string and has the framework's Assembly helper
        /// create an object from it. The cast throws InvalidCastException if that object does not
        /// implement IInformationSchemaProvider.
        /// </summary>
        private void InitialiseProvider(string providerName, string connectionString, SystemFieldCollection systemFields, string[] ignoredTablesForManyToManyCalcs)
        {

            // Find the information schema name (which can be defined in the configuration)
            InformationSchemaProviderCollection dataProviders = ConfigurationManager.RetrieveSection<InformationSchemaProviderCollection>("ixvono.Framework/InformationSchemaProviders");
            string informationSchemaAssemblyName = dataProviders[providerName].Assembly;

            // Create some objects to work with inside the information schema
            IInformationSchemaProvider schemaProvider = (IInformationSchemaProvider) Assembly.CreateInstanceFromString(informationSchemaAssemblyName);

            InitialiseProvider(schemaProvider, connectionString, systemFields, ignoredTablesForManyToManyCalcs);

        }

        /// <summary>
        /// Final step shared by every loading constructor. The connection string must be set on the
        /// provider before PopulateDatabaseSchema runs, because every Retrieve call goes through
        /// the provider.
        /// </summary>
        private void InitialiseProvider(IInformationSchemaProvider provider, string connectionString, SystemFieldCollection systemFields, string[] ignoredTablesForManyToManyCalcs)
        {

            if (systemFields!=null) _systemFields = systemFields;
            if (ignoredTablesForManyToManyCalcs!=null) _ignoredTablesForManyToManyCalcs = ignoredTablesForManyToManyCalcs;
            _Provider = provider;
            _Provider.ConnectionString = connectionString;
            PopulateDatabaseSchema();

        }

        /// <summary>
        /// Hides the base Parent with a typed one. The as-cast gives null when the parent is not a
        /// Database.
        /// </summary>
        public new Database Parent
        {
            get { return base.Parent as Database; }
        }

        /// <summary>
        /// Order matters. Constraints and indexes look up tables, and relationships read each
        /// table's constraints. Routine columns attach to routines built from parameters, and
        /// schemas and extended properties need tables and views to exist. The name is taken from
        /// the provider last.
        /// </summary>
        protected void PopulateDatabaseSchema()
        {

            PopulateTablesAndColumns();
            PopulateConstraints();
            PopulateForeignKeyContraints();
            PopulateIndexes();
            PopulateRelationships();
            PopulateViewsAndColumns();
            PopulateRoutinesAndParameters();
            PopulateRoutineColumns();
            PopulateSchemas();
            PopulateExtendedProperties();
            Name = Provider.DatabaseName;

        }

        /// <summary>
        /// Splits the provider's column rows into tables by watching for a change in the
        /// schema:table key, so the rows of one table must arrive next to each other. A name that
        /// reappears later would become a second Table. Each group becomes a Table whose columns
        /// get a .NET type, SQL type and size mapped by the provider. For rows A, A, B, the change
        /// at B flushes A, and B is flushed after the loop. No rows gives no tables.
        /// </summary>
        protected void PopulateTablesAndColumns()
        {

            ColumnSchemaCollection columns = Provider.RetrieveColumnSchema();
            ColumnSchemaCollection newColumns = new ColumnSchemaCollection();

            string currentTableName = "";
            string prevTableName = "";

            foreach (ColumnSchema column in columns)
            {

                currentTableName = column.TableSchema + ":" + column.TableName;

                // The empty-previous check stops a flush of the still empty group on the first
                // row.
                if (currentTableName != prevTableName && prevTableName != "")
                {

                    Table table = new Table(this, newColumns);
                    foreach (TableColumn col in table.Columns)
                    {
                        col.DotNetType = Provider.DotNetType(col.DataType);
                        col.SqlType = Provider.SQLType(col.ColumnSchema);
                        col.Size = Provider.Size(col.ColumnSchema);
                    }
                    Tables.Add(table);

                    newColumns = new ColumnSchemaCollection();

                }

                newColumns.Add(column);
                prevTableName = currentTableName;
            }

            // Flushes the last group, which the loop never reaches because no key change follows
            // it.
            if (newColumns.Count != 0)
            {

                Table table = new Table(this, newColumns);
                foreach (TableColumn column in table.Columns)
                {
                    column.SqlType = Provider.SQLType(column.ColumnSchema);
                    column.DotNetType = Provider.DotNetType(column.DataType);
                    column.Size = Provider.Size(column.ColumnSchema);
                }
                Tables.Add(table);

            }

        }

        /// <summary>
        /// Uses the same grouping as tables, applied to routine parameter rows. Each run of rows
        /// sharing a schema:name key builds one Routine, and its Parameters get their types and
        /// size mapped.
        /// </summary>
        protected void PopulateRoutinesAndParameters()
        {
            RoutineParameterColumnSchemaCollection columns = Provider.RetrieveRoutineParametersSchema();
            RoutineParameterColumnSchemaCollection newColumns = new RoutineParameterColumnSchemaCollection();

            string currentTableName = "";
            string prevTableName = "";

            foreach (RoutineParameterColumnSchema column in columns)
            {

                currentTableName = column.TableSchema + ":" + column.TableName;

                if (currentTableName != prevTableName && prevTableName != "")
                {

                    Routine routine = new Routine(this, newColumns);
                    foreach (RoutineParameterColumn col in routine.Parameters)
                    {
                        col.DotNetType = Provider.DotNetType(col.DataType);
                        col.SqlType = Provider.SQLType(col.ColumnSchema);
                        col.Size = Provider.Size(col.ColumnSchema);
                    }
                    Routines.Add(routine);

                    newColumns = new RoutineParameterColumnSchemaCollection();

                }

                newColumns.Add(column);
                prevTableName = currentTableName;
            }

            if (newColumns.Count != 0)
            {

                Routine routine = new Routine(this, newColumns);
                foreach (RoutineParameterColumn column in routine.Parameters)
                {
                    column.SqlType = Provider.SQLType(column.ColumnSchema);
                    column.DotNetType = Provider.DotNetType(column.DataType);
                    column.Size = Provider.Size(column.ColumnSchema);
                }
                Routines.Add(routine);

            }

        }

        /// <summary>
        /// Attaches result-column rows to routines. The key uses a dot, the same form passed to
        /// Routines.Contains and the indexer, so columns join the routine already built from its
        /// parameters. A routine with no parameters is created here from its column rows instead.
        /// Types are then mapped for all of that routine's columns.
        /// </summary>
        protected void PopulateRoutineColumns()
        {
            ColumnSchemaCollection columns = Provider.RetrieveRoutineColumnSchema();
            ColumnSchemaCollection newColumns = new ColumnSchemaCollection();

            string currentRoutineName = "";
            string prevRoutineName = "";

            foreach (ColumnSchema column in columns)
            {

                currentRoutineName = column.TableSchema + "." + column.TableName;

                if (currentRoutineName != prevRoutineName && prevRoutineName != "")
                {

                    Routine routine;

                    if (Routines.Contains(prevRoutineName))
                    {
                        routine = Routines[prevRoutineName];
                        routine.PopulateColumns(newColumns);
                    }
                    else
                    {
                        routine = new Routine(this, newColumns);
                        Routines.Add(routine);
                    }
                    
                    foreach (RoutineColumn c in routine.Columns)
                    {
                        c.DotNetType = Provider.DotNetType(c.DataType);
                        c.SqlType = Provider.SQLType(c.ColumnSchema);
                        c.Size = Provider.Size(c.ColumnSchema);
                    }
                    newColumns = new ColumnSchemaCollection();

                }

                newColumns.Add(column);
                prevRoutineName = currentRoutineName;

            }

            if (newColumns.Count != 0)
            {

                Routine routine;

                // After the loop prevRoutineName equals currentRoutineName, so both name the last
                // group.
                if (Routines.Contains(currentRoutineName))
                {
                    routine = Routines[prevRoutineName];
                    routine.PopulateColumns(newColumns);
                }
                else
                {
                    routine = new Routine(this, newColumns);
                    Routines.Add(routine);
                }
                
                foreach (RoutineColumn c in routine.Columns)
                {
                    c.SqlType = Provider.SQLType(c.ColumnSchema);
                    c.DotNetType = Provider.DotNetType(c.DataType);
                    c.Size = Provider.Size(c.ColumnSchema);
                }

            }
        }

        /// <summary>
        /// Groups constraint rows by ConstraintName and adds each group to the Table named by its
        /// first row's schema.name. The rows of one constraint must therefore be adjacent, and
        /// tables must already be loaded.
        /// </summary>
        protected void PopulateConstraints()
        {

            ConstraintSchemaCollection constraints = Provider.RetrieveConstraintSchema();

            string currentConstraintName = "";
            string prevConstraintName = "";
            ConstraintSchemaCollection newCol = new ConstraintSchemaCollection();

            foreach (ConstraintSchema constraint in constraints)
            {

                currentConstraintName = constraint.ConstraintName;

                if (currentConstraintName != prevConstraintName && prevConstraintName != "" && newCol.Count != 0)
                {

                    Table t = Tables[newCol[0].TableSchema + "." + newCol[0].TableName];
                    t.Constraints.Add(new Constraint(t, newCol));

                    newCol = new ConstraintSchemaCollection();

                }

                newCol.Add(constraint);
                prevConstraintName = currentConstraintName;

            }

            if (newCol.Count != 0)
            {

                Table t = Tables[newCol[0].TableSchema + "." + newCol[0].TableName];
                t.Constraints.Add(new Constraint(t, newCol));

            }

        }

		/// <summary>
		/// Groups index rows by ConstraintName in the same way as constraints. An index whose table
		/// is not in Tables is dropped rather than looked up.
		/// </summary>
		protected void PopulateIndexes()
		{

			IndexSchemaCollection indexes = Provider.RetrieveIndexSchema();

			string currentIndexName = "";
			string prevIndexName = "";
			IndexSchemaCollection newCol = new IndexSchemaCollection();

			string tableName;
			Table t;

			foreach (IndexSchema index in indexes)
			{

				currentIndexName = index.ConstraintName;

				if (currentIndexName!=prevIndexName && prevIndexName!="" && newCol.Count != 0)
				{

					tableName = newCol[0].TableSchema + "." + newCol[0].TableName;
					if (Tables.Contains(tableName))
					{
						t = Tables[tableName];

						t.Indexes.Add(new Index(t,newCol));
					}

					newCol = new IndexSchemaCollection();

				}
				
				newCol.Add(index);

				prevIndexName = currentIndexName;

			}

			if (newCol.Count != 0)
			{

				tableName = newCol[0].TableSchema + "." + newCol[0].TableName;
				if (Tables.Contains(tableName))
				{
					t = Tables[tableName];
					t.Indexes.Add(new Index(t,newCol));
				}
			}
			
		}

        /// <summary>
        /// Uses the same adjacency grouping by ConstraintName for foreign-key rows. Each group
        /// becomes a ForeignKeyConstraint in its table's Constraints, alongside the ordinary
        /// constraints.
        /// </summary>
        protected void PopulateForeignKeyContraints()
        {

            string prevConstraintName = "";
            ForeignConstraintSchemaCollection constraints = Provider.RetrieveForeignConstraintSchema();
            ForeignConstraintSchemaCollection newCol = new ForeignConstraintSchemaCollection();

            foreach (ForeignConstraintSchema constraint in constraints)
            {

                if (!(constraint.ConstraintName == prevConstraintName) && !(prevConstraintName == "") && newCol.Count != 0)
                {
                    Table t = Tables[newCol[0].TableSchema + "." + newCol[0].TableName];
                    t.Constraints.Add(new ForeignKeyConstraint(t, newCol));

                    newCol = new ForeignConstraintSchemaCollection();
                }

                newCol.Add(constraint);

                prevConstraintName = constraint.ConstraintName;

            }

            if (newCol.Count != 0)
            {

                Table t = Tables[newCol[0].TableSchema + "." + newCol[0].TableName];
                t.Constraints.Add(new ForeignKeyConstraint(t, newCol));

            }

        }

		/// <summary>
		/// The first pass turns every foreign-key constraint of every table into a Relationship on
		/// that table, built from the table, fkc.PrimaryKey and the constraint. The second pass
		/// rewires intersection tables into links between the two tables they join.
		/// </summary>
		protected void PopulateRelationships()
		{


			foreach (Table table in Tables)
			{

				foreach (Constraint constraint in table.Constraints)
				{

					if (constraint.ConstraintType == ConstraintTypeEnum.ForeignKey)
					{
						ForeignKeyConstraint fkc = constraint as ForeignKeyConstraint;

                        // Guards the cast: a constraint typed ForeignKey that is not a
                        // ForeignKeyConstraint object is skipped.
                        if (fkc != null)
                        {

                            Relationship r = new Relationship(table, fkc.PrimaryKey, constraint);
                            table.Relationships.Add(r);

                        }

					}

				}

			}

			// Clearly we have intersection tables
			foreach (Table table in Tables)
			{
				
				// Reads Relationships[0] and [1], so an intersection table must have at least two
				// relationships. Any beyond the second are not used here.
				if (table.IsIntersectionTable)
				{

					Constraint cons1 = table.Relationships[0].PrimaryKey;
					Constraint cons2 = table.Relationships[1].PrimaryKey;

					// On the table behind the first key, the relationship with the same name
					// records its foreign key's table as IntermediateTable, then has its
					// ForeignKey pointed at the second key. IntermediateTable must be set before
					// ForeignKey is replaced, since it comes from the old ForeignKey's parent. For
					// example, with T joining A and B, A's relationship ends with
					// IntermediateTable T and ForeignKey on B's key.
					cons1.Parent.Relationships[table.Relationships[0].Name].IntermediateTable = cons1.Parent.Relationships[table.Relationships[0].Name].ForeignKey.Parent;
					cons1.Parent.Relationships[table.Relationships[0].Name].ForeignKey = cons2;

					// Mirror step for the second key, so B's relationship goes through T to A's
					// key.
					cons2.Parent.Relationships[table.Relationships[1].Name].IntermediateTable = cons2.Parent.Relationships[table.Relationships[1].Name].ForeignKey.Parent;
					cons2.Parent.Relationships[table.Relationships[1].Name].ForeignKey = cons1;

				}

			}

		}

		/// <summary>
		/// Creates one DatabaseSchema per distinct schema name the first time that name is seen,
		/// and files tables and views under it. Routines are not filed here.
		/// </summary>
		protected void PopulateSchemas()
		{

			// First the tables
			foreach (Table t in this.Tables)
			{
				if (!Schemas.Contains(t.Schema))Schemas.Add(new DatabaseSchema(t.Schema, t.Parent));
				Schemas[t.Schema].Tables.Add(t);
			}

			// Then the views
			foreach (View v in this.Views)
			{
				if (!Schemas.Contains(v.Schema))Schemas.Add(new DatabaseSchema(v.Schema, v.Parent));
				Schemas[v.Schema].Views.Add(v);
			}

		}

        /// <summary>
        /// Uses the same grouping as tables, applied to view column rows. Each run of a schema:name
        /// key becomes one View.
        /// </summary>
        protected void PopulateViewsAndColumns()
        {

            ColumnSchemaCollection columns = Provider.RetrieveViewColumnSchema();
            ColumnSchemaCollection newColumns = new ColumnSchemaCollection();

            string currentViewName = "";
            string prevViewName = "";

            foreach (ColumnSchema column in columns)
            {

                currentViewName = column.TableSchema + ":" + column.TableName;

                if (currentViewName != prevViewName && prevViewName != "")
                {

                    View view = new View(this, newColumns);
                    foreach (ViewColumn col in view.Columns)
                    {
                        col.DotNetType = Provider.DotNetType(col.DataType);
                        col.SqlType = Provider.SQLType(col.ColumnSchema);
                            col.Size = Provider.Size(col.ColumnSchema);
                    }
                    Views.Add(view);

                    newColumns = new ColumnSchemaCollection();

                }

                newColumns.Add(column);
                prevViewName = currentViewName;
            }

            if (newColumns.Count != 0)
            {

                View view = new View(this, newColumns);
                foreach (ViewColumn column in view.Columns)
                {
                    column.SqlType = Provider.SQLType(column.ColumnSchema);
                    column.DotNetType = Provider.DotNetType(column.DataType);
                    column.Size = Provider.Size(column.ColumnSchema);
                }
                Views.Add(view);

            }

        }

		/// <summary>
		/// Matches each property row by schema.name against tables and views separately. A row with
		/// no column name belongs to the object itself; otherwise it belongs to the named column.
		/// </summary>
		protected void PopulateExtendedProperties()
		{

			ExtendedPropertySchemaCollection properties = this.Provider.RetrieveExtendedPropertySchema();

			foreach (ExtendedPropertySchema schema in properties)
			{

				// Table properties
				if (this.Tables.Contains(schema.TableSchema + "." + schema.TableName))
				{

					Table table = this.Tables[schema.TableSchema + "." + schema.TableName];

                    if (string.IsNullOrEmpty(schema.ColumnName))
					{
                        table.ExtendedProperties.Add(new ExtendedProperty(schema.PropertyName, schema.PropertyDescription));
					}
					else
					{
						table.Columns[schema.ColumnName].ExtendedProperties.Add(new ExtendedProperty(schema.PropertyName, schema.PropertyDescription));
					}

				}

				// Database Views properties
				if (Views.Contains(schema.TableSchema + "." + schema.TableName))
				{

					View view = Views[schema.TableSchema + "." + schema.TableName];

					if (string.IsNullOrEmpty(schema.ColumnName) )
					{
                        view.ExtendedProperties.Add(new ExtendedProperty(schema.PropertyName, schema.PropertyDescription));
					}
					else
					{
						view.Columns[schema.ColumnName].ExtendedProperties.Add(new ExtendedProperty(schema.PropertyName, schema.PropertyDescription));
					}

				}

			}

		}

        #region Public Properties

        public IInformationSchemaProvider Provider
        {
            get { return _Provider; }
        }

        /// <summary>
        /// Settable, so the whole table list can be replaced after loading. Schemas are not rebuilt
        /// when that happens.
        /// </summary>
        public TableCollection Tables
        {
            get { return _Tables; }
            set { _Tables = value; }
        }

        public DatabaseSchemaCollection Schemas
        {
            get { return _schemas; }
        }

        public ViewCollection Views
        {
            get { return _views; }
        }

        public RoutineCollection Routines
        {
            get { return _routines; }
        }

        public bool IsSystemField(string fieldName)
        {
            return SystemFields.Contains(fieldName);
        }

        public SystemFieldCollection SystemFields
        {
            get { return _systemFields; }
        }

        public string[] IgnoredTablesForManyToManyCalcs
        {
            get { return _ignoredTablesForManyToManyCalcs; }
        }

        #endregion

        /// <summary>
        /// Passes the statement straight to the provider and returns its reader. DeserializeObject
        /// reads and disposes such a reader.
        /// </summary>
        public IDataReader ExecuteSQL(string sqlStatement)
        {
            return Provider.ExecuteSQL(sqlStatement);
        }

        /// <summary>
        /// DeleteOrder is computed from InsertOrder, and any other value throws ArgumentException.
        /// </summary>
        public TableCollection OrderedTables(TableOrderEnum order)
        {

            switch (order)
            {

                case TableOrderEnum.InsertOrder:

                    return InsertOrderedTableList();


                case TableOrderEnum.DeleteOrder:

                    return DeleteOrderedTableList();


                default:

                    throw new ArgumentException("Unknown type.");
                    

            }

        }

        /// <summary>
        /// Repeated passes move tables with no unmet dependency from a working copy into the
        /// result, so Tables itself is not changed. The loop stops on the first pass that moves
        /// nothing. For example, if A has no relationships and B has a counted relationship to A,
        /// pass one moves A, pass two moves B and pass three moves nothing.
        /// </summary>
        private TableCollection InsertOrderedTableList()
        {

            TableCollection unorderedTables = new TableCollection();
            TableCollection orderedTables = new TableCollection();
            TableCollection loopTables = new TableCollection();

            foreach (Table t in Tables)
            {
                unorderedTables.Add(t);
            }

            do
            {

                loopTables = GetIndependantTables(unorderedTables, orderedTables);

                foreach (Table t in loopTables)
                {
                    orderedTables.Add(t);
                    unorderedTables.Remove(t);
                }

            }

            while (loopTables.Count != 0);

            // Tables left over could not be placed, as when two tables' counted relationships
            // point at each other.
            if (unorderedTables.Count != 0)
            {

                throw new ArgumentException(string.Format("Unable to process {0} tables. Use of this routine is therefore not recommended, please report this as a bug to the author.", unorderedTables.Count));

            }

            return orderedTables;

        }

        /// <summary>
        /// A table with no relationships is independent. Otherwise, OneToMany, ManyToMany and
        /// Recursive relationships are ignored, and each other relationship's
        /// RightConstraint.TableFullName must already be in exclusionList, the tables ordered so
        /// far.
        /// </summary>
        private static TableCollection GetIndependantTables(TableCollection source, TableCollection exclusionList)
        {

            TableCollection newTables = new TableCollection();

            foreach (Table t in source)
            {

                if (t.Relationships.Count > 0)
                {

                    bool areTablesIndependant = true;

                    foreach (Relationship r in t.Relationships)
                    {

                        if (!(r.RelationshipType  == RelationshipTypeEnum.OneToMany || r.RelationshipType == RelationshipTypeEnum.ManyToMany || r.RelationshipType == RelationshipTypeEnum.Recursive))
                        {

                            if (!exclusionList.Contains(r.RightConstraint.TableFullName))
                            {
                                areTablesIndependant = false;
                                break;
                            }

                        }
                    }

                    if (areTablesIndependant)
                    {

                        newTables.Add(t);

                    }

                }
                else
                {

                    newTables.Add(t);

                }

            }

            return newTables;

        }

        /// <summary>
        /// Reverses the insert order so referencing tables come first: insert order A, B, C gives
        /// C, B, A.
        /// </summary>
        private TableCollection DeleteOrderedTableList()
        {

            TableCollection tables = OrderedTables(TableOrderEnum.InsertOrder);
            TableCollection reversedTables = new TableCollection();

            for (int i = tables.Count - 1; i >= 0; i--)
            {
                reversedTables.Add(tables[i]);
            }

            return reversedTables;

        }

    }

}
