-- The vRanger database tables the plugin reads, with one day of jobs (times as the server's clock reads them).
CREATE TABLE ConfigurationOption (Name VARCHAR(64), Value VARCHAR(256));
CREATE TABLE tasktype (TaskTypeId INT, Name VARCHAR(32));
CREATE TABLE taskstatus (TaskStatusId INT, Name VARCHAR(32));
CREATE TABLE taskstate (TaskStateId INT, Name VARCHAR(32));
CREATE TABLE JobStatus (JobStatusId INT, Name VARCHAR(32));
CREATE TABLE spacesavingtype (SpaceSavingTypeId INT, Name VARCHAR(32));
CREATE TABLE repositoryType (RepositoryTypeId INT, RepositoryType VARCHAR(32));
CREATE TABLE templateVersion (TemplateVersionId VARCHAR(36), Name VARCHAR(64));
CREATE TABLE backupTemplateTask (TemplateVersionId VARCHAR(36), InventoryNodeName VARCHAR(64));
CREATE TABLE job (JobId VARCHAR(36), TemplateVersionId VARCHAR(36), JobStatusId INT, StartTime DATETIME, EndTime DATETIME);
CREATE TABLE task (TaskId VARCHAR(36), JobId VARCHAR(36), TaskTypeId INT, TaskStatusId INT, TaskStateId INT,
                   VmName VARCHAR(64), VmUuid VARCHAR(36), StartTime DATETIME, EndTime DATETIME, Error VARCHAR(256));
-- SQL Server names are case-blind: the clients query reads the same table as Task.
CREATE VIEW Task AS SELECT * FROM task;
CREATE TABLE savepoint (SavePointId VARCHAR(36), VmUuid VARCHAR(36), VmPath VARCHAR(256), InventorySourceConnectionHostAddress VARCHAR(64),
                        SpaceSavingTypeId INT, SizeInMbStored BIGINT, StartTime DATETIME, EndTime DATETIME);
CREATE TABLE repository (RepositoryId VARCHAR(36), RepositoryTypeId INT, Address VARCHAR(128), DisplayName VARCHAR(64));
CREATE TABLE backuptask (TaskId VARCHAR(36), RepositoryId VARCHAR(36), SavePointId VARCHAR(36));

INSERT INTO ConfigurationOption VALUES ('LastUpgradedVersion', '7.8.5.123'), ('EmailServer', 'mail01');
INSERT INTO tasktype VALUES (1, 'Backup'), (2, 'Restore'), (3, 'Replication');
INSERT INTO taskstatus VALUES (0, 'Success'), (1, 'Failed'), (2, 'Aborted'), (3, 'Canceled'), (4, 'Unknown');
INSERT INTO taskstate VALUES (1, 'Running'), (2, 'Complete');
INSERT INTO JobStatus VALUES (0, 'Success'), (1, 'Failed');
INSERT INTO spacesavingtype VALUES (0, 'None'), (1, 'Incremental'), (2, 'Differential');
INSERT INTO repositoryType VALUES (0, 'CIFS'), (3, 'NFS');
INSERT INTO templateVersion VALUES ('tv-nightly', 'Nightly VMs'), ('tv-restore', 'Restore web01'), ('tv-empty', 'Empty folder job');
INSERT INTO backupTemplateTask VALUES ('tv-empty', 'Folder-Test');
INSERT INTO repository VALUES ('repo-1', 0, '\\\\nas01\\vranger', 'NAS01 Repo'), ('repo-2', 3, 'nfs01:/export/vr', 'NFS Repo');

INSERT INTO job VALUES
  ('job-1', 'tv-nightly', 0, '2024-03-01 01:00:00', '2024-03-01 02:30:00'),
  ('job-2', 'tv-restore', 0, '2024-03-01 10:00:00', '2024-03-01 10:20:00'),
  ('job-3', 'tv-empty', 1, '2024-03-01 12:00:00', '2024-03-01 12:01:00'),
  ('job-4', 'tv-nightly', 1, '2024-03-01 14:00:00', '2024-03-01 15:30:00'),
  ('job-0', 'tv-nightly', 0, '2024-02-29 01:00:00', '2024-02-29 02:00:00');

INSERT INTO task VALUES
  ('task-1', 'job-1', 1, 0, 2, 'web01', '42000000-0000-0000-0000-000000000001', '2024-03-01 01:00:00', '2024-03-01 01:40:00', NULL),
  ('task-2', 'job-1', 1, 1, 2, 'db01', '42000000-0000-0000-0000-000000000002', '2024-03-01 01:40:00', '2024-03-01 02:30:00', 'Disk read error'),
  ('task-3', 'job-2', 2, 0, 2, 'web01', '42000000-0000-0000-0000-000000000001', '2024-03-01 10:00:00', '2024-03-01 10:20:00', NULL),
  ('task-4', 'job-1', 1, 0, 1, 'app01', '42000000-0000-0000-0000-000000000003', '2024-03-01 02:30:00', '2024-03-01 03:00:00', NULL),
  ('task-5', 'job-4', 1, 2, 2, 'file01', '42000000-0000-0000-0000-000000000005', '2024-03-01 14:00:00', '2024-03-01 14:30:00', NULL),
  ('task-6', 'job-4', 1, 3, 2, 'mail01', '42000000-0000-0000-0000-000000000006', '2024-03-01 14:30:00', '2024-03-01 15:00:00', NULL),
  ('task-7', 'job-4', 3, 4, 2, 'sql01', '42000000-0000-0000-0000-000000000007', '2024-03-01 15:00:00', '2024-03-01 15:30:00', NULL),
  ('task-0', 'job-0', 1, 0, 2, 'web01', '42000000-0000-0000-0000-000000000001', '2024-02-29 01:00:00', '2024-02-29 02:00:00', NULL);

INSERT INTO savepoint VALUES
  ('sp-1', '42000000-0000-0000-0000-000000000001', '\\\\nas01\\vranger\\web01\\sp-1', 'esx01.lab', 0, 2048, '2024-03-01 01:00:00', '2024-03-01 01:40:00'),
  ('sp-2', '42000000-0000-0000-0000-000000000002', '\\\\nas01\\vranger\\db01\\sp-2', 'esx01.lab', 1, 300, '2024-03-01 01:40:00', '2024-03-01 02:30:00'),
  ('sp-5', '42000000-0000-0000-0000-000000000005', '\\\\nas01\\vranger\\file01\\sp-5', 'esx02.lab', 2, 1, '2024-03-01 14:00:00', '2024-03-01 14:30:00');

INSERT INTO backuptask VALUES ('task-1', 'repo-1', 'sp-1'), ('task-2', 'repo-2', 'sp-2');
