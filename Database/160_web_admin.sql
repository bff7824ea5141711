-- What the web UI's administration screens (022 TormeVan: licence keys, settings, servers, rules and zones, roles and
-- report sets, alerts, ticketing, support tickets) reach through the application server beyond the other files.
-- Re-runnable: each procedure is dropped first, each table made only when it is missing.

DELIMITER //

-- Pauses every schedule when they run, resumes them when they are paused (the PauseAllSchedules parameter, which the
-- site reads as their state: 022 IsSchedulesPaused, ShowHidePauseAllSchedulesMessage). Returns whether the schedules
-- are paused now. Caller: 122_DAL ScheduleGroupDAL.PauseResumeAllSchedules (Scheduled Report Management's Pause/Resume,
-- 022 ModuleLicenseUtil.PauseAllSchedules).
DROP PROCEDURE IF EXISTS UmpPauseResumeSchedules //
CREATE PROCEDURE UmpPauseResumeSchedules(OUT pauseScheduleFlag BOOLEAN, OUT errorcode INT)
BEGIN
  SET pauseScheduleFlag = NOT EXISTS (SELECT 1 FROM zparams WHERE paramname = 'PauseAllSchedules' AND hostnode_id IS NULL
                                      AND UPPER(paramvalue) = 'TRUE');
  UPDATE zparams SET paramvalue = IF(pauseScheduleFlag, 'TRUE', 'FALSE') WHERE paramname = 'PauseAllSchedules' AND hostnode_id IS NULL;
  IF ROW_COUNT() = 0 AND NOT EXISTS (SELECT 1 FROM zparams WHERE paramname = 'PauseAllSchedules' AND hostnode_id IS NULL) THEN
    INSERT INTO zparams (paramname, paramvalue) VALUES ('PauseAllSchedules', IF(pauseScheduleFlag, 'TRUE', 'FALSE'));
  END IF;
  SET errorcode = 0;
END //

-- ---- rules: each rule's criteria set (the XML 097 CriteriaToXml writes), its zone criteria and the zones it assigns ----
-- Callers: 122_DAL RuleCriteriaDAL, RuleZoneCriteriaDAL, RuleZoneDAL (022's rule editor, SelrifenUI AddEditRule).
CREATE TABLE IF NOT EXISTS zrulecriteria (
  rulecriteria_id INT AUTO_INCREMENT PRIMARY KEY,
  rulecriteria_xml LONGTEXT NULL
) //

CREATE TABLE IF NOT EXISTS zrulezonecriteria (
  rule_id INT NOT NULL PRIMARY KEY,
  rulezonecriteria_xml LONGTEXT NULL
) //

CREATE TABLE IF NOT EXISTS zrulezone (
  rule_id INT NOT NULL,
  zone_id INT NOT NULL,
  PRIMARY KEY (rule_id, zone_id)
) //

DROP PROCEDURE IF EXISTS UmpAddRuleCriteria //
CREATE PROCEDURE UmpAddRuleCriteria(IN p_rulecriteria_xml LONGTEXT, OUT p_rulecriteria_id INT)
BEGIN
  INSERT INTO zrulecriteria (rulecriteria_xml) VALUES (p_rulecriteria_xml);
  SET p_rulecriteria_id = LAST_INSERT_ID();
END //

DROP PROCEDURE IF EXISTS UmpGetRuleCriteria //
CREATE PROCEDURE UmpGetRuleCriteria(IN p_rulecriteria_id INT)
BEGIN
  SELECT rulecriteria_id, rulecriteria_xml FROM zrulecriteria WHERE rulecriteria_id = p_rulecriteria_id;
END //

DROP PROCEDURE IF EXISTS UmpUpdateRuleCriteria //
CREATE PROCEDURE UmpUpdateRuleCriteria(IN p_rulecriteria_id INT, IN p_rulecriteria_xml LONGTEXT)
BEGIN
  UPDATE zrulecriteria SET rulecriteria_xml = p_rulecriteria_xml WHERE rulecriteria_id = p_rulecriteria_id;
END //

DROP PROCEDURE IF EXISTS UmpDeleteRuleCriteria //
CREATE PROCEDURE UmpDeleteRuleCriteria(IN p_rulecriteria_id INT)
BEGIN
  DELETE FROM zrulecriteria WHERE rulecriteria_id = p_rulecriteria_id;
END //

-- One zone criteria XML a rule: adding replaces the rule's earlier one.
DROP PROCEDURE IF EXISTS UmpAddRuleZoneCriteria //
CREATE PROCEDURE UmpAddRuleZoneCriteria(IN ruleId INT, IN p_rulezonecriteria_xml LONGTEXT)
BEGIN
  REPLACE INTO zrulezonecriteria (rule_id, rulezonecriteria_xml) VALUES (ruleId, p_rulezonecriteria_xml);
END //

DROP PROCEDURE IF EXISTS UmpGetRuleZoneCriteria //
CREATE PROCEDURE UmpGetRuleZoneCriteria(IN ruleId INT)
BEGIN
  SELECT rule_id, rulezonecriteria_xml FROM zrulezonecriteria WHERE rule_id = ruleId;
END //

DROP PROCEDURE IF EXISTS UmpDeleteRuleZoneCriteria //
CREATE PROCEDURE UmpDeleteRuleZoneCriteria(IN ruleId INT)
BEGIN
  DELETE FROM zrulezonecriteria WHERE rule_id = ruleId;
END //

DROP PROCEDURE IF EXISTS UmpAddRuleZone //
CREATE PROCEDURE UmpAddRuleZone(IN ruleId INT, IN zoneId INT)
BEGIN
  INSERT IGNORE INTO zrulezone (rule_id, zone_id) VALUES (ruleId, zoneId);
END //

DROP PROCEDURE IF EXISTS UmpGetRuleZones //
CREATE PROCEDURE UmpGetRuleZones(IN ruleId INT)
BEGIN
  SELECT rule_id, zone_id FROM zrulezone WHERE rule_id = ruleId;
END //

DROP PROCEDURE IF EXISTS UmpDeleteRuleZone //
CREATE PROCEDURE UmpDeleteRuleZone(IN ruleId INT)
BEGIN
  DELETE FROM zrulezone WHERE rule_id = ruleId;
END //

-- The zones a rule assigns (v_zones rows, as UmpGetZoneById). Caller: 122_DAL ZoneDAL.GetZonesByRuleId.
DROP PROCEDURE IF EXISTS UmpGetZonesByRuleId //
CREATE PROCEDURE UmpGetZonesByRuleId(IN ruleId INT)
BEGIN
  SELECT v.* FROM v_zones v JOIN zrulezone rz ON rz.zone_id = v.zone_id WHERE rz.rule_id = ruleId ORDER BY v.fqzonename;
END //

-- ---- alerts: the incident fields an alert fills in when it opens a ticket (static values or by zone type) ----
-- Callers: 122_DAL IncidentCustomFieldDAL (the alert editor, SelrifenUI SaveAlert / GetAlertConfigById).
CREATE TABLE IF NOT EXISTS zalertcustomfields (
  alertconfig_id INT NOT NULL,
  field_type VARCHAR(12) NULL,
  zonetype_id INT NULL,
  zonetype_name VARCHAR(255) NULL,
  value_to_populate VARCHAR(256) NULL,
  sn_field_label VARCHAR(256) NULL,
  sn_field_name VARCHAR(256) NULL,
  KEY ix_zalertcustomfields_alert (alertconfig_id)
) //

-- Replaces the alert's fields with the rows of the caller's temporary table #customFieldsToInsert.
DROP PROCEDURE IF EXISTS UmpSetCustomFieldAssignmentsByAlertConfig //
CREATE PROCEDURE UmpSetCustomFieldAssignmentsByAlertConfig(IN p_alertconfig_id INT)
BEGIN
  DELETE FROM zalertcustomfields WHERE alertconfig_id = p_alertconfig_id;
  INSERT INTO zalertcustomfields (alertconfig_id, field_type, zonetype_id, zonetype_name, value_to_populate, sn_field_label, sn_field_name)
  SELECT p_alertconfig_id, field_type, zonetype_id, zonetype_name, value_to_populate, sn_field_label, sn_field_name FROM `#customFieldsToInsert`;
END //

DROP PROCEDURE IF EXISTS UmpGetCustomFieldAssignmentsByAlertConfig //
CREATE PROCEDURE UmpGetCustomFieldAssignmentsByAlertConfig(IN p_alertconfig_id INT)
BEGIN
  SELECT alertconfig_id, field_type, IFNULL(zonetype_id, 0) AS zonetype_id, zonetype_name, value_to_populate, sn_field_label, sn_field_name
  FROM zalertcustomfields WHERE alertconfig_id = p_alertconfig_id;
END //

-- ---- roles and report sets of the Java report viewer (Obladex), as their add/edit wizards save them ----
-- error_code: 0 done, 5 the name is taken. Callers: 122_DAL ZRoleDAL, ZReportSetDAL (022's Obladex wizards).
CREATE TABLE IF NOT EXISTS zroles (
  role_id INT AUTO_INCREMENT PRIMARY KEY,
  rolename VARCHAR(255) NOT NULL UNIQUE,
  description VARCHAR(1024) NULL
) //

CREATE TABLE IF NOT EXISTS zreportsets (
  reportset_id INT AUTO_INCREMENT PRIMARY KEY,
  reportsetname VARCHAR(255) NOT NULL UNIQUE,
  reportsettag VARCHAR(255) NULL,
  reportsetdesc VARCHAR(1024) NULL
) //

DROP PROCEDURE IF EXISTS UmpGetAllRoles //
CREATE PROCEDURE UmpGetAllRoles()
BEGIN
  SELECT role_id, rolename, description FROM zroles ORDER BY rolename;
END //

DROP PROCEDURE IF EXISTS UmpAddRole //
CREATE PROCEDURE UmpAddRole(OUT roleId INT, IN p_roleName VARCHAR(255), IN p_description VARCHAR(1024), OUT error_code INT)
BEGIN
  IF EXISTS (SELECT 1 FROM zroles WHERE rolename = p_roleName) THEN
    SET roleId = 0, error_code = 6;
  ELSE
    INSERT INTO zroles (rolename, description) VALUES (p_roleName, p_description);
    SET roleId = LAST_INSERT_ID(), error_code = 0;
  END IF;
END //

DROP PROCEDURE IF EXISTS UmpUpdateRole //
CREATE PROCEDURE UmpUpdateRole(IN roleId INT, IN p_roleName VARCHAR(255), IN p_description VARCHAR(1024), OUT error_code INT)
BEGIN
  IF EXISTS (SELECT 1 FROM zroles WHERE rolename = p_roleName AND role_id <> roleId) THEN
    SET error_code = 6;
  ELSE
    UPDATE zroles SET rolename = p_roleName, description = p_description WHERE role_id = roleId;
    SET error_code = 0;
  END IF;
END //

DROP PROCEDURE IF EXISTS UmpGetAllReportSets //
CREATE PROCEDURE UmpGetAllReportSets()
BEGIN
  SELECT reportset_id, reportsetname, reportsettag, reportsetdesc FROM zreportsets ORDER BY reportsetname;
END //

DROP PROCEDURE IF EXISTS UmpAddReportSet //
CREATE PROCEDURE UmpAddReportSet(OUT reportSetId INT, IN p_reportSetName VARCHAR(255), IN p_description VARCHAR(1024),
                                 IN p_reportSetTag VARCHAR(255), OUT error_code INT)
BEGIN
  IF EXISTS (SELECT 1 FROM zreportsets WHERE reportsetname = p_reportSetName) THEN
    SET reportSetId = 0, error_code = 6;
  ELSE
    INSERT INTO zreportsets (reportsetname, reportsettag, reportsetdesc) VALUES (p_reportSetName, p_reportSetTag, p_description);
    SET reportSetId = LAST_INSERT_ID(), error_code = 0;
  END IF;
END //

DROP PROCEDURE IF EXISTS UmpUpdateReportSet //
CREATE PROCEDURE UmpUpdateReportSet(IN reportSetId INT, IN p_reportSetName VARCHAR(255), IN p_description VARCHAR(1024),
                                    IN p_reportSetTag VARCHAR(255), OUT error_code INT)
BEGIN
  IF EXISTS (SELECT 1 FROM zreportsets WHERE reportsetname = p_reportSetName AND reportset_id <> reportSetId) THEN
    SET error_code = 6;
  ELSE
    UPDATE zreportsets SET reportsetname = p_reportSetName, reportsettag = p_reportSetTag, reportsetdesc = p_description
    WHERE reportset_id = reportSetId;
    SET error_code = 0;
  END IF;
END //

DELIMITER ;
