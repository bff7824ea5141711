-- The VSPC database of a Veeam Service Provider Console 5 (057 VeeamSPC) as MariaDB databases for the SQL Server
-- stand-in (stubs/SqlServer): the login's database VSPC, its schema VeeamBR as a database of its own, holding the
-- tables the collector reads. Times are UTC. The collector logs in as vspc / vspc-secret.
DROP DATABASE IF EXISTS VSPC; DROP DATABASE IF EXISTS VeeamBR;
CREATE DATABASE VSPC; CREATE DATABASE VeeamBR;
USE VeeamBR;
CREATE TABLE VeeamProductVersion (VeeamProductVersion VARCHAR(32));
CREATE TABLE Company (ID INT PRIMARY KEY, `Name` VARCHAR(128), DeletionDate DATETIME);
CREATE TABLE BackupServerActive (id INT PRIMARY KEY, `name` VARCHAR(128), `type` INT);
CREATE TABLE Job (id INT PRIMARY KEY, instance_uid VARCHAR(64), usn BIGINT, backup_mode SMALLINT, SourceType INT, `name` VARCHAR(128),
  schedule_type VARCHAR(32), server_id INT, `status` INT, `type` INT);
CREATE TABLE JobSession (id INT PRIMARY KEY, instance_uid VARCHAR(64), job_id INT, session_algorithm INT, backedup_size BIGINT, job_type INT,
  job_details VARCHAR(2000), duration INT, start_time DATETIME, result INT);
CREATE TABLE JobSessionTask (instance_uid VARCHAR(64), job_session_id INT, record_datetime DATETIME, vm_uid VARCHAR(64), `status` INT,
  failure_message VARCHAR(2000), start_time DATETIME, duration INT);
CREATE TABLE ProtectedVm (VmInstanceUid VARCHAR(64), VmName VARCHAR(128), VmHierarchyFullRef VARCHAR(128), CompanyName VARCHAR(128),
  BackupUid VARCHAR(64), JobUid VARCHAR(64));
CREATE TABLE RestorePoint (InstanceUid VARCHAR(64), BackupUid VARCHAR(64), BackupDateUtc DATETIME, BackupSize BIGINT, CompressionRatio INT, DeduplicationRatio INT);
CREATE TABLE VmRestorePoint (VmUid VARCHAR(64), RestorePointUid VARCHAR(64), CompletionTimeUtc DATETIME);
CREATE TABLE Agent (AgentID VARCHAR(64), `Name` VARCHAR(128), `Version` VARCHAR(32), VawLastRestorPointDate DATETIME);
CREATE TABLE ProtectedComputers (AgentID VARCHAR(64), EndpointSourceType INT, Company INT, `Local` INT, Cloud INT);
CREATE TABLE VawRestorePoints (RestorePointUid VARCHAR(64), AgentId VARCHAR(64), JobUid VARCHAR(64), BackupedItems VARCHAR(256), DurationTicks BIGINT,
  CreationDateUtc DATETIME, RestorePointSize BIGINT, SessionState INT, SessionNote VARCHAR(2000), DeletionDate DATETIME);
CREATE TABLE `Backup` (job_uid VARCHAR(64), `name` VARCHAR(128), server_id INT);

INSERT INTO VeeamProductVersion VALUES ('5.0.1.5000');
INSERT INTO Company VALUES (1, 'Contoso', NULL), (2, 'Fabrikam', NULL);
INSERT INTO BackupServerActive VALUES (1, 'vbr01', 0);
INSERT INTO Job VALUES (1, 'job-web', 101, 1, 0, 'Web servers', 'Periodically', 1, 0, 0),
                       (2, 'job-file', 102, 0, 0, 'File servers', 'Periodically', 1, 0, 0);
INSERT INTO JobSession VALUES
 (10, 'session-10', 1, 0, 2147483648, 0, '', 600, '2024-03-01 01:00:00', 0),
 (11, 'session-11', 2, 0, 0, 0, '', 300, '2024-03-01 02:00:00', 2),
 (12, 'session-12', 1, 0, 1073741824, 0, '', 600, '2024-02-20 01:00:00', 0);
INSERT INTO JobSessionTask VALUES
 ('task-100', 10, '2024-03-01 01:10:00', 'vm-web01', 0, '', '2024-03-01 01:00:00', 600),
 ('task-101', 11, '2024-03-01 02:05:00', 'vm-file01', 2, 'Error: Backing up object "file01" failed: the disk is locked', '2024-03-01 02:00:00', 300),
 ('task-102', 12, '2024-02-20 01:10:00', 'vm-web01', 0, '', '2024-02-20 01:00:00', 600);
INSERT INTO ProtectedVm VALUES ('vm-web01', 'web01', 'vm-101', 'Contoso', 'backup-web', 'job-web'),
                               ('vm-file01', 'file01', 'vm-102', 'Fabrikam', 'backup-file', 'job-file');
INSERT INTO Agent VALUES ('agent-1', 'laptop01', '5.0.1', '2024-03-01 04:05:00');
INSERT INTO ProtectedComputers VALUES ('agent-1', 2, 1, 1, 0);
-- The agent's restore point lies before the window: the agent-task query's Duration (DurationTicks / 10000000) is an integer
-- division in SQL Server but a decimal one through the stand-in, which the collector cannot read as a number of seconds.
INSERT INTO VawRestorePoints VALUES ('rp-agent-1', 'agent-1', 'agentjob-1', 'C:\\', 3000000000, '2024-02-20 04:05:00', 1073741824, 0, '', NULL);
INSERT INTO `Backup` VALUES ('agentjob-1', 'Laptops', 1);

DROP USER IF EXISTS 'vspc'@'localhost'; DROP USER IF EXISTS 'vspc'@'127.0.0.1';
CREATE USER 'vspc'@'localhost' IDENTIFIED BY 'vspc-secret';
CREATE USER 'vspc'@'127.0.0.1' IDENTIFIED BY 'vspc-secret';
GRANT SELECT, EXECUTE ON VSPC.* TO 'vspc'@'localhost'; GRANT SELECT, EXECUTE ON VSPC.* TO 'vspc'@'127.0.0.1';
GRANT SELECT, EXECUTE ON VeeamBR.* TO 'vspc'@'localhost'; GRANT SELECT, EXECUTE ON VeeamBR.* TO 'vspc'@'127.0.0.1';
