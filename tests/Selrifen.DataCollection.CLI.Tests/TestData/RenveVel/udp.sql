-- The PellaRa UDP console database tables the RenveVel plugin's queries (073 src/Dal/Queries) read, with the data of
-- the tests: a vendor database of its own, created in MariaDB and reached through the SQL Server stand-in.
-- Times are UTC; the tests collect the window 2024-03-01 00:00 .. 2024-03-02 00:00.

CREATE TABLE product_version (MajorVersion INT, MinorVersion INT, BuildNumber INT);
INSERT INTO product_version VALUES (9, 2, 6034);

-- HostType and MachineType as the plugin's NodeHostType and MachineType enums number them.
CREATE TABLE host (
  HostId INT PRIMARY KEY, HostName VARCHAR(255), HostType INT, OSType VARCHAR(64), OSDesc VARCHAR(255), FQDNNames VARCHAR(1024),
  ProtectionType INT, MachineType INT, CloudType INT, CloudRegion VARCHAR(64), CloudNetwork VARCHAR(64), Description VARCHAR(255),
  AppStatus INT, VmType VARCHAR(64), HypervVmName VARCHAR(255), HyperVisorName VARCHAR(255), VCenterName VARCHAR(255),
  ConversionProxyName VARCHAR(255));
INSERT INTO host VALUES
  (1, 'udp-console', 1, 'Windows', 'Windows Server 2022', 'udp-console.example.local', 1, 1, NULL, NULL, NULL, 'Console and RPS', 0, NULL, NULL, NULL, NULL, NULL),
  (2, 'fs01', 1, 'Windows', 'Windows Server 2019', 'fs01.example.local', 1, 1, NULL, NULL, NULL, 'File server', 0, NULL, NULL, NULL, NULL, NULL),
  (3, 'web01', 2, 'Windows', 'Windows Server 2022', 'web01.example.local', 1, 2, NULL, NULL, NULL, '', 0, 'vmx-19', NULL, NULL, 'vc01', NULL),
  (4, 'db01', 1, 'Windows', 'Windows Server 2016', 'db01.example.local', 1, 1, NULL, NULL, NULL, 'Database server', 0, NULL, NULL, NULL, NULL, NULL);

CREATE TABLE plan_policy (PlanUUID VARCHAR(40) PRIMARY KEY, PlanName VARCHAR(255), ProductType INT, PolicyXML TEXT);
INSERT INTO plan_policy VALUES
  ('plan-0001', 'Protect Servers', 1, '<unifiedPolicy>
  <name>Protect Servers</name>
  <backupConfiguration>
    <backupVolumes><volumes>C:</volumes><volumes>D:</volumes></backupVolumes>
    <d2dOrRPSDestType>true</d2dOrRPSDestType>
    <retentionCount>7</retentionCount>
    <enableEncryption>true</enableEncryption>
    <enableCompression>true</enableCompression>
    <advanceSchedule>
        <dailyScheduleDetailItems><dayofWeek>2</dayofWeek><scheduleDetailItems><jobType>1</jobType><startTime><hour>22</hour><minute>0</minute></startTime><endTime><hour>23</hour><minute>0</minute></endTime><repeatEnabled>false</repeatEnabled></scheduleDetailItems></dailyScheduleDetailItems>
        <dailyScheduleDetailItems><dayofWeek>3</dayofWeek><scheduleDetailItems><jobType>1</jobType><startTime><hour>22</hour><minute>0</minute></startTime><endTime><hour>23</hour><minute>0</minute></endTime><repeatEnabled>false</repeatEnabled></scheduleDetailItems></dailyScheduleDetailItems>
        <dailyScheduleDetailItems><dayofWeek>4</dayofWeek><scheduleDetailItems><jobType>1</jobType><startTime><hour>22</hour><minute>0</minute></startTime><endTime><hour>23</hour><minute>0</minute></endTime><repeatEnabled>false</repeatEnabled></scheduleDetailItems></dailyScheduleDetailItems>
        <dailyScheduleDetailItems><dayofWeek>5</dayofWeek><scheduleDetailItems><jobType>1</jobType><startTime><hour>22</hour><minute>0</minute></startTime><endTime><hour>23</hour><minute>0</minute></endTime><repeatEnabled>false</repeatEnabled></scheduleDetailItems></dailyScheduleDetailItems>
        <dailyScheduleDetailItems><dayofWeek>6</dayofWeek><scheduleDetailItems><jobType>1</jobType><startTime><hour>22</hour><minute>0</minute></startTime><endTime><hour>23</hour><minute>0</minute></endTime><repeatEnabled>false</repeatEnabled></scheduleDetailItems></dailyScheduleDetailItems>
        <dailyScheduleDetailItems><dayofWeek>7</dayofWeek><scheduleDetailItems><jobType>0</jobType><startTime><hour>20</hour><minute>0</minute></startTime><endTime><hour>22</hour><minute>0</minute></endTime><repeatEnabled>false</repeatEnabled></scheduleDetailItems></dailyScheduleDetailItems>
    </advanceSchedule>
  </backupConfiguration>
  <rhostname>udp-console</rhostname>
</unifiedPolicy>'),
  ('plan-0002', 'Protect Databases', 1, NULL);

CREATE TABLE data_store (DataStoreUUID VARCHAR(40) PRIMARY KEY, DataStoreName VARCHAR(255));
INSERT INTO data_store VALUES ('ds-0001', 'DataStore01');

CREATE TABLE node_group (GroupId INT PRIMARY KEY, GroupName VARCHAR(255));
INSERT INTO node_group VALUES (1, 'Servers');

CREATE TABLE device_type (DeviceType INT PRIMARY KEY, DeviceTypeDescription VARCHAR(255));
INSERT INTO device_type VALUES (1, 'Disk'), (2, 'Cloud');

CREATE TABLE job_history (
  JobHistoryId INT PRIMARY KEY, MasterJobId INT, JobId INT, JobType INT, JobStatus INT, JobMethod INT,
  JobUTCStartTime DATETIME, JobUTCEndTime DATETIME, ElapsedTime TIME, ServerHostId INT, NodeHostId INT, ProductType INT,
  PlanUUID VARCHAR(40), SourceDataStoreUUID VARCHAR(40), TargetDataStoreUUID VARCHAR(40), TargetPlanUUID VARCHAR(40),
  BackupDestination VARCHAR(255), GroupId INT, GroupSession INT, BackupedDataSize BIGINT, RawDataSize BIGINT,
  ProtectedDataSize BIGINT, SyncReadSize BIGINT, NtfsVolumeSize BIGINT, VirtualDiskProvisionSize BIGINT,
  ThroughputMBPerMin DECIMAL(18,2), Compression INT, Encryption INT, Comment VARCHAR(255), JobHostName VARCHAR(255), DeviceType INT);
INSERT INTO job_history VALUES
  -- fs01: an incremental backup, finished.
  (101, NULL, 11, 0, 1, 1, '2024-03-01 22:00:00', '2024-03-01 22:10:00', '00:10:00', 1, 2, 1, 'plan-0001', NULL, 'ds-0001', NULL,
   '\\\\udp-console\\DataStore01', 1, 3, 1073741824, 2147483648, 53687091200, 0, 0, 0, 102.40, 1, 1, 'nightly', 'udp-console', 1),
  -- db01: a full backup that failed.
  (102, NULL, 12, 0, 3, 0, '2024-03-01 02:00:00', '2024-03-01 02:30:00', '00:30:00', 1, 4, 1, 'plan-0002', NULL, 'ds-0001', NULL,
   '\\\\udp-console\\DataStore01', NULL, 1, 0, 0, 10737418240, 0, 0, 0, 0, 0, 0, NULL, 'udp-console', 1),
  -- web01: a host-based VM backup, finished; one of a master job's children.
  (103, 100, 13, 3, 1, 0, '2024-03-01 04:00:00', '2024-03-01 04:20:00', '00:20:00', 1, 3, 1, 'plan-0001', NULL, 'ds-0001', NULL,
   '\\\\udp-console\\DataStore01', 1, 1, 5368709120, 10737418240, 21474836480, 0, 0, 0, 256.00, 1, 1, NULL, 'udp-console', 1),
  -- fs01: an incremental backup ended before the window.
  (99, NULL, 11, 0, 1, 1, '2024-02-28 22:00:00', '2024-02-28 22:10:00', '00:10:00', 1, 2, 1, 'plan-0001', NULL, 'ds-0001', NULL,
   '\\\\udp-console\\DataStore01', 1, 2, 1073741824, 2147483648, 53687091200, 0, 0, 0, 102.40, 1, 1, NULL, 'udp-console', 1);

-- Severity: 1 information, 2 warning, 4 error.
CREATE TABLE job_log (
  Id BIGINT PRIMARY KEY, JobId INT, LogUtcTime DATETIME, Severity INT, JobType INT, ServerHostId INT, TargetHostId INT,
  SourceRpsHostId INT, TargetRpsHostId INT, SourceDataStoreUUID VARCHAR(40), TargetDataStoreUUID VARCHAR(40), PlanUUID VARCHAR(40),
  TargetPlanUUID VARCHAR(40), MessageText VARCHAR(2048), AgentRecordId BIGINT, MessageId INT);
INSERT INTO job_log VALUES
  (1, 11, '2024-03-01 22:00:05', 1, 0, 1, 2, NULL, NULL, NULL, 'ds-0001', 'plan-0001', NULL, 'Backup job started on node fs01.', NULL, 0),
  (2, 11, '2024-03-01 22:09:00', 1, 0, 1, 2, NULL, NULL, NULL, 'ds-0001', 'plan-0001', NULL, 'Compression further reduced the size by 40.00% to 614.40 MB.', NULL, 0),
  (3, 11, '2024-03-01 22:09:30', 1, 0, 1, 2, NULL, NULL, NULL, 'ds-0001', 'plan-0001', NULL, 'Deduplication reduced the size by 50.00% to 0.50 GB.', NULL, 0),
  (4, 11, '2024-02-28 22:05:00', 1, 0, 1, 2, NULL, NULL, NULL, 'ds-0001', 'plan-0001', NULL, 'Backup job started on node fs01.', NULL, 0),
  (5, 12, '2024-03-01 02:29:00', 4, 0, 1, 4, NULL, NULL, NULL, 'ds-0001', 'plan-0002', NULL, 'The network is unavailable.', NULL, 10114),
  (6, 12, '2024-03-01 02:29:30', 2, 0, 1, 4, NULL, NULL, NULL, 'ds-0001', 'plan-0002', NULL, 'Unable to reach File share \\\\db01\\backup.', NULL, 99999);
