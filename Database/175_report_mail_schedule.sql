-- E-mail/export schedules of reports and the report general settings, as the web UI (022 TormeVan: the schedule
-- dialog's SaveScheduleExport/GetEmailingSchedule, the Scheduled Report Management list, Global Settings -> Reports)
-- reaches them through the application server. Re-runnable: each procedure is dropped first, each table made only
-- when it is missing. Callers: in each section.

-- ---- e-mail schedules ----
-- A schedule is a command object of its own (zcommandobject, type 4 objectemailschedule) that mails or exports one or
-- more saved reports or a dashboard (their command objects, in order: the first is emailedobjectcommandobject_id),
-- with the e-mail blocs it adds; when it runs comes from its schedule group (zcommandobjectschedule, command type
-- BeReportGen, schedule_id a zschedulegroups row; 0 or NULL: not scheduled). Callers: 122_DAL EmailingScheduleDAL
-- (097 EmailingScheduleBLL, MailingBLL.MailScheduledObject).
CREATE TABLE IF NOT EXISTS zrfx_emailingschedule (
  commandobject_id INT NOT NULL PRIMARY KEY,
  emailedobjectcommandobject_id INT NOT NULL,
  emailingschedule_name VARCHAR(255) NULL,
  emails TEXT NULL,
  emailsSubject TEXT NULL,
  include_email_bloc_name_in_subject BOOLEAN NOT NULL DEFAULT 0,
  emailsMessage TEXT NULL,
  absoluteURI VARCHAR(2000) NULL,
  personalization_sid VARCHAR(255) NULL,
  username VARCHAR(255) NULL,
  filetypes VARCHAR(255) NULL,
  include_criteria BOOLEAN NOT NULL DEFAULT 0,
  include_report_description BOOLEAN NOT NULL DEFAULT 0,
  include_report_url BOOLEAN NOT NULL DEFAULT 0,
  email_enable INT NOT NULL DEFAULT 1,
  export_enable INT NOT NULL DEFAULT 0,
  exportprovider_enable INT NULL,
  jrvcache_enable INT NOT NULL DEFAULT 0,
  uncpath VARCHAR(1000) NULL,
  saveoption INT NOT NULL DEFAULT 0,
  altavex_export_enable BOOLEAN NOT NULL DEFAULT 0,
  altavex_savedreport_id INT NULL,
  altavex_csv BOOLEAN NULL,
  altavex_htm BOOLEAN NULL,
  zip_files_when_size_over_mb INT NOT NULL DEFAULT 0,
  combine_htm_files BOOLEAN NOT NULL DEFAULT 0,
  send_empty_report BOOLEAN NOT NULL DEFAULT 0
);

CREATE TABLE IF NOT EXISTS zrfx_emailingschedule_emailedobject (
  commandobject_id INT NOT NULL,
  emailedobjectcommandobject_id INT NOT NULL,
  commandobject_order INT NOT NULL,
  PRIMARY KEY (commandobject_id, commandobject_order)
);

CREATE TABLE IF NOT EXISTS zrfx_emailingschedule_emailbloc (
  commandobject_id INT NOT NULL,
  emailbloc_id INT NOT NULL,
  PRIMARY KEY (commandobject_id, emailbloc_id)
);

-- The dashboards mailed on a schedule: each dashboard's schedule command object (a schedule that is a dashboard's goes
-- out through the dashboard sender). Callers: 122_DAL DashboardCustomizationScheduleDAL (097 MailingBLL.MailScheduledObject).
CREATE TABLE IF NOT EXISTS zdashboardschedule (
  dashboardschedule_id INT AUTO_INCREMENT PRIMARY KEY,
  dashboardsettings_id INT NOT NULL,
  user_id_creator INT NULL,
  user_id_changer INT NULL,
  commandobject_id INT NULL
);

-- A run of a command object's command requested now (a schedule's "run now") waits in zrequests with its command
-- object; server_id 0: no backup server's.
ALTER TABLE zrequests ADD COLUMN IF NOT EXISTS commandobject_id INT NULL;

DELIMITER //

-- Saves a schedule: p_commandobject_id 0 adds one (its new command object back in p_commandobject_id), else updates
-- it. The emailed objects and blocs come as the table-valued parameters @emailedObjectCommandobjectIds and
-- @emailBlocIds (one id column, c1). errorcode 0 saved, 7 no schedule of that id.
DROP PROCEDURE IF EXISTS TorrirenUpdateEmailingSchedule //
CREATE PROCEDURE TorrirenUpdateEmailingSchedule(INOUT p_commandobject_id INT, IN p_emailedobjectcommandobject_id INT, IN p_schedule_id INT,
  IN p_emailingschedulename VARCHAR(255), IN p_emails TEXT, IN p_emailsSubject TEXT, IN p_include_email_bloc_name_in_subject INT,
  IN p_emailsMessage TEXT, IN p_absoluteURI VARCHAR(2000), IN p_personalization_sid VARCHAR(255), IN p_username VARCHAR(255),
  IN p_filetypes VARCHAR(255), IN p_include_criteria BOOLEAN, IN p_include_report_description BOOLEAN, IN p_include_report_url BOOLEAN,
  IN p_email_enable INT, IN p_export_enable INT, IN p_exportprovider_enable INT, IN p_jrvcache_enable INT, IN p_uncpath VARCHAR(1000),
  IN p_saveoption INT, IN p_altavex_export_enable BOOLEAN, IN p_altavex_savedreport_id INT, IN p_altavex_csv BOOLEAN,
  IN p_altavex_htm BOOLEAN, IN p_zip_files_when_size_over_mb INT, IN p_combine_htm_files BOOLEAN, IN p_send_empty_report BOOLEAN,
  OUT errorcode INT)
proc: BEGIN
  IF IFNULL(p_commandobject_id, 0) = 0 THEN
    INSERT INTO zcommandobject (commandobjecttype_id) VALUES (4);
    SET p_commandobject_id = LAST_INSERT_ID();
    INSERT INTO zrfx_emailingschedule (commandobject_id, emailedobjectcommandobject_id) VALUES (p_commandobject_id, p_emailedobjectcommandobject_id);
  ELSEIF NOT EXISTS (SELECT 1 FROM zrfx_emailingschedule WHERE commandobject_id = p_commandobject_id) THEN
    SET errorcode = 7;
    LEAVE proc;
  END IF;
  UPDATE zrfx_emailingschedule SET emailedobjectcommandobject_id = p_emailedobjectcommandobject_id,
         emailingschedule_name = p_emailingschedulename, emails = p_emails, emailsSubject = p_emailsSubject,
         include_email_bloc_name_in_subject = IFNULL(p_include_email_bloc_name_in_subject, 0), emailsMessage = p_emailsMessage,
         absoluteURI = p_absoluteURI, personalization_sid = p_personalization_sid, username = p_username, filetypes = p_filetypes,
         include_criteria = IFNULL(p_include_criteria, 0), include_report_description = IFNULL(p_include_report_description, 0),
         include_report_url = IFNULL(p_include_report_url, 0), email_enable = IFNULL(p_email_enable, 0),
         export_enable = IFNULL(p_export_enable, 0), exportprovider_enable = p_exportprovider_enable,
         jrvcache_enable = IFNULL(p_jrvcache_enable, 0), uncpath = p_uncpath, saveoption = IFNULL(p_saveoption, 0),
         altavex_export_enable = IFNULL(p_altavex_export_enable, 0), altavex_savedreport_id = p_altavex_savedreport_id,
         altavex_csv = p_altavex_csv, altavex_htm = p_altavex_htm, zip_files_when_size_over_mb = IFNULL(p_zip_files_when_size_over_mb, 0),
         combine_htm_files = IFNULL(p_combine_htm_files, 0), send_empty_report = IFNULL(p_send_empty_report, 0)
  WHERE commandobject_id = p_commandobject_id;

  DELETE FROM zrfx_emailingschedule_emailedobject WHERE commandobject_id = p_commandobject_id;
  SET @emailed_order = 0;
  INSERT INTO zrfx_emailingschedule_emailedobject (commandobject_id, emailedobjectcommandobject_id, commandobject_order)
  SELECT p_commandobject_id, c1, @emailed_order := @emailed_order + 1 FROM `@emailedObjectCommandobjectIds`;
  DELETE FROM zrfx_emailingschedule_emailbloc WHERE commandobject_id = p_commandobject_id;
  INSERT IGNORE INTO zrfx_emailingschedule_emailbloc (commandobject_id, emailbloc_id)
  SELECT p_commandobject_id, c1 FROM `@emailBlocIds`;

  DELETE FROM zcommandobjectschedule WHERE commandobject_id = p_commandobject_id
    AND commandtype_id = (SELECT commandtype_id FROM zcommandtypes WHERE commandtype = 'BeReportGen');
  INSERT INTO zcommandobjectschedule (commandobject_id, commandtype_id, schedule_id, scheduledyesno)
  SELECT p_commandobject_id, commandtype_id, NULLIF(p_schedule_id, 0), IF(IFNULL(p_schedule_id, 0) = 0, 'N', 'Y')
  FROM zcommandtypes WHERE commandtype = 'BeReportGen';
  SET errorcode = 0;
END //

-- A schedule's rows as EmailingSchedule reads them, one per emailed object (the first: the schedule's own row), each
-- with the report type (reportderivedtype_guid) of its saved report and the type of the emailed command object; the
-- id lists as comma-separated text, empty when there are none.
DROP PROCEDURE IF EXISTS TorrirenSelectEmailingSchedules //
CREATE PROCEDURE TorrirenSelectEmailingSchedules(IN p_commandobject_id INT, IN p_reportderivedtype_id INT, IN p_all_objects BOOLEAN)
  SELECT s.commandobject_id, s.emailedobjectcommandobject_id, IFNULL(c.commandobjecttype_id, 0) AS commandobjecttype_id,
         IFNULL(cs.schedule_id, 0) AS schedule_id,
         IFNULL((SELECT GROUP_CONCAT(b.emailbloc_id ORDER BY b.emailbloc_id) FROM zrfx_emailingschedule_emailbloc b
                 WHERE b.commandobject_id = s.commandobject_id), '') AS EmailBlocIds,
         IFNULL((SELECT GROUP_CONCAT(o.emailedobjectcommandobject_id ORDER BY o.commandobject_order) FROM zrfx_emailingschedule_emailedobject o
                 WHERE o.commandobject_id = s.commandobject_id), '') AS EmailedObjectCommandObjectIds,
         s.emailingschedule_name, s.absoluteURI, s.emails, s.emailsSubject, s.include_email_bloc_name_in_subject, s.emailsMessage,
         s.personalization_sid, s.username, s.filetypes, s.email_enable, s.export_enable, s.exportprovider_enable, s.uncpath,
         s.saveoption, s.include_criteria, s.include_report_description, s.include_report_url, s.jrvcache_enable,
         d.reportderivedtype_guid, s.altavex_export_enable, s.altavex_savedreport_id, s.altavex_csv, s.altavex_htm,
         s.zip_files_when_size_over_mb, s.combine_htm_files, s.send_empty_report
  FROM zrfx_emailingschedule s
  JOIN zrfx_emailingschedule_emailedobject eo ON eo.commandobject_id = s.commandobject_id AND (p_all_objects OR eo.commandobject_order = 1)
  LEFT JOIN zcommandobject c ON c.commandobject_id = eo.emailedobjectcommandobject_id
  LEFT JOIN zrfx_savedreport r ON r.commandobject_id = eo.emailedobjectcommandobject_id
  LEFT JOIN zrfx_reportderivedtype d ON d.reportderivedtype_id = r.reportderivedtype_id
  LEFT JOIN zcommandobjectschedule cs ON cs.commandobject_id = s.commandobject_id
        AND cs.commandtype_id = (SELECT commandtype_id FROM zcommandtypes WHERE commandtype = 'BeReportGen')
  WHERE (p_commandobject_id IS NULL OR s.commandobject_id = p_commandobject_id)
    AND (p_reportderivedtype_id IS NULL OR r.reportderivedtype_id = p_reportderivedtype_id)
  ORDER BY s.commandobject_id, eo.commandobject_order //

DROP PROCEDURE IF EXISTS TorrirenGetEmailingSchedule //
CREATE PROCEDURE TorrirenGetEmailingSchedule(IN p_commandobject_id INT)
  CALL TorrirenSelectEmailingSchedules(p_commandobject_id, NULL, 0) //

DROP PROCEDURE IF EXISTS TorrirenGetEmailingScheduleDetails //
CREATE PROCEDURE TorrirenGetEmailingScheduleDetails(IN p_commandObjectId INT)
  CALL TorrirenSelectEmailingSchedules(p_commandObjectId, NULL, 1) //

-- The schedules whose reports are of one report type.
DROP PROCEDURE IF EXISTS TorrirenGetEmailingScheduleList //
CREATE PROCEDURE TorrirenGetEmailingScheduleList(IN p_reportDerivedTypeId INT)
  CALL TorrirenSelectEmailingSchedules(NULL, p_reportDerivedTypeId, 1) //

DROP PROCEDURE IF EXISTS TorrirenDeleteEmailingSchedule //
CREATE PROCEDURE TorrirenDeleteEmailingSchedule(IN p_commandobject_id INT)
BEGIN
  DELETE FROM zrfx_emailingschedule_emailedobject WHERE commandobject_id = p_commandobject_id;
  DELETE FROM zrfx_emailingschedule_emailbloc WHERE commandobject_id = p_commandobject_id;
  DELETE FROM zcommandobjectschedule WHERE commandobject_id = p_commandobject_id;
  DELETE FROM zrfx_emailingschedule WHERE commandobject_id = p_commandobject_id;
  DELETE FROM zcommandobject WHERE commandobject_id = p_commandobject_id;
END //

-- "Run now": a pending BeReportGen request for the schedule's command object, for the data collection server that
-- runs report generation to take.
DROP PROCEDURE IF EXISTS TorrirenQueueRequestToRunScheduledReport //
CREATE PROCEDURE TorrirenQueueRequestToRunScheduledReport(IN p_commandobject_id INT)
  INSERT INTO zrequests (server_id, commandtype_id, commandobject_id, statuscode)
  SELECT 0, commandtype_id, p_commandobject_id, 3 FROM zcommandtypes WHERE commandtype = 'BeReportGen'
  AND EXISTS (SELECT 1 FROM zrfx_emailingschedule WHERE commandobject_id = p_commandobject_id) //

-- The Scheduled Report Management list: one row a schedule, with the reports it mails, its schedule group and owner.
DROP PROCEDURE IF EXISTS UmpGetScheduledReportConfigurationList //
CREATE PROCEDURE UmpGetScheduledReportConfigurationList()
  SELECT s.commandobject_id, s.emailingschedule_name,
         (SELECT GROUP_CONCAT(r.savedreport_name ORDER BY o.commandobject_order SEPARATOR ', ')
          FROM zrfx_emailingschedule_emailedobject o JOIN zrfx_savedreport r ON r.commandobject_id = o.emailedobjectcommandobject_id
          WHERE o.commandobject_id = s.commandobject_id) AS savedreport_name,
         IFNULL(g.groupname, '') AS schedule_name, s.emails, s.filetypes, s.username, s.email_enable, s.export_enable
  FROM zrfx_emailingschedule s
  LEFT JOIN zcommandobjectschedule cs ON cs.commandobject_id = s.commandobject_id
        AND cs.commandtype_id = (SELECT commandtype_id FROM zcommandtypes WHERE commandtype = 'BeReportGen')
  LEFT JOIN zschedulegroups g ON g.schedule_id = cs.schedule_id
  ORDER BY s.emailingschedule_name //

-- The default saved report of a report type for a user (not a template): the user's own private default first, else
-- the global default the user sees; no row when there is none. Caller: 122_DAL SavedReportDAL.GetDefaultSavedReportByTypeGUID
-- (the schedule dialog's GetEmailingSchedule).
DROP PROCEDURE IF EXISTS UmpGetDefaultSavedReportByTypeGUID //
CREATE PROCEDURE UmpGetDefaultSavedReportByTypeGUID(IN p_reportderivedtype_guid CHAR(36), IN p_role VARCHAR(255), IN p_user_sid VARCHAR(255))
  SELECT * FROM v_zrfx_savedreport
  WHERE reportderivedtype_guid = p_reportderivedtype_guid AND is_template = 0
    AND ((is_private_default = 1 AND owner_sid <=> p_user_sid)
         OR (is_global_default = 1 AND SavedReportVisible(owner_sid, access_settings, p_user_sid, p_role)))
  ORDER BY is_private_default DESC, savedreport_id
  LIMIT 1 //

DROP PROCEDURE IF EXISTS GetAllDashboardScheduled //
CREATE PROCEDURE GetAllDashboardScheduled()
  SELECT dashboardschedule_id, dashboardsettings_id, user_id_creator, user_id_changer, commandobject_id FROM zdashboardschedule //

-- The saved report of a command object (the reports a schedule mails); the scheduled run asks with no user.
-- Caller: 122_DAL SavedReportDAL.GetSavedReportByCommandObjectId (097 MailingBLL.MailScheduledObject).
DROP PROCEDURE IF EXISTS UmpGetSavedReportByCommandObjectId //
CREATE PROCEDURE UmpGetSavedReportByCommandObjectId(IN p_commandobject_id INT, IN p_user_sid VARCHAR(255))
  SELECT * FROM v_zrfx_savedreport WHERE commandobject_id = p_commandobject_id //

-- A schedule group by id, as UmpSelectScheduleGroupByName (140_tools.sql) reads one by name; the schedule dialog shows
-- the group of the schedule it edits. Caller: 122_DAL ScheduleGroupDAL.GetScheduleGroupById.
DROP PROCEDURE IF EXISTS UmpSelectScheduleGroupById //
CREATE PROCEDURE UmpSelectScheduleGroupById(IN p_group_id INT)
  SELECT g.schedule_id, g.groupname, g.description, g.scheduletype, g.enabledyesno, g.timezone_id, g.frequency,
         g.startminute, g.hourly, g.weekly, g.dayofmonth, g.weekdayofmonth, g.weekdayweekofmonth, g.startdatetime,
         g.`interval`, t.timezonename
  FROM zschedulegroups g LEFT JOIN ztimezone t ON t.timezone_id = g.timezone_id
  WHERE g.schedule_id = p_group_id //

-- ---- report general settings (Global Settings -> Reports) ----
-- The hour a backup day starts (zparams DateBoundaryHour, 0-23), as text. Callers: 122_DAL SLAProfileDAL
-- Get/SetBackupDayOffsetHour.
DROP PROCEDURE IF EXISTS UmpGetBackupDayOffsetHour //
CREATE PROCEDURE UmpGetBackupDayOffsetHour()
  SELECT paramvalue FROM zparams WHERE paramname = 'DateBoundaryHour' AND hostnode_id IS NULL ORDER BY zparam_id LIMIT 1 //

DROP PROCEDURE IF EXISTS UmpSetBackupDayOffsetHour //
CREATE PROCEDURE UmpSetBackupDayOffsetHour(IN p_dateBoundaryHour INT)
BEGIN
  UPDATE zparams SET paramvalue = p_dateBoundaryHour, dateupdated = CURRENT_TIMESTAMP(3)
  WHERE paramname = 'DateBoundaryHour' AND hostnode_id IS NULL;
  IF ROW_COUNT() = 0 THEN
    INSERT INTO zparams (paramname, paramvalue) VALUES ('DateBoundaryHour', p_dateBoundaryHour);
  END IF;
END //

-- The TimeZone criterion's choices (the report settings' time zones, a report's time zone criterion): each time zone by
-- id and name, those whose name is like the filter (lower case, with its wildcards). Caller: 097
-- CriteriaMetadataBLL.GetCriteriaLookupItems through the TimeZone criterion below (122_DAL CriteriaMetadataDAL).
DROP PROCEDURE IF EXISTS UmpGetTimeZoneLookupItems //
CREATE PROCEDURE UmpGetTimeZoneLookupItems(IN qualifier VARCHAR(255), IN filter VARCHAR(255))
  SELECT timezone_id AS Id, timezonename AS Name FROM ztimezone
  WHERE LOWER(timezonename) LIKE IFNULL(NULLIF(filter, ''), '%')
  ORDER BY timezone_id //

-- The view reports read their data through: "default" (the product's own) or a view of that name in the database.
-- errorcode 0 accepted, 2 no such view. Caller: 122_DAL ReportDAL.SetCustomerViewForReporting.
DROP PROCEDURE IF EXISTS UmpSetCustomViewForReporting //
CREATE PROCEDURE UmpSetCustomViewForReporting(IN p_customView VARCHAR(255), OUT errorcode INT)
  SET errorcode = IF(p_customView = 'default' OR EXISTS (SELECT 1 FROM information_schema.views
                     WHERE table_schema = DATABASE() AND table_name = p_customView), 0, 2) //

DELIMITER ;

-- The Scheduled Report Management report (SharedCommon ReportGUIDs.OperationsScheduledReportManagement) over
-- UmpGetScheduledReportConfigurationList, with the template its grid starts from (as 150_web_ui.sql's zones report).
DELETE c FROM zcommandobject c JOIN zrfx_savedreport r ON r.commandobject_id = c.commandobject_id
WHERE r.savedreport_guid = '3c2b9d41-6a0e-4f57-b8d2-7e1f5a9c0b63';
DELETE FROM zrfx_savedreport WHERE savedreport_guid = '3c2b9d41-6a0e-4f57-b8d2-7e1f5a9c0b63';
DELETE b, s FROM zrfx_reportderivedtype d JOIN zrfx_reportbasetype b ON b.reportbasetype_id = d.reportbasetype_id
JOIN zrfx_reportdataschema s ON s.reportdataschema_id = b.reportdataschema_id
WHERE d.reportderivedtype_guid = 'a7eaae8e-7f38-4b1f-b461-9b53fb186c3f';
DELETE FROM zrfx_reportderivedtype WHERE reportderivedtype_guid = 'a7eaae8e-7f38-4b1f-b461-9b53fb186c3f';
INSERT INTO zrfx_reportdataschema (reportdataschema_guid, reportdataschema_name, reportdataschema_xml) VALUES
('8e41c7d2-5b3a-4f06-9c1d-2a7b6e0f4d95', 'Scheduled Report Configurations',
 '<ReportDataSchema><DataSet><DataTable Name="ScheduledReports"><Columns><Column Name="commandobject_id" Type="int"/><Column Name="emailingschedule_name" Type="string"/><Column Name="savedreport_name" Type="string"/><Column Name="schedule_name" Type="string"/><Column Name="emails" Type="string"/><Column Name="filetypes" Type="string"/><Column Name="username" Type="string"/><Column Name="email_enable" Type="int"/><Column Name="export_enable" Type="int"/></Columns></DataTable></DataSet></ReportDataSchema>');
INSERT INTO zrfx_reportbasetype (reportbasetype_guid, reportbasetype_name, reportdataschema_id)
VALUES ('5f9a2c7e-1d84-4b3b-a6e0-c93d7b2e8f14', 'MasterDetailTabularReport', LAST_INSERT_ID());
INSERT INTO zrfx_reportderivedtype (reportderivedtype_guid, reportdisplaytype, reportbasetype_id, reportinterface, reportinterface_metadata_xml,
                                    shared_metadata_xml, relations_metadata_xml)
VALUES ('a7eaae8e-7f38-4b1f-b461-9b53fb186c3f', 'Scheduled Report Management', LAST_INSERT_ID(), 'UmpGetScheduledReportConfigurationList',
        '<ReportInterfaceMetadata/>', '<root><AdditionalSettings><ColumnsSettings sortname="emailingschedule_name" sortorder="asc">
  <Column name="emailingschedule_name" label="Name" /><Column name="savedreport_name" label="Reports" /><Column name="schedule_name" label="Schedule" />
  <Column name="emails" label="Recipients" /><Column name="filetypes" label="Formats" /><Column name="username" label="Owner" />
  <Column name="commandobject_id" hidden="true" /><Column name="email_enable" hidden="true" /><Column name="export_enable" hidden="true" />
</ColumnsSettings></AdditionalSettings></root>', '<Relations/>');
INSERT INTO zcommandobject (commandobjecttype_id) VALUES (2);
INSERT INTO zrfx_savedreport (commandobject_id, reportderivedtype_id, savedreport_name, savedreport_guid, savedreport_xml,
                              is_template, is_global_default)
SELECT LAST_INSERT_ID(), reportderivedtype_id, 'Scheduled Report Management', '3c2b9d41-6a0e-4f57-b8d2-7e1f5a9c0b63', '', 1, 1
FROM zrfx_reportderivedtype WHERE reportderivedtype_guid = 'a7eaae8e-7f38-4b1f-b461-9b53fb186c3f';

-- The TimeZone criterion: its choices come from UmpGetTimeZoneLookupItems.
DELETE FROM zrfx_criteria WHERE criteria_name = 'TimeZone';
INSERT INTO zrfx_criteria (criteria_name, criteria_type, criteria_xml) VALUES
('TimeZone', 'int', '<Criteria Name="TimeZone"><Reference><DataInterface StoredProcName="UmpGetTimeZoneLookupItems" /></Reference></Criteria>');
