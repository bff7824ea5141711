-- What the collector's install (074 CustomActions.ForceGuidCommon: its seeding batch, IsDusExist) needs to find in the
-- central database: zschemamods' row BEDUSEXT, which marks a schema that keeps the data update services' rows
-- (zinstallations' dusstatus and dusnotification). Without it the batch stops and seeds nothing. Re-runnable.
INSERT INTO zschemamods (id, description, time)
SELECT 'BEDUSEXT', 'Data update service columns of zinstallations', 1 FROM DUAL
WHERE NOT EXISTS (SELECT 1 FROM zschemamods WHERE id = 'BEDUSEXT');
