SELECT t.TABLE_CATALOG AS Table_Catalog, s.name AS Table_Schema, o.name AS Table_Name,
	COALESCE(c.name, '') AS Column_Name, ep.name AS PROPERTY_NAME, CAST(ep.value AS nvarchar(4000)) AS PROPERTY_DESCRIPTION
FROM sys.extended_properties ep
	JOIN sys.objects o ON o.object_id = ep.major_id
	JOIN sys.schemas s ON s.schema_id = o.schema_id
	JOIN INFORMATION_SCHEMA.TABLES t ON t.TABLE_SCHEMA = s.name AND t.TABLE_NAME = o.name
	LEFT JOIN sys.columns c ON c.object_id = ep.major_id AND c.column_id = ep.minor_id
WHERE ep.class = 1
ORDER BY s.name, o.name, ep.minor_id, ep.name
