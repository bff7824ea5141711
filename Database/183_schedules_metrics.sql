-- Schedule groups saved, listed and deleted (the web UI's schedule editor, Global Settings' pruning schedule, dashboard
-- schedules), the cloud metering schedules and requests (019 CydeTra, the web API's metering routes), the product
-- metrics jobs (083 SelteNor -b, -d, -t) and the ported backup log summary (129 with BackuplogUpdateSummaryRollup
-- False). Re-runnable: each procedure is dropped first, each table made only when it is missing. Callers: 122_DAL
-- ScheduleGroupDAL, ScheduleGroupViewDAL, ScheduleGroupForDisplayDAL, AwsMetering/AwsMeteringDAL, UpdateLogSummary,
-- ProductMetricsDAL (LogProductMetricsMessageDAL, ProductMetricsMaintenanceDAL, ReportExecutionDataDAL), ReportDAL.

-- The metering runs a request or a schedule starts (CydeTra is AzureMetering's tool), and their schedules: groups the
-- product names, as it names its telemetry schedule (074's UpdateProductMetricScheduleSql); daily at 01:00 GMT.
INSERT IGNORE INTO zcommandtypes (commandtype) VALUES ('AwsMetering'), ('AzureMetering');
INSERT IGNORE INTO zschedulegroups (groupname, description, timezone_id, hourly) VALUES
  ('AWS Metering', 'Daily at 01:00', 76, 2), ('Azure Metering', 'Daily at 01:00', 76, 2);

-- Product metrics: the jobs' failures (LogProductMetricsMessageDAL), the reports run (ReportExecutionDataDAL: each run
-- from start to end, action_type Common.Enums.EReportDataActionType's name) and the rollups the jobs write: report runs
-- per day and report (pmReportDataRollup, telemetry), requests per day and command type of the data collection
-- servers (ProductMetricsDbMaintenance, SelteNor -d) and backup statistics per day and backup product
-- (pmBackupProductStatisticsRollup, SelteNor -b).
CREATE TABLE IF NOT EXISTS pmmetriclog (
  metriclog_id INT AUTO_INCREMENT PRIMARY KEY,
  request_id INT NOT NULL,
  logtimestamp DATETIME(3) NOT NULL,
  message TEXT NULL
);

CREATE TABLE IF NOT EXISTS zreportdata (
  reportdata_id INT AUTO_INCREMENT PRIMARY KEY,
  start_time DATETIME(3) NOT NULL,
  end_time DATETIME(3) NULL,
  user_sid VARCHAR(255) NULL,
  reportderivedtype_guid CHAR(36) NULL,
  operation_guid CHAR(36) NULL,
  action_type VARCHAR(50) NULL,
  criteria_id INT NULL
);

CREATE TABLE IF NOT EXISTS pmreportdatarollup (
  rollupdate DATE NOT NULL,
  reportderivedtype_guid CHAR(36) NOT NULL,
  runcount INT NOT NULL,
  usercount INT NOT NULL,
  PRIMARY KEY (rollupdate, reportderivedtype_guid)
);

CREATE TABLE IF NOT EXISTS pmdcsmetrics (
  rollupdate DATE NOT NULL,
  commandtype_id INT NOT NULL,
  requestcount INT NOT NULL,
  failedcount INT NOT NULL,
  PRIMARY KEY (rollupdate, commandtype_id)
);

CREATE TABLE IF NOT EXISTS pmbackupproductstatistics (
  rollupdate DATE NOT NULL,
  product_id INT NOT NULL,
  servercount INT NOT NULL,
  clientcount INT NOT NULL,
  jobcount INT NOT NULL,
  bytecount DOUBLE NULL,
  PRIMARY KEY (rollupdate, product_id)
);

-- The rollup reports the telemetry mails (UmpGetRollupReportsInfo: those whose procedure reads a rollup, pmGet...): the
-- report runs and the backup product statistics. The second's saved report is the one whose criteria the -b and
-- -d jobs run with (ProductMetricsMaintenanceBLL), which the product ships: no criteria, hidden, everyone sees it.
DELETE c FROM zcommandobject c JOIN zrfx_savedreport r ON r.commandobject_id = c.commandobject_id
WHERE r.savedreport_guid = '062eebb9-3e52-4502-a266-53a0ab5527fe';
DELETE FROM zrfx_savedreport WHERE savedreport_guid = '062eebb9-3e52-4502-a266-53a0ab5527fe';
DELETE b, s FROM zrfx_reportderivedtype d JOIN zrfx_reportbasetype b ON b.reportbasetype_id = d.reportbasetype_id
JOIN zrfx_reportdataschema s ON s.reportdataschema_id = b.reportdataschema_id
WHERE d.reportderivedtype_guid IN ('5d0e6a4b-8c21-4f7a-9e3d-b1c4a7f20e58', 'c3a9e1d7-4b62-4f0a-8d15-7e2b9f6a0c34');
DELETE FROM zrfx_reportderivedtype WHERE reportderivedtype_guid IN ('5d0e6a4b-8c21-4f7a-9e3d-b1c4a7f20e58', 'c3a9e1d7-4b62-4f0a-8d15-7e2b9f6a0c34');
INSERT INTO zrfx_reportdataschema (reportdataschema_guid, reportdataschema_name, reportdataschema_xml) VALUES
('2b7d4e90-6a1c-4f38-b5e2-9c0d8a3f1e67', 'Report Usage Rollup',
 '<ReportDataSchema><DataSet><DataTable Name="ReportUsage"><Columns><Column Name="rollupdate" Type="datetime"/><Column Name="reportdisplaytype" Type="string"/><Column Name="runcount" Type="int"/><Column Name="usercount" Type="int"/></Columns></DataTable></DataSet></ReportDataSchema>');
INSERT INTO zrfx_reportbasetype (reportbasetype_guid, reportbasetype_name, reportdataschema_id)
VALUES ('8f1c5a3e-2d7b-4e90-a6c4-1b3e5d7f9a02', 'Report Usage Rollup', LAST_INSERT_ID());
INSERT INTO zrfx_reportderivedtype (reportderivedtype_guid, reportdisplaytype, reportbasetype_id, reportinterface, reportinterface_metadata_xml, shared_metadata_xml)
VALUES ('c3a9e1d7-4b62-4f0a-8d15-7e2b9f6a0c34', 'Report Usage Rollup', LAST_INSERT_ID(), 'pmGetReportDataRollup', '<ReportInterfaceMetadata/>',
        '<root><AdditionalSettings><ColumnsSettings><Column name="rollupdate" label="Date" /><Column name="reportdisplaytype" label="Report" />
  <Column name="runcount" label="Runs" /><Column name="usercount" label="Users" /></ColumnsSettings></AdditionalSettings></root>');
INSERT INTO zrfx_reportdataschema (reportdataschema_guid, reportdataschema_name, reportdataschema_xml) VALUES
('a4d2f6b8-1e3c-4a57-9b0d-6c8e2f4a1b93', 'Backup Product Statistics',
 '<ReportDataSchema><DataSet><DataTable Name="BackupProductStatistics"><Columns><Column Name="rollupdate" Type="datetime"/><Column Name="productname" Type="string"/><Column Name="servercount" Type="int"/><Column Name="clientcount" Type="int"/><Column Name="jobcount" Type="int"/><Column Name="bytecount" Type="double"/></Columns></DataTable></DataSet></ReportDataSchema>');
INSERT INTO zrfx_reportbasetype (reportbasetype_guid, reportbasetype_name, reportdataschema_id)
VALUES ('e7b3c9a1-5f2d-4c86-8a0e-3d9b1f7c5e24', 'Backup Product Statistics', LAST_INSERT_ID());
INSERT INTO zrfx_reportderivedtype (reportderivedtype_guid, reportdisplaytype, reportbasetype_id, reportinterface, reportinterface_metadata_xml, shared_metadata_xml)
VALUES ('5d0e6a4b-8c21-4f7a-9e3d-b1c4a7f20e58', 'Backup Product Statistics', LAST_INSERT_ID(), 'pmGetBackupProductStatistics', '<ReportInterfaceMetadata/>',
        '<root><AdditionalSettings><ColumnsSettings><Column name="rollupdate" label="Date" /><Column name="productname" label="Backup Product" />
  <Column name="servercount" label="Servers" /><Column name="clientcount" label="Clients" /><Column name="jobcount" label="Jobs" />
  <Column name="bytecount" label="Bytes" /></ColumnsSettings></AdditionalSettings></root>');
INSERT INTO zcommandobject (commandobjecttype_id) VALUES (2);
INSERT INTO zrfx_savedreport (commandobject_id, reportderivedtype_id, savedreport_name, savedreport_guid, savedreport_xml, access_settings, is_hidden)
SELECT LAST_INSERT_ID(), reportderivedtype_id, 'Backup Product Statistics', '062eebb9-3e52-4502-a266-53a0ab5527fe', '', 3, 1
FROM zrfx_reportderivedtype WHERE reportderivedtype_guid = '5d0e6a4b-8c21-4f7a-9e3d-b1c4a7f20e58';

DELIMITER //

-- ---- schedule groups ----
-- Saves a group: p_schedule_id NULL or 0 adds it (its id back in p_schedule_id), else updates that group. errorcode
-- (Common.Enums.EDBResult): 0 saved, 5 another group has that name, 7 no group of that id.
DROP PROCEDURE IF EXISTS UmpSaveScheduleGroup //
CREATE PROCEDURE UmpSaveScheduleGroup(INOUT p_schedule_id INT, IN p_groupname VARCHAR(255), IN p_description VARCHAR(1024),
  IN p_scheduletype INT, IN p_enabledyesno BOOLEAN, IN p_timezone_id INT, IN p_frequency INT, IN p_startminute INT, IN p_hourly INT,
  IN p_weekly INT, IN p_dayofmonth TINYINT UNSIGNED, IN p_weekdayofmonth INT, IN p_weekdayweekofmonth INT, IN p_startdatetime DATETIME,
  IN p_interval INT, IN userSid VARCHAR(255), OUT errorcode INT)
BEGIN
  IF EXISTS (SELECT 1 FROM zschedulegroups WHERE groupname = p_groupname AND schedule_id <> IFNULL(p_schedule_id, 0)) THEN
    SET errorcode = 5;
  ELSEIF IFNULL(p_schedule_id, 0) = 0 THEN
    INSERT INTO zschedulegroups (groupname, description, scheduletype, enabledyesno, timezone_id, frequency, startminute, hourly, weekly,
                                 dayofmonth, weekdayofmonth, weekdayweekofmonth, startdatetime, `interval`)
    VALUES (p_groupname, p_description, p_scheduletype, p_enabledyesno, p_timezone_id, p_frequency, p_startminute, p_hourly, p_weekly,
            p_dayofmonth, p_weekdayofmonth, p_weekdayweekofmonth, p_startdatetime, p_interval);
    SET p_schedule_id = LAST_INSERT_ID(), errorcode = 0;
  ELSEIF NOT EXISTS (SELECT 1 FROM zschedulegroups WHERE schedule_id = p_schedule_id) THEN
    SET errorcode = 7;
  ELSE
    UPDATE zschedulegroups SET groupname = p_groupname, description = p_description, scheduletype = p_scheduletype,
      enabledyesno = p_enabledyesno, timezone_id = p_timezone_id, frequency = p_frequency, startminute = p_startminute,
      hourly = p_hourly, weekly = p_weekly, dayofmonth = p_dayofmonth, weekdayofmonth = p_weekdayofmonth,
      weekdayweekofmonth = p_weekdayweekofmonth, startdatetime = p_startdatetime, `interval` = p_interval
    WHERE schedule_id = p_schedule_id;
    SET errorcode = 0;
  END IF;
END //

-- Deletes a group. errorcode: 0 deleted, 7 no group of that id, 11 a server's update still runs on it (zschedulecommand).
DROP PROCEDURE IF EXISTS UmpDeleteScheduleGroup //
CREATE PROCEDURE UmpDeleteScheduleGroup(IN p_schedule_id INT, IN userSid VARCHAR(255), OUT errorcode INT)
BEGIN
  IF NOT EXISTS (SELECT 1 FROM zschedulegroups WHERE schedule_id = p_schedule_id) THEN
    SET errorcode = 7;
  ELSEIF EXISTS (SELECT 1 FROM zschedulecommand WHERE schedule_id = p_schedule_id) THEN
    SET errorcode = 11;
  ELSE
    DELETE FROM zschedulegroups WHERE schedule_id = p_schedule_id;
    SET errorcode = 0;
  END IF;
END //

-- The groups by name, with their time zone's name. Groups running every few minutes (frequency 4, EScheduleFrequency
-- eInterval) only with get_short_schedule_groups; with show_unscheduled first a row "Unscheduled", schedule_id 0
-- (what a server's update or a report schedule without a group holds).
DROP PROCEDURE IF EXISTS UmpSelectScheduleGroupListByType //
CREATE PROCEDURE UmpSelectScheduleGroupListByType(IN get_short_schedule_groups BOOLEAN, IN show_unscheduled BOOLEAN)
BEGIN
  SELECT 0 AS schedule_id, 'Unscheduled' AS groupname, NULL AS description, 0 AS enabledyesno, NULL AS timezonename, 0 AS k
  FROM DUAL WHERE show_unscheduled
  UNION ALL
  SELECT g.schedule_id, g.groupname, g.description, g.enabledyesno, t.timezonename, 1
  FROM zschedulegroups g LEFT JOIN ztimezone t ON t.timezone_id = g.timezone_id
  WHERE g.frequency <> 4 OR get_short_schedule_groups
  ORDER BY k, groupname;
END //

-- The database maintenance schedule: the "Update Summary" group, which Global Settings' pruning settings edit
-- (ConfigParamBLL.GetPruningSettings).
DROP PROCEDURE IF EXISTS UmpGetDatabaseMaintenanceSchedule //
CREATE PROCEDURE UmpGetDatabaseMaintenanceSchedule()
  SELECT schedule_id FROM zschedulegroups WHERE groupname = 'Update Summary' //

-- Leaves every schedule paused (zparams PauseAllSchedules TRUE, as the web UI's pause sets it).
DROP PROCEDURE IF EXISTS UmpEnsureSchedulesPaused //
CREATE PROCEDURE UmpEnsureSchedulesPaused(OUT errorcode INT)
BEGIN
  CALL UmpUpdateConfigParam('PauseAllSchedules', 'TRUE', NULL, NULL);
  SET errorcode = 0;
END //

-- ---- metering ----
-- An install that isn't metered by that cloud turns its meter schedule off. errorcode 0.
DROP PROCEDURE IF EXISTS DisableAwsMeterSchedule //
CREATE PROCEDURE DisableAwsMeterSchedule(OUT errorcode INT)
BEGIN
  UPDATE zschedulegroups SET enabledyesno = 0, description = 'Disabled' WHERE groupname = 'AWS Metering';
  SET errorcode = 0;
END //

DROP PROCEDURE IF EXISTS DisableAzureMeterSchedule //
CREATE PROCEDURE DisableAzureMeterSchedule(OUT errorcode INT)
BEGIN
  UPDATE zschedulegroups SET enabledyesno = 0, description = 'Disabled' WHERE groupname = 'Azure Metering';
  SET errorcode = 0;
END //

-- "Run metering now": a pending request (statuscode 3) of the install's metering command, no backup server's
-- (server_id 0); its id in request_id. errorcode 0.
DROP PROCEDURE IF EXISTS ScheduleAwsMeteringRequest //
CREATE PROCEDURE ScheduleAwsMeteringRequest(OUT request_id INT, OUT errorcode INT)
BEGIN
  INSERT INTO zrequests (server_id, commandtype_id, statuscode)
  SELECT 0, commandtype_id, 3 FROM zcommandtypes WHERE commandtype = 'AwsMetering';
  SET request_id = LAST_INSERT_ID(), errorcode = 0;
END //

DROP PROCEDURE IF EXISTS ScheduleAzureMeteringRequest //
CREATE PROCEDURE ScheduleAzureMeteringRequest(OUT request_id INT, OUT errorcode INT)
BEGIN
  INSERT INTO zrequests (server_id, commandtype_id, statuscode)
  SELECT 0, commandtype_id, 3 FROM zcommandtypes WHERE commandtype = 'AzureMetering';
  SET request_id = LAST_INSERT_ID(), errorcode = 0;
END //

-- ---- backup log summary, ported form ----
-- The summary of every day of the job log (backupjobs) summed again, as UpdateBackuplogSummary (140_tools.sql) does;
-- an error reaches the caller.
DROP PROCEDURE IF EXISTS UpdateLogSummary_DelphiPort //
CREATE PROCEDURE UpdateLogSummary_DelphiPort()
  REPLACE INTO backuplogsummary (server_id, client_id, summarydate, jobcount, successcount, partialcount, failedcount,
                                 bytecount, updatedatetime)
  SELECT server_id, client_id, DATE(joblocaldatetime), COUNT(*), SUM(jobstatus = 1), SUM(jobstatus > 0 AND jobstatus < 1),
         SUM(jobstatus = 0), SUM(bytecount), NOW(3)
  FROM backupjobs
  GROUP BY server_id, client_id, DATE(joblocaldatetime) //

-- ---- product metrics ----
DROP PROCEDURE IF EXISTS pmAddMetricLog //
CREATE PROCEDURE pmAddMetricLog(IN p_request_id INT, IN p_timestamp DATETIME(3), IN p_message TEXT)
  INSERT INTO pmmetriclog (request_id, logtimestamp, message) VALUES (p_request_id, p_timestamp, p_message) //

-- A report run begins (its id back in p_reportdata_id) and ends. errorcode 0.
DROP PROCEDURE IF EXISTS UmpAddReportDataEntry //
CREATE PROCEDURE UmpAddReportDataEntry(INOUT p_reportdata_id INT, IN p_start_time DATETIME(3), IN p_user_sid VARCHAR(255),
  IN p_reportderivedtype_guid CHAR(36), IN p_operation_guid CHAR(36), IN p_action_type VARCHAR(50), IN p_criteria_id INT, OUT errorcode INT)
BEGIN
  INSERT INTO zreportdata (start_time, user_sid, reportderivedtype_guid, operation_guid, action_type, criteria_id)
  VALUES (p_start_time, p_user_sid, p_reportderivedtype_guid, p_operation_guid, p_action_type, p_criteria_id);
  SET p_reportdata_id = LAST_INSERT_ID(), errorcode = 0;
END //

DROP PROCEDURE IF EXISTS UmpSetReportDataEntryEndTime //
CREATE PROCEDURE UmpSetReportDataEntryEndTime(IN p_reportdata_id INT, IN p_end_time DATETIME(3), OUT errorcode INT)
BEGIN
  UPDATE zreportdata SET end_time = p_end_time WHERE reportdata_id = p_reportdata_id;
  SET errorcode = 0;
END //

-- The report runs summed again per day and report: the runs and the users who ran them. errorFound 0.
DROP PROCEDURE IF EXISTS pmReportDataRollup //
CREATE PROCEDURE pmReportDataRollup(OUT errorFound INT)
BEGIN
  REPLACE INTO pmreportdatarollup (rollupdate, reportderivedtype_guid, runcount, usercount)
  SELECT DATE(start_time), reportderivedtype_guid, COUNT(*), COUNT(DISTINCT user_sid)
  FROM zreportdata WHERE reportderivedtype_guid IS NOT NULL
  GROUP BY DATE(start_time), reportderivedtype_guid;
  SET errorFound = 0;
END //

-- The rollup reports (name and id) and what they show.
DROP PROCEDURE IF EXISTS UmpGetRollupReportsInfo //
CREATE PROCEDURE UmpGetRollupReportsInfo()
  SELECT reportdisplaytype AS reportderivedtype_name, reportderivedtype_id FROM zrfx_reportderivedtype
  WHERE reportinterface LIKE 'pmGet%' //

DROP PROCEDURE IF EXISTS pmGetReportDataRollup //
CREATE PROCEDURE pmGetReportDataRollup()
  SELECT r.rollupdate, IFNULL(d.reportdisplaytype, r.reportderivedtype_guid) AS reportdisplaytype, r.runcount, r.usercount
  FROM pmreportdatarollup r LEFT JOIN zrfx_reportderivedtype d ON d.reportderivedtype_guid = r.reportderivedtype_guid
  ORDER BY r.rollupdate, reportdisplaytype //

DROP PROCEDURE IF EXISTS pmGetBackupProductStatistics //
CREATE PROCEDURE pmGetBackupProductStatistics()
  SELECT s.rollupdate, p.productname, s.servercount, s.clientcount, s.jobcount, s.bytecount
  FROM pmbackupproductstatistics s LEFT JOIN backupproducts p ON p.product_id = s.product_id
  ORDER BY s.rollupdate, p.productname //

-- The data collection servers' requests summed again per day and command type: all of them and the failed ones
-- (statuscode 2). The run's requestId and maintenanceWindowHours come as #criteria.
DROP PROCEDURE IF EXISTS ProductMetricsDbMaintenance //
CREATE PROCEDURE ProductMetricsDbMaintenance()
  REPLACE INTO pmdcsmetrics (rollupdate, commandtype_id, requestcount, failedcount)
  SELECT DATE(daterequested), commandtype_id, COUNT(*), SUM(statuscode = 2)
  FROM zrequests GROUP BY DATE(daterequested), commandtype_id //

-- The job log summed again per day and backup product: the servers and clients with jobs, the jobs and their bytes.
DROP PROCEDURE IF EXISTS pmBackupProductStatisticsRollup //
CREATE PROCEDURE pmBackupProductStatisticsRollup()
  REPLACE INTO pmbackupproductstatistics (rollupdate, product_id, servercount, clientcount, jobcount, bytecount)
  SELECT DATE(b.joblocaldatetime), s.product_id, COUNT(DISTINCT b.server_id), COUNT(DISTINCT b.client_id), COUNT(*), SUM(b.bytecount)
  FROM backupjobs b JOIN servers s ON s.server_id = b.server_id
  GROUP BY DATE(b.joblocaldatetime), s.product_id //

DELIMITER ;
