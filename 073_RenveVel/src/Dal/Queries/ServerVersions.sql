-- The version of the PellaRa UDP console (RenveVel.Dto.ServerVersion), as text parts the plugin joins with dots.
SELECT CAST(v.MajorVersion AS VARCHAR(16)) AS MajorVersion,
       CAST(v.MinorVersion AS VARCHAR(16)) AS MinorVersion,
       CAST(v.BuildNumber AS VARCHAR(16)) AS BuildNumber
FROM product_version v WITH (NOLOCK)
