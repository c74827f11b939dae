SELECT rc.TABLE_CATALOG AS Table_Catalog, rc.TABLE_SCHEMA AS Table_Schema, rc.TABLE_NAME AS Table_Name,
	rc.COLUMN_NAME AS Column_Name, rc.ORDINAL_POSITION AS Ordinal_Position, rc.COLUMN_DEFAULT AS Column_Default,
	rc.IS_NULLABLE AS Is_Nullable, rc.DATA_TYPE AS Data_Type, rc.CHARACTER_MAXIMUM_LENGTH AS Character_Maximum_Length,
	rc.NUMERIC_PRECISION AS Numeric_Precision, rc.NUMERIC_SCALE AS Numeric_Scale, rc.DATETIME_PRECISION AS DateTime_Precision,
	rc.COLLATION_NAME AS Collation_Name, 0 AS Is_Identity, 0 AS Is_Computed
FROM INFORMATION_SCHEMA.ROUTINE_COLUMNS rc
ORDER BY rc.TABLE_SCHEMA, rc.TABLE_NAME, rc.ORDINAL_POSITION
