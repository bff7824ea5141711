-- After vspc.sql: the same rows as a Service Provider Console 6 names them (organizations for companies, the Vbr*
-- tables, the agents' computers and jobs), for 057's Version6 queries.
USE VeeamBR;
UPDATE VeeamProductVersion SET VeeamProductVersion = '6.0.0.1000';
RENAME TABLE Company TO Organization, Job TO VbrJob, JobSession TO VbrJobSession, JobSessionTask TO VbrJobSessionTask,
  VmRestorePoint TO VbrVmRestorePoint, RestorePoint TO VbrRestorePoint;
ALTER TABLE ProtectedVm CHANGE CompanyName OrganizationName VARCHAR(128);
ALTER TABLE ProtectedComputers ADD SourceVacAgentId VARCHAR(64), ADD OrganizationID INT, ADD EndpointUid VARCHAR(64), ADD EndpointName VARCHAR(128);
UPDATE ProtectedComputers SET SourceVacAgentId = AgentID, OrganizationID = Company;
ALTER TABLE VbrJob ADD retention_policy INT;
ALTER TABLE Agent ADD ID INT, ADD Location INT;
ALTER TABLE VbrRestorePoint ADD usn BIGINT, ADD DeletionDate DATETIME;
CREATE TABLE VbrAgentRestorePointActive (RestorePointUid VARCHAR(64), AgentID INT, JobUid VARCHAR(64), BackupSource VARCHAR(256),
  BackupDateUtc DATETIME, CreationTimeUtc DATETIME, BackupSize BIGINT);
CREATE TABLE ComputersProtectingJobs (InstanceUid VARCHAR(64), EndpointUid VARCHAR(64), BackupSource VARCHAR(256), LastJobResult INT,
  LastJobRunNote VARCHAR(2000), BackupPolicyId INT, LastJobRunDateUtc DATETIME, BackupSizeBytes BIGINT, BackupMode INT, EndpointSourceType INT,
  JobName VARCHAR(128), OrganizationID INT);
CREATE TABLE VbrBackup (instance_uid VARCHAR(64), `name` VARCHAR(128), job_type INT);
