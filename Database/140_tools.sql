-- Tables and procedures the tools' jobs reach through the application server. Re-runnable.
-- Callers: 035 RenraVo (RenraVoDAL, RequestDAL), 129 PrUpdateLogsSummary (DAL UpdateLogSummary), 018 VmClientMapping
-- (VmClientMappingDAL, VmDAL), 146 DbPrune (DAL DbPrune, RenraVoDAL), 019 CydeTra (AwsMeteringDAL, LicenseDAL), and
-- CheckProductVersion before each of their jobs (ConfigParamDAL).

-- Support log captures (035): the zip of a collection's snapshot and trace files that RenraVo uploads for a request,
-- saved under zparams AutoDebugFilePath; downloaded is set when the UI fetches it, error holds a failed run's report.
CREATE TABLE IF NOT EXISTS zlogcapture (
  logcapture_id INT AUTO_INCREMENT PRIMARY KEY,
  request_id INT NOT NULL,
  logcapturefilename VARCHAR(1024) NULL,
  error TEXT NULL,
  downloaded BOOLEAN NOT NULL DEFAULT 0,
  capturedatetime DATETIME(3) NOT NULL DEFAULT CURRENT_TIMESTAMP(3),
  KEY ix_zlogcapture_request (request_id)
);

-- The command types of a support log capture request (RenraVoDAL's map of task types); the part after BoSup is the
-- update type the capture is named after.
INSERT IGNORE INTO zcommandtypes (commandtype) VALUES
  ('BoSupBackupActivity'), ('BoSupInProgressJobs'), ('BoSupMediaInventory'), ('BoSupDisasterRecovery'),
  ('BoSupSystemEvents'), ('BoSupMediaActivity'), ('BoSupPolicyUpdate'), ('BoSupCustomUpdate'), ('BoSupStorage');

-- The backup log summary (129): per backup server, client and day of the job log (backupjobs), the jobs, how many
-- succeeded, partly succeeded (jobstatus 0.5) and failed, and the bytes backed up.
CREATE TABLE IF NOT EXISTS backuplogsummary (
  server_id INT NOT NULL,
  client_id INT NOT NULL,
  summarydate DATE NOT NULL,
  jobcount INT NOT NULL,
  successcount INT NOT NULL,
  partialcount INT NOT NULL,
  failedcount INT NOT NULL,
  bytecount DOUBLE NULL,
  updatedatetime DATETIME(3) NOT NULL DEFAULT CURRENT_TIMESTAMP(3),
  PRIMARY KEY (server_id, client_id, summarydate)
);

-- Virtual machines as the inventory knows them, and the VM a backup client is (018). A backup server's
-- vm_name_match_option says how its clients' names are matched to VM names: bits 1 exact, 2 short name (before the
-- first dot), 4 the client's name starts with the VM's, 8 it ends with it (Entities.VmClientMapping.MappingOption).
CREATE TABLE IF NOT EXISTS vmachines (
  vm_id INT AUTO_INCREMENT PRIMARY KEY,
  vm_name VARCHAR(255) NOT NULL,
  server_id INT NULL,
  available BOOLEAN NOT NULL DEFAULT 1
);
ALTER TABLE clients ADD COLUMN IF NOT EXISTS vm_id INT NULL;
ALTER TABLE servers ADD COLUMN IF NOT EXISTS vm_name_match_option INT NOT NULL DEFAULT 0;

-- Schedule groups (ScheduleGroupView's columns): when a group of updates runs. DbPrune reads the "Update Summary"
-- group with the pruning settings (ConfigParamBLL.GetPruningSettings).
CREATE TABLE IF NOT EXISTS zschedulegroups (
  schedule_id INT AUTO_INCREMENT PRIMARY KEY,
  groupname VARCHAR(255) NOT NULL,
  description VARCHAR(1024) NULL,
  scheduletype INT NOT NULL DEFAULT 0,
  enabledyesno BOOLEAN NOT NULL DEFAULT 1,
  timezone_id INT NULL,
  frequency INT NOT NULL DEFAULT 0,
  startminute INT NOT NULL DEFAULT 0,
  hourly INT NOT NULL DEFAULT 0,
  weekly INT NOT NULL DEFAULT 0,
  dayofmonth TINYINT UNSIGNED NOT NULL DEFAULT 0,
  weekdayofmonth INT NOT NULL DEFAULT 0,
  weekdayweekofmonth INT NOT NULL DEFAULT 0,
  startdatetime DATETIME NULL,
  `interval` INT NOT NULL DEFAULT 0,
  UNIQUE KEY ux_zschedulegroups_name (groupname)
);

-- Each metering run's result (019 reports usage to the cloud marketplace): status is CydeTra's MeteringStatusCode
-- (0 Okay), consecutivefailures the failures since the last success, meteredkey the run's encrypted timestamp.
CREATE TABLE IF NOT EXISTS zmeteringstatus (
  meteringstatus_id INT AUTO_INCREMENT PRIMARY KEY,
  startdatetime DATETIME(3) NOT NULL,
  startdatetimelocal DATETIME(3) NOT NULL,
  request_id INT NULL,
  status INT NOT NULL,
  description TEXT NULL,
  consecutivefailures INT NOT NULL DEFAULT 0,
  meteredkey VARCHAR(1024) NULL
);

-- The count of licensed objects (backup clients) in use, as last counted (UmpUpdateLicenseUsageCount).
CREATE TABLE IF NOT EXISTS zlicenseusage (
  licenseusage_id INT AUTO_INCREMENT PRIMARY KEY,
  usagecount INT NOT NULL,
  counteddatetime DATETIME(3) NOT NULL DEFAULT CURRENT_TIMESTAMP(3)
);

DELIMITER //

-- The database's version, "major.minor.minorminor", which the application server's CheckProductVersion compares
-- (major and minor) with its own before it runs a tool's job: the id of zschemamods' row 'Database is compatible
-- with B_ version ...', as the installers write it (097_installers.sql).
DROP PROCEDURE IF EXISTS UmpGetDatabaseVersionInfo //
CREATE PROCEDURE UmpGetDatabaseVersionInfo()
BEGIN
  SELECT id AS version_string FROM zschemamods
  WHERE description LIKE 'Database is compatible with B\_ version%'
  ORDER BY moddate DESC LIMIT 1;
END //

-- A request with its command type and its data collection host (the request's own, as a SOCKS rules run's, else its
-- server's).
DROP PROCEDURE IF EXISTS UmpSelectRequestById //
CREATE PROCEDURE UmpSelectRequestById(IN p_request_id INT)
BEGIN
  SELECT r.request_id, r.statuscode, r.daterequested AS queueddatetime, r.username AS requestorname, t.commandtype,
         t.description_short, r.server_id, COALESCE(r.hostnode_id, s.hostnode_id, 0) AS hostnode_id
  FROM zrequests r
  JOIN zcommandtypes t ON t.commandtype_id = r.commandtype_id
  LEFT JOIN servers s ON s.server_id = r.server_id
  WHERE r.request_id = p_request_id;
END //

-- RenraVo's upload for a request: the saved zip (NULL when the run failed) or the failure's report; the request is
-- done (0) or failed (2).
DROP PROCEDURE IF EXISTS UpdateLogCapture //
CREATE PROCEDURE UpdateLogCapture(IN logFileName VARCHAR(1024), IN requestId INT, IN p_error TEXT)
BEGIN
  INSERT INTO zlogcapture (request_id, logcapturefilename, error) VALUES (requestId, logFileName, p_error);
  UPDATE zrequests SET statuscode = IF(p_error IS NULL, 0, 2), errormessagetext = p_error WHERE request_id = requestId;
END //

DROP PROCEDURE IF EXISTS UpdateLogCaptureDownloadStatus //
CREATE PROCEDURE UpdateLogCaptureDownloadStatus(IN logFileName VARCHAR(1024))
BEGIN
  UPDATE zlogcapture SET downloaded = 1 WHERE logcapturefilename = logFileName;
END //

-- Brings the backup log summary up to date with the job log: every day that has jobs is summed again. errorCode 0,
-- errorMessage empty on success.
DROP PROCEDURE IF EXISTS UpdateBackuplogSummary //
CREATE PROCEDURE UpdateBackuplogSummary(IN requestId INT, OUT errorCode INT, OUT errorMessage VARCHAR(255))
BEGIN
  DECLARE EXIT HANDLER FOR SQLEXCEPTION
  BEGIN
    GET DIAGNOSTICS CONDITION 1 errorCode = MYSQL_ERRNO, errorMessage = MESSAGE_TEXT;
  END;
  REPLACE INTO backuplogsummary (server_id, client_id, summarydate, jobcount, successcount, partialcount, failedcount,
                                 bytecount, updatedatetime)
  SELECT server_id, client_id, DATE(joblocaldatetime), COUNT(*), SUM(jobstatus = 1), SUM(jobstatus > 0 AND jobstatus < 1),
         SUM(jobstatus = 0), SUM(bytecount), NOW(3)
  FROM backupjobs
  GROUP BY server_id, client_id, DATE(joblocaldatetime);
  SET errorCode = 0, errorMessage = '';
END //

-- The clients with no VM yet, each with its backup server's matching option.
DROP PROCEDURE IF EXISTS GetClientNotMappedToVM //
CREATE PROCEDURE GetClientNotMappedToVM()
BEGIN
  SELECT c.client_id, c.clientfqname, IFNULL(c.vm_id, 0) AS vm_id, s.vm_name_match_option
  FROM clients c JOIN servers s ON s.server_id = c.server_id
  WHERE c.vm_id IS NULL AND s.vm_name_match_option <> 0;
END //

-- The VMs, in name order (the prefix match stops at the first name sorting after the client's).
DROP PROCEDURE IF EXISTS GetAllAvailableVMachines //
CREATE PROCEDURE GetAllAvailableVMachines()
BEGIN
  SELECT vm_id, vm_name FROM vmachines WHERE available ORDER BY vm_name;
END //

-- Sets each client's VM from the caller's temporary table #client_vm_mapping (client_id, vm_id).
DROP PROCEDURE IF EXISTS UpdateClientVmMapping //
CREATE PROCEDURE UpdateClientVmMapping()
BEGIN
  UPDATE clients c JOIN `#client_vm_mapping` m ON m.client_id = c.client_id SET c.vm_id = m.vm_id;
END //

DROP PROCEDURE IF EXISTS UmpSelectScheduleGroupByName //
CREATE PROCEDURE UmpSelectScheduleGroupByName(IN p_groupname VARCHAR(255))
BEGIN
  SELECT g.schedule_id, g.groupname, g.description, g.scheduletype, g.enabledyesno, g.timezone_id, g.frequency,
         g.startminute, g.hourly, g.weekly, g.dayofmonth, g.weekdayofmonth, g.weekdayweekofmonth, g.startdatetime,
         g.`interval`, t.timezonename
  FROM zschedulegroups g LEFT JOIN ztimezone t ON t.timezone_id = g.timezone_id
  WHERE g.groupname = p_groupname;
END //

DROP PROCEDURE IF EXISTS GetLatestAwsMeteringStatus //
CREATE PROCEDURE GetLatestAwsMeteringStatus()
BEGIN
  SELECT startdatetime AS StartDatetime, consecutivefailures AS ConsecutiveFailures, meteredkey AS LicenseKey
  FROM zmeteringstatus ORDER BY meteringstatus_id DESC LIMIT 1;
END //

DROP PROCEDURE IF EXISTS AddAwsMeteringStatus //
CREATE PROCEDURE AddAwsMeteringStatus(IN startDatetime DATETIME(3), IN startDatetimeLocal DATETIME(3), IN p_status INT,
  IN p_description TEXT, IN consecutiveFailures INT, IN meteredKey VARCHAR(1024), IN requestId INT, OUT errorcode INT)
BEGIN
  INSERT INTO zmeteringstatus (startdatetime, startdatetimelocal, request_id, status, description, consecutivefailures, meteredkey)
  VALUES (startDatetime, startDatetimeLocal, requestId, p_status, p_description, consecutiveFailures, meteredKey);
  SET errorcode = 0;
END //

DROP PROCEDURE IF EXISTS UmpUpdateLicenseUsageCount //
CREATE PROCEDURE UmpUpdateLicenseUsageCount()
BEGIN
  INSERT INTO zlicenseusage (usagecount) SELECT COUNT(*) FROM clients;
END //

DROP PROCEDURE IF EXISTS UmpGetLatestLicenseCountInfo //
CREATE PROCEDURE UmpGetLatestLicenseCountInfo()
BEGIN
  SELECT usagecount AS Count FROM zlicenseusage ORDER BY licenseusage_id DESC LIMIT 1;
END //

-- The support log captures older than retentionDays (zparams BoSupLogCaptureRetentionDays), whose files the caller
-- then deletes: returned and forgotten.
DROP PROCEDURE IF EXISTS UmpPruneLogCapture //
CREATE PROCEDURE UmpPruneLogCapture(IN retentionDays INT)
BEGIN
  CREATE OR REPLACE TEMPORARY TABLE prunedlogcapture AS
    SELECT logcapture_id, logcapturefilename FROM zlogcapture
    WHERE capturedatetime < NOW(3) - INTERVAL retentionDays DAY AND logcapturefilename IS NOT NULL;
  SELECT logcapturefilename FROM prunedlogcapture;
  DELETE FROM zlogcapture WHERE logcapture_id IN (SELECT logcapture_id FROM prunedlogcapture);
  DROP TEMPORARY TABLE prunedlogcapture;
END //

-- The database maintenance run (DbPrune): with zparams DailyLogRetentionEnabled True, the backup job log and its
-- summary lose the days older than DailyLogRetentionDays (365 when unset).
DROP PROCEDURE IF EXISTS dbMaintenance //
CREATE PROCEDURE dbMaintenance(IN requestId INT, IN maintenanceWindowHours INT)
BEGIN
  DECLARE v_days INT;
  IF (SELECT paramvalue FROM zparams WHERE paramname = 'DailyLogRetentionEnabled' AND hostnode_id IS NULL
      ORDER BY zparam_id DESC LIMIT 1) = 'True' THEN
    SET v_days = IFNULL((SELECT CAST(paramvalue AS INT) FROM zparams WHERE paramname = 'DailyLogRetentionDays'
                         AND hostnode_id IS NULL ORDER BY zparam_id DESC LIMIT 1), 365);
    DELETE FROM backupjobs WHERE joblocaldatetime < CURDATE() - INTERVAL v_days DAY;
    DELETE FROM backuplogsummary WHERE summarydate < CURDATE() - INTERVAL v_days DAY;
  END IF;
END //

DELIMITER ;
