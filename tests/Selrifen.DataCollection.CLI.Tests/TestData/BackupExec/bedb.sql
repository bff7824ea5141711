-- The Backup Exec database (BEDB) tables and views the BackupExec plugin (077) reads, with the data of the tests:
-- a vendor database of its own, created in MariaDB and reached through the SQL Server stand-in (stubs/SqlServer).
-- Table names keep the case the plugin's SQL writes them in (MariaDB's are case-sensitive on Linux).
-- Times are the media server's; the tests collect the window 2024-03-01 00:00 .. 2024-03-02 00:00.

CREATE TABLE Version (VersionName VARCHAR(64), VersionNumber DOUBLE);
INSERT INTO Version VALUES ('BESERVER', 21.4), ('BE_MP', 22.1), ('BEDB', 7.0);

CREATE TABLE ResourceContainer (
  ResourceContainerID CHAR(36) PRIMARY KEY, InternalName VARCHAR(255), UserDefinedName VARCHAR(255), NetBIOSName VARCHAR(255),
  ConnectionName VARCHAR(255), ResourceType INT, Description VARCHAR(255), OSVersionInfo VARCHAR(255), BEVersionInfo VARCHAR(255),
  Flags INT, ProtectionStatus INT);
INSERT INTO ResourceContainer VALUES
  ('c0000000-0000-0000-0000-000000000001', 'FS01', 'fs01', 'FS01', 'fs01', 1, '', 'Windows Server 2019', '22.1', 0, 0),
  ('c0000000-0000-0000-0000-000000000002', 'VC01', 'vc01', 'VC01', 'vc01', 41, '', 'VMware vCenter 8.0', '22.1', 0, 0),
  ('c0000000-0000-0000-0000-000000000003', 'DB01', 'db01', 'DB01', 'db01', 1, '', 'Windows Server 2016', '22.1', 0, 0);

CREATE TABLE Resource (
  ResourceID CHAR(36) PRIMARY KEY, ResourceName VARCHAR(255), ResourceTypeID INT, OSID INT, OSVersion INT, ResourceFlags INT,
  ResourceSubType INT, AvailabilityTimeBegin DATETIME, AvailabilityTimeEnd DATETIME, Notes VARCHAR(255), Enabled BOOLEAN,
  Priority INT, ResourceStatus INT, EndJobTimingMethod INT, EndJobRelativeTimeMinutes INT, EndJobAbsoluteTime DATETIME,
  IsProtected INT, DisplayName VARCHAR(255), ParentResourceID CHAR(36), ResourceContainerID CHAR(36));
INSERT INTO Resource VALUES
  ('a0000000-0000-0000-0000-000000000001', '\\\\fs01\\C:', 1, 1, 10, 0, 0, '2000-01-01', '2000-01-01', '', 1, 0, 0, 0, 0, '2000-01-01', 1, 'C:', NULL, 'c0000000-0000-0000-0000-000000000001'),
  ('a0000000-0000-0000-0000-000000000002', 'VMVCB::\\\\vc01\\VCGuestVm\\(DC)dc1(DC)\\vm\\web01', 41, 0, 0, 0, 6, '2000-01-01', '2000-01-01', '', 1, 0, 0, 0, 0, '2000-01-01', 1, 'web01', NULL, 'c0000000-0000-0000-0000-000000000002'),
  ('a0000000-0000-0000-0000-000000000003', '\\\\db01\\E:', 1, 1, 10, 0, 0, '2000-01-01', '2000-01-01', '', 1, 0, 0, 0, 0, '2000-01-01', 1, 'E:', NULL, 'c0000000-0000-0000-0000-000000000003'),
  ('a0000000-0000-0000-0000-000000000004', '\\\\fs01\\D:', 1, 1, 10, 0, 0, '2000-01-01', '2000-01-01', '', 1, 0, 0, 0, 0, '2000-01-01', 1, 'D:', NULL, 'c0000000-0000-0000-0000-000000000001');

CREATE TABLE MediaType (MediaType INT, MediaSubType INT, MediaTypeName VARCHAR(255));
INSERT INTO MediaType VALUES (11, 1, 'LTO-6'), (9, 1, 'Backup-to-disk folder');

CREATE TABLE Device (
  DeviceID INT PRIMARY KEY, DeviceGuid CHAR(36), DeviceName VARCHAR(255), DeviceParentID INT, DeviceType INT, DeviceState INT,
  MediaType INT, MediaSubTypeWrite INT);
INSERT INTO Device VALUES
  (1, 'd0000000-0000-0000-0000-000000000001', 'MEDIASRV01', NULL, 1, 3, NULL, NULL),
  (2, 'd0000000-0000-0000-0000-000000000002', 'Robotic library 0001', NULL, 3, 3, NULL, NULL),
  (3, 'd0000000-0000-0000-0000-000000000003', 'Tape drive 0001', 2, 0, 3, 11, 1),
  (4, 'd0000000-0000-0000-0000-000000000004', 'Disk storage 0001', NULL, 9, 2, 9, 1);

CREATE TABLE MediaSet (MediaSetGuid CHAR(36), MediaSetName VARCHAR(255), MediaSetType INT);
INSERT INTO MediaSet VALUES
  ('e0000000-0000-0000-0000-000000000001', 'Keep Data for 1 Week', 0),
  ('e0000000-0000-0000-0000-000000000002', 'Keep Data for 4 Weeks', 0),
  ('e0000000-0000-0000-0000-000000000003', 'Scratch Media', 1);

CREATE TABLE Media (
  MediaGuid CHAR(36), MediaType INT, MediaSubType INT, EndOfDataCapacityBytes BIGINT, RemainingCapacityBytes BIGINT,
  AllocatedDateTime DATETIME, LocationIndex INT);
INSERT INTO Media VALUES
  ('f0000000-0000-0000-0000-000000000001', 11, 1, 1073741824, 2147483648, '2024-02-20 10:00:00', 3),
  ('f0000000-0000-0000-0000-000000000002', 11, 1, 0, 3221225472, NULL, 0);

CREATE TABLE CatMedia (
  MediaID INT PRIMARY KEY, MediaGuid CHAR(36), CartridgeLabel VARCHAR(255), DeviceGuid CHAR(36), MediaSetGuid CHAR(36), MediaType INT,
  PdiUsedCapacityBytes BIGINT, CreationDateTime DATETIME);
INSERT INTO CatMedia VALUES
  (1, 'f0000000-0000-0000-0000-000000000001', 'TAPE0001', 'd0000000-0000-0000-0000-000000000003', 'e0000000-0000-0000-0000-000000000001', 11, 1073741824, '2024-02-01 09:00:00'),
  (2, 'f0000000-0000-0000-0000-000000000002', 'TAPE0002', 'd0000000-0000-0000-0000-000000000003', 'e0000000-0000-0000-0000-000000000003', 11, 0, '2024-02-01 09:00:00');

CREATE TABLE Policy (PolicyID CHAR(36) PRIMARY KEY, PolicyName VARCHAR(255), PolicyDescription VARCHAR(255), PolicyFlags INT, PolicyType INT);
INSERT INTO Policy VALUES
  ('b0000000-0000-0000-0000-000000000001', 'Nightly Files', 'Files every night', 0, 0),
  ('b0000000-0000-0000-0000-000000000002', 'SQL Weekly', 'Databases, copied to disk', 0, 2),
  ('08c66368-a2f4-4d37-8ed5-dc649ac23ff1', 'Internal', 'Built-in policy', 0, 0);

CREATE TABLE Schedule (ScheduleID CHAR(36) PRIMARY KEY, ScheduleData TEXT);
INSERT INTO Schedule VALUES
  ('50000000-0000-0000-0000-000000000001', '<Schedule><ScheduleData><Description>Every day at 22:00</Description><ScheduleType>Daily</ScheduleType><StartDateTime>2024-01-01T22:00:00</StartDateTime></ScheduleData></Schedule>'),
  ('50000000-0000-0000-0000-000000000002', 'not a schedule'),
  ('50000000-0000-0000-0000-000000000003', '<Schedule><ScheduleData><Description>Sundays at 06:00</Description><ScheduleType>Weekly</ScheduleType><StartDateTime>2024-01-07T06:00:00</StartDateTime></ScheduleData></Schedule>');

CREATE TABLE BackupJobDefinition (JobDefinitionID CHAR(36), CommonJobFlags INT, BackupOptions3 INT, MediaSetID CHAR(36), DataRetentionHours INT);
INSERT INTO BackupJobDefinition VALUES
  ('70000000-0000-0000-0000-000000000001', 0, 268435456, 'e0000000-0000-0000-0000-000000000001', 168),
  ('70000000-0000-0000-0000-000000000002', 0, 0, 'e0000000-0000-0000-0000-000000000001', 168);

CREATE TABLE SetCopyJobDefinition (JobDefinitionID CHAR(36), MediaSetID CHAR(36), DataRetentionHours INT);
INSERT INTO SetCopyJobDefinition VALUES ('70000000-0000-0000-0000-000000000003', 'e0000000-0000-0000-0000-000000000002', 672);

CREATE TABLE TaskDefinition (TaskDefinitionID CHAR(36), DefinitionName VARCHAR(255), PolicyID CHAR(36), ScheduleID CHAR(36), JobDefinitionID CHAR(36));
INSERT INTO TaskDefinition VALUES
  ('60000000-0000-0000-0000-000000000001', 'Full', 'b0000000-0000-0000-0000-000000000001', '50000000-0000-0000-0000-000000000001', '70000000-0000-0000-0000-000000000001'),
  ('60000000-0000-0000-0000-000000000002', 'Incremental', 'b0000000-0000-0000-0000-000000000001', '50000000-0000-0000-0000-000000000002', '70000000-0000-0000-0000-000000000002'),
  ('60000000-0000-0000-0000-000000000003', 'Duplicate', 'b0000000-0000-0000-0000-000000000002', '50000000-0000-0000-0000-000000000003', '70000000-0000-0000-0000-000000000003'),
  ('60000000-0000-0000-0000-000000000004', 'Full', '08c66368-a2f4-4d37-8ed5-dc649ac23ff1', '50000000-0000-0000-0000-000000000001', NULL);

-- The jobs (definitions) the job history points at, and the policies' jobs with their servers.
CREATE TABLE Jobs (JobID CHAR(36) PRIMARY KEY, TaskDefinitionID CHAR(36));
INSERT INTO Jobs VALUES
  ('40000000-0000-0000-0000-000000000001', '60000000-0000-0000-0000-000000000001'),
  ('40000000-0000-0000-0000-000000000002', '60000000-0000-0000-0000-000000000002');

CREATE TABLE BEJobs (JobID CHAR(36), PolicyID CHAR(36), ResourceContainerID CHAR(36));
INSERT INTO BEJobs VALUES
  ('40000000-0000-0000-0000-000000000001', 'b0000000-0000-0000-0000-000000000001', 'c0000000-0000-0000-0000-000000000001'),
  ('40000000-0000-0000-0000-000000000003', 'b0000000-0000-0000-0000-000000000001', 'c0000000-0000-0000-0000-000000000002'),
  ('40000000-0000-0000-0000-000000000002', 'b0000000-0000-0000-0000-000000000002', 'c0000000-0000-0000-0000-000000000003');

-- OperType 1 selects a path of the resource, 0 excludes one (without a path: the whole resource).
CREATE TABLE BackupScriptEntries (BackupScriptEntriesKey INT PRIMARY KEY, ResourceID CHAR(36), PathName VARCHAR(255), OperType INT);
INSERT INTO BackupScriptEntries VALUES
  (1, 'a0000000-0000-0000-0000-000000000001', 'Data', 1),
  (2, 'a0000000-0000-0000-0000-000000000001', 'Data\\Temp', 0),
  (3, 'a0000000-0000-0000-0000-000000000002', NULL, 1),
  (4, 'a0000000-0000-0000-0000-000000000003', 'Logs', 0),
  (5, 'a0000000-0000-0000-0000-000000000004', NULL, 0);

CREATE TABLE JobHistorySummary (
  JobHistoryID CHAR(36) PRIMARY KEY, JobID CHAR(36), TaskTypeID INT, ExceptionFlags INT, JobName VARCHAR(255), UserName VARCHAR(255),
  OriginalStartTime DATETIME, ActualStartTime DATETIME, EndTime DATETIME, ElapsedTimeSeconds INT, IsJobActive BOOLEAN,
  FinalJobStatus INT, FinalErrorCode INT, FinalErrorCategory INT, MachineName VARCHAR(255), DeviceName VARCHAR(255),
  TargetName VARCHAR(255), MediaSetName VARCHAR(255), MediaName VARCHAR(255), ScriptName VARCHAR(255), JobLogFileName VARCHAR(255),
  TotalDataSizeBytes BIGINT, DDupScannedByte BIGINT, DDupStoredByte BIGINT, TotalRateMBMin DOUBLE, TotalNumberOfFiles DOUBLE,
  TotalNumberOfDirectories DOUBLE, TotalSkippedFiles DOUBLE, TotalCorruptFiles DOUBLE, TotalInUseFiles DOUBLE,
  UtilityTaskSubType INT, EraseType INT, SlotNumber INT, SlotCount INT, FinalErrorDescription VARCHAR(1024),
  CategoryDescription VARCHAR(255), RetryNumber INT, MaxRetries INT, AbortUserName VARCHAR(255), PolicyID CHAR(36),
  ResourceContainerID CHAR(36), ResourceSelection VARCHAR(255), DataRetentionHours INT, DeviceID CHAR(36));

-- One row a resource of a job run; StartTime/EndTime are the resource's.
CREATE TABLE JobHistoryDetail (
  JobHistoryDetailID CHAR(36) PRIMARY KEY, JobHistoryID CHAR(36), MediaLabel VARCHAR(255), Barcode VARCHAR(255), SetName VARCHAR(255),
  SetDescription VARCHAR(255), ResourceTypeID INT, ResourceSubType INT, JobType INT, JobStatus INT, ErrorCategory INT,
  ErrorCode INT, ErrorStatus INT, DataSizeBytes BIGINT, RateMBMin INT, NumberOfFiles INT, NumberOfDirectories INT,
  NumberOfSkippedFiles INT, NumberOfCorruptFiles INT, NumberOfInUseFiles INT, SlotNumber INT, SlotCount INT,
  StartTime DATETIME, EndTime DATETIME, ResourceID CHAR(36), FinalErrorDescription VARCHAR(1024), SetNumber INT,
  BackupSelectionScriptID CHAR(36), DataEncryptionKeyID CHAR(36), OriginalJobHistoryID CHAR(36), VMMachineCount INT,
  VMDiskCount INT, ResourceBackupMethod INT, ResourceDisplayName VARCHAR(255));

INSERT INTO JobHistorySummary VALUES
  -- 1: fs01 full to tape, succeeded.
  ('10000000-0000-0000-0000-000000000001', '40000000-0000-0000-0000-000000000001', 200, 0, 'FS01 Backup-Full', 'admin',
   '2024-03-01 01:00:00', '2024-03-01 01:00:00', '2024-03-01 01:31:00', 1860, 0, 2, 0, 0, 'MEDIASRV01', 'Tape drive 0001',
   '', 'Keep Data for 1 Week', 'TAPE0001', '', 'BEX_MEDIASRV01_00001.xml',
   2147483648, 0, 0, 550, 1200, 80, 0, 0, 0, 0, 0, 0, 0, NULL, '', NULL, NULL, NULL,
   'b0000000-0000-0000-0000-000000000001', 'c0000000-0000-0000-0000-000000000001', '', 168, 'd0000000-0000-0000-0000-000000000003'),
  -- 2: db01 incremental to disk, failed.
  ('10000000-0000-0000-0000-000000000002', '40000000-0000-0000-0000-000000000002', 200, 0, 'DB01 Backup-Incremental', 'admin',
   '2024-03-01 03:00:00', '2024-03-01 03:00:00', '2024-03-01 03:10:00', 600, 0, 6, -536836984, 3, 'MEDIASRV01', 'Disk storage 0001',
   '', 'Keep Data for 1 Week', '', '', 'BEX_MEDIASRV01_00002.xml',
   104857600, 0, 0, 10, 3, 1, 0, 0, 0, 0, 0, 0, 0, 'A failure occurred querying the Writer status.', '', NULL, NULL, NULL,
   'b0000000-0000-0000-0000-000000000002', 'c0000000-0000-0000-0000-000000000003', '', 24, 'd0000000-0000-0000-0000-000000000004'),
  -- 3: the VMware virtual machine web01, full to disk with deduplication.
  ('10000000-0000-0000-0000-000000000003', NULL, 200, 0, 'VC01 Backup-Full', 'admin',
   '2024-03-01 05:00:00', '2024-03-01 05:00:00', '2024-03-01 05:20:00', 1200, 0, 2, 0, 0, 'MEDIASRV01', 'Disk storage 0001',
   '', '', '', '', 'BEX_MEDIASRV01_00003.xml',
   53687091200, 10737418240, 1073741824, 900, 40, 2, 0, 0, 0, 0, 0, 0, 0, NULL, '', NULL, NULL, NULL,
   'b0000000-0000-0000-0000-000000000001', 'c0000000-0000-0000-0000-000000000002', '', 336, 'd0000000-0000-0000-0000-000000000004'),
  -- 4: a restore to fs01.
  ('10000000-0000-0000-0000-000000000004', NULL, 600, 0, 'Restore 00004', 'admin',
   '2024-03-01 12:00:00', '2024-03-01 12:00:00', '2024-03-01 12:05:00', 300, 0, 2, 0, 0, 'MEDIASRV01', 'Tape drive 0001',
   '', '', 'TAPE0001', '', 'BEX_MEDIASRV01_00004.xml',
   5242880, 0, 0, 100, 10, 1, 0, 0, 0, 0, 0, 0, 0, NULL, '', NULL, NULL, NULL,
   NULL, 'c0000000-0000-0000-0000-000000000001', '', 0, 'd0000000-0000-0000-0000-000000000003'),
  -- 5: still running (final status 16 = active).
  ('10000000-0000-0000-0000-000000000005', '40000000-0000-0000-0000-000000000001', 200, 0, 'FS01 Backup-Full', 'admin',
   '2024-03-01 22:00:00', '2024-03-01 22:00:00', '2024-03-01 23:00:00', 3600, 1, 16, 0, 0, 'MEDIASRV01', 'Tape drive 0001',
   '', 'Keep Data for 1 Week', 'TAPE0001', '', 'BEX_MEDIASRV01_00005.xml',
   0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, NULL, '', NULL, NULL, NULL,
   'b0000000-0000-0000-0000-000000000001', 'c0000000-0000-0000-0000-000000000001', '', 168, 'd0000000-0000-0000-0000-000000000003'),
  -- 6: before the window.
  ('10000000-0000-0000-0000-000000000006', '40000000-0000-0000-0000-000000000001', 200, 0, 'FS01 Backup-Full', 'admin',
   '2024-02-28 01:00:00', '2024-02-28 01:00:00', '2024-02-28 01:30:00', 1800, 0, 2, 0, 0, 'MEDIASRV01', 'Tape drive 0001',
   '', 'Keep Data for 1 Week', 'TAPE0001', '', 'BEX_MEDIASRV01_00006.xml',
   1073741824, 0, 0, 550, 1200, 80, 0, 0, 0, 0, 0, 0, 0, NULL, '', NULL, NULL, NULL,
   'b0000000-0000-0000-0000-000000000001', 'c0000000-0000-0000-0000-000000000001', '', 168, 'd0000000-0000-0000-0000-000000000003'),
  -- 7: a run that found nothing to do (status 19, no data, no error).
  ('10000000-0000-0000-0000-000000000007', '40000000-0000-0000-0000-000000000002', 200, 0, 'DB01 Backup-Incremental', 'admin',
   '2024-03-01 15:00:00', '2024-03-01 15:00:00', '2024-03-01 15:01:00', 60, 0, 19, 0, 0, 'MEDIASRV01', 'Disk storage 0001',
   '', '', '', '', 'BEX_MEDIASRV01_00007.xml',
   0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, NULL, '', NULL, NULL, NULL,
   'b0000000-0000-0000-0000-000000000002', 'c0000000-0000-0000-0000-000000000003', '', 24, 'd0000000-0000-0000-0000-000000000004');

INSERT INTO JobHistoryDetail VALUES
  ('20000000-0000-0000-0000-000000000012', '10000000-0000-0000-0000-000000000001', 'TAPE0001', '', 'Set 1', 'FS01 Backup-Full', 1, 0, 200, 2, NULL,
   0, 0, 1073741824, 550, 1200, 80, 0, 0, 0, 0, 0, '2024-03-01 01:00:00', '2024-03-01 01:30:00', 'a0000000-0000-0000-0000-000000000001', NULL, 1,
   NULL, NULL, NULL, 0, 0, 1, '\\\\fs01\\C:'),
  -- A repeat of the detail above (same start, run, resource and size): only the higher id is kept.
  ('20000000-0000-0000-0000-000000000011', '10000000-0000-0000-0000-000000000001', 'TAPE0001', '', 'Set 1', 'FS01 Backup-Full', 1, 0, 200, 2, NULL,
   0, 0, 1073741824, 550, 1200, 80, 0, 0, 0, 0, 0, '2024-03-01 01:00:00', '2024-03-01 01:30:00', 'a0000000-0000-0000-0000-000000000001', NULL, 1,
   NULL, NULL, NULL, 0, 0, 1, '\\\\fs01\\C:'),
  ('20000000-0000-0000-0000-000000000002', '10000000-0000-0000-0000-000000000002', '', '', 'Set 1', 'DB01 Backup-Incremental', 1, 0, 200, 6, 3,
   -536836984, 0, 104857600, 10, 3, 1, 0, 0, 0, 0, 0, '2024-03-01 03:00:00', '2024-03-01 03:09:00', 'a0000000-0000-0000-0000-000000000003', 'A failure occurred querying the Writer status.', 1,
   NULL, NULL, NULL, 0, 0, 4, '\\\\db01\\E:'),
  ('20000000-0000-0000-0000-000000000003', '10000000-0000-0000-0000-000000000003', '', '', 'Set 1', 'VC01 Backup-Full', 41, 6, 200, 2, NULL,
   0, 0, 5368709120, 900, 40, 2, 0, 0, 0, 0, 0, '2024-03-01 05:00:00', '2024-03-01 05:20:00', 'a0000000-0000-0000-0000-000000000002', NULL, 1,
   NULL, NULL, NULL, 1, 2, 1, 'VMVCB::\\\\vc01\\VCGuestVm\\(DC)dc1(DC)\\vm\\web01'),
  ('20000000-0000-0000-0000-000000000004', '10000000-0000-0000-0000-000000000004', 'TAPE0001', '', 'Set 1', 'Restore 00004', 1, 0, 600, 2, NULL,
   0, 0, 5242880, 100, 10, 1, 0, 0, 0, 0, 0, '2024-03-01 12:00:00', '2024-03-01 12:05:00', 'a0000000-0000-0000-0000-000000000001', NULL, 1,
   NULL, NULL, NULL, 0, 0, 0, '\\\\fs01\\C:'),
  ('20000000-0000-0000-0000-000000000005', '10000000-0000-0000-0000-000000000005', 'TAPE0001', '', 'Set 1', 'FS01 Backup-Full', 1, 0, 200, 16, NULL,
   0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, '2024-03-01 22:00:00', '2024-03-01 23:00:00', 'a0000000-0000-0000-0000-000000000001', NULL, 1,
   NULL, NULL, NULL, 0, 0, 1, '\\\\fs01\\C:'),
  ('20000000-0000-0000-0000-000000000006', '10000000-0000-0000-0000-000000000006', 'TAPE0001', '', 'Set 1', 'FS01 Backup-Full', 1, 0, 200, 2, NULL,
   0, 0, 1073741824, 550, 1200, 80, 0, 0, 0, 0, 0, '2024-02-28 01:00:00', '2024-02-28 01:30:00', 'a0000000-0000-0000-0000-000000000001', NULL, 1,
   NULL, NULL, NULL, 0, 0, 1, '\\\\fs01\\C:'),
  ('20000000-0000-0000-0000-000000000007', '10000000-0000-0000-0000-000000000007', '', '', 'Set 1', 'DB01 Backup-Incremental', 0, 0, 200, 19, NULL,
   0, 0, 0, 0, 0, 0, 0, 0, 0, 0, 0, '2024-03-01 15:00:00', '2024-03-01 15:01:00', 'a0000000-0000-0000-0000-000000000003', NULL, 1,
   NULL, NULL, NULL, 0, 0, 4, '\\\\db01\\E:');

-- The catalog: job 1's backup set on TAPE0001.
CREATE TABLE catresource (ResourceID INT PRIMARY KEY, ResourceName VARCHAR(255), MachineName VARCHAR(255));
INSERT INTO catresource VALUES (1, '\\\\fs01\\C:', 'fs01'), (2, 'VMVCB::\\\\vc01\\VCGuestVm\\(DC)dc1(DC)\\vm\\web01', 'VMVCB::\\\\vc01\\web01');

CREATE TABLE catimage (ImageID INT PRIMARY KEY, ResourceID INT, EngineName VARCHAR(255), ImageName VARCHAR(255), ImageNumber INT, JobHistoryGuid CHAR(36));
INSERT INTO catimage VALUES
  (1, 1, 'MEDIASRV01', 'FS01 Backup-Full', 1, '10000000-0000-0000-0000-000000000001');

CREATE TABLE CatFragment (FragmentID INT PRIMARY KEY, ImageID INT, MediaID INT, FragDataSize BIGINT);
INSERT INTO CatFragment VALUES (1, 1, 1, 1073741824);
