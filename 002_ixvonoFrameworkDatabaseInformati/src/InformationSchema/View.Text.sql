SELECT m.definition
FROM sys.sql_modules m
	JOIN sys.objects o ON o.object_id = m.object_id
	JOIN sys.schemas s ON s.schema_id = o.schema_id
WHERE s.name = '$Schema$' AND o.name = '$Name$'
