SELECT t.TABLE_CATALOG AS Table_Catalog, s.name AS Table_Schema, o.name AS Table_Name, i.name AS Constraint_Name,
	c.name AS Column_Name, ic.key_ordinal AS Ordinal_Position, i.fill_factor AS Fill_Factor,
	CASE WHEN i.is_primary_key = 1 THEN 'PRIMARY KEY' WHEN i.is_unique = 1 THEN 'UNIQUE' ELSE 'INDEX' END AS Index_Type,
	CASE WHEN i.type = 1 THEN 1 ELSE 0 END AS Is_Clustered, i.is_disabled AS Is_Disabled
FROM sys.indexes i
	JOIN sys.objects o ON o.object_id = i.object_id
	JOIN sys.schemas s ON s.schema_id = o.schema_id
	JOIN INFORMATION_SCHEMA.TABLES t ON t.TABLE_SCHEMA = s.name AND t.TABLE_NAME = o.name
	JOIN sys.index_columns ic ON ic.object_id = i.object_id AND ic.index_id = i.index_id
	JOIN sys.columns c ON c.object_id = ic.object_id AND c.column_id = ic.column_id
WHERE o.type = 'U' AND i.name IS NOT NULL AND ic.is_included_column = 0
ORDER BY s.name, o.name, i.name, ic.key_ordinal
