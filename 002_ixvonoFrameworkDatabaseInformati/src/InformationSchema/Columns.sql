SELECT c.TABLE_CATALOG AS Table_Catalog, c.TABLE_SCHEMA AS Table_Schema, c.TABLE_NAME AS Table_Name,
	c.COLUMN_NAME AS Column_Name, c.ORDINAL_POSITION AS Ordinal_Position, c.COLUMN_DEFAULT AS Column_Default,
	c.IS_NULLABLE AS Is_Nullable, c.DATA_TYPE AS Data_Type, c.CHARACTER_MAXIMUM_LENGTH AS Character_Maximum_Length,
	c.NUMERIC_PRECISION AS Numeric_Precision, c.NUMERIC_SCALE AS Numeric_Scale, c.DATETIME_PRECISION AS DateTime_Precision,
	c.COLLATION_NAME AS Collation_Name, sc.is_identity AS Is_Identity, sc.is_computed AS Is_Computed
FROM INFORMATION_SCHEMA.COLUMNS c
	JOIN INFORMATION_SCHEMA.TABLES t ON t.TABLE_CATALOG = c.TABLE_CATALOG AND t.TABLE_SCHEMA = c.TABLE_SCHEMA AND t.TABLE_NAME = c.TABLE_NAME
	JOIN sys.schemas s ON s.name = c.TABLE_SCHEMA
	JOIN sys.objects o ON o.schema_id = s.schema_id AND o.name = c.TABLE_NAME
	JOIN sys.columns sc ON sc.object_id = o.object_id AND sc.name = c.COLUMN_NAME
WHERE t.TABLE_TYPE = 'BASE TABLE'
ORDER BY c.TABLE_SCHEMA, c.TABLE_NAME, c.ORDINAL_POSITION
