-- ---- report titles ----
-- A report's shared metadata names its title (<ReportTitle Title="..."/>): an export or e-mail of a window's report
-- whose saved report has no name (criteria set on the screen, 022 SetWindowReportCriteria) takes the title from there
-- (044 RendererBase/OldRenderer.Initialize), as the report screen's criteria panel does (022 CriteriaHolder). Each
-- report without one gets its display name. Re-runnable.
UPDATE zrfx_reportderivedtype
SET shared_metadata_xml = REPLACE(shared_metadata_xml, '<root>', CONCAT('<root><ReportTitle Title="', reportdisplaytype, '" />'))
WHERE shared_metadata_xml LIKE '<root>%' AND shared_metadata_xml NOT LIKE '%<ReportTitle%';

-- ---- the admin screens' wizards ----
-- The web UI's (022 TormeVan) wizards that open on FramePage.aspx over a view of the menu (150_web_ui.sql), each with
-- the steps its controls expect (a wizard view holds Params, even none: 170_web_ui_views.sql). The action that opens
-- one names it (ViewName) with its Command (Add or Edit: the wizard's TypeWizardControl) and Intent, its rows (params)
-- the objects it works on:
-- - backup servers (022 MultiServerEditWizardFX, one information step per backup product, then the servers' settings
--   and the finish step): EditServerWizard edits the servers of its rows (<Param ID="ServerId" .../>, one row each,
--   several at once), AddServerWizard finishes adding the servers the add dialog saved (SaveServerProperties; 022
--   EditMultiServerInfo.IsAddServerAfterTestConnection, SaveChanges.AddServers); IdentifyName is the save the wizard
--   runs (022 SaveChanges.SaveWizardChanges);
-- - rules (022 EditRule): AddRuleWizard, EditRuleWizard and CopyRuleWizard, Intent Add, Edit or Copy, a row's RuleId;
-- - a user's zones (022 AssignZonesToUsersControl, which reads its wizard's view name): AssignZoneToUsersWizard, a
--   row's SIDS;
-- - an alert (022 EditAlertControl): EditAlertWizardView, Intent Add or Edit, a row's alertconfig_id;
-- - a saved report's criteria (022 EditReportControl): EditSavedReportWizard, a row's savedreport_id.
-- Re-runnable: the views are added to each menu that doesn't hold them yet.
SET @views = '  <View Name="AddServerWizard" Title="Add Backup Servers" Control="MultiServerEditWizardFX">
      <Params><Param Name="IdentifyName" Value="AddServerWizard" /></Params>
      <Views>
        <ViewRef Name="step1" Title="Servers" ViewName="EditMultiServerInformationStep" />
        <ViewRef Name="step2" Title="Settings" ViewName="EditServerSettingsStep" Optional="true" />
        <ViewRef Name="step3" Title="Finish" ViewName="ServerFinishStep" Optional="true" />
      </Views>
    </View>
    <View Name="EditServerWizard" Title="Edit Backup Servers" Control="MultiServerEditWizardFX">
      <Params><Param Name="IdentifyName" Value="EditServerWizard" /></Params>
      <Views>
        <ViewRef Name="step1" Title="Servers" ViewName="EditMultiServerInformationStep" />
        <ViewRef Name="step2" Title="Settings" ViewName="EditServerSettingsStep" Optional="true" />
        <ViewRef Name="step3" Title="Finish" ViewName="ServerFinishStep" Optional="true" />
      </Views>
    </View>
    <View Name="EditMultiServerInformationStep" Title="Servers" Control="EditMultiServerInfo" />
    <View Name="EditServerSettingsStep" Title="Settings" Control="EditServerSettings" />
    <View Name="ServerFinishStep" Title="Finish" Control="ServerFinish" />
    <View Name="AddRuleWizard" Title="Add Rule" Control="WizardFXControl">
      <Params />
      <Views><ViewRef Name="step1" Title="Rule" ViewName="EditRuleStep" /></Views>
    </View>
    <View Name="EditRuleWizard" Title="Edit Rule" Control="WizardFXControl">
      <Params />
      <Views><ViewRef Name="step1" Title="Rule" ViewName="EditRuleStep" /></Views>
    </View>
    <View Name="CopyRuleWizard" Title="Copy Rule" Control="WizardFXControl">
      <Params />
      <Views><ViewRef Name="step1" Title="Rule" ViewName="EditRuleStep" /></Views>
    </View>
    <View Name="EditRuleStep" Title="Rule" Control="EditRule" />
    <View Name="AssignZoneToUsersWizard" Title="Assign Zones" Control="WizardFXControl">
      <Params />
      <Views><ViewRef Name="step1" Title="Zones" ViewName="AssignZonesToUsersStep" /></Views>
    </View>
    <View Name="AssignZonesToUsersStep" Title="Zones" Control="AssignZonesToUsersControl" />
    <View Name="EditAlertWizardView" Title="Alert" Control="WizardFXControl">
      <Params />
      <Views><ViewRef Name="step1" Title="Alert" ViewName="EditAlertStep" /></Views>
    </View>
    <View Name="EditAlertStep" Title="Alert" Control="EditAlertControl" />
    <View Name="EditSavedReportWizard" Title="Edit Saved Report" Control="WizardFXControl">
      <Params />
      <Views><ViewRef Name="step1" Title="Report" ViewName="EditSavedReportStep" /></Views>
    </View>
    <View Name="EditSavedReportStep" Title="Report" Control="EditReportControl" />
';

UPDATE zuimetadata SET metadata = REPLACE(metadata, '</Views>\n</UMPConfig>', CONCAT(@views, '  </Views>\n</UMPConfig>'))
WHERE metadata NOT LIKE '%"AddServerWizard"%';

-- ---- what the wizards read ----
-- Server groups by name (the server settings step's group list). Caller: 122_DAL ServerGroupDAL.GetServerGroupList.
DROP PROCEDURE IF EXISTS UmpSelectServerGroupList;
CREATE PROCEDURE UmpSelectServerGroupList()
  SELECT servergroup_id, servergroupname, servergroupdesc FROM servergroup ORDER BY servergroupname;

-- The price lists, SLA profiles and owners a rule gives its clients (the rule step's lists), by name; the tables are
-- those of 187_backup_log.sql. Callers: 122_DAL PriceListDAL.
-- GetAllPriceLists (filter: a LIKE pattern), SLAProfileDAL.GetAllSLAProfiles, OwnerDAL.GetOwners. The price lists leave
-- out Unassigned (1), which the rule step lists itself.
DROP PROCEDURE IF EXISTS UmpGetAllPriceLists;
CREATE PROCEDURE UmpGetAllPriceLists(IN filter VARCHAR(255))
  SELECT pricelist_id, pricelistname, pricelistdesc FROM pricelist
  WHERE pricelistname LIKE IFNULL(NULLIF(filter, ''), '%') AND pricelist_id <> 1 ORDER BY pricelistname;

DROP PROCEDURE IF EXISTS UmpGetAllSLAProfiles;
CREATE PROCEDURE UmpGetAllSLAProfiles()
  SELECT slaprofile_id, slaprofilename, slaprofiledesc FROM slaprofile ORDER BY slaprofilename;

DROP PROCEDURE IF EXISTS UmpGetOwners;
CREATE PROCEDURE UmpGetOwners()
  SELECT owner_id, ownername, ownerdesc FROM owners ORDER BY ownername;

-- An SLA profile by its name (each profile of the list is read whole by it). Caller: 122_DAL SLAProfileDAL.
DROP PROCEDURE IF EXISTS UmpGetSLAProfileByName;
CREATE PROCEDURE UmpGetSLAProfileByName(IN p_slaprofilename VARCHAR(255))
  SELECT p.slaprofile_id, p.slaprofilename, p.slaprofiledesc FROM slaprofile p WHERE p.slaprofilename = p_slaprofilename;

-- An SLA profile's rules (what counts towards it: the calculation, the week's first day, the days and backup levels
-- as bit masks, the attempts). Caller: 122_DAL SlaProfileRuleDAL.GetSlaProfileRules.
CREATE TABLE IF NOT EXISTS slaprofile_rule (
  slaprofile_rule_id INT AUTO_INCREMENT PRIMARY KEY,
  slaprofile_id INT NOT NULL,
  calc_type INT NOT NULL DEFAULT 0,
  week_start_day INT NOT NULL DEFAULT 0,
  days_mask INT NOT NULL DEFAULT 0,
  levels_mask INT NOT NULL DEFAULT 0,
  attempt_type INT NOT NULL DEFAULT 0
);

DROP PROCEDURE IF EXISTS UmpGetSlaProfileRules;
CREATE PROCEDURE UmpGetSlaProfileRules(IN p_slaprofile_id INT)
  SELECT slaprofile_rule_id, calc_type, week_start_day, days_mask, levels_mask, attempt_type
  FROM slaprofile_rule WHERE slaprofile_id = p_slaprofile_id ORDER BY slaprofile_rule_id;

-- ---- the rule step's criteria ----
-- A rule's backup servers and the zones it assigns (022 EditRule: the BackupServers and ZonesNonVm list criteria):
-- their choices, each server or zone by id and name, those whose name is like the filter (lower case, with its
-- wildcards), as the Zones criterion's (179_report_view.sql); the zones by zone type, each zone type a qualifier (the
-- rule checks its cardinality by it). Callers: 097 CriteriaMetadataBLL.GetCriteriaLookupItems, GetCriteriaQualifiers.
DROP PROCEDURE IF EXISTS UmpGetBackupServerLookupItems;
CREATE PROCEDURE UmpGetBackupServerLookupItems(IN qualifier VARCHAR(255), IN filter VARCHAR(255))
  SELECT server_id AS Id, serverfqname AS Name FROM servers
  WHERE LOWER(serverfqname) LIKE IFNULL(NULLIF(filter, ''), '%')
  ORDER BY serverfqname;

DROP PROCEDURE IF EXISTS UmpGetZoneTypeQualifiers;
CREATE PROCEDURE UmpGetZoneTypeQualifiers()
  SELECT zonetypename AS Name FROM zonetypes ORDER BY zonetypename;

DROP PROCEDURE IF EXISTS UmpGetZoneLookupItemsByType;
CREATE PROCEDURE UmpGetZoneLookupItemsByType(IN qualifier VARCHAR(255), IN filter VARCHAR(255))
  SELECT z.zone_id AS Id, z.zonename AS Name FROM zones z JOIN zonetypes t ON t.zonetype_id = z.zonetype_id
  WHERE t.zonetypename = qualifier AND LOWER(z.zonename) LIKE IFNULL(NULLIF(filter, ''), '%')
  ORDER BY z.zonename;

DELETE FROM zrfx_criteria WHERE criteria_name IN ('BackupServers', 'ZonesNonVm');
INSERT INTO zrfx_criteria (criteria_name, criteria_type, criteria_xml) VALUES
('BackupServers', 'int', '<Criteria Name="BackupServers"><Reference><DataInterface StoredProcName="UmpGetBackupServerLookupItems" /></Reference></Criteria>'),
('ZonesNonVm', 'int', '<Criteria Name="ZonesNonVm"><Reference><Qualifiers StoredProcName="UmpGetZoneTypeQualifiers" /><DataInterface StoredProcName="UmpGetZoneLookupItemsByType" /></Reference></Criteria>');

-- ---- alert types ----
-- What an alert can watch (022 EditAlertControl's type list): an alert type, its report (the saved reports the alert
-- chooses from are this report's) and count to signal at, with its calculations (by alias, the alert's
-- calculation_type, each over its default report). This database holds one: the rows of the Zones Administration
-- report, counted. Callers: 122_DAL AlertConfigTypeDAL, AlertConfigTypeCalculationDAL (097 AlertConfigBLL joins them).
CREATE TABLE IF NOT EXISTS zrfx_alertconfig_type (
  alertconfig_type_id INT PRIMARY KEY,
  alert_type_name VARCHAR(255) NOT NULL,
  support_write_to_event_viewer BOOLEAN NOT NULL DEFAULT 0,
  alert_report_derivedtype_guid CHAR(36) NOT NULL,
  default_signal_more_than_count INT NOT NULL DEFAULT 0,
  active BOOLEAN NOT NULL DEFAULT 1
);
CREATE TABLE IF NOT EXISTS zrfx_alertconfig_type_calculation (
  alertconfig_type_calculation_id INT PRIMARY KEY,
  alertconfig_type_id INT NOT NULL,
  alertconfig_type_calculation_name VARCHAR(255) NOT NULL,
  alertconfig_type_calculation_alias VARCHAR(100) NOT NULL,
  alertconfig_type_calculation_order INT NOT NULL DEFAULT 0,
  default_reportderived_type_guid CHAR(36) NOT NULL
);
INSERT IGNORE INTO zrfx_alertconfig_type (alertconfig_type_id, alert_type_name, alert_report_derivedtype_guid, default_signal_more_than_count)
VALUES (1, 'Zones', 'db48690d-f2e1-437f-be3e-14db6c4cd379', 0);
INSERT IGNORE INTO zrfx_alertconfig_type_calculation (alertconfig_type_calculation_id, alertconfig_type_id, alertconfig_type_calculation_name,
                                                      alertconfig_type_calculation_alias, alertconfig_type_calculation_order, default_reportderived_type_guid)
VALUES (1, 1, 'Total', 'total', 1, 'db48690d-f2e1-437f-be3e-14db6c4cd379');

DROP PROCEDURE IF EXISTS UmpGetAllAlertConfigType;
CREATE PROCEDURE UmpGetAllAlertConfigType()
  SELECT alertconfig_type_id, alert_type_name, support_write_to_event_viewer, alert_report_derivedtype_guid,
         default_signal_more_than_count, active
  FROM zrfx_alertconfig_type ORDER BY alertconfig_type_id;

DROP PROCEDURE IF EXISTS UmpGetAllAlertConfigTypeCalculation;
CREATE PROCEDURE UmpGetAllAlertConfigTypeCalculation()
  SELECT alertconfig_type_calculation_id, alertconfig_type_id, alertconfig_type_calculation_name, alertconfig_type_calculation_alias,
         alertconfig_type_calculation_order, default_reportderived_type_guid
  FROM zrfx_alertconfig_type_calculation ORDER BY alertconfig_type_id, alertconfig_type_calculation_order;

-- The Zones Administration report's default saved report (not a template: global default, seen by everyone), which
-- an alert of its type copies into its own hidden saved report (022 EditAlertControl.CreateAlertNewSavedReport, 097
-- SavedReportBLL.GetDefaultSavedReportByTypeGUID), with its command object (type 2, a report).
DELETE c FROM zcommandobject c JOIN zrfx_savedreport r ON r.commandobject_id = c.commandobject_id
WHERE r.savedreport_guid = '0d6a4e1b-3c2f-4a8e-9b7d-5e1f2a3c4b6d';
DELETE FROM zrfx_savedreport WHERE savedreport_guid = '0d6a4e1b-3c2f-4a8e-9b7d-5e1f2a3c4b6d';
INSERT INTO zcommandobject (commandobjecttype_id) VALUES (2);
INSERT INTO zrfx_savedreport (commandobject_id, reportderivedtype_id, savedreport_name, savedreport_guid, savedreport_xml,
                              access_settings, is_template, is_global_default)
SELECT LAST_INSERT_ID(), reportderivedtype_id, 'Zones Administration', '0d6a4e1b-3c2f-4a8e-9b7d-5e1f2a3c4b6d', '', 3, 0, 1
FROM zrfx_reportderivedtype WHERE reportderivedtype_guid = 'db48690d-f2e1-437f-be3e-14db6c4cd379';

-- ---- the backup servers' screen ----
-- The Backup Server Properties report (SharedCommon ReportGUIDs.OperationsBackupServers): one row a backup server (its
-- id, the edit wizard's ServerId, hidden), with its backup product and data collector; with its template (the grid
-- starts from it, 150_web_ui.sql). Re-runnable. Callers: as the Zones Administration report's (110_reports_alerts.sql).
DELETE c FROM zcommandobject c JOIN zrfx_savedreport r ON r.commandobject_id = c.commandobject_id
WHERE r.savedreport_guid = '6f3e2a1d-9c8b-4e7f-a5d4-3b2c1e0f9a8d';
DELETE FROM zrfx_savedreport WHERE savedreport_guid = '6f3e2a1d-9c8b-4e7f-a5d4-3b2c1e0f9a8d';
DELETE FROM zrfx_reportderivedtype WHERE reportderivedtype_guid = 'de6fb675-8b19-4143-bbe4-60d7ae7ea64c';
DELETE b, s FROM zrfx_reportbasetype b JOIN zrfx_reportdataschema s ON s.reportdataschema_id = b.reportdataschema_id
WHERE b.reportbasetype_guid = '2c8d4e6f-1a3b-4c5d-8e9f-0a1b2c3d4e5f';

INSERT INTO zrfx_reportdataschema (reportdataschema_guid, reportdataschema_name, reportdataschema_xml) VALUES
('8a7b6c5d-4e3f-4a1b-9c8d-7e6f5a4b3c2d', 'BackupServers',
 '<ReportDataSchema><DataSet><DataTable Name="BackupServers"><Columns><Column Name="server_id" Type="int"/><Column Name="serverfqname" Type="string"/><Column Name="productname" Type="string"/><Column Name="hostname" Type="string"/><Column Name="servernotes" Type="string"/></Columns></DataTable></DataSet></ReportDataSchema>');
INSERT INTO zrfx_reportbasetype (reportbasetype_guid, reportbasetype_name, reportdataschema_id)
VALUES ('2c8d4e6f-1a3b-4c5d-8e9f-0a1b2c3d4e5f', 'MasterDetailTabularReport', LAST_INSERT_ID());
INSERT INTO zrfx_reportderivedtype (reportderivedtype_guid, reportdisplaytype, reportbasetype_id, reportinterface, reportinterface_metadata_xml,
                                    shared_metadata_xml, relations_metadata_xml)
VALUES ('de6fb675-8b19-4143-bbe4-60d7ae7ea64c', 'Backup Server Properties', LAST_INSERT_ID(), 'UmpGetReportDataForBackupServers', '<ReportInterfaceMetadata/>',
        '<root><ReportTitle Title="Backup Server Properties" /><AdditionalSettings><ColumnsSettings sortname="serverfqname" sortorder="asc">
  <Column name="serverfqname" label="Backup Server" /><Column name="productname" label="Backup Product" /><Column name="hostname" label="Data Collector" />
  <Column name="servernotes" label="Notes" /><Column name="server_id" hidden="true" />
</ColumnsSettings></AdditionalSettings></root>', '<Relations/>');
INSERT INTO zcommandobject (commandobjecttype_id) VALUES (2);
INSERT INTO zrfx_savedreport (commandobject_id, reportderivedtype_id, savedreport_name, savedreport_guid, savedreport_xml, is_template, is_global_default)
SELECT LAST_INSERT_ID(), reportderivedtype_id, 'Backup Server Properties', '6f3e2a1d-9c8b-4e7f-a5d4-3b2c1e0f9a8d', '', 1, 1
FROM zrfx_reportderivedtype WHERE reportderivedtype_guid = 'de6fb675-8b19-4143-bbe4-60d7ae7ea64c';

DROP PROCEDURE IF EXISTS UmpGetReportDataForBackupServers;
CREATE PROCEDURE UmpGetReportDataForBackupServers()
  SELECT s.server_id, s.serverfqname, IFNULL(p.displayname, p.productname) AS productname, i.hostname, s.servernotes
  FROM servers s JOIN backupproducts p ON p.product_id = s.product_id LEFT JOIN zinstallations i ON i.hostnode_id = s.hostnode_id
  WHERE s.serverstatus <> 'delete'
  ORDER BY s.serverfqname;

-- ---- the menu ----
-- Where the product's menu and licence rules (022 LicenseFeatureRules: the names of spaces and actions) place the
-- screens above; licensed ones stay off the menu without a licence. Global Settings (AdminGeneralSettings, the one
-- action no licence holds back) shows the general settings view (022 ProductRegistration: the container of the new
-- settings design, with the product registration; its switch, GeneralSettingsNewDesign, on here), whose toolbar
-- opens the Global Settings wizard. Operations (licensed) holds the backup servers' screen (OperationsBackupServers: a dashboard
-- holding the Backup Server Properties report, which the action names, as 179_report_view.sql's report screen), whose
-- toolbar adds servers (after the add dialog saved them) and edits those selected; the report screen's toolbar adds an
-- alert on the report it shows (022 FramePage reference: the report's GUID); EditSavedReport (Reports, licensed) is
-- the action a report's link passes through (022 MainMaster.ScriptManager1_Navigate). Re-runnable.
INSERT INTO zparams (paramname, paramvalue)
SELECT 'GeneralSettingsNewDesign', 'TRUE' FROM DUAL WHERE NOT EXISTS (SELECT 1 FROM zparams WHERE paramname = 'GeneralSettingsNewDesign');
UPDATE zuimetadata SET metadata = REPLACE(metadata,
  '<Action Name="AdminGeneralSettings" Title="Global Settings" Command="ShowWizard" ViewName="EditGeneralSettingsWizard" Product="" Group="" />',
  '<Action Name="AdminGeneralSettings" Title="Global Settings" Command="ShowView" ViewName="AdminGeneralSettingsView" Product="" Group="" />');
UPDATE zuimetadata SET metadata = REPLACE(metadata,
  '<Action Name="ReportBackupJobs" Title="Backup Jobs" Command="ShowView" ViewName="ReportBackupJobs" Product="" Group="" />\n',
  '<Action Name="ReportBackupJobs" Title="Backup Jobs" Command="ShowView" ViewName="ReportBackupJobs" Product="" Group="" />
        <Action Name="EditSavedReport" Title="Edit Saved Report" Command="Edit" ViewName="EditSavedReportWizard" Product="" Group="" />\n')
WHERE metadata NOT LIKE '%"EditSavedReport"%';
UPDATE zuimetadata SET metadata = REPLACE(metadata, '  </Spaces>', '    <Space Name="Operations" Title="Operations">
      <Actions>
        <Action Name="OperationsBackupServers" Title="Backup Servers" Command="ShowView" ViewName="OperationsBackupServers" Product="" Group="">
          <Params><Param Name="ReportGUID" Value="de6fb675-8b19-4143-bbe4-60d7ae7ea64c" /></Params>
        </Action>
      </Actions>
    </Space>
  </Spaces>')
WHERE metadata NOT LIKE '%"OperationsBackupServers"%';
UPDATE zuimetadata SET metadata = REPLACE(metadata, '<View Name="CustomReportView" Title="Report" Control="Dashboard">\n      <Actions />',
  '<View Name="CustomReportView" Title="Report" Control="Dashboard">
      <Actions>
        <Action Name="AddNewAlert" Title="Add Alert" Command="Add" ViewName="EditAlertWizardView" Group=""><Params><Param Name="Intent" Value="Add" /></Params></Action>
      </Actions>');
UPDATE zuimetadata SET metadata = REPLACE(metadata, '</Views>\n</UMPConfig>', '  <View Name="AdminGeneralSettingsView" Title="Global Settings" Control="ProductRegistration">
      <Actions>
        <Action Name="EditGeneralSettings" Title="Edit" Command="ShowWizard" ViewName="EditGeneralSettingsWizard" Group="" />
      </Actions>
      <Params />
    </View>
    <View Name="OperationsBackupServers" Title="Backup Servers" Control="Dashboard">
      <Actions>
        <Action Name="AddServer" Title="Add" Command="Add" ViewName="AddServerWizard" Group=""><Params><Param Name="ServerId" ViewField="server_id" /></Params></Action>
        <Action Name="EditServer" Title="Edit" Command="Edit" ViewName="EditServerWizard" Group=""><Params><Param Name="ServerId" ViewField="server_id" /></Params></Action>
      </Actions>
      <Views>
        <View Name="BackupServersMonitor" Title="Backup Servers" Control="ReportMonitorControl" PreferedWidth="2" PreferedHeight="2" />
      </Views>
    </View>
  </Views>\n</UMPConfig>')
WHERE metadata NOT LIKE '%<View Name="AdminGeneralSettingsView"%';
