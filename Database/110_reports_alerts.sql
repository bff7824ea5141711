-- Reports, saved reports, dashboards and alerts as the application server (156 over BLL 097 and DAL 122) reads and
-- writes them. Re-runnable: each table and procedure is dropped first (the rows go with them). Callers: in each section.

-- ---- report definitions ----
-- A report base type names the data schema its reports fill (<ReportDataSchema><DataSet><DataTable Name=".."><Columns>
-- <Column Name=".." Type="string|int|int64|float|datetime|bool"/>...); a derived report type (a report) names the
-- procedure that returns its rows (reportinterface), which reads the caller's criteria from #criteria.
-- Callers: 122_DAL ReportDAL, ReportBaseTypeDAL, CriteriaMetadataDAL (report batches).
DROP TABLE IF EXISTS zrfx_reportderivedtype;
DROP TABLE IF EXISTS zrfx_reportbasetype;
DROP TABLE IF EXISTS zrfx_reportdataschema;

CREATE TABLE zrfx_reportdataschema (
  reportdataschema_id INT AUTO_INCREMENT PRIMARY KEY,
  reportdataschema_guid CHAR(36) NOT NULL,
  reportdataschema_name VARCHAR(255) NOT NULL,
  reportdataschema_xml LONGTEXT NULL
);

CREATE TABLE zrfx_reportbasetype (
  reportbasetype_id INT AUTO_INCREMENT PRIMARY KEY,
  reportbasetype_guid CHAR(36) NOT NULL,
  reportbasetype_name VARCHAR(255) NOT NULL,
  reportdataschema_id INT NULL
);

CREATE TABLE zrfx_reportderivedtype (
  reportderivedtype_id INT AUTO_INCREMENT PRIMARY KEY,
  reportderivedtype_guid CHAR(36) NOT NULL,
  reportdisplaytype VARCHAR(255) NOT NULL,
  reportbasetype_id INT NOT NULL,
  reportinterface TEXT NOT NULL,
  reportinterface_metadata_xml LONGTEXT NOT NULL,
  shared_metadata_xml LONGTEXT NULL,
  fullview_metadata_xml LONGTEXT NULL,
  dashview_metadata_xml LONGTEXT NULL,
  relations_metadata_xml LONGTEXT NULL,
  reportcacheinterface VARCHAR(255) NULL,
  isstoragereport BOOLEAN NOT NULL DEFAULT 0
);

-- The custom report base type (its reports carry their own SQL; CustomTabular: 022 BaseMonitor shows them as grids),
-- which ReportBaseTypeDAL looks up by this GUID, and the
-- zones administration report (the web API reads the zones from it by its GUID): one row a zone type (zone_id 0) and
-- one a zone, as a tree (id, parent, level, isLeaf); it takes the Zones criterion (shared metadata, as ReportBLL.HasCriteria
-- reads it).
INSERT INTO zrfx_reportbasetype (reportbasetype_guid, reportbasetype_name) VALUES ('70990690-3b50-478e-af4c-dd7e5e390e3b', 'CustomTabular');
INSERT INTO zrfx_reportdataschema (reportdataschema_guid, reportdataschema_name, reportdataschema_xml) VALUES
('5d0f3a52-8f0e-4c55-9a4e-2b1b9e0c7a10', 'Zones',
 '<ReportDataSchema><DataSet><DataTable Name="Zones"><Columns><Column Name="id" Type="string"/><Column Name="zone_id" Type="int"/><Column Name="leaf" Type="int"/><Column Name="level" Type="int"/><Column Name="zonename" Type="string"/><Column Name="fqzonename" Type="string"/><Column Name="zonedesc" Type="string"/><Column Name="zonetype_id" Type="int"/><Column Name="zonenamehide" Type="string"/><Column Name="zoneparent_id" Type="int"/><Column Name="zonetypename" Type="string"/><Column Name="sfqzonename" Type="string"/><Column Name="zonetypeCardinality" Type="int"/><Column Name="clientcount" Type="int"/><Column Name="expanded" Type="string"/><Column Name="loaded" Type="string"/><Column Name="parent" Type="string"/><Column Name="isLeaf" Type="string"/></Columns></DataTable></DataSet></ReportDataSchema>');
INSERT INTO zrfx_reportbasetype (reportbasetype_guid, reportbasetype_name, reportdataschema_id)
VALUES ('9a4e2b1b-0c7a-4d10-8f0e-5d0f3a524c55', 'MasterDetailTabularReport', LAST_INSERT_ID());
INSERT INTO zrfx_reportderivedtype (reportderivedtype_guid, reportdisplaytype, reportbasetype_id, reportinterface, reportinterface_metadata_xml,
                                    shared_metadata_xml)
VALUES ('db48690d-f2e1-437f-be3e-14db6c4cd379', 'Zones Administration', LAST_INSERT_ID(), 'UmpGetReportDataForZones', '<ReportInterfaceMetadata/>',
        '<root><Criteria CriteriaName="Zones"/><AdditionalSettings><ColumnsSettings>
  <Column name="fqzonename" label="Zone" /><Column name="zonedesc" label="Description" /><Column name="zonetypename" label="Zone Type" />
  <Column name="clientcount" label="Clients" /><Column name="id" hidden="true" /><Column name="zone_id" hidden="true" /><Column name="leaf" hidden="true" />
  <Column name="level" hidden="true" /><Column name="zonename" hidden="true" /><Column name="zonetype_id" hidden="true" /><Column name="zonenamehide" hidden="true" />
  <Column name="zoneparent_id" hidden="true" /><Column name="sfqzonename" hidden="true" /><Column name="zonetypeCardinality" hidden="true" />
  <Column name="expanded" hidden="true" /><Column name="loaded" hidden="true" /><Column name="parent" hidden="true" /><Column name="isLeaf" hidden="true" />
</ColumnsSettings></AdditionalSettings></root>');

-- ---- saved reports ----
-- A saved report: a report with its criteria (savedreport_xml), owned by a web user (user_id). access_settings: who
-- else sees it, -1 nobody (private), else the user groups up to that rank (0 Administrator, 1 Operator, 2 Standard
-- User, 3 Restricted User: 3 is everyone). Each saved report has a command object (commandobject_id), the handle its
-- schedules and mailings use; zcommandobject holds those of every kind (Entities.Enums.EnumZCommandObjectTypes).
-- Callers: 122_DAL SavedReportDAL, CommandScheduleDAL, ProductMetricsDAL/SavedReportCriteriaDAL.
DROP VIEW IF EXISTS v_zrfx_savedreport;
DROP TABLE IF EXISTS zrfx_savedreport;
DROP TABLE IF EXISTS zrfx_savedreportchangelog;
DROP TABLE IF EXISTS zrfx_savedreportcriteria;
DROP TABLE IF EXISTS zcommandobject;
DROP TABLE IF EXISTS zcommandobjectschedule;

CREATE TABLE zcommandobject (
  commandobject_id INT AUTO_INCREMENT PRIMARY KEY,
  commandobjecttype_id INT NOT NULL
);

-- The schedule of a command object's command (e.g. BeReportGen, a saved report's run); scheduledyesno as in
-- zschedulecommand.
CREATE TABLE zcommandobjectschedule (
  commandobject_id INT NOT NULL,
  commandtype_id INT NOT NULL,
  schedule_id INT NULL,
  scheduledyesno CHAR(1) NOT NULL DEFAULT 'Y',
  priority SMALLINT NOT NULL DEFAULT 0,
  commandargs TEXT NULL,
  PRIMARY KEY (commandobject_id, commandtype_id)
);

CREATE TABLE zrfx_savedreport (
  savedreport_id INT AUTO_INCREMENT PRIMARY KEY,
  commandobject_id INT NOT NULL,
  reportderivedtype_id INT NOT NULL,
  savedreport_name VARCHAR(255) NOT NULL,
  savedreport_guid CHAR(36) NOT NULL,
  savedreport_xml LONGTEXT NULL,
  savedreport_description VARCHAR(4000) NULL,
  user_id INT NULL,
  access_settings INT NOT NULL DEFAULT -1,
  is_hidden BOOLEAN NOT NULL DEFAULT 0,
  is_template BOOLEAN NOT NULL DEFAULT 0,
  is_private_default BOOLEAN NOT NULL DEFAULT 0,
  is_global_default BOOLEAN NOT NULL DEFAULT 0,
  isAutosavedReport BOOLEAN NOT NULL DEFAULT 0,
  reportqualifiertype_id INT NOT NULL DEFAULT 0,
  datereportcreated DATETIME(3) NOT NULL DEFAULT CURRENT_TIMESTAMP(3),
  datereportupdated DATETIME(3) NOT NULL DEFAULT CURRENT_TIMESTAMP(3)
);

-- action_type: Create, Update, Rename or Delete.
CREATE TABLE zrfx_savedreportchangelog (
  savedreportchangelog_id INT AUTO_INCREMENT PRIMARY KEY,
  savedreport_id INT NOT NULL,
  user_sid VARCHAR(255) NULL,
  action_type VARCHAR(20) NOT NULL,
  dateadded DATETIME(3) NOT NULL DEFAULT CURRENT_TIMESTAMP(3)
);

-- Criteria sets reports were run or saved with, by the hash of their XML (product metrics); clean_criteria keeps only
-- each criterion's name and value count.
CREATE TABLE zrfx_savedreportcriteria (
  criteria_id INT AUTO_INCREMENT PRIMARY KEY,
  criteria_hash VARCHAR(64) NOT NULL,
  criteria LONGTEXT NULL,
  clean_criteria LONGTEXT NULL,
  savedreport_name VARCHAR(255) NULL,
  operation_guid CHAR(36) NULL,
  UNIQUE KEY ux_zrfx_savedreportcriteria_hash (criteria_hash)
);

-- ---- alerts ----
-- An alert configuration watches a saved report (savedreport_id): its calculation (calculation_type) over the report's
-- rows signals when a count passes signalifmorethan_count (or falls under signaliflessthan_count), and the outcome
-- (outcometype_id, Common.Enums.AlertTypes) is a mail to alert_emails or a ticketing incident. runasuser/username: the
-- user who configured it, whose rights the report runs with. Each time it fires, a row in zrfx_alert.
-- Callers: 122_DAL AlertConfigDAL, AlertsDAL, AlertOutcomeTypesDAL.
DROP TABLE IF EXISTS zrfx_alertconfig;
DROP TABLE IF EXISTS zrfx_alert;
DROP TABLE IF EXISTS zrfx_alertoutcometype;

CREATE TABLE zrfx_alertoutcometype (
  outcometype_id INT PRIMARY KEY,
  outcome_name VARCHAR(100) NOT NULL,
  description VARCHAR(1024) NULL
);

INSERT INTO zrfx_alertoutcometype (outcometype_id, outcome_name, description) VALUES
  (1, 'EMAIL', 'Mail the saved report to the alert''s addresses'),
  (2, 'GENERATEINCIDENTS', 'Open an incident in the ticketing system');

CREATE TABLE zrfx_alertconfig (
  alertconfig_id INT AUTO_INCREMENT PRIMARY KEY,
  alertconfig_type_id INT NOT NULL,
  alert_name VARCHAR(255) NOT NULL,
  alert_emails TEXT NULL,
  alert_email_message TEXT NULL,
  savedreport_id INT NOT NULL,
  signaliflessthan_count INT NOT NULL DEFAULT 0,
  signalifmorethan_count INT NOT NULL DEFAULT 0,
  runasuser VARCHAR(255) NULL,
  username VARCHAR(255) NULL,
  filetypes VARCHAR(100) NULL,
  enabled BOOLEAN NOT NULL DEFAULT 1,
  calculation_type VARCHAR(100) NULL,
  absoluteURI VARCHAR(2048) NULL,
  ticket_templates LONGTEXT NULL,
  writeToEventViewer BOOLEAN NOT NULL DEFAULT 0,
  only_alert_no_data BOOLEAN NOT NULL DEFAULT 0,
  latestcompletiondate_utc DATETIME(3) NULL,
  snow_instance_id INT NULL,
  outcometype_id INT NULL,
  default_impact INT NULL,
  default_urgency INT NULL,
  details_for_worknotes TEXT NULL,
  email_WhenOpenTicketFails BOOLEAN NOT NULL DEFAULT 0,
  alert_properties_xml LONGTEXT NULL,
  datecreated DATETIME(3) NOT NULL DEFAULT CURRENT_TIMESTAMP(3),
  dateupdated DATETIME(3) NOT NULL DEFAULT CURRENT_TIMESTAMP(3)
);

-- alertstate_id: the alert state (per asset) it fired for, 0 for one fired for the whole configuration.
CREATE TABLE zrfx_alert (
  alert_id INT AUTO_INCREMENT PRIMARY KEY,
  alertconfig_id INT NOT NULL,
  alertstate_id INT NOT NULL DEFAULT 0,
  alertdate DATETIME(3) NOT NULL DEFAULT CURRENT_TIMESTAMP(3),
  result_count INT NOT NULL DEFAULT 0,
  KEY ix_zrfx_alert_config (alertconfig_id)
);

-- Saved reports as SavedReportRaw reads them, with the number of alert configurations on each and the owner's SID
-- (for the visibility rule).
CREATE VIEW v_zrfx_savedreport AS
  SELECT r.savedreport_id, r.commandobject_id, r.reportderivedtype_id, d.reportderivedtype_guid, d.reportdisplaytype, r.savedreport_name,
         r.datereportcreated, r.datereportupdated, r.savedreport_xml, r.savedreport_guid, r.is_private_default, r.is_global_default,
         r.is_hidden, (SELECT COUNT(*) FROM zrfx_alertconfig a WHERE a.savedreport_id = r.savedreport_id) AS associated_alerts, r.access_settings, r.is_template, r.savedreport_description, r.reportqualifiertype_id,
         u.sid AS owner_sid
  FROM zrfx_savedreport r
  JOIN zrfx_reportderivedtype d ON d.reportderivedtype_id = r.reportderivedtype_id
  LEFT JOIN zwebusers u ON u.user_id = r.user_id;

-- ---- dashboards ----
-- A user's dashboards (customization): who sees one is user_id (only that web user), else rolename (Administrator:
-- administrators, Operator: operators and administrators), else everyone; user_id_owner made it. type_dashboard:
-- Entities.Enums.EnumDashboardCustomizationTypeDashboard by name. Ids 1 and 2 are the dashboards a clean installation
-- ships, which this schema doesn't hold (their tiles are report types not defined here): new ones start at 3.
-- Its tiles are saved reports; zdashboarddefault names a user's default dashboard (user_id NULL: everyone's).
-- zrfx_dashboardreporttype lists the report types a dashboard view (e.g. HealthCheckDashboardView) offers for tiles.
-- Callers: 122_DAL DashboardCustomizationDAL, DashboardCustomizationReportDAL, DashboardCustomizationDefaultDAL,
-- ReportDAL (GetReportListByDashboardName).
DROP TABLE IF EXISTS zdashboardsettings;
DROP TABLE IF EXISTS zdashboardsettingsreport;
DROP TABLE IF EXISTS zdashboarddefault;
DROP TABLE IF EXISTS zrfx_dashboardreporttype;

CREATE TABLE zdashboardsettings (
  dashboardsettings_id INT AUTO_INCREMENT PRIMARY KEY,
  dashboardname VARCHAR(255) NOT NULL,
  user_id INT NULL,
  rolename VARCHAR(255) NULL,
  user_id_owner INT NULL,
  type_dashboard VARCHAR(50) NULL,
  zonetype_id INT NULL
) AUTO_INCREMENT = 3;

CREATE TABLE zdashboardsettingsreport (
  dashboardsettings_id INT NOT NULL,
  tile_num TINYINT UNSIGNED NOT NULL,
  savedreport_id INT NOT NULL,
  reportderivedtype_id INT NOT NULL DEFAULT 0,
  tile_control VARCHAR(50) NULL,
  preferred_height INT NULL,
  preferred_width INT NULL,
  PRIMARY KEY (dashboardsettings_id, tile_num)
);

CREATE TABLE zdashboarddefault (
  dashboarddefault_id INT AUTO_INCREMENT PRIMARY KEY,
  dashboardsettings_id INT NOT NULL,
  user_id INT NULL
);

CREATE TABLE zrfx_dashboardreporttype (
  dashboard_name VARCHAR(255) NOT NULL,
  reportderivedtype_id INT NOT NULL,
  PRIMARY KEY (dashboard_name, reportderivedtype_id)
);

DROP PROCEDURE IF EXISTS UmpSelectReportDerivedTypeByGuid;
DROP PROCEDURE IF EXISTS UmpSelectReportDerivedTypeById;
DROP PROCEDURE IF EXISTS UmpSelectReportBaseTypeById;
DROP PROCEDURE IF EXISTS UmpSelectReportBaseTypeByGuid;
DROP PROCEDURE IF EXISTS UmpGetReportDataForZones;
DROP FUNCTION IF EXISTS SavedReportVisible;
DROP PROCEDURE IF EXISTS UmpSaveReport;
DROP PROCEDURE IF EXISTS UmpGetSavedReportById;
DROP PROCEDURE IF EXISTS UmpGetAllSavedReports;
DROP PROCEDURE IF EXISTS UmpDeleteSavedReportById;
DROP PROCEDURE IF EXISTS UmpAddSavedReportChangeLogEntry;
DROP PROCEDURE IF EXISTS UmpSelectCommandSchedule;
DROP PROCEDURE IF EXISTS UmpGetSavedReportCriteriaByHash;
DROP PROCEDURE IF EXISTS UmpAddSavedReportCriteria;
DROP PROCEDURE IF EXISTS UmpGetSavedReportJustById;
DROP PROCEDURE IF EXISTS UmpGetSavedReportsByTypeGUID;
DROP FUNCTION IF EXISTS UserGroupRank;
DROP PROCEDURE IF EXISTS UmpSelectReportDerivedTypesByDashboardName;
DROP FUNCTION IF EXISTS DashboardVisible;
DROP PROCEDURE IF EXISTS UmpGetAllDashboardsCustomization;
DROP PROCEDURE IF EXISTS UmpGetAllDashboardsCustomizationWithNoFilter;
DROP PROCEDURE IF EXISTS CreateDefaultDashboardIfThereIsNoDashboardAtAll;
DROP PROCEDURE IF EXISTS UmpGetDashboardsCustomizationSearch;
DROP PROCEDURE IF EXISTS UmpSetDashboardsCustomization;
DROP PROCEDURE IF EXISTS UmpDeleteUserDashboardsCustomizationReports;
DROP PROCEDURE IF EXISTS UmpInsertDashboardsCustomizationReport;
DROP PROCEDURE IF EXISTS UmpGetDashboardsCustomizationReports;
DROP PROCEDURE IF EXISTS SetDashboardsCustomizationDefault;
DROP PROCEDURE IF EXISTS GetDashboardsCustomizationGetDefaults;
DROP PROCEDURE IF EXISTS UmpDeleteUserDashboardsCustomizationById;
DROP PROCEDURE IF EXISTS UmpGetAllAlertOutcomeTypes;
DROP PROCEDURE IF EXISTS UmpAddAlertConfig;
DROP PROCEDURE IF EXISTS UmpGetAlertConfigById;
DROP PROCEDURE IF EXISTS UmpUpdateAlertConfig;
DROP PROCEDURE IF EXISTS UmpGetAlertDataForAllAlerts;
DROP PROCEDURE IF EXISTS UmpDeleteAlertConfigById;
DROP PROCEDURE IF EXISTS UmpAddAlert;
DROP PROCEDURE IF EXISTS UmpGetFiredAlertsByConfigId;

DELIMITER //

CREATE PROCEDURE UmpSelectReportDerivedTypeByGuid(IN p_reportderivedtype_guid CHAR(36))
BEGIN
  SELECT reportderivedtype_id, reportderivedtype_guid, reportdisplaytype, reportbasetype_id, reportinterface, reportinterface_metadata_xml,
         shared_metadata_xml, fullview_metadata_xml, dashview_metadata_xml, relations_metadata_xml, reportcacheinterface
  FROM zrfx_reportderivedtype WHERE reportderivedtype_guid = p_reportderivedtype_guid;
END //

CREATE PROCEDURE UmpSelectReportDerivedTypeById(IN p_reportderivedtype_id INT)
BEGIN
  SELECT reportderivedtype_id, reportderivedtype_guid, reportdisplaytype, reportbasetype_id, reportinterface, reportinterface_metadata_xml,
         shared_metadata_xml, fullview_metadata_xml, dashview_metadata_xml, relations_metadata_xml, reportcacheinterface
  FROM zrfx_reportderivedtype WHERE reportderivedtype_id = p_reportderivedtype_id;
END //

CREATE PROCEDURE UmpSelectReportBaseTypeById(IN p_reportbasetype_id INT)
BEGIN
  SELECT b.reportbasetype_id, b.reportbasetype_guid, b.reportbasetype_name, s.reportdataschema_guid, s.reportdataschema_name, s.reportdataschema_xml
  FROM zrfx_reportbasetype b LEFT JOIN zrfx_reportdataschema s ON s.reportdataschema_id = b.reportdataschema_id
  WHERE b.reportbasetype_id = p_reportbasetype_id;
END //

CREATE PROCEDURE UmpSelectReportBaseTypeByGuid(IN p_reportbasetype_guid CHAR(36))
BEGIN
  SELECT b.reportbasetype_id, b.reportbasetype_guid, b.reportbasetype_name, s.reportdataschema_guid, s.reportdataschema_name, s.reportdataschema_xml
  FROM zrfx_reportbasetype b LEFT JOIN zrfx_reportdataschema s ON s.reportdataschema_id = b.reportdataschema_id
  WHERE b.reportbasetype_guid = p_reportbasetype_guid;
END //

-- The zones administration report: zone types (zone_id 0), then their zones, each zone under its parent (or its type).
-- A Zones criterion (zone ids; negated: all but those) keeps those zones and their types. Under zone enforcement (a
-- UserSid criterion: the viewer's SID and its groups', 097 ReportDataProcessor) only the zones the viewer is in charge
-- of (zwebuserzone; with InChargeOfZoneSubtree, 2, the zones under them too) and their types. clientcount: the clients
-- in the zone (clientzones).
CREATE PROCEDURE UmpGetReportDataForZones()
BEGIN
  DROP TEMPORARY TABLE IF EXISTS zones_shown;
  CREATE TEMPORARY TABLE zones_shown (zone_id INT PRIMARY KEY);
  INSERT INTO zones_shown
  SELECT z.zone_id FROM zones z
  WHERE NOT EXISTS (SELECT 1 FROM `#criteria` c WHERE c.criterianame = 'Zones' AND c.isnegated = 0)
     OR z.zone_id IN (SELECT c.value_bigint FROM `#criteria` c WHERE c.criterianame = 'Zones' AND c.isnegated = 0);
  DELETE FROM zones_shown WHERE zone_id IN (SELECT c.value_bigint FROM `#criteria` c WHERE c.criterianame = 'Zones' AND c.isnegated = 1);
  DELETE FROM zones_shown WHERE EXISTS (SELECT 1 FROM `#criteria` c WHERE c.criterianame = 'UserSid') AND zone_id NOT IN (
    SELECT z.zone_id FROM zones z JOIN zones a ON a.zonetype_id = z.zonetype_id
    JOIN zwebuserzone uz ON uz.zone_id = a.zone_id JOIN zwebusers u ON u.user_id = uz.user_id AND u.isdeleted = 0
    WHERE u.sid IN (SELECT c.value_string FROM `#criteria` c WHERE c.criterianame = 'UserSid')
      AND (a.zone_id = z.zone_id OR (uz.assignment_type = 2 AND LEFT(z.fqzonename, CHAR_LENGTH(a.fqzonename) + 1) = CONCAT(a.fqzonename, '\\'))));

  SELECT CONCAT('t', t.zonetype_id) AS id, 0 AS zone_id, 0 AS leaf, 0 AS level, t.zonetypename AS zonename, t.zonetypename AS fqzonename,
         t.zonetypedesc AS zonedesc, t.zonetype_id, t.zonetypename AS zonenamehide, NULL AS zoneparent_id, t.zonetypename,
         t.zonetypename AS sfqzonename, t.cardinality AS zonetypeCardinality, 0 AS clientcount, 'false' AS expanded, 'true' AS loaded,
         NULL AS parent, IF(EXISTS (SELECT 1 FROM zones z WHERE z.zonetype_id = t.zonetype_id), 'false', 'true') AS isLeaf
  FROM zonetypes t
  WHERE NOT EXISTS (SELECT 1 FROM `#criteria` c WHERE c.criterianame IN ('Zones', 'UserSid'))
     OR EXISTS (SELECT 1 FROM zones z JOIN zones_shown s ON s.zone_id = z.zone_id WHERE z.zonetype_id = t.zonetype_id)
  UNION ALL
  SELECT CONCAT('z', z.zone_id), z.zone_id, IF(EXISTS (SELECT 1 FROM zones c WHERE c.zoneparent_id = z.zone_id), 0, 1),
         CHAR_LENGTH(z.fqzonename) - CHAR_LENGTH(REPLACE(z.fqzonename, '\\', '')), z.zonename, z.fqzonename, z.zonedesc, z.zonetype_id,
         z.zonename, z.zoneparent_id, t.zonetypename, z.fqzonename, t.cardinality,
         (SELECT COUNT(*) FROM clientzones cz WHERE cz.zone_id = z.zone_id), 'false', 'true',
         IF(z.zoneparent_id IS NULL, CONCAT('t', z.zonetype_id), CONCAT('z', z.zoneparent_id)),
         IF(EXISTS (SELECT 1 FROM zones c WHERE c.zoneparent_id = z.zone_id), 'false', 'true')
  FROM zones z JOIN zonetypes t ON t.zonetype_id = z.zonetype_id JOIN zones_shown s ON s.zone_id = z.zone_id
  ORDER BY sfqzonename;
  DROP TEMPORARY TABLE zones_shown;
END //

-- ---- saved reports ----

-- A role's rank, as zwebusers.usergroup_id and zreportsecurity.usergroup count them.
CREATE FUNCTION UserGroupRank(p_role VARCHAR(255)) RETURNS INT DETERMINISTIC
RETURN CASE p_role WHEN 'Administrator' THEN 0 WHEN 'Operator' THEN 1 WHEN 'Standard User' THEN 2 ELSE 3 END //

-- Whether a user (by SID, in the role GroupBLL found for them) sees a saved report: an administrator sees all, others
-- their own and those shared with their role's rank.
CREATE FUNCTION SavedReportVisible(owner_sid VARCHAR(255), access_settings INT, p_user_sid VARCHAR(255), p_role VARCHAR(255)) RETURNS BOOLEAN
READS SQL DATA
RETURN p_role = 'Administrator' OR owner_sid <=> p_user_sid OR access_settings >= UserGroupRank(p_role) //

-- errorcode: 0 saved (its id in savedreport_id, its command object in commandobject_id), 5 the user has a report of
-- that name for that report type (and doesn't overwrite it), 3 the report to overwrite isn't the user's, 7 no such
-- report to overwrite. A report given by its id (an overwrite save, SavedReportBLL), or with overwrite by its name, is
-- updated.
CREATE PROCEDURE UmpSaveReport(IN p_reportderivedtype_id INT, IN p_savedreport_name VARCHAR(255), IN p_savedreport_xml LONGTEXT,
                               IN p_savedreport_guid CHAR(36), IN p_is_hidden BOOLEAN, IN p_access_settings INT, IN p_role VARCHAR(255),
                               IN p_user_sid VARCHAR(255), IN p_is_newtemplate BOOLEAN, IN p_savedreport_description VARCHAR(4000),
                               IN p_overwrite BOOLEAN, IN p_isAutosavedReport BOOLEAN, INOUT p_savedreport_id INT,
                               OUT p_commandobject_id INT, OUT errorcode INT)
BEGIN
  DECLARE v_user_id INT DEFAULT (SELECT user_id FROM zwebusers WHERE sid = p_user_sid);
  DECLARE v_existing INT DEFAULT (SELECT savedreport_id FROM zrfx_savedreport WHERE reportderivedtype_id = p_reportderivedtype_id
                                  AND savedreport_name = p_savedreport_name AND user_id <=> v_user_id LIMIT 1);
  SET p_commandobject_id = 0;
  IF p_overwrite AND IFNULL(p_savedreport_id, 0) = 0 THEN
    SET p_savedreport_id = v_existing;
  END IF;
  IF p_savedreport_id > 0 THEN
    IF NOT EXISTS (SELECT 1 FROM zrfx_savedreport WHERE savedreport_id = p_savedreport_id) THEN
      SET errorcode = 7;
    ELSEIF NOT EXISTS (SELECT 1 FROM v_zrfx_savedreport WHERE savedreport_id = p_savedreport_id AND (owner_sid <=> p_user_sid OR p_role = 'Administrator')) THEN
      SET errorcode = 3;
    ELSEIF v_existing IS NOT NULL AND v_existing <> p_savedreport_id THEN
      SET errorcode = 5;
    ELSE
      UPDATE zrfx_savedreport SET reportderivedtype_id = p_reportderivedtype_id, savedreport_name = p_savedreport_name,
             savedreport_xml = p_savedreport_xml, savedreport_guid = p_savedreport_guid, is_hidden = IFNULL(p_is_hidden, 0),
             access_settings = IFNULL(p_access_settings, -1), savedreport_description = p_savedreport_description,
             isAutosavedReport = IFNULL(p_isAutosavedReport, 0), datereportupdated = CURRENT_TIMESTAMP(3)
      WHERE savedreport_id = p_savedreport_id;
      SET p_commandobject_id = (SELECT commandobject_id FROM zrfx_savedreport WHERE savedreport_id = p_savedreport_id);
      SET errorcode = 0;
    END IF;
  ELSEIF v_existing IS NOT NULL THEN
    SET errorcode = 5;
  ELSE
    INSERT INTO zcommandobject (commandobjecttype_id) VALUES (2);
    SET p_commandobject_id = LAST_INSERT_ID();
    INSERT INTO zrfx_savedreport (commandobject_id, reportderivedtype_id, savedreport_name, savedreport_guid, savedreport_xml,
                                  savedreport_description, user_id, access_settings, is_hidden, is_template, isAutosavedReport)
    VALUES (p_commandobject_id, p_reportderivedtype_id, p_savedreport_name, p_savedreport_guid, p_savedreport_xml, p_savedreport_description,
            v_user_id, IFNULL(p_access_settings, -1), IFNULL(p_is_hidden, 0), IFNULL(p_is_newtemplate, 0), IFNULL(p_isAutosavedReport, 0));
    SET p_savedreport_id = LAST_INSERT_ID();
    SET errorcode = 0;
  END IF;
END //

CREATE PROCEDURE UmpGetSavedReportById(IN p_savedreport_id INT, IN p_role VARCHAR(255), IN p_user_sid VARCHAR(255))
BEGIN
  SELECT * FROM v_zrfx_savedreport
  WHERE savedreport_id = p_savedreport_id AND SavedReportVisible(owner_sid, access_settings, p_user_sid, p_role);
END //

-- The saved reports a user sees (an administrator, is_admin, all of them), templates left out.
CREATE PROCEDURE UmpGetAllSavedReports(IN p_role VARCHAR(255), IN p_user_sid VARCHAR(255), IN p_is_admin BOOLEAN)
BEGIN
  SELECT * FROM v_zrfx_savedreport
  WHERE is_template = 0 AND (p_is_admin OR SavedReportVisible(owner_sid, access_settings, p_user_sid, p_role))
  ORDER BY reportdisplaytype, savedreport_name;
END //

-- error_code: 0 deleted (with its command object and schedules), 3 not the user's (nor is the user an administrator),
-- 7 no such report.
CREATE PROCEDURE UmpDeleteSavedReportById(IN p_savedreport_id INT, IN p_role VARCHAR(255), IN p_user_sid VARCHAR(255), OUT error_code INT)
BEGIN
  DECLARE v_commandobject_id INT DEFAULT (SELECT commandobject_id FROM zrfx_savedreport WHERE savedreport_id = p_savedreport_id);
  IF v_commandobject_id IS NULL THEN
    SET error_code = 7;
  ELSEIF NOT EXISTS (SELECT 1 FROM v_zrfx_savedreport WHERE savedreport_id = p_savedreport_id AND (owner_sid <=> p_user_sid OR p_role = 'Administrator')) THEN
    SET error_code = 3;
  ELSE
    DELETE FROM zcommandobjectschedule WHERE commandobject_id = v_commandobject_id;
    DELETE FROM zcommandobject WHERE commandobject_id = v_commandobject_id;
    DELETE FROM zrfx_savedreport WHERE savedreport_id = p_savedreport_id;
    SET error_code = 0;
  END IF;
END //

CREATE PROCEDURE UmpAddSavedReportChangeLogEntry(IN p_savedreport_id INT, IN p_user_sid VARCHAR(255), IN p_action_type VARCHAR(20), OUT error_code INT)
BEGIN
  INSERT INTO zrfx_savedreportchangelog (savedreport_id, user_sid, action_type) VALUES (p_savedreport_id, p_user_sid, p_action_type);
  SET error_code = 0;
END //

-- The schedule of a command object's command, none when it has no schedule row.
CREATE PROCEDURE UmpSelectCommandSchedule(IN p_commandobject_id INT, IN p_command_type VARCHAR(100))
BEGIN
  SELECT s.commandobject_id, IFNULL(s.schedule_id, 0) AS schedule_id, s.scheduledyesno = 'Y' AS scheduledyesno, s.priority, t.commandtype,
         s.commandargs, t.description_short
  FROM zcommandobjectschedule s JOIN zcommandtypes t ON t.commandtype_id = s.commandtype_id
  WHERE s.commandobject_id = p_commandobject_id AND t.commandtype = p_command_type;
END //

CREATE PROCEDURE UmpGetSavedReportCriteriaByHash(IN p_criteria_hash VARCHAR(64))
BEGIN
  SELECT criteria_id, criteria_hash, criteria, clean_criteria, savedreport_name FROM zrfx_savedreportcriteria WHERE criteria_hash = p_criteria_hash;
END //

-- A criteria set seen again (same hash) keeps its row; its id comes back either way.
CREATE PROCEDURE UmpAddSavedReportCriteria(INOUT p_criteria_id INT, IN p_criteria_hash VARCHAR(64), IN p_criteria LONGTEXT,
                                           IN p_clean_criteria LONGTEXT, IN p_savedreport_name VARCHAR(255), OUT errorcode INT)
BEGIN
  INSERT INTO zrfx_savedreportcriteria (criteria_hash, criteria, clean_criteria, savedreport_name)
  VALUES (p_criteria_hash, p_criteria, p_clean_criteria, p_savedreport_name)
  ON DUPLICATE KEY UPDATE savedreport_name = p_savedreport_name;
  SET p_criteria_id = (SELECT criteria_id FROM zrfx_savedreportcriteria WHERE criteria_hash = p_criteria_hash);
  SET errorcode = 0;
END //

CREATE PROCEDURE UmpGetSavedReportJustById(IN p_savedreport_id INT)
BEGIN
  SELECT * FROM v_zrfx_savedreport WHERE savedreport_id = p_savedreport_id;
END //

CREATE PROCEDURE UmpGetSavedReportsByTypeGUID(IN p_reportderivedtype_guid CHAR(36), IN p_role VARCHAR(255), IN p_user_sid VARCHAR(255))
BEGIN
  SELECT * FROM v_zrfx_savedreport
  WHERE reportderivedtype_guid = p_reportderivedtype_guid AND is_template = 0 AND SavedReportVisible(owner_sid, access_settings, p_user_sid, p_role)
  ORDER BY savedreport_name;
END //

-- ---- dashboards ----

-- The report types a dashboard view offers, less those the role may not run (zreportsecurity); hasZoneCriteria: the
-- report takes the Zones criterion.
CREATE PROCEDURE UmpSelectReportDerivedTypesByDashboardName(IN p_dashboard_name VARCHAR(255), IN p_role VARCHAR(255))
BEGIN
  SELECT d.reportderivedtype_id, d.reportderivedtype_guid, d.reportdisplaytype, d.reportbasetype_id, d.reportinterface,
         d.reportinterface_metadata_xml, d.shared_metadata_xml, d.fullview_metadata_xml, d.dashview_metadata_xml, d.relations_metadata_xml,
         d.reportcacheinterface, tsql_bit(IFNULL(d.shared_metadata_xml LIKE '%CriteriaName="Zones"%', 0)) AS hasZoneCriteria,
         d.isstoragereport AS isStorageReport
  FROM zrfx_dashboardreporttype t JOIN zrfx_reportderivedtype d ON d.reportderivedtype_id = t.reportderivedtype_id
  WHERE t.dashboard_name = p_dashboard_name
    AND NOT EXISTS (SELECT 1 FROM zreportsecurity s WHERE s.usergroup = UserGroupRank(p_role) AND s.derivedreportguid = d.reportderivedtype_guid)
  ORDER BY d.reportdisplaytype;
END //

-- Whether a user (web user id, role) sees a dashboard.
CREATE FUNCTION DashboardVisible(user_id INT, rolename VARCHAR(255), p_user_id INT, p_rolename VARCHAR(255)) RETURNS BOOLEAN DETERMINISTIC
RETURN user_id = p_user_id OR (user_id IS NULL AND (rolename IS NULL OR rolename = p_rolename
    OR (rolename = 'Operator' AND p_rolename = 'Administrator'))) //

CREATE PROCEDURE UmpGetAllDashboardsCustomization(IN p_sid VARCHAR(255), IN p_rolename VARCHAR(255))
BEGIN
  DECLARE v_user_id INT DEFAULT (SELECT user_id FROM zwebusers WHERE sid = p_sid);
  SELECT dashboardsettings_id, dashboardname, user_id, rolename, user_id_owner, type_dashboard, zonetype_id
  FROM zdashboardsettings WHERE DashboardVisible(user_id, rolename, v_user_id, p_rolename)
  ORDER BY dashboardname;
END //

CREATE PROCEDURE UmpGetAllDashboardsCustomizationWithNoFilter()
BEGIN
  SELECT dashboardsettings_id, dashboardname, user_id, rolename, user_id_owner, type_dashboard, zonetype_id
  FROM zdashboardsettings ORDER BY dashboardname;
END //

-- With no dashboard at all, adds an empty one for everyone, made by the caller; DashboardCreated YES or NO.
CREATE PROCEDURE CreateDefaultDashboardIfThereIsNoDashboardAtAll(IN p_sid VARCHAR(255), IN p_rolename VARCHAR(255))
BEGIN
  IF EXISTS (SELECT 1 FROM zdashboardsettings) THEN
    SELECT 'NO' AS DashboardCreated;
  ELSE
    INSERT INTO zdashboardsettings (dashboardname, user_id_owner, type_dashboard)
    VALUES ('Dashboard', (SELECT user_id FROM zwebusers WHERE sid = p_sid), 'NORMAL');
    SELECT 'YES' AS DashboardCreated;
  END IF;
END //

-- By id, by name, or both (a NULL leaves that filter out).
CREATE PROCEDURE UmpGetDashboardsCustomizationSearch(IN p_id INT, IN p_dashboardName VARCHAR(255))
BEGIN
  SELECT dashboardsettings_id, dashboardname, user_id, rolename, user_id_owner, type_dashboard, zonetype_id
  FROM zdashboardsettings
  WHERE (p_id IS NULL OR dashboardsettings_id = p_id) AND (p_dashboardName IS NULL OR dashboardname = p_dashboardName);
END //

-- Adds a dashboard (id 0, its new id back in id) or updates one.
CREATE PROCEDURE UmpSetDashboardsCustomization(INOUT p_id INT, IN p_dashboardName VARCHAR(255), IN p_user_id INT, IN p_rolename VARCHAR(255),
                                               IN p_user_id_owner INT, IN p_type_dashboard VARCHAR(50), IN p_zonetype_id INT)
BEGIN
  IF IFNULL(p_id, 0) = 0 THEN
    INSERT INTO zdashboardsettings (dashboardname, user_id, rolename, user_id_owner, type_dashboard, zonetype_id)
    VALUES (p_dashboardName, p_user_id, p_rolename, p_user_id_owner, p_type_dashboard, p_zonetype_id);
    SET p_id = LAST_INSERT_ID();
  ELSE
    UPDATE zdashboardsettings SET dashboardname = p_dashboardName, user_id = p_user_id, rolename = p_rolename, user_id_owner = p_user_id_owner,
           type_dashboard = p_type_dashboard, zonetype_id = p_zonetype_id
    WHERE dashboardsettings_id = p_id;
  END IF;
END //

CREATE PROCEDURE UmpDeleteUserDashboardsCustomizationReports(IN p_dashboardsettings_id INT)
BEGIN
  DELETE FROM zdashboardsettingsreport WHERE dashboardsettings_id = p_dashboardsettings_id;
END //

CREATE PROCEDURE UmpInsertDashboardsCustomizationReport(IN p_dashboardsettings_id INT, IN p_savedreport_id INT, IN p_reportderivedtype_id INT,
                                                        IN p_tile_num TINYINT UNSIGNED, IN p_tile_control VARCHAR(50), IN p_preferred_height INT,
                                                        IN p_preferred_width INT)
BEGIN
  INSERT INTO zdashboardsettingsreport (dashboardsettings_id, tile_num, savedreport_id, reportderivedtype_id, tile_control, preferred_height, preferred_width)
  VALUES (p_dashboardsettings_id, p_tile_num, p_savedreport_id, IFNULL(p_reportderivedtype_id, 0), p_tile_control, p_preferred_height, p_preferred_width);
END //

CREATE PROCEDURE UmpGetDashboardsCustomizationReports(IN p_dashboardsettings_id INT)
BEGIN
  SELECT dashboardsettings_id, savedreport_id, reportderivedtype_id, tile_num, tile_control, preferred_height, preferred_width
  FROM zdashboardsettingsreport WHERE dashboardsettings_id = p_dashboardsettings_id ORDER BY tile_num;
END //

-- Makes the dashboard the user's default (defaultForMe) and everyone's (defaultForEveryone); a default it no longer is
-- goes.
CREATE PROCEDURE SetDashboardsCustomizationDefault(IN p_sid VARCHAR(255), IN p_rolename VARCHAR(255), IN p_idDashboard INT,
                                                   IN p_defaultForMe BOOLEAN, IN p_defaultForEveryone BOOLEAN)
BEGIN
  DECLARE v_user_id INT DEFAULT (SELECT user_id FROM zwebusers WHERE sid = p_sid);
  IF p_defaultForMe THEN
    DELETE FROM zdashboarddefault WHERE user_id = v_user_id;
    INSERT INTO zdashboarddefault (dashboardsettings_id, user_id) VALUES (p_idDashboard, v_user_id);
  ELSE
    DELETE FROM zdashboarddefault WHERE user_id = v_user_id AND dashboardsettings_id = p_idDashboard;
  END IF;
  IF p_defaultForEveryone THEN
    DELETE FROM zdashboarddefault WHERE user_id IS NULL;
    INSERT INTO zdashboarddefault (dashboardsettings_id, user_id) VALUES (p_idDashboard, NULL);
  ELSE
    DELETE FROM zdashboarddefault WHERE user_id IS NULL AND dashboardsettings_id = p_idDashboard;
  END IF;
END //

CREATE PROCEDURE GetDashboardsCustomizationGetDefaults()
BEGIN
  SELECT dashboarddefault_id, dashboardsettings_id, user_id FROM zdashboarddefault ORDER BY dashboarddefault_id;
END //

-- Deletes the dashboard with its tiles and the defaults naming it; error_code 7: no such dashboard.
CREATE PROCEDURE UmpDeleteUserDashboardsCustomizationById(IN p_id INT, OUT error_code INT)
BEGIN
  IF NOT EXISTS (SELECT 1 FROM zdashboardsettings WHERE dashboardsettings_id = p_id) THEN
    SET error_code = 7;
  ELSE
    DELETE FROM zdashboardsettingsreport WHERE dashboardsettings_id = p_id;
    DELETE FROM zdashboarddefault WHERE dashboardsettings_id = p_id;
    DELETE FROM zdashboardsettings WHERE dashboardsettings_id = p_id;
    SET error_code = 0;
  END IF;
END //

-- ---- alerts ----

CREATE PROCEDURE UmpGetAllAlertOutcomeTypes()
BEGIN
  SELECT outcometype_id, outcome_name, description FROM zrfx_alertoutcometype ORDER BY outcometype_id;
END //

CREATE PROCEDURE UmpAddAlertConfig(IN p_alert_name VARCHAR(255), IN p_alert_emails TEXT, IN p_alert_email_message TEXT, IN p_savedreport_id INT,
                                   IN p_signaliflessthan_count INT, IN p_signalifmorethan_count INT, IN p_runasuser VARCHAR(255),
                                   IN p_username VARCHAR(255), IN p_filetypes VARCHAR(100), IN p_enabled BOOLEAN, IN p_calculation_type VARCHAR(100),
                                   IN p_absoluteURI VARCHAR(2048), IN p_ticket_templates LONGTEXT, IN p_writeToEventViewer BOOLEAN,
                                   IN p_onlyAlertNoData BOOLEAN, IN p_alertconfig_type_id INT, IN p_snow_instance_id INT, IN p_outcometype_id INT,
                                   IN p_default_impact INT, IN p_default_urgency INT, IN p_details_for_worknotes TEXT,
                                   IN p_email_WhenOpenTicketFails BOOLEAN, IN p_alert_properties_xml LONGTEXT,
                                   OUT p_alertconfig_id INT, OUT p_datecreated DATETIME(3), OUT p_dateupdated DATETIME(3))
BEGIN
  INSERT INTO zrfx_alertconfig (alert_name, alert_emails, alert_email_message, savedreport_id, signaliflessthan_count, signalifmorethan_count,
                                runasuser, username, filetypes, enabled, calculation_type, absoluteURI, ticket_templates, writeToEventViewer,
                                only_alert_no_data, alertconfig_type_id, snow_instance_id, outcometype_id, default_impact, default_urgency,
                                details_for_worknotes, email_WhenOpenTicketFails, alert_properties_xml)
  VALUES (p_alert_name, p_alert_emails, p_alert_email_message, p_savedreport_id, IFNULL(p_signaliflessthan_count, 0),
          IFNULL(p_signalifmorethan_count, 0), p_runasuser, p_username, p_filetypes, IFNULL(p_enabled, 1), p_calculation_type, p_absoluteURI,
          p_ticket_templates, IFNULL(p_writeToEventViewer, 0), IFNULL(p_onlyAlertNoData, 0), p_alertconfig_type_id, p_snow_instance_id,
          p_outcometype_id, p_default_impact, p_default_urgency, p_details_for_worknotes, IFNULL(p_email_WhenOpenTicketFails, 0),
          p_alert_properties_xml);
  SET p_alertconfig_id = LAST_INSERT_ID();
  SELECT datecreated, dateupdated INTO p_datecreated, p_dateupdated FROM zrfx_alertconfig WHERE alertconfig_id = p_alertconfig_id;
END //

CREATE PROCEDURE UmpGetAlertConfigById(IN p_alertconfig_id INT)
BEGIN
  SELECT * FROM zrfx_alertconfig WHERE alertconfig_id = p_alertconfig_id;
END //

-- Saves the configuration and returns it as saved; latestcompletiondate_utc: when its calculation last completed.
CREATE PROCEDURE UmpUpdateAlertConfig(IN p_alertconfig_id INT, IN p_alert_name VARCHAR(255), IN p_alert_emails TEXT, IN p_alert_email_message TEXT,
                                      IN p_savedreport_id INT, IN p_signaliflessthan_count INT, IN p_signalifmorethan_count INT,
                                      IN p_runasuser VARCHAR(255), IN p_username VARCHAR(255), IN p_filetypes VARCHAR(100), IN p_enabled BOOLEAN,
                                      IN p_calculation_type VARCHAR(100), IN p_absoluteURI VARCHAR(2048), IN p_ticket_templates LONGTEXT,
                                      IN p_writeToEventViewer BOOLEAN, IN p_onlyAlertNoData BOOLEAN, IN p_alertconfig_type_id INT,
                                      IN p_snow_instance_id INT, IN p_outcometype_id INT, IN p_default_impact INT, IN p_default_urgency INT,
                                      IN p_details_for_worknotes TEXT, IN p_email_WhenOpenTicketFails BOOLEAN, IN p_alert_properties_xml LONGTEXT,
                                      IN p_latestcompletiondate_utc DATETIME(3), OUT p_dateupdated DATETIME(3))
BEGIN
  SET p_dateupdated = CURRENT_TIMESTAMP(3);
  UPDATE zrfx_alertconfig SET alert_name = p_alert_name, alert_emails = p_alert_emails, alert_email_message = p_alert_email_message,
         savedreport_id = p_savedreport_id, signaliflessthan_count = IFNULL(p_signaliflessthan_count, 0),
         signalifmorethan_count = IFNULL(p_signalifmorethan_count, 0), runasuser = p_runasuser, username = p_username, filetypes = p_filetypes,
         enabled = IFNULL(p_enabled, 1), calculation_type = p_calculation_type, absoluteURI = p_absoluteURI, ticket_templates = p_ticket_templates,
         writeToEventViewer = IFNULL(p_writeToEventViewer, 0), only_alert_no_data = IFNULL(p_onlyAlertNoData, 0),
         alertconfig_type_id = p_alertconfig_type_id, snow_instance_id = p_snow_instance_id, outcometype_id = p_outcometype_id,
         default_impact = p_default_impact, default_urgency = p_default_urgency, details_for_worknotes = p_details_for_worknotes,
         email_WhenOpenTicketFails = IFNULL(p_email_WhenOpenTicketFails, 0), alert_properties_xml = p_alert_properties_xml,
         latestcompletiondate_utc = p_latestcompletiondate_utc, dateupdated = p_dateupdated
  WHERE alertconfig_id = p_alertconfig_id;
  SELECT * FROM zrfx_alertconfig WHERE alertconfig_id = p_alertconfig_id;
END //

CREATE PROCEDURE UmpGetAlertDataForAllAlerts()
BEGIN
  SELECT * FROM zrfx_alertconfig ORDER BY alert_name;
END //

-- Deletes the configuration with the alerts it fired.
CREATE PROCEDURE UmpDeleteAlertConfigById(IN p_alertconfig_id INT)
BEGIN
  DELETE FROM zrfx_alert WHERE alertconfig_id = p_alertconfig_id;
  DELETE FROM zrfx_alertconfig WHERE alertconfig_id = p_alertconfig_id;
END //

-- Records that the configuration's alert fired now (for the whole configuration) and returns the row.
CREATE PROCEDURE UmpAddAlert(IN p_alertconfig_id INT)
BEGIN
  INSERT INTO zrfx_alert (alertconfig_id) VALUES (p_alertconfig_id);
  SELECT alert_id, alertconfig_id, alertstate_id, alertdate, result_count FROM zrfx_alert WHERE alert_id = LAST_INSERT_ID();
END //

CREATE PROCEDURE UmpGetFiredAlertsByConfigId(IN p_alertconfig_id INT)
BEGIN
  SELECT alert_id, alertconfig_id, alertstate_id, alertdate, result_count FROM zrfx_alert
  WHERE alertconfig_id = p_alertconfig_id ORDER BY alertdate DESC, alert_id DESC;
END //

DELIMITER ;
