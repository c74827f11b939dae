-- The sample database "Sample" for the SQL Server stand-in, as SQLite SQL. The dbo schema holds the
-- data; INFORMATION_SCHEMA and sys hold SQL Server's catalog views as tables, filled to describe it.
-- A view of a stored procedure's name stands for the procedure (the stand-in runs SELECT * FROM it).
ATTACH DATABASE ':memory:' AS dbo;
ATTACH DATABASE ':memory:' AS INFORMATION_SCHEMA;
ATTACH DATABASE ':memory:' AS sys;

CREATE TABLE dbo.Customers (CustomerId int PRIMARY KEY, Name nvarchar(50) NOT NULL UNIQUE, Email varchar(100));
CREATE TABLE dbo.CustomerProfiles (CustomerId int PRIMARY KEY REFERENCES Customers (CustomerId), Bio nvarchar(4000));
CREATE TABLE dbo.Orders (OrderId int PRIMARY KEY, CustomerId int NOT NULL REFERENCES Customers (CustomerId), OrderDate datetime NOT NULL, Total decimal(18,2) NOT NULL CHECK (Total >= 0));
CREATE TABLE dbo.Products (ProductId int PRIMARY KEY, Name nvarchar(50) NOT NULL, Price float NOT NULL);
CREATE TABLE dbo.OrderProducts (OrderId int NOT NULL REFERENCES Orders (OrderId), ProductId int NOT NULL REFERENCES Products (ProductId), ModifiedOn datetime, PRIMARY KEY (OrderId, ProductId));
CREATE TABLE dbo.Employees (EmployeeId int PRIMARY KEY, Name nvarchar(50) NOT NULL, ManagerId int REFERENCES Employees (EmployeeId));
CREATE TABLE dbo.Documents (DocumentId int NOT NULL, Part int NOT NULL, Body nvarchar(4000) NOT NULL, PRIMARY KEY (DocumentId, Part));
CREATE TABLE dbo.Visits (VisitedOn datetime NOT NULL, Page nvarchar(200) NOT NULL);
CREATE UNIQUE INDEX dbo.IX_Visits_Page ON Visits (Page);
CREATE VIEW dbo.CustomerOrders AS SELECT c.CustomerId, c.Name, o.OrderId, o.Total FROM Customers c JOIN Orders o ON o.CustomerId = c.CustomerId;
CREATE VIEW dbo.ListProducts AS SELECT ProductId, Name, Price FROM Products;

INSERT INTO dbo.Customers VALUES (1, 'Ada', 'ada@example.com'), (2, 'Grace', NULL);
INSERT INTO dbo.CustomerProfiles VALUES (1, 'Writes programs');
INSERT INTO dbo.Orders VALUES (1, 1, '2024-01-05', 12.5), (2, 1, '2024-02-10', 7.25), (3, 2, '2024-03-15', 30);
INSERT INTO dbo.Products VALUES (1, 'Pen', 1.5), (2, 'Paper', 4);
INSERT INTO dbo.OrderProducts VALUES (1, 1, NULL), (1, 2, NULL), (3, 2, NULL);
INSERT INTO dbo.Employees VALUES (1, 'Eve', NULL), (2, 'Bob', 1);

CREATE TABLE sys.schemas (name nvarchar(128) NOT NULL, schema_id int NOT NULL, principal_id int);
CREATE TABLE sys.objects (name nvarchar(128) NOT NULL, object_id int NOT NULL, schema_id int NOT NULL, parent_object_id int NOT NULL, type char(2) NOT NULL, type_desc nvarchar(60));
CREATE TABLE sys.columns (object_id int NOT NULL, name nvarchar(128), column_id int NOT NULL, is_nullable bit, is_identity bit NOT NULL, is_computed bit NOT NULL);
CREATE TABLE sys.indexes (object_id int NOT NULL, name nvarchar(128), index_id int NOT NULL, type tinyint NOT NULL, type_desc nvarchar(60), is_unique bit, is_primary_key bit, is_unique_constraint bit, fill_factor tinyint NOT NULL, is_disabled bit);
CREATE TABLE sys.index_columns (object_id int NOT NULL, index_id int NOT NULL, index_column_id int NOT NULL, column_id int NOT NULL, key_ordinal tinyint NOT NULL, is_included_column bit);
CREATE TABLE sys.extended_properties (class tinyint NOT NULL, class_desc nvarchar(60), major_id int NOT NULL, minor_id int NOT NULL, name nvarchar(128) NOT NULL, value sql_variant);
CREATE TABLE sys.sql_modules (object_id int NOT NULL, definition nvarchar(4000));

INSERT INTO sys.schemas VALUES ('dbo', 1, 1);
INSERT INTO sys.objects VALUES
  ('Customers', 101, 1, 0, 'U', 'USER_TABLE'), ('CustomerProfiles', 102, 1, 0, 'U', 'USER_TABLE'),
  ('Orders', 103, 1, 0, 'U', 'USER_TABLE'), ('Products', 104, 1, 0, 'U', 'USER_TABLE'),
  ('OrderProducts', 105, 1, 0, 'U', 'USER_TABLE'), ('Employees', 106, 1, 0, 'U', 'USER_TABLE'),
  ('Documents', 107, 1, 0, 'U', 'USER_TABLE'), ('CustomerOrders', 108, 1, 0, 'V', 'VIEW'),
  ('GetCustomerOrders', 109, 1, 0, 'P', 'SQL_STORED_PROCEDURE'), ('ListProducts', 110, 1, 0, 'P', 'SQL_STORED_PROCEDURE'),
  ('OrdersOfCustomer', 111, 1, 0, 'IF', 'SQL_INLINE_TABLE_VALUED_FUNCTION'), ('Visits', 112, 1, 0, 'U', 'USER_TABLE');
INSERT INTO sys.columns VALUES
  (101, 'CustomerId', 1, 0, 1, 0), (101, 'Name', 2, 0, 0, 0), (101, 'Email', 3, 1, 0, 0),
  (102, 'CustomerId', 1, 0, 0, 0), (102, 'Bio', 2, 1, 0, 0),
  (103, 'OrderId', 1, 0, 1, 0), (103, 'CustomerId', 2, 0, 0, 0), (103, 'OrderDate', 3, 0, 0, 0), (103, 'Total', 4, 0, 0, 0),
  (104, 'ProductId', 1, 0, 1, 0), (104, 'Name', 2, 0, 0, 0), (104, 'Price', 3, 0, 0, 0),
  (105, 'OrderId', 1, 0, 0, 0), (105, 'ProductId', 2, 0, 0, 0), (105, 'ModifiedOn', 3, 1, 0, 0),
  (106, 'EmployeeId', 1, 0, 1, 0), (106, 'Name', 2, 0, 0, 0), (106, 'ManagerId', 3, 1, 0, 0),
  (107, 'DocumentId', 1, 0, 0, 0), (107, 'Part', 2, 0, 0, 0), (107, 'Body', 3, 0, 0, 0),
  (108, 'CustomerId', 1, 0, 0, 0), (108, 'Name', 2, 0, 0, 0), (108, 'OrderId', 3, 0, 0, 0), (108, 'Total', 4, 0, 0, 0),
  (112, 'VisitedOn', 1, 0, 0, 0), (112, 'Page', 2, 0, 0, 0);
INSERT INTO sys.indexes VALUES
  (101, 'PK_Customers', 1, 1, 'CLUSTERED', 1, 1, 0, 0, 0), (101, 'UQ_Customers_Name', 2, 2, 'NONCLUSTERED', 1, 0, 1, 90, 0),
  (102, 'PK_CustomerProfiles', 1, 1, 'CLUSTERED', 1, 1, 0, 0, 0),
  (103, 'PK_Orders', 1, 1, 'CLUSTERED', 1, 1, 0, 0, 0), (103, 'IX_Orders_CustomerId', 2, 2, 'NONCLUSTERED', 0, 0, 0, 80, 0),
  (104, 'PK_Products', 1, 1, 'CLUSTERED', 1, 1, 0, 0, 0),
  (105, 'PK_OrderProducts', 1, 1, 'CLUSTERED', 1, 1, 0, 0, 0),
  (106, 'PK_Employees', 1, 1, 'CLUSTERED', 1, 1, 0, 0, 0),
  (107, 'PK_Documents', 1, 1, 'CLUSTERED', 1, 1, 0, 0, 0),
  (108, 'IX_CustomerOrders', 1, 1, 'CLUSTERED', 1, 0, 0, 0, 0),
  (112, 'IX_Visits_Page', 2, 2, 'NONCLUSTERED', 1, 0, 0, 0, 0);
INSERT INTO sys.index_columns VALUES
  (101, 1, 1, 1, 1, 0), (101, 2, 1, 2, 1, 0), (102, 1, 1, 1, 1, 0), (103, 1, 1, 1, 1, 0), (103, 2, 1, 2, 1, 0),
  (104, 1, 1, 1, 1, 0), (105, 1, 1, 1, 1, 0), (105, 1, 2, 2, 2, 0), (106, 1, 1, 1, 1, 0),
  (107, 1, 1, 1, 1, 0), (107, 1, 2, 2, 2, 0), (108, 1, 1, 3, 1, 0), (112, 2, 1, 2, 1, 0);
INSERT INTO sys.extended_properties VALUES
  (1, 'OBJECT_OR_COLUMN', 101, 0, 'MS_Description', 'People who place orders'),
  (1, 'OBJECT_OR_COLUMN', 101, 3, 'MS_Description', 'Where invoices are sent'),
  (1, 'OBJECT_OR_COLUMN', 101, 3, 'DE_Alias', 'EmailAddress'),
  (1, 'OBJECT_OR_COLUMN', 102, 0, 'DE_Alias', 'Profiles');
INSERT INTO sys.sql_modules VALUES
  (108, 'CREATE VIEW dbo.CustomerOrders AS SELECT c.CustomerId, c.Name, o.OrderId, o.Total FROM dbo.Customers c JOIN dbo.Orders o ON o.CustomerId = c.CustomerId'),
  (109, 'CREATE PROCEDURE dbo.GetCustomerOrders @CustomerId int, @OrderCount int OUTPUT AS SELECT @OrderCount = COUNT(*) FROM dbo.Orders WHERE CustomerId = @CustomerId'),
  (110, 'CREATE PROCEDURE dbo.ListProducts AS SELECT ProductId, Name, Price FROM dbo.Products'),
  (111, 'CREATE FUNCTION dbo.OrdersOfCustomer (@CustomerId int) RETURNS TABLE AS RETURN SELECT OrderId, Total FROM dbo.Orders WHERE CustomerId = @CustomerId');

CREATE TABLE INFORMATION_SCHEMA.TABLES (TABLE_CATALOG nvarchar(128), TABLE_SCHEMA nvarchar(128), TABLE_NAME nvarchar(128) NOT NULL, TABLE_TYPE varchar(10));
CREATE TABLE INFORMATION_SCHEMA.COLUMNS (TABLE_CATALOG nvarchar(128), TABLE_SCHEMA nvarchar(128), TABLE_NAME nvarchar(128) NOT NULL, COLUMN_NAME nvarchar(128), ORDINAL_POSITION int, COLUMN_DEFAULT nvarchar(4000), IS_NULLABLE varchar(3), DATA_TYPE nvarchar(128), CHARACTER_MAXIMUM_LENGTH int, NUMERIC_PRECISION tinyint, NUMERIC_SCALE int, DATETIME_PRECISION smallint, COLLATION_NAME nvarchar(128));
CREATE TABLE INFORMATION_SCHEMA.TABLE_CONSTRAINTS (CONSTRAINT_CATALOG nvarchar(128), CONSTRAINT_SCHEMA nvarchar(128), CONSTRAINT_NAME nvarchar(128) NOT NULL, TABLE_CATALOG nvarchar(128), TABLE_SCHEMA nvarchar(128), TABLE_NAME nvarchar(128) NOT NULL, CONSTRAINT_TYPE varchar(11));
CREATE TABLE INFORMATION_SCHEMA.CONSTRAINT_COLUMN_USAGE (TABLE_CATALOG nvarchar(128), TABLE_SCHEMA nvarchar(128), TABLE_NAME nvarchar(128) NOT NULL, COLUMN_NAME nvarchar(128), CONSTRAINT_CATALOG nvarchar(128), CONSTRAINT_SCHEMA nvarchar(128), CONSTRAINT_NAME nvarchar(128) NOT NULL);
CREATE TABLE INFORMATION_SCHEMA.KEY_COLUMN_USAGE (CONSTRAINT_CATALOG nvarchar(128), CONSTRAINT_SCHEMA nvarchar(128), CONSTRAINT_NAME nvarchar(128) NOT NULL, TABLE_CATALOG nvarchar(128), TABLE_SCHEMA nvarchar(128), TABLE_NAME nvarchar(128) NOT NULL, COLUMN_NAME nvarchar(128), ORDINAL_POSITION int NOT NULL);
CREATE TABLE INFORMATION_SCHEMA.REFERENTIAL_CONSTRAINTS (CONSTRAINT_CATALOG nvarchar(128), CONSTRAINT_SCHEMA nvarchar(128), CONSTRAINT_NAME nvarchar(128) NOT NULL, UNIQUE_CONSTRAINT_CATALOG nvarchar(128), UNIQUE_CONSTRAINT_SCHEMA nvarchar(128), UNIQUE_CONSTRAINT_NAME nvarchar(128));
CREATE TABLE INFORMATION_SCHEMA.ROUTINES (SPECIFIC_CATALOG nvarchar(128), SPECIFIC_SCHEMA nvarchar(128), SPECIFIC_NAME nvarchar(128) NOT NULL, ROUTINE_CATALOG nvarchar(128), ROUTINE_SCHEMA nvarchar(128), ROUTINE_NAME nvarchar(128) NOT NULL, ROUTINE_TYPE nvarchar(20), DATA_TYPE nvarchar(128));
CREATE TABLE INFORMATION_SCHEMA.PARAMETERS (SPECIFIC_CATALOG nvarchar(128), SPECIFIC_SCHEMA nvarchar(128), SPECIFIC_NAME nvarchar(128) NOT NULL, ORDINAL_POSITION int NOT NULL, PARAMETER_MODE nvarchar(10), IS_RESULT nvarchar(10), PARAMETER_NAME nvarchar(128), DATA_TYPE nvarchar(128), CHARACTER_MAXIMUM_LENGTH int, NUMERIC_PRECISION tinyint, NUMERIC_SCALE int, DATETIME_PRECISION smallint, COLLATION_NAME nvarchar(128));
CREATE TABLE INFORMATION_SCHEMA.ROUTINE_COLUMNS (TABLE_CATALOG nvarchar(128), TABLE_SCHEMA nvarchar(128), TABLE_NAME nvarchar(128) NOT NULL, COLUMN_NAME nvarchar(128), ORDINAL_POSITION int NOT NULL, COLUMN_DEFAULT nvarchar(4000), IS_NULLABLE varchar(3), DATA_TYPE nvarchar(128), CHARACTER_MAXIMUM_LENGTH int, NUMERIC_PRECISION tinyint, NUMERIC_SCALE int, DATETIME_PRECISION smallint, COLLATION_NAME nvarchar(128));

INSERT INTO INFORMATION_SCHEMA.TABLES VALUES
  ('Sample', 'dbo', 'Customers', 'BASE TABLE'), ('Sample', 'dbo', 'CustomerProfiles', 'BASE TABLE'),
  ('Sample', 'dbo', 'Orders', 'BASE TABLE'), ('Sample', 'dbo', 'Products', 'BASE TABLE'),
  ('Sample', 'dbo', 'OrderProducts', 'BASE TABLE'), ('Sample', 'dbo', 'Employees', 'BASE TABLE'),
  ('Sample', 'dbo', 'Documents', 'BASE TABLE'), ('Sample', 'dbo', 'CustomerOrders', 'VIEW'),
  ('Sample', 'dbo', 'Visits', 'BASE TABLE');
INSERT INTO INFORMATION_SCHEMA.COLUMNS VALUES
  ('Sample', 'dbo', 'Customers', 'CustomerId', 1, NULL, 'NO', 'int', NULL, 10, 0, NULL, NULL),
  ('Sample', 'dbo', 'Customers', 'Name', 2, NULL, 'NO', 'nvarchar', 50, NULL, NULL, NULL, 'SQL_Latin1_General_CP1_CI_AS'),
  ('Sample', 'dbo', 'Customers', 'Email', 3, NULL, 'YES', 'varchar', 100, NULL, NULL, NULL, 'SQL_Latin1_General_CP1_CI_AS'),
  ('Sample', 'dbo', 'CustomerProfiles', 'CustomerId', 1, NULL, 'NO', 'int', NULL, 10, 0, NULL, NULL),
  ('Sample', 'dbo', 'CustomerProfiles', 'Bio', 2, NULL, 'YES', 'nvarchar', -1, NULL, NULL, NULL, 'SQL_Latin1_General_CP1_CI_AS'),
  ('Sample', 'dbo', 'Orders', 'OrderId', 1, NULL, 'NO', 'int', NULL, 10, 0, NULL, NULL),
  ('Sample', 'dbo', 'Orders', 'CustomerId', 2, NULL, 'NO', 'int', NULL, 10, 0, NULL, NULL),
  ('Sample', 'dbo', 'Orders', 'OrderDate', 3, '(getdate())', 'NO', 'datetime', NULL, NULL, NULL, 3, NULL),
  ('Sample', 'dbo', 'Orders', 'Total', 4, NULL, 'NO', 'decimal', NULL, 18, 2, NULL, NULL),
  ('Sample', 'dbo', 'Products', 'ProductId', 1, NULL, 'NO', 'int', NULL, 10, 0, NULL, NULL),
  ('Sample', 'dbo', 'Products', 'Name', 2, NULL, 'NO', 'nvarchar', 50, NULL, NULL, NULL, 'SQL_Latin1_General_CP1_CI_AS'),
  ('Sample', 'dbo', 'Products', 'Price', 3, NULL, 'NO', 'float', NULL, 53, NULL, NULL, NULL),
  ('Sample', 'dbo', 'OrderProducts', 'OrderId', 1, NULL, 'NO', 'int', NULL, 10, 0, NULL, NULL),
  ('Sample', 'dbo', 'OrderProducts', 'ProductId', 2, NULL, 'NO', 'int', NULL, 10, 0, NULL, NULL),
  ('Sample', 'dbo', 'OrderProducts', 'ModifiedOn', 3, NULL, 'YES', 'datetime', NULL, NULL, NULL, 3, NULL),
  ('Sample', 'dbo', 'Employees', 'EmployeeId', 1, NULL, 'NO', 'int', NULL, 10, 0, NULL, NULL),
  ('Sample', 'dbo', 'Employees', 'Name', 2, NULL, 'NO', 'nvarchar', 50, NULL, NULL, NULL, 'SQL_Latin1_General_CP1_CI_AS'),
  ('Sample', 'dbo', 'Employees', 'ManagerId', 3, NULL, 'YES', 'int', NULL, 10, 0, NULL, NULL),
  ('Sample', 'dbo', 'Documents', 'DocumentId', 1, NULL, 'NO', 'int', NULL, 10, 0, NULL, NULL),
  ('Sample', 'dbo', 'Documents', 'Part', 2, NULL, 'NO', 'int', NULL, 10, 0, NULL, NULL),
  ('Sample', 'dbo', 'Documents', 'Body', 3, NULL, 'NO', 'nvarchar', 4000, NULL, NULL, NULL, 'SQL_Latin1_General_CP1_CI_AS'),
  ('Sample', 'dbo', 'Visits', 'VisitedOn', 1, NULL, 'NO', 'datetime', NULL, NULL, NULL, 3, NULL),
  ('Sample', 'dbo', 'Visits', 'Page', 2, NULL, 'NO', 'nvarchar', 200, NULL, NULL, NULL, 'SQL_Latin1_General_CP1_CI_AS'),
  ('Sample', 'dbo', 'CustomerOrders', 'CustomerId', 1, NULL, 'NO', 'int', NULL, 10, 0, NULL, NULL),
  ('Sample', 'dbo', 'CustomerOrders', 'Name', 2, NULL, 'NO', 'nvarchar', 50, NULL, NULL, NULL, 'SQL_Latin1_General_CP1_CI_AS'),
  ('Sample', 'dbo', 'CustomerOrders', 'OrderId', 3, NULL, 'NO', 'int', NULL, 10, 0, NULL, NULL),
  ('Sample', 'dbo', 'CustomerOrders', 'Total', 4, NULL, 'NO', 'decimal', NULL, 18, 2, NULL, NULL);
INSERT INTO INFORMATION_SCHEMA.TABLE_CONSTRAINTS VALUES
  ('Sample', 'dbo', 'PK_Customers', 'Sample', 'dbo', 'Customers', 'PRIMARY KEY'),
  ('Sample', 'dbo', 'UQ_Customers_Name', 'Sample', 'dbo', 'Customers', 'UNIQUE'),
  ('Sample', 'dbo', 'PK_CustomerProfiles', 'Sample', 'dbo', 'CustomerProfiles', 'PRIMARY KEY'),
  ('Sample', 'dbo', 'FK_CustomerProfiles_Customers', 'Sample', 'dbo', 'CustomerProfiles', 'FOREIGN KEY'),
  ('Sample', 'dbo', 'PK_Orders', 'Sample', 'dbo', 'Orders', 'PRIMARY KEY'),
  ('Sample', 'dbo', 'FK_Orders_Customers', 'Sample', 'dbo', 'Orders', 'FOREIGN KEY'),
  ('Sample', 'dbo', 'CK_Orders_Total', 'Sample', 'dbo', 'Orders', 'CHECK'),
  ('Sample', 'dbo', 'PK_Products', 'Sample', 'dbo', 'Products', 'PRIMARY KEY'),
  ('Sample', 'dbo', 'PK_OrderProducts', 'Sample', 'dbo', 'OrderProducts', 'PRIMARY KEY'),
  ('Sample', 'dbo', 'FK_OrderProducts_Orders', 'Sample', 'dbo', 'OrderProducts', 'FOREIGN KEY'),
  ('Sample', 'dbo', 'FK_OrderProducts_Products', 'Sample', 'dbo', 'OrderProducts', 'FOREIGN KEY'),
  ('Sample', 'dbo', 'PK_Employees', 'Sample', 'dbo', 'Employees', 'PRIMARY KEY'),
  ('Sample', 'dbo', 'FK_Employees_Employees', 'Sample', 'dbo', 'Employees', 'FOREIGN KEY'),
  ('Sample', 'dbo', 'PK_Documents', 'Sample', 'dbo', 'Documents', 'PRIMARY KEY');
INSERT INTO INFORMATION_SCHEMA.KEY_COLUMN_USAGE VALUES
  ('Sample', 'dbo', 'PK_Customers', 'Sample', 'dbo', 'Customers', 'CustomerId', 1),
  ('Sample', 'dbo', 'UQ_Customers_Name', 'Sample', 'dbo', 'Customers', 'Name', 1),
  ('Sample', 'dbo', 'PK_CustomerProfiles', 'Sample', 'dbo', 'CustomerProfiles', 'CustomerId', 1),
  ('Sample', 'dbo', 'FK_CustomerProfiles_Customers', 'Sample', 'dbo', 'CustomerProfiles', 'CustomerId', 1),
  ('Sample', 'dbo', 'PK_Orders', 'Sample', 'dbo', 'Orders', 'OrderId', 1),
  ('Sample', 'dbo', 'FK_Orders_Customers', 'Sample', 'dbo', 'Orders', 'CustomerId', 1),
  ('Sample', 'dbo', 'PK_Products', 'Sample', 'dbo', 'Products', 'ProductId', 1),
  ('Sample', 'dbo', 'PK_OrderProducts', 'Sample', 'dbo', 'OrderProducts', 'OrderId', 1),
  ('Sample', 'dbo', 'PK_OrderProducts', 'Sample', 'dbo', 'OrderProducts', 'ProductId', 2),
  ('Sample', 'dbo', 'FK_OrderProducts_Orders', 'Sample', 'dbo', 'OrderProducts', 'OrderId', 1),
  ('Sample', 'dbo', 'FK_OrderProducts_Products', 'Sample', 'dbo', 'OrderProducts', 'ProductId', 1),
  ('Sample', 'dbo', 'PK_Employees', 'Sample', 'dbo', 'Employees', 'EmployeeId', 1),
  ('Sample', 'dbo', 'FK_Employees_Employees', 'Sample', 'dbo', 'Employees', 'ManagerId', 1),
  ('Sample', 'dbo', 'PK_Documents', 'Sample', 'dbo', 'Documents', 'DocumentId', 1),
  ('Sample', 'dbo', 'PK_Documents', 'Sample', 'dbo', 'Documents', 'Part', 2);
INSERT INTO INFORMATION_SCHEMA.CONSTRAINT_COLUMN_USAGE
  SELECT TABLE_CATALOG, TABLE_SCHEMA, TABLE_NAME, COLUMN_NAME, CONSTRAINT_CATALOG, CONSTRAINT_SCHEMA, CONSTRAINT_NAME FROM INFORMATION_SCHEMA.KEY_COLUMN_USAGE;
INSERT INTO INFORMATION_SCHEMA.CONSTRAINT_COLUMN_USAGE VALUES ('Sample', 'dbo', 'Orders', 'Total', 'Sample', 'dbo', 'CK_Orders_Total');
INSERT INTO INFORMATION_SCHEMA.REFERENTIAL_CONSTRAINTS VALUES
  ('Sample', 'dbo', 'FK_CustomerProfiles_Customers', 'Sample', 'dbo', 'PK_Customers'),
  ('Sample', 'dbo', 'FK_Orders_Customers', 'Sample', 'dbo', 'PK_Customers'),
  ('Sample', 'dbo', 'FK_OrderProducts_Orders', 'Sample', 'dbo', 'PK_Orders'),
  ('Sample', 'dbo', 'FK_OrderProducts_Products', 'Sample', 'dbo', 'PK_Products'),
  ('Sample', 'dbo', 'FK_Employees_Employees', 'Sample', 'dbo', 'PK_Employees');
INSERT INTO INFORMATION_SCHEMA.ROUTINES VALUES
  ('Sample', 'dbo', 'GetCustomerOrders', 'Sample', 'dbo', 'GetCustomerOrders', 'PROCEDURE', NULL),
  ('Sample', 'dbo', 'ListProducts', 'Sample', 'dbo', 'ListProducts', 'PROCEDURE', NULL),
  ('Sample', 'dbo', 'OrdersOfCustomer', 'Sample', 'dbo', 'OrdersOfCustomer', 'FUNCTION', 'TABLE');
INSERT INTO INFORMATION_SCHEMA.PARAMETERS VALUES
  ('Sample', 'dbo', 'GetCustomerOrders', 1, 'IN', 'NO', '@CustomerId', 'int', NULL, 10, 0, NULL, NULL),
  ('Sample', 'dbo', 'GetCustomerOrders', 2, 'INOUT', 'NO', '@OrderCount', 'int', NULL, 10, 0, NULL, NULL),
  ('Sample', 'dbo', 'OrdersOfCustomer', 0, 'OUT', 'YES', '', 'TABLE', NULL, NULL, NULL, NULL, NULL),
  ('Sample', 'dbo', 'OrdersOfCustomer', 1, 'IN', 'NO', '@CustomerId', 'int', NULL, 10, 0, NULL, NULL);
INSERT INTO INFORMATION_SCHEMA.ROUTINE_COLUMNS VALUES
  ('Sample', 'dbo', 'OrdersOfCustomer', 'OrderId', 1, NULL, 'NO', 'int', NULL, 10, 0, NULL, NULL),
  ('Sample', 'dbo', 'OrdersOfCustomer', 'Total', 2, NULL, 'NO', 'decimal', NULL, 18, 2, NULL, NULL);
