-- Test connection: a row only when the database is a PellaRa UDP console database (its product version table has
-- a row); Repository.TestConnection passes when any row comes back.
SELECT TOP 1 1 AS Connected
FROM product_version WITH (NOLOCK)
