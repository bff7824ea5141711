-- A PelveVelSql policy capture (cvdb-p-*.db3) for the plugin's playback: loaded into a copy of the cvdb.db3 template.
INSERT INTO "cvVersionData" ("SwVersion") VALUES ('11.32.40');
INSERT INTO "cvClients" ("clientfqname", "hostName", "description", "vmUuid") VALUES
  ('sql01.corp', 'sql01.corp', 'SQL server', '00000000-0000-0000-0000-000000000000'),
  ('fs03.corp', 'fs03.corp', 'File server', '00000000-0000-0000-0000-000000000000');
INSERT INTO "cvClientsAndTargets" ("clientfqname", "hostName", "description", "targetname", "targetnameV2") VALUES
  ('sql01.corp', 'sql01.corp', 'SQL server', 'SQL Server\sql01\default', 'SQL Server\sql01\default'),
  ('fs03.corp', 'fs03.corp', 'File server', 'File System\fs03\default', 'File System\fs03\default');
INSERT INTO "cvPolicyScheduleData" ("clientName", "CommCellID", "CommCellName", "schedbackupday", "schedbackuptype", "schedpattern", "scheduleId", "scheduleName", "schedulePolicy", "scheduleTask") VALUES
  ('sql01.corp', '2', 'cs01', 'Daily', 'Full', 'Daily at 01:00', 11, 'Daily Full', 'Server Plan Gold', 'Backup'),
  ('fs03.corp', '2', 'cs01', 'Daily', 'Incremental', 'Daily at 03:00', 12, 'Daily Incr', 'Server Plan Gold', 'Backup');
INSERT INTO "cvStoragePolicy" ("StoragePolicy", "DefaultCopy", "DrivePool", "Library", "ClientName", "DisplayName", "OSName", "IdataAgent", "Instance", "Backupset", "SubClient") VALUES
  ('SP-Disk', 'Primary', 'DrivePool(ma01)', 'DiskLib01', 'sql01.corp', 'sql01', 'Windows Server 2022', 'SQL Server', 'default', 'defaultBackupSet', 'default');
