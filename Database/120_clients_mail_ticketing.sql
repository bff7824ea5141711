-- What the application server's jobs on clients, zones and rules, mail and export and ticketing settings call beyond
-- the other files (machine learning needs nothing more than 070_machine_learning.sql), and the queue of client
-- mapping tasks it cancels. Re-runnable (tables CREATE ... IF NOT EXISTS, procedures dropped first).
-- Callers: 122_DAL SelrifenCmdbClientMappingDAL, RuleDAL, RuleZoneDAL, ClientDAL, ReportDAL, ReportBaseTypeDAL,
-- ImageDAL, TicketingInstanceApiDAL.

-- Client mapping tasks (CMDB and VM client mapping runs) for the command host; status 0 waiting, 1 running,
-- 2 cancelled.
CREATE TABLE IF NOT EXISTS zclientmappingtask (
  task_id INT AUTO_INCREMENT PRIMARY KEY,
  request_id INT NULL,
  status TINYINT UNSIGNED NOT NULL DEFAULT 0,
  dateadded DATETIME(3) NOT NULL DEFAULT CURRENT_TIMESTAMP(3),
  datecancelled DATETIME(3) NULL
);

DELIMITER //

-- errorcode: 0 (the waiting tasks, and with forceCancel the running one, are cancelled).
DROP PROCEDURE IF EXISTS UmpCancelClientMappingTask //
CREATE PROCEDURE UmpCancelClientMappingTask(IN forceCancel BOOLEAN, OUT errorcode INT)
BEGIN
  UPDATE zclientmappingtask SET status = 2, datecancelled = CURRENT_TIMESTAMP(3)
  WHERE status = 0 OR (status = 1 AND IFNULL(forceCancel, 0) <> 0);
  SET errorcode = 0;
END //

DELIMITER ;

-- ---- clients, the zones rules put them in ----

-- Backup clients as data collection finds them (ClientEntity's columns); rulesapplied: the rules have run on the
-- client (new clients have not).
CREATE TABLE IF NOT EXISTS clients (
  client_id INT AUTO_INCREMENT PRIMARY KEY,
  server_id INT NOT NULL,
  product_id INT NULL,
  clientfqname VARCHAR(255) NOT NULL,
  lastjobdatetime DATETIME(3) NULL,
  pricelist_id INT NULL,
  slaprofile_id INT NULL,
  owner_id INT NULL,
  rulesapplied BOOLEAN NOT NULL DEFAULT 0
);

-- The zone a client is in, per zone type; rule_id: the rule that put it there (NULL: put there by hand).
CREATE TABLE IF NOT EXISTS clientzones (
  client_id INT NOT NULL,
  zone_id INT NOT NULL,
  zonetype_id INT NOT NULL,
  rule_id INT NULL,
  PRIMARY KEY (client_id, zonetype_id, zone_id)
);

-- The zones a rule puts the clients it picks in.
CREATE TABLE IF NOT EXISTS zrulezone (
  rule_id INT NOT NULL,
  zone_id INT NOT NULL,
  PRIMARY KEY (rule_id, zone_id)
);

-- Clients chosen for the next rules run besides the new ones (ApplyRulesOnSelectedClients).
CREATE TABLE IF NOT EXISTS zselectedclientruletoprocess (
  client_id INT NOT NULL PRIMARY KEY
);

DELIMITER //

DROP PROCEDURE IF EXISTS UmpGetRuleZones //
CREATE PROCEDURE UmpGetRuleZones(IN ruleId INT)
BEGIN
  SELECT rule_id, zone_id FROM zrulezone WHERE rule_id = ruleId ORDER BY zone_id;
END //

DROP PROCEDURE IF EXISTS UmpAddRuleZone //
CREATE PROCEDURE UmpAddRuleZone(IN ruleId INT, IN zoneId INT)
BEGIN
  INSERT IGNORE INTO zrulezone (rule_id, zone_id) VALUES (ruleId, zoneId);
END //

DROP PROCEDURE IF EXISTS UmpDeleteRuleZone //
CREATE PROCEDURE UmpDeleteRuleZone(IN ruleId INT)
BEGIN
  DELETE FROM zrulezone WHERE rule_id = ruleId;
END //

-- The clients in the zones of a type, each with its zone there.
DROP PROCEDURE IF EXISTS UmpGetClientsByZoneType //
CREATE PROCEDURE UmpGetClientsByZoneType(IN p_zoneTypeName VARCHAR(255))
BEGIN
  SELECT c.client_id, c.clientfqname, z.fqzonename, s.serverfqname, c.server_id, c.lastjobdatetime,
         IFNULL(c.pricelist_id, 1) AS pricelist_id, IFNULL(c.slaprofile_id, 0) AS slaprofile_id
  FROM clients c
  JOIN clientzones cz ON cz.client_id = c.client_id
  JOIN zones z ON z.zone_id = cz.zone_id
  JOIN zonetypes t ON t.zonetype_id = z.zonetype_id
  LEFT JOIN servers s ON s.server_id = c.server_id
  WHERE t.zonetypename = p_zoneTypeName
  ORDER BY c.clientfqname;
END //

-- Runs the rules on the new clients and those chosen (all clients with p_all): each rule with zones, an owner, a price
-- list, an SLA profile or a time zone runs its saved statement (spclientsearchpattern: the T-SQL 097
-- RuleBLL.GenerateSearchClientPattern builds, INSERT INTO #selectedclient ... FROM #zclientruletoprocess_withbackup,
-- through tsql_text) to pick its clients; in each zone type where a client is in no zone, the first rule (by group,
-- then rule evaluation order) that picks it puts it in its zone of that type. Likewise the first rule that picks a
-- client and names an owner, a price list, an SLA profile (0, Unassigned, names none; the price list's is 1) or a time
-- zone (NULL names none) gives it that one where it has none (owner, SLA profile 0, price list 1, time zone NULL).
-- p_reapply first takes the clients out of the zones rules put them in, and replaces what they have with what the rules
-- give. Afterwards the clients count as processed and the choice is cleared.
DROP PROCEDURE IF EXISTS applyclientrules_run //
CREATE PROCEDURE applyclientrules_run(IN p_all BOOLEAN, IN p_reapply BOOLEAN)
BEGIN
  DECLARE v_done BOOLEAN DEFAULT 0;
  DECLARE v_rule INT;
  DECLARE v_sql LONGTEXT;
  DECLARE rules CURSOR FOR
    SELECT r.rule_id, r.spclientsearchpattern FROM zrule r
    WHERE r.spclientsearchpattern <> '' AND (EXISTS (SELECT 1 FROM zrulezone rz WHERE rz.rule_id = r.rule_id)
      OR IFNULL(r.owner_id, 0) <> 0 OR IFNULL(r.pricelist_id, 1) <> 1 OR IFNULL(r.slaprofile_id, 0) <> 0 OR r.timezone_id IS NOT NULL);
  DECLARE CONTINUE HANDLER FOR NOT FOUND SET v_done = 1;
  CREATE OR REPLACE TEMPORARY TABLE `#zclientruletoprocess_withbackup` AS
    SELECT c.client_id FROM clients c
    WHERE p_all OR c.rulesapplied = 0 OR c.client_id IN (SELECT client_id FROM zselectedclientruletoprocess);
  CREATE OR REPLACE TEMPORARY TABLE `#selectedclient` (client_id INT);
  CREATE OR REPLACE TEMPORARY TABLE ruleclients (rule_id INT, client_id INT);
  IF p_reapply THEN
    DELETE FROM clientzones WHERE rule_id IS NOT NULL AND client_id IN (SELECT client_id FROM `#zclientruletoprocess_withbackup`);
  END IF;
  OPEN rules;
  run_rules: LOOP
    FETCH rules INTO v_rule, v_sql;
    IF v_done THEN LEAVE run_rules; END IF;
    DELETE FROM `#selectedclient`;
    SET @applyclientrules_sql = tsql_text(v_sql);
    PREPARE applyclientrules_stmt FROM @applyclientrules_sql;
    EXECUTE applyclientrules_stmt;
    DEALLOCATE PREPARE applyclientrules_stmt;
    INSERT INTO ruleclients SELECT DISTINCT v_rule, client_id FROM `#selectedclient`;
  END LOOP;
  CLOSE rules;
  INSERT INTO clientzones (client_id, zone_id, zonetype_id, rule_id)
  SELECT client_id, zone_id, zonetype_id, rule_id FROM (
    SELECT rc.client_id, z.zone_id, z.zonetype_id, r.rule_id,
           ROW_NUMBER() OVER (PARTITION BY rc.client_id, z.zonetype_id ORDER BY g.group_evaluationorder, r.evaluationorder, z.zone_id) AS rn
    FROM ruleclients rc
    JOIN zrule r ON r.rule_id = rc.rule_id
    JOIN zrulegroup g ON g.group_id = r.group_id
    JOIN zrulezone rz ON rz.rule_id = r.rule_id
    JOIN zones z ON z.zone_id = rz.zone_id
    WHERE NOT EXISTS (SELECT 1 FROM clientzones cz WHERE cz.client_id = rc.client_id AND cz.zonetype_id = z.zonetype_id)
  ) picked
  WHERE rn = 1;
  UPDATE clients c JOIN (
    SELECT DISTINCT rc.client_id,
      FIRST_VALUE(NULLIF(r.owner_id, 0)) OVER (PARTITION BY rc.client_id ORDER BY NULLIF(r.owner_id, 0) IS NULL, g.group_evaluationorder, r.evaluationorder) AS owner_id,
      FIRST_VALUE(NULLIF(r.pricelist_id, 1)) OVER (PARTITION BY rc.client_id ORDER BY NULLIF(r.pricelist_id, 1) IS NULL, g.group_evaluationorder, r.evaluationorder) AS pricelist_id,
      FIRST_VALUE(NULLIF(r.slaprofile_id, 0)) OVER (PARTITION BY rc.client_id ORDER BY NULLIF(r.slaprofile_id, 0) IS NULL, g.group_evaluationorder, r.evaluationorder) AS slaprofile_id,
      FIRST_VALUE(r.timezone_id) OVER (PARTITION BY rc.client_id ORDER BY r.timezone_id IS NULL, g.group_evaluationorder, r.evaluationorder) AS timezone_id
    FROM ruleclients rc
    JOIN zrule r ON r.rule_id = rc.rule_id
    JOIN zrulegroup g ON g.group_id = r.group_id
  ) given ON given.client_id = c.client_id
  SET c.owner_id = IF(p_reapply OR IFNULL(c.owner_id, 0) = 0, IFNULL(given.owner_id, c.owner_id), c.owner_id),
      c.pricelist_id = IF(p_reapply OR IFNULL(c.pricelist_id, 1) = 1, IFNULL(given.pricelist_id, c.pricelist_id), c.pricelist_id),
      c.slaprofile_id = IF(p_reapply OR IFNULL(c.slaprofile_id, 0) = 0, IFNULL(given.slaprofile_id, c.slaprofile_id), c.slaprofile_id),
      c.timezone_id = IF(p_reapply OR c.timezone_id IS NULL, IFNULL(given.timezone_id, c.timezone_id), c.timezone_id);
  UPDATE clients SET rulesapplied = 1 WHERE client_id IN (SELECT client_id FROM `#zclientruletoprocess_withbackup`);
  DELETE FROM zselectedclientruletoprocess WHERE client_id IN (SELECT client_id FROM `#zclientruletoprocess_withbackup`);
  DROP TEMPORARY TABLE `#zclientruletoprocess_withbackup`, `#selectedclient`, ruleclients;
END //

-- Rules.exe -incr, -incrAll, -reapply and -reapplyAll (RuleDAL through LaunchRulesForExe).
DROP PROCEDURE IF EXISTS applyclientrulesincremental //
CREATE PROCEDURE applyclientrulesincremental() BEGIN CALL applyclientrules_run(0, 0); END //

DROP PROCEDURE IF EXISTS applyclientrulesfull //
CREATE PROCEDURE applyclientrulesfull() BEGIN CALL applyclientrules_run(1, 0); END //

DROP PROCEDURE IF EXISTS reapplyclientrules //
CREATE PROCEDURE reapplyclientrules() BEGIN CALL applyclientrules_run(0, 1); END //

DROP PROCEDURE IF EXISTS reapplyclientrulesfull //
CREATE PROCEDURE reapplyclientrulesfull() BEGIN CALL applyclientrules_run(1, 1); END //

DELIMITER ;

-- ---- mail and export ----
-- Callers: 122_DAL ReportDAL (GetErrorSets, GetReportDerivedTypes, the report stream), ReportBaseTypeDAL, ImageDAL.

-- The names of the error bits of a backup job's error set (errorset_id: the bit's index), which exported reports
-- name for a job.
CREATE TABLE IF NOT EXISTS zerrorsets (
  errorset_id INT NOT NULL PRIMARY KEY,
  errorsetname VARCHAR(255) NOT NULL
);

-- Images the product shows and puts in mails and exports (e.g. ExportLogo), as base64 text; factory_default: the
-- image as shipped, which a custom one (factory_default 0) replaces.
CREATE TABLE IF NOT EXISTS zimages (
  name VARCHAR(255) NOT NULL,
  factory_default BOOLEAN NOT NULL DEFAULT 0,
  base64_file LONGTEXT NOT NULL,
  PRIMARY KEY (name, factory_default)
);

DELIMITER //

DROP PROCEDURE IF EXISTS UmpGetErrorSets //
CREATE PROCEDURE UmpGetErrorSets()
BEGIN
  SELECT errorset_id, errorsetname FROM zerrorsets ORDER BY errorset_id;
END //

-- An image: the shipped one with p_factory_default, else the custom one if there is one, else the shipped one.
DROP PROCEDURE IF EXISTS GetImage //
CREATE PROCEDURE GetImage(IN p_name VARCHAR(255), IN p_factory_default BOOLEAN)
BEGIN
  SELECT base64_file FROM zimages
  WHERE name = p_name AND (factory_default = 1 OR NOT IFNULL(p_factory_default, 0))
  ORDER BY factory_default LIMIT 1;
END //

-- Every report (derived report type), as UmpSelectReportDerivedTypeById gives one.
DROP PROCEDURE IF EXISTS UmpSelectReportDerivedTypes //
CREATE PROCEDURE UmpSelectReportDerivedTypes()
BEGIN
  SELECT reportderivedtype_id, reportderivedtype_guid, reportdisplaytype, reportbasetype_id, reportinterface, reportinterface_metadata_xml,
         shared_metadata_xml, fullview_metadata_xml, dashview_metadata_xml, relations_metadata_xml, reportcacheinterface
  FROM zrfx_reportderivedtype ORDER BY reportdisplaytype;
END //

-- Every report base type with its data schema, as UmpSelectReportBaseTypeById gives one.
DROP PROCEDURE IF EXISTS UmpSelectReportBaseTypes //
CREATE PROCEDURE UmpSelectReportBaseTypes()
BEGIN
  SELECT b.reportbasetype_id, b.reportbasetype_guid, b.reportbasetype_name, s.reportdataschema_guid, s.reportdataschema_name, s.reportdataschema_xml
  FROM zrfx_reportbasetype b LEFT JOIN zrfx_reportdataschema s ON s.reportdataschema_id = b.reportdataschema_id
  ORDER BY b.reportbasetype_id;
END //

-- Runs a report's procedure (its reportinterface), which reads the caller's #criteria: the report stream that mailing
-- and export read (EXEC UmpRunReport "<procedure>").
DROP PROCEDURE IF EXISTS UmpRunReport //
CREATE PROCEDURE UmpRunReport(IN reportInterface VARCHAR(255))
BEGIN
  SET @umprunreport_sql = CONCAT('CALL `', REPLACE(reportInterface, '`', ''), '`()');
  PREPARE umprunreport_stmt FROM @umprunreport_sql;
  EXECUTE umprunreport_stmt;
  DEALLOCATE PREPARE umprunreport_stmt;
END //

DELIMITER ;

-- ---- ticketing settings ----
-- Callers: 122_DAL TicketingInstanceApiDAL.

-- Ticketing instances: the ticketing systems (typeintegration_ticketingsystem) the product opens incidents in, with
-- their logins and incident rules; instance_status 'Active' until deleted ('Deleted').
CREATE TABLE IF NOT EXISTS zticket_instance_api_connection (
  snow_instance_api_connection_id INT AUTO_INCREMENT PRIMARY KEY,
  instance_name VARCHAR(255) NULL,
  display_name VARCHAR(255) NULL,
  user_name VARCHAR(255) NULL,
  user_name_open_incident VARCHAR(255) NULL,
  typeintegration_id INT NULL,
  sn_table_name VARCHAR(255) NULL,
  password TEXT NULL,
  user_sys_id VARCHAR(255) NULL,
  user_sys_id_open_incident VARCHAR(255) NULL,
  default_impact INT NULL,
  default_urgency INT NULL,
  failure_threshold INT NULL,
  default_primary_affected_service VARCHAR(255) NULL,
  is_https BOOLEAN NULL,
  is_oauth BOOLEAN NULL,
  port_number INT NULL,
  api_port_number INT NULL,
  company_name VARCHAR(255) NULL,
  company_id VARCHAR(255) NULL,
  client_Id VARCHAR(255) NULL,
  public_key TEXT NULL,
  private_key TEXT NULL,
  state_openincident VARCHAR(255) NULL,
  state_closeincident VARCHAR(255) NULL,
  resolution_code VARCHAR(255) NULL,
  resolution_note VARCHAR(255) NULL,
  custom_endpoint TEXT NULL,
  description_fieldname VARCHAR(255) NULL,
  allow_closeincident BOOLEAN NULL,
  condition_closeincident INT NULL,
  stateslist_allowcloseincident TEXT NULL,
  success_backupdays_closeincident INT NULL,
  success_backuphours_closeincident INT NULL,
  maxnum_failures_detail INT NULL,
  sync_withIncidentSystem INT NULL,
  selrifen_id_fieldname VARCHAR(255) NULL,
  selrifen_id_prefix VARCHAR(255) NULL,
  states_codes TEXT NULL,
  close_codes TEXT NULL,
  tablename_schema TEXT NULL,
  resolution_fields TEXT NULL,
  retryRequest INT NULL,
  retryInterval INT NULL,
  UTCTimeZone BOOLEAN NULL,
  custom_endlinecharacter VARCHAR(255) NULL,
  security_protocol INT NULL,
  use_proxyserver INT NULL,
  proxyserver_host VARCHAR(255) NULL,
  proxyserver_port VARCHAR(255) NULL,
  instance_status VARCHAR(20) NOT NULL DEFAULT 'Active',
  last_check_datetime_utc DATETIME(3) NULL
);

DELIMITER //

-- errorcode: 0 added (its id in instance_id).
DROP PROCEDURE IF EXISTS AddTicketingInstance //
CREATE PROCEDURE AddTicketingInstance(
  IN p_instance_name TEXT, IN p_display_name TEXT, IN p_user_name TEXT, IN p_user_name_open_incident TEXT,
  IN p_typeintegration_id INT, IN p_sn_table_name TEXT, IN p_password TEXT, IN p_user_sys_id TEXT,
  IN p_user_sys_id_open_incident TEXT, IN p_default_impact INT, IN p_default_urgency INT,
  IN p_failure_threshold INT, IN p_primary_affected_service TEXT, IN p_is_https BOOLEAN, IN p_is_oauth BOOLEAN,
  IN p_port_number INT, IN p_api_port_number INT, IN p_company_name TEXT, IN p_company_id TEXT, IN p_client_Id TEXT,
  IN p_public_key TEXT, IN p_private_key TEXT, IN p_state_openincident TEXT, IN p_state_closeincident TEXT,
  IN p_resolution_code TEXT, IN p_resolution_note TEXT, IN p_custom_endpoint TEXT, IN p_description_fieldname TEXT,
  IN p_allow_closeincident BOOLEAN, IN p_condition_closeincident INT, IN p_stateslist_allowcloseincident TEXT,
  IN p_success_backupdays_closeincident INT, IN p_success_backuphours_closeincident INT,
  IN p_maxnum_failures_detail INT, IN p_sync_withIncidentSystem INT, IN p_selrifen_id_fieldname TEXT,
  IN p_selrifen_id_prefix TEXT, IN p_state_codes TEXT, IN p_close_codes TEXT, IN p_tablename_schema TEXT,
  IN p_resolution_fields TEXT, IN p_retryRequest INT, IN p_retryInterval INT, IN p_UTCTimeZone BOOLEAN,
  IN p_custom_endlinecharacter TEXT, IN p_security_protocol INT, IN p_use_proxyserver INT,
  IN p_proxyserver_host TEXT, IN p_proxyserver_port TEXT, OUT p_instance_id INT, OUT p_errorcode INT)
BEGIN
  INSERT INTO zticket_instance_api_connection (
    instance_name, display_name, user_name, user_name_open_incident, typeintegration_id, sn_table_name, password,
    user_sys_id, user_sys_id_open_incident, default_impact, default_urgency, failure_threshold,
    default_primary_affected_service, is_https, is_oauth, port_number, api_port_number, company_name, company_id,
    client_Id, public_key, private_key, state_openincident, state_closeincident, resolution_code, resolution_note,
    custom_endpoint, description_fieldname, allow_closeincident, condition_closeincident,
    stateslist_allowcloseincident, success_backupdays_closeincident, success_backuphours_closeincident,
    maxnum_failures_detail, sync_withIncidentSystem, selrifen_id_fieldname, selrifen_id_prefix, states_codes,
    close_codes, tablename_schema, resolution_fields, retryRequest, retryInterval, UTCTimeZone,
    custom_endlinecharacter, security_protocol, use_proxyserver, proxyserver_host, proxyserver_port)
  VALUES (
    p_instance_name, p_display_name, p_user_name, p_user_name_open_incident, p_typeintegration_id, p_sn_table_name,
    p_password, p_user_sys_id, p_user_sys_id_open_incident, p_default_impact, p_default_urgency,
    p_failure_threshold, p_primary_affected_service, p_is_https, p_is_oauth, p_port_number, p_api_port_number,
    p_company_name, p_company_id, p_client_Id, p_public_key, p_private_key, p_state_openincident,
    p_state_closeincident, p_resolution_code, p_resolution_note, p_custom_endpoint, p_description_fieldname,
    p_allow_closeincident, p_condition_closeincident, p_stateslist_allowcloseincident,
    p_success_backupdays_closeincident, p_success_backuphours_closeincident, p_maxnum_failures_detail,
    p_sync_withIncidentSystem, p_selrifen_id_fieldname, p_selrifen_id_prefix, p_state_codes, p_close_codes,
    p_tablename_schema, p_resolution_fields, p_retryRequest, p_retryInterval, p_UTCTimeZone,
    p_custom_endlinecharacter, p_security_protocol, p_use_proxyserver, p_proxyserver_host, p_proxyserver_port);
  SET p_instance_id = LAST_INSERT_ID();
  SET p_errorcode = 0;
END //

-- errorcode: 0 saved, 7 no such instance.
DROP PROCEDURE IF EXISTS UpdateTicketingInstance //
CREATE PROCEDURE UpdateTicketingInstance(
  IN p_snowinstance_id INT, IN p_instance_name TEXT, IN p_display_name TEXT, IN p_typeintegration_id INT,
  IN p_sn_table_name TEXT, IN p_user_name TEXT, IN p_user_name_open_incident TEXT, IN p_password TEXT,
  IN p_user_sys_id TEXT, IN p_user_sys_id_open_incident TEXT, IN p_default_impact INT, IN p_default_urgency INT,
  IN p_failure_threshold INT, IN p_primary_affected_service TEXT, IN p_is_https BOOLEAN, IN p_is_oauth BOOLEAN,
  IN p_port_number INT, IN p_api_port_number INT, IN p_company_name TEXT, IN p_company_id TEXT, IN p_client_Id TEXT,
  IN p_public_key TEXT, IN p_private_key TEXT, IN p_state_openincident TEXT, IN p_state_closeincident TEXT,
  IN p_resolution_code TEXT, IN p_resolution_note TEXT, IN p_custom_endpoint TEXT, IN p_description_fieldname TEXT,
  IN p_allow_closeincident BOOLEAN, IN p_condition_closeincident INT, IN p_stateslist_allowcloseincident TEXT,
  IN p_success_backupdays_closeincident INT, IN p_success_backuphours_closeincident INT,
  IN p_maxnum_failures_detail INT, IN p_sync_withIncidentSystem INT, IN p_selrifen_id_fieldname TEXT,
  IN p_selrifen_id_prefix TEXT, IN p_state_codes TEXT, IN p_close_codes TEXT, IN p_tablename_schema TEXT,
  IN p_resolution_fields TEXT, IN p_retryRequest INT, IN p_retryInterval INT, IN p_UTCTimeZone BOOLEAN,
  IN p_custom_endlinecharacter TEXT, IN p_security_protocol INT, IN p_use_proxyserver INT,
  IN p_proxyserver_host TEXT, IN p_proxyserver_port TEXT, OUT p_errorcode INT)
BEGIN
  IF NOT EXISTS (SELECT 1 FROM zticket_instance_api_connection WHERE snow_instance_api_connection_id = p_snowinstance_id) THEN
    SET p_errorcode = 7;
  ELSE
    UPDATE zticket_instance_api_connection SET
      instance_name = p_instance_name, display_name = p_display_name, typeintegration_id = p_typeintegration_id,
      sn_table_name = p_sn_table_name, user_name = p_user_name, user_name_open_incident = p_user_name_open_incident,
      password = p_password, user_sys_id = p_user_sys_id, user_sys_id_open_incident = p_user_sys_id_open_incident,
      default_impact = p_default_impact, default_urgency = p_default_urgency,
      failure_threshold = p_failure_threshold, default_primary_affected_service = p_primary_affected_service,
      is_https = p_is_https, is_oauth = p_is_oauth, port_number = p_port_number,
      api_port_number = p_api_port_number, company_name = p_company_name, company_id = p_company_id,
      client_Id = p_client_Id, public_key = p_public_key, private_key = p_private_key,
      state_openincident = p_state_openincident, state_closeincident = p_state_closeincident,
      resolution_code = p_resolution_code, resolution_note = p_resolution_note, custom_endpoint = p_custom_endpoint,
      description_fieldname = p_description_fieldname, allow_closeincident = p_allow_closeincident,
      condition_closeincident = p_condition_closeincident,
      stateslist_allowcloseincident = p_stateslist_allowcloseincident,
      success_backupdays_closeincident = p_success_backupdays_closeincident,
      success_backuphours_closeincident = p_success_backuphours_closeincident,
      maxnum_failures_detail = p_maxnum_failures_detail, sync_withIncidentSystem = p_sync_withIncidentSystem,
      selrifen_id_fieldname = p_selrifen_id_fieldname, selrifen_id_prefix = p_selrifen_id_prefix,
      states_codes = p_state_codes, close_codes = p_close_codes, tablename_schema = p_tablename_schema,
      resolution_fields = p_resolution_fields, retryRequest = p_retryRequest, retryInterval = p_retryInterval,
      UTCTimeZone = p_UTCTimeZone, custom_endlinecharacter = p_custom_endlinecharacter,
      security_protocol = p_security_protocol, use_proxyserver = p_use_proxyserver,
      proxyserver_host = p_proxyserver_host, proxyserver_port = p_proxyserver_port
    WHERE snow_instance_api_connection_id = p_snowinstance_id;
    SET p_errorcode = 0;
  END IF;
END //

DROP PROCEDURE IF EXISTS GetTicketingInstanceById //
CREATE PROCEDURE GetTicketingInstanceById(IN p_snowinstance_id INT)
BEGIN
  SELECT * FROM zticket_instance_api_connection WHERE snow_instance_api_connection_id = p_snowinstance_id;
END //

DROP PROCEDURE IF EXISTS GetAllActiveTicketingInstances //
CREATE PROCEDURE GetAllActiveTicketingInstances()
BEGIN
  SELECT * FROM zticket_instance_api_connection WHERE instance_status = 'Active' ORDER BY display_name;
END //

DELIMITER ;
