-- E-mail blocs, and dashboards mailed on a schedule. An e-mail bloc is a named list of recipients (and a UNC folder)
-- for the clients of some zones: a schedule mails each of its blocs its own copy, cut down to the bloc's zones.
-- A customized dashboard (zdashboardsettings, 110) is scheduled by its user (097 ScheduleDashboardBLL): a schedule group
-- of its own, an e-mail schedule (zrfx_emailingschedule, 175) whose emailed object is a command object made for it, and
-- the link zdashboardschedule (175) with how its mails go (the bloc's name in the subject, the export provider); the
-- dashboard's blocs get their copies too. The menu's dashboards (zdashboard, 170) keep their own recipients and
-- schedule. Re-runnable. Callers: 122_DAL EmailBlocDAL, DashboardCustomizationScheduleDAL, CommandRequestObjectDAL,
-- DashboardDAL, CommandScheduleDAL, EmailingScheduleDAL (097 EmailBlocBLL, ScheduleDashboardBLL,
-- SendDashboardByEmailBLL, MailingBLL.MailScheduledObject).

CREATE TABLE IF NOT EXISTS zrfx_emailbloc (
  emailbloc_id INT AUTO_INCREMENT PRIMARY KEY,
  name VARCHAR(255) NOT NULL UNIQUE,
  emailAddresses TEXT NULL,
  uncPath VARCHAR(1000) NULL
);

CREATE TABLE IF NOT EXISTS zrfx_emailbloc_zone (
  emailbloc_id INT NOT NULL,
  zone_id INT NOT NULL,
  PRIMARY KEY (emailbloc_id, zone_id)
);

-- The blocs a scheduled customized dashboard is mailed to besides its recipients.
CREATE TABLE IF NOT EXISTS zdashboardemailbloc (
  dashboardsettings_id INT NOT NULL,
  emailbloc_id INT NOT NULL,
  PRIMARY KEY (dashboardsettings_id, emailbloc_id)
);

-- A menu dashboard's recipients are text, empty when there are none (MailingBLL splits them).
UPDATE zdashboard SET email_addresses = '' WHERE email_addresses IS NULL;
ALTER TABLE zdashboard MODIFY email_addresses TEXT NOT NULL DEFAULT '';

ALTER TABLE zdashboardschedule ADD COLUMN IF NOT EXISTS addEmailBlocNameToTheSubject BOOLEAN NOT NULL DEFAULT 0,
  ADD COLUMN IF NOT EXISTS exportProviderEnabled BOOLEAN NOT NULL DEFAULT 0;

DELIMITER //

-- ---- e-mail blocs ----

DROP VIEW IF EXISTS v_zrfx_emailbloc //
CREATE VIEW v_zrfx_emailbloc AS
  SELECT b.emailbloc_id, b.name, b.emailAddresses, b.uncPath,
         IFNULL((SELECT GROUP_CONCAT(z.zone_id ORDER BY z.zone_id) FROM zrfx_emailbloc_zone z WHERE z.emailbloc_id = b.emailbloc_id), '') AS ZoneIds
  FROM zrfx_emailbloc b //

-- Adds a bloc (emailbloc_id 0 or NULL; its id comes back in it) or updates one, with its zones (@zoneIds, c1).
-- errorcode 0 saved, 5 another bloc has the name, 7 no bloc of that id.
DROP PROCEDURE IF EXISTS UmpSaveEmailBloc //
CREATE PROCEDURE UmpSaveEmailBloc(INOUT p_emailbloc_id INT, IN p_name VARCHAR(255), IN p_emailAddresses TEXT, IN p_uncPath VARCHAR(1000),
                                  OUT errorcode INT)
proc: BEGIN
  IF EXISTS (SELECT 1 FROM zrfx_emailbloc WHERE name = p_name AND emailbloc_id <> IFNULL(p_emailbloc_id, 0)) THEN
    SET errorcode = 5;
    LEAVE proc;
  END IF;
  IF IFNULL(p_emailbloc_id, 0) = 0 THEN
    INSERT INTO zrfx_emailbloc (name, emailAddresses, uncPath) VALUES (p_name, p_emailAddresses, p_uncPath);
    SET p_emailbloc_id = LAST_INSERT_ID();
  ELSEIF NOT EXISTS (SELECT 1 FROM zrfx_emailbloc WHERE emailbloc_id = p_emailbloc_id) THEN
    SET errorcode = 7;
    LEAVE proc;
  ELSE
    UPDATE zrfx_emailbloc SET name = p_name, emailAddresses = p_emailAddresses, uncPath = p_uncPath WHERE emailbloc_id = p_emailbloc_id;
  END IF;
  DELETE FROM zrfx_emailbloc_zone WHERE emailbloc_id = p_emailbloc_id;
  INSERT IGNORE INTO zrfx_emailbloc_zone (emailbloc_id, zone_id) SELECT p_emailbloc_id, c1 FROM `@zoneIds`;
  SET errorcode = 0;
END //

DROP PROCEDURE IF EXISTS UmpGetEmailBlocById //
CREATE PROCEDURE UmpGetEmailBlocById(IN p_emailbloc_id INT)
  SELECT * FROM v_zrfx_emailbloc WHERE emailbloc_id = p_emailbloc_id //

DROP PROCEDURE IF EXISTS UmpGetEmailBlocsByIds //
CREATE PROCEDURE UmpGetEmailBlocsByIds()
  SELECT * FROM v_zrfx_emailbloc WHERE emailbloc_id IN (SELECT c1 FROM `@emailbloc_ids`) ORDER BY name //

DROP PROCEDURE IF EXISTS UmpGetEmailBlocsList //
CREATE PROCEDURE UmpGetEmailBlocsList()
  SELECT * FROM v_zrfx_emailbloc ORDER BY name //

-- Deletes the blocs (@emailbloc_ids, c1) with their zones and the schedules' and dashboards' links to them.
DROP PROCEDURE IF EXISTS UmpDeleteEmailBlocs //
CREATE PROCEDURE UmpDeleteEmailBlocs()
BEGIN
  DELETE FROM zrfx_emailingschedule_emailbloc WHERE emailbloc_id IN (SELECT c1 FROM `@emailbloc_ids`);
  DELETE FROM zdashboardemailbloc WHERE emailbloc_id IN (SELECT c1 FROM `@emailbloc_ids`);
  DELETE FROM zrfx_emailbloc_zone WHERE emailbloc_id IN (SELECT c1 FROM `@emailbloc_ids`);
  DELETE FROM zrfx_emailbloc WHERE emailbloc_id IN (SELECT c1 FROM `@emailbloc_ids`);
END //

-- The criterion EmailBlocs' choices: the blocs by id and name, those whose name is like the filter, as 240_criteria.sql's
-- lookups. Callers: 022 SelrifenUI.GetEmailBlocsList (097 CriteriaMetadataBLL.GetCriteriaLookupItems).
DROP PROCEDURE IF EXISTS UmpGetEmailBlocLookupItems //
CREATE PROCEDURE UmpGetEmailBlocLookupItems(IN qualifier VARCHAR(255), IN filter VARCHAR(255))
  SELECT emailbloc_id AS Id, name AS Name FROM zrfx_emailbloc WHERE LOWER(name) LIKE IFNULL(NULLIF(filter, ''), '%') ORDER BY name //

-- ---- command objects and the menu's dashboards ----

DROP PROCEDURE IF EXISTS CreateCommandObject //
CREATE PROCEDURE CreateCommandObject(IN p_commandobjecttype_id INT)
BEGIN
  INSERT INTO zcommandobject (commandobjecttype_id) VALUES (p_commandobjecttype_id);
  SELECT commandobject_id, commandobjecttype_id FROM zcommandobject WHERE commandobject_id = LAST_INSERT_ID();
END //

DROP PROCEDURE IF EXISTS UmpSelectDashboardById //
CREATE PROCEDURE UmpSelectDashboardById(IN p_commandobject_id INT)
  SELECT commandobject_id, dashboardname, email_addresses FROM zdashboard WHERE commandobject_id = p_commandobject_id //

-- Adds a dashboard (commandobject_id 0: a new dashboard command object, its id back) or updates its name and recipients;
-- a dashboard has its mailing's schedule row (BeReportGen, not scheduled until set), which MailingBLL then updates.
DROP PROCEDURE IF EXISTS UmpUpdateDashboard //
CREATE PROCEDURE UmpUpdateDashboard(INOUT p_commandobject_id INT, IN p_dashboardname VARCHAR(255), IN p_email_addresses TEXT)
BEGIN
  IF IFNULL(p_commandobject_id, 0) = 0 THEN
    INSERT INTO zcommandobject (commandobjecttype_id) VALUES (3);
    SET p_commandobject_id = LAST_INSERT_ID();
    INSERT INTO zdashboard (commandobject_id, dashboardname, email_addresses) VALUES (p_commandobject_id, p_dashboardname, IFNULL(p_email_addresses, ''));
  ELSE
    UPDATE zdashboard SET dashboardname = p_dashboardname, email_addresses = IFNULL(p_email_addresses, '') WHERE commandobject_id = p_commandobject_id;
  END IF;
  INSERT IGNORE INTO zcommandobjectschedule (commandobject_id, commandtype_id, schedule_id, scheduledyesno)
  SELECT p_commandobject_id, commandtype_id, NULL, 'N' FROM zcommandtypes WHERE commandtype = 'BeReportGen';
  SELECT commandobject_id, dashboardname, email_addresses FROM zdashboard WHERE commandobject_id = p_commandobject_id;
END //

-- A command object's schedule for one command type, added or replaced.
DROP PROCEDURE IF EXISTS UmpUpdateCommandSchedule //
CREATE PROCEDURE UmpUpdateCommandSchedule(IN p_commandobject_id INT, IN p_command_type VARCHAR(100), IN p_schedule_id INT,
                                          IN p_scheduledyesno BOOLEAN, IN p_priority INT, IN p_commandargs TEXT)
BEGIN
  REPLACE INTO zcommandobjectschedule (commandobject_id, commandtype_id, schedule_id, scheduledyesno, priority, commandargs)
  SELECT p_commandobject_id, commandtype_id, NULLIF(p_schedule_id, 0), IF(p_scheduledyesno, 'Y', 'N'), IFNULL(p_priority, 0), p_commandargs
  FROM zcommandtypes WHERE commandtype = p_command_type;
  CALL UmpSelectCommandSchedule(p_commandobject_id, p_command_type);
END //

-- The e-mail schedules that mail a menu dashboard (by its command object), their rows as TorrirenSelectEmailingSchedules
-- (175) gives them.
DROP PROCEDURE IF EXISTS TorrirenGetDashboardEmailingScheduleList //
CREATE PROCEDURE TorrirenGetDashboardEmailingScheduleList(IN p_commandObjectId INT)
  SELECT s.commandobject_id, s.emailedobjectcommandobject_id, 3 AS commandobjecttype_id, IFNULL(cs.schedule_id, 0) AS schedule_id,
         IFNULL((SELECT GROUP_CONCAT(b.emailbloc_id ORDER BY b.emailbloc_id) FROM zrfx_emailingschedule_emailbloc b
                 WHERE b.commandobject_id = s.commandobject_id), '') AS EmailBlocIds,
         IFNULL((SELECT GROUP_CONCAT(o.emailedobjectcommandobject_id ORDER BY o.commandobject_order) FROM zrfx_emailingschedule_emailedobject o
                 WHERE o.commandobject_id = s.commandobject_id), '') AS EmailedObjectCommandObjectIds,
         s.emailingschedule_name, s.absoluteURI, s.emails, s.emailsSubject, s.include_email_bloc_name_in_subject, s.emailsMessage,
         s.personalization_sid, s.username, s.filetypes, s.email_enable, s.export_enable, s.exportprovider_enable, s.uncpath,
         s.saveoption, s.include_criteria, s.include_report_description, s.include_report_url, s.jrvcache_enable,
         s.altavex_export_enable, s.altavex_savedreport_id, s.altavex_csv, s.altavex_htm,
         s.zip_files_when_size_over_mb, s.combine_htm_files, s.send_empty_report
  FROM zrfx_emailingschedule s
  LEFT JOIN zcommandobjectschedule cs ON cs.commandobject_id = s.commandobject_id
        AND cs.commandtype_id = (SELECT commandtype_id FROM zcommandtypes WHERE commandtype = 'BeReportGen')
  WHERE s.commandobject_id IN (SELECT commandobject_id FROM zrfx_emailingschedule_emailedobject WHERE emailedobjectcommandobject_id = p_commandObjectId)
  ORDER BY s.commandobject_id //

-- A new default UNC folder of exports: the schedules that export to the default one (zparams GlobalExportUNCPath,
-- which their save copied) export to the new one, which becomes the default.
DROP PROCEDURE IF EXISTS TorrirenUpdateDefaultUncPathForSchedule //
CREATE PROCEDURE TorrirenUpdateDefaultUncPathForSchedule(IN p_uncpath VARCHAR(1000))
BEGIN
  DECLARE v_default VARCHAR(1000) DEFAULT (SELECT paramvalue FROM zparams WHERE paramname = 'GlobalExportUNCPath' AND hostnode_id IS NULL
                                           ORDER BY zparam_id LIMIT 1);
  UPDATE zrfx_emailingschedule SET uncpath = p_uncpath WHERE uncpath <=> v_default OR IFNULL(uncpath, '') = '';
  UPDATE zparams SET paramvalue = p_uncpath, dateupdated = CURRENT_TIMESTAMP(3) WHERE paramname = 'GlobalExportUNCPath' AND hostnode_id IS NULL;
  IF ROW_COUNT() = 0 THEN
    INSERT INTO zparams (paramname, paramvalue) VALUES ('GlobalExportUNCPath', p_uncpath);
  END IF;
END //

-- ---- customized dashboards on a schedule ----

DROP PROCEDURE IF EXISTS DashboardAttachScheduled //
CREATE PROCEDURE DashboardAttachScheduled(IN p_idDashboard INT, IN p_commandobject_id INT, IN p_idUser INT,
                                          IN p_addEmailBlocNameToTheSubject BOOLEAN, IN p_exportProviderEnabled BOOLEAN)
  INSERT INTO zdashboardschedule (dashboardsettings_id, user_id_creator, user_id_changer, commandobject_id, addEmailBlocNameToTheSubject,
                                  exportProviderEnabled)
  VALUES (p_idDashboard, p_idUser, p_idUser, p_commandobject_id, IFNULL(p_addEmailBlocNameToTheSubject, 0), IFNULL(p_exportProviderEnabled, 0)) //

-- Takes the caller's (p_sid) schedule of a dashboard away: its e-mail schedule with its command objects, and the
-- schedule group made for it; the dashboard's blocs go with its last schedule.
DROP PROCEDURE IF EXISTS RemoveDashboardsScheduleInformation //
CREATE PROCEDURE RemoveDashboardsScheduleInformation(IN p_idDashboard INT, IN p_sid VARCHAR(255))
BEGIN
  DROP TEMPORARY TABLE IF EXISTS removed_schedules;
  CREATE TEMPORARY TABLE removed_schedules (commandobject_id INT PRIMARY KEY, emailed_id INT NULL, schedule_id INT NULL)
  SELECT DISTINCT d.commandobject_id, e.emailedobjectcommandobject_id AS emailed_id, cs.schedule_id
  FROM zdashboardschedule d
  LEFT JOIN zrfx_emailingschedule e ON e.commandobject_id = d.commandobject_id
  LEFT JOIN zcommandobjectschedule cs ON cs.commandobject_id = d.commandobject_id
  WHERE d.dashboardsettings_id = p_idDashboard AND d.commandobject_id IS NOT NULL
    AND d.user_id_creator <=> (SELECT user_id FROM zwebusers WHERE sid = p_sid);
  DELETE FROM zdashboardschedule WHERE dashboardsettings_id = p_idDashboard
    AND user_id_creator <=> (SELECT user_id FROM zwebusers WHERE sid = p_sid);
  DELETE FROM zrfx_emailingschedule_emailedobject WHERE commandobject_id IN (SELECT commandobject_id FROM removed_schedules);
  DELETE FROM zrfx_emailingschedule_emailbloc WHERE commandobject_id IN (SELECT commandobject_id FROM removed_schedules);
  DELETE FROM zcommandobjectschedule WHERE commandobject_id IN (SELECT commandobject_id FROM removed_schedules);
  DELETE FROM zrfx_emailingschedule WHERE commandobject_id IN (SELECT commandobject_id FROM removed_schedules);
  DELETE FROM zcommandobject WHERE commandobject_id IN (SELECT commandobject_id FROM removed_schedules)
     OR commandobject_id IN (SELECT emailed_id FROM removed_schedules);
  DELETE FROM zschedulegroups WHERE schedule_id IN (SELECT schedule_id FROM removed_schedules) AND groupname LIKE 'Dashboard-%'
    AND schedule_id NOT IN (SELECT schedule_id FROM zcommandobjectschedule WHERE schedule_id IS NOT NULL);
  IF NOT EXISTS (SELECT 1 FROM zdashboardschedule WHERE dashboardsettings_id = p_idDashboard) THEN
    DELETE FROM zdashboardemailbloc WHERE dashboardsettings_id = p_idDashboard;
  END IF;
  DROP TEMPORARY TABLE removed_schedules;
END //

DROP PROCEDURE IF EXISTS DashboardAddEmailBloc //
CREATE PROCEDURE DashboardAddEmailBloc(IN p_idDashboard INT, IN p_emailbloc_id INT)
  INSERT IGNORE INTO zdashboardemailbloc (dashboardsettings_id, emailbloc_id)
  SELECT p_idDashboard, emailbloc_id FROM zrfx_emailbloc WHERE emailbloc_id = p_emailbloc_id //

DROP PROCEDURE IF EXISTS DashboardRemoveEmailBloc //
CREATE PROCEDURE DashboardRemoveEmailBloc(IN p_idDashboard INT)
  DELETE FROM zdashboardemailbloc WHERE dashboardsettings_id = p_idDashboard //

DROP PROCEDURE IF EXISTS DashboardGetEmailBlocs //
CREATE PROCEDURE DashboardGetEmailBlocs(IN p_idDashboard INT)
  SELECT d.emailbloc_id, b.name, b.emailAddresses FROM zdashboardemailbloc d JOIN zrfx_emailbloc b ON b.emailbloc_id = d.emailbloc_id
  WHERE d.dashboardsettings_id = p_idDashboard ORDER BY b.name //

-- A dashboard's schedule by its e-mail schedule's command object: when it runs (frequency as ScheduleDashboardBLL
-- names it, the schedule group's hours, days and minute, in words in scheduleDescription), to whom, and for which
-- dashboard and user.
DROP PROCEDURE IF EXISTS GetDashboardsScheduleInformation //
CREATE PROCEDURE GetDashboardsScheduleInformation(IN p_commandObjectId INT)
  SELECT d.dashboardsettings_id AS idDashboard, s.dashboardname, u.username, e.emails, e.emailsSubject,
         d.addEmailBlocNameToTheSubject, d.exportProviderEnabled, g.schedule_id, g.timezone_id, t.timezonename,
         CASE g.frequency WHEN 0 THEN 'daily' WHEN 1 THEN 'weekly' WHEN 2 THEN 'monthly' WHEN 3 THEN 'quarterly' ELSE 'minutes' END AS frequency,
         g.startminute, g.hourly, g.weekly, g.dayofmonth,
         CONCAT(CASE g.frequency WHEN 0 THEN 'Daily' WHEN 1 THEN CONCAT('Weekly on ', ELT(FLOOR(LOG2(GREATEST(g.weekly, 1))) + 1, 'Monday',
                  'Tuesday', 'Wednesday', 'Thursday', 'Friday', 'Saturday', 'Sunday'))
                WHEN 2 THEN CONCAT('Monthly on day ', g.dayofmonth) WHEN 3 THEN CONCAT('Quarterly on day ', g.dayofmonth) ELSE 'Every' END,
                ' at ', LPAD(IF(g.frequency = 0, FLOOR(LOG2(GREATEST(g.hourly, 1))), FLOOR(g.startminute / 60)), 2, '0'), ':',
                LPAD(g.startminute MOD 60, 2, '0')) AS scheduleDescription
  FROM zdashboardschedule d
  JOIN zrfx_emailingschedule e ON e.commandobject_id = d.commandobject_id
  LEFT JOIN zdashboardsettings s ON s.dashboardsettings_id = d.dashboardsettings_id
  LEFT JOIN zwebusers u ON u.user_id = d.user_id_creator
  LEFT JOIN zcommandobjectschedule cs ON cs.commandobject_id = d.commandobject_id
        AND cs.commandtype_id = (SELECT commandtype_id FROM zcommandtypes WHERE commandtype = 'BeReportGen')
  LEFT JOIN zschedulegroups g ON g.schedule_id = cs.schedule_id
  LEFT JOIN ztimezone t ON t.timezone_id = g.timezone_id
  WHERE d.commandobject_id = p_commandObjectId //

DELIMITER ;

DELETE FROM zrfx_criteria WHERE criteria_name = 'EmailBlocs';
INSERT INTO zrfx_criteria (criteria_name, criteria_type, criteria_xml) VALUES
('EmailBlocs', 'int', '<Criteria Name="EmailBlocs"><Reference><DataInterface StoredProcName="UmpGetEmailBlocLookupItems" /></Reference></Criteria>');
