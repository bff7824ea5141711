-- What the web UI (022 TormeVan) reads through the application server beyond the other files. Re-runnable: each table
-- and procedure is dropped first (the rows go with them).

-- ---- the menu ----
-- The UI's menu and views (the UMP XML that 022 UMPConfigurationManager deserializes into UMPConfig: spaces with their
-- actions, and the views they open, Control = a FactoryList name in 022's XML/Common.xml), by name: administrators,
-- operators and users get FullMetadata, restricted users RestrictedFullMetadata. The application server filters it by
-- the caller's authorized views and tasks and adds each user's dashboard customizations.
-- Callers: 122_DAL UIMetadataDAL (plain SQL text), 097_BLL UIMetadataBLL.GetUIXMLMetadata.
DROP TABLE IF EXISTS zuimetadata;

CREATE TABLE zuimetadata (
  uimetadata_id INT AUTO_INCREMENT PRIMARY KEY,
  metadataname VARCHAR(255) NOT NULL UNIQUE,
  metadata LONGTEXT NOT NULL
);

SET @menu = '<UMPConfig>
  <Spaces>
    <Space Name="Dashboards" Title="Dashboards">
      <Actions>
        <Action Name="NewDashboard" Title="Dashboard" Command="ShowView" ViewName="NewDashboard" Product="" Group="">
          <Params><Param Name="DefaultReport" Value="true" /></Params>
        </Action>
      </Actions>
    </Space>
    <Space Name="Reports" Title="Reports">
      <Actions>
        <Action Name="ReportBackupJobs" Title="Backup Jobs" Command="ShowView" ViewName="ReportBackupJobs" Product="" Group="" />
      </Actions>
    </Space>
    <Space Name="Administration" Title="Administration">
      <Actions>
        <Action Name="AdminGeneralSettings" Title="Global Settings" Command="ShowWizard" ViewName="EditGeneralSettingsWizard" Product="" Group="" />
        <Action Name="DashboardCustomization" Title="Customize Dashboard" Command="ShowWizard" ViewName="DashboardCustomizationWizard" Product="" Group="" />
      </Actions>
    </Space>
  </Spaces>
  <Views>
    <View Name="NewDashboard" Title="Dashboard" Control="CustomizableDashboardControl" />
    <View Name="ReportBackupJobs" Title="Backup Jobs" Control="ReportMonitorControl" />
    <View Name="CriteriaContainer" Title="Criteria" Control="CriteriaContainerControl" />
    <View Name="DashboardCustomizationWizard" Title="Customize Dashboard" Control="WizardFXControl">
      <Views>
        <ViewRef Name="step1" Title="Introduction" ViewName="DashboardCustomizationIntroStep" />
        <ViewRef Name="step2" Title="Tiles" ViewName="DashboardCustomizationTileConfigStep" />
        <ViewRef Name="step3" Title="Confirm" ViewName="DashboardCustomizationConfirmStep" />
      </Views>
    </View>
    <View Name="EditGeneralSettingsWizard" Title="Global Settings" Control="WizardFXControl">
      <Views>
        <ViewRef Name="step1" Title="SQL Server" ViewName="GlobalSqlSettingsStep" Optional="true" />
        <ViewRef Name="step2" Title="E-mail" ViewName="GeneralEmailSettingsStep" Optional="true" />
      </Views>
    </View>
    <View Name="GlobalSqlSettingsStep" Title="SQL Server" Control="GlobalSqlSettings" />
    <View Name="GeneralEmailSettingsStep" Title="E-mail" Control="GeneralEmailSettings" />
    <View Name="DashboardCustomizationIntroStep" Title="Introduction" Control="DashboardCustomizationIntro" />
    <View Name="DashboardCustomizationTileConfigStep" Title="Tiles" Control="DashboardCustomizationTileConfig" />
    <View Name="DashboardCustomizationConfirmStep" Title="Confirm" Control="DashboardCustomizationConfirm" />
  </Views>
</UMPConfig>';

INSERT INTO zuimetadata (metadataname, metadata) VALUES ('FullMetadata', @menu), ('RestrictedFullMetadata', @menu);

-- ---- menu conditions ----
-- One answer to a question the menu asks (022 GetNavigationMenu): "has<Product>" gives the product id of each backup
-- product of that name (prefix) some server collects from, "singleProduct" the product ids of all servers' products,
-- "snowIncidentsConfigured" the number of ticketing instances (configured_count); anything else no row.
-- Caller: 122_DAL ConfigParamDAL.QueryValue.
DROP PROCEDURE IF EXISTS UmpQueryValue;
DELIMITER //
CREATE PROCEDURE UmpQueryValue(IN p_request VARCHAR(255), IN p_parms VARCHAR(4000))
BEGIN
  IF p_request LIKE 'has%' THEN
    SELECT DISTINCT s.product_id FROM servers s JOIN backupproducts p ON p.product_id = s.product_id
    WHERE p.productname LIKE CONCAT(CASE p_request WHEN 'hasNBU' THEN 'NetBackup' WHEN 'hasTSM' THEN 'TSM'
                                                   ELSE SUBSTRING(p_request, 4) END, '%');
  ELSEIF p_request = 'singleProduct' THEN
    SELECT DISTINCT product_id FROM servers;
  ELSEIF p_request = 'snowIncidentsConfigured' THEN
    SELECT COUNT(*) AS configured_count FROM zticket_instance_api_connection;
  ELSE
    SELECT NULL AS value FROM DUAL WHERE 1 = 0;
  END IF;
END //
DELIMITER ;

-- ---- settings the site reads ----
-- FeedbackEnabledGlobal: whether users are asked for product feedback (097 UserFeedbackBLL.CanRequestFeedback parses it
-- as a bool on every page of the site); off here.
INSERT INTO zparams (paramname, paramvalue)
SELECT 'FeedbackEnabledGlobal', 'false' FROM DUAL WHERE NOT EXISTS (SELECT 1 FROM zparams WHERE paramname = 'FeedbackEnabledGlobal');

-- ---- the database's build ----
-- The build the database was installed from, which the site shows (About, the page footer): the version of zschemamods'
-- latest 'Database is compatible with B_ version ...' row, as the installers write it (097_installers.sql).
-- Caller: 122_DAL ConfigParamDAL.GetDatabaseBuildLabelString.
DROP PROCEDURE IF EXISTS UmpGetDatabaseBuildLabel;
CREATE PROCEDURE UmpGetDatabaseBuildLabel()
  SELECT id AS build_label FROM zschemamods
  WHERE description LIKE 'Database is compatible with B\_ version%'
  ORDER BY moddate DESC LIMIT 1;

-- ---- report templates ----
-- The template (is_template) a report type's grid starts from for a user: the user's own first, else one nobody owns,
-- the global default first; no row when the type has none. Caller: 122_DAL SavedReportDAL.GetDefaultTemplateByTypeGUID
-- (022's GetReportData, through SavedReportBLL).
DROP PROCEDURE IF EXISTS UmpGetDefaultTemplateByTypeGUID;
CREATE PROCEDURE UmpGetDefaultTemplateByTypeGUID(IN p_reportderivedtype_guid CHAR(36), IN p_user_sid VARCHAR(255))
  SELECT * FROM v_zrfx_savedreport
  WHERE reportderivedtype_guid = p_reportderivedtype_guid AND is_template = 1 AND (owner_sid IS NULL OR owner_sid = p_user_sid)
  ORDER BY owner_sid IS NULL, is_global_default DESC, savedreport_id
  LIMIT 1;

-- The template of the Zones Administration report (110_reports_alerts.sql), which a clean installation ships with
-- each report type: no criteria, owned by nobody, with its command object (type 2, a report).
DELETE c FROM zcommandobject c JOIN zrfx_savedreport r ON r.commandobject_id = c.commandobject_id
WHERE r.savedreport_guid = '5b0c3c1e-7f43-4f4b-9a53-1f3d1c0b7a21';
DELETE FROM zrfx_savedreport WHERE savedreport_guid = '5b0c3c1e-7f43-4f4b-9a53-1f3d1c0b7a21';
INSERT INTO zcommandobject (commandobjecttype_id) VALUES (2);
INSERT INTO zrfx_savedreport (commandobject_id, reportderivedtype_id, savedreport_name, savedreport_guid, savedreport_xml,
                              is_template, is_global_default)
SELECT LAST_INSERT_ID(), reportderivedtype_id, 'Zones Administration', '5b0c3c1e-7f43-4f4b-9a53-1f3d1c0b7a21', '', 1, 1
FROM zrfx_reportderivedtype WHERE reportderivedtype_guid = 'db48690d-f2e1-437f-be3e-14db6c4cd379';

-- ---- report criteria definitions ----
-- A report criterion by name (the parameter its report procedures read from #criteria), its type and its XML
-- definition; no row for a criterion nobody defined. Callers: 122_DAL CriteriaMetadataDAL.GetCriteriaByName (097
-- ReportBLL.getCriteriaMetadataList: the criteria an export names, those without a definition left out).
CREATE TABLE IF NOT EXISTS zrfx_criteria (
  criteria_id INT AUTO_INCREMENT PRIMARY KEY,
  criteria_name VARCHAR(255) NOT NULL UNIQUE,
  criteria_type VARCHAR(255) NULL,
  criteria_xml LONGTEXT NULL
);

DROP PROCEDURE IF EXISTS UmpSelectCriteriaByName;
CREATE PROCEDURE UmpSelectCriteriaByName(IN p_criteria_name VARCHAR(255))
  SELECT criteria_id, criteria_name, criteria_type, criteria_xml FROM zrfx_criteria WHERE criteria_name = p_criteria_name;

-- The columns the Zones Administration report (110_reports_alerts.sql) shows and exports (022's grid and 044's
-- exporters read //AdditionalSettings/ColumnsSettings/Column: name, label, hidden); the others stay hidden.
UPDATE zrfx_reportderivedtype SET shared_metadata_xml = '<root><Criteria CriteriaName="Zones"/><AdditionalSettings><ColumnsSettings>
  <Column name="zonename" label="Zone" /><Column name="zonetypename" label="Zone type" /><Column name="fqzonename" label="Full name" />
  <Column name="zonedesc" label="Description" /><Column name="id" hidden="true" /><Column name="zone_id" hidden="true" />
  <Column name="leaf" hidden="true" /><Column name="level" hidden="true" /><Column name="zonetype_id" hidden="true" />
  <Column name="zonenamehide" hidden="true" /><Column name="zoneparent_id" hidden="true" /><Column name="sfqzonename" hidden="true" />
  <Column name="zonetypeCardinality" hidden="true" /><Column name="clientcount" hidden="true" /><Column name="expanded" hidden="true" />
  <Column name="loaded" hidden="true" /><Column name="parent" hidden="true" /><Column name="isLeaf" hidden="true" />
</ColumnsSettings></AdditionalSettings></root>'
WHERE reportderivedtype_guid = 'db48690d-f2e1-437f-be3e-14db6c4cd379';

-- ---- images ----
-- An image the site uploads (the logo on pages and exports: ProductLogo, ExportLogo, ...) as base64, in place of the
-- user's earlier one; the factory default (factory_default 1) stays. Caller: 122_DAL ImageDAL (097 ImageBLL.SetImage).
DROP PROCEDURE IF EXISTS SetImage;
CREATE PROCEDURE SetImage(IN p_name VARCHAR(255), IN p_base64_file LONGTEXT)
  INSERT INTO zimages (name, factory_default, base64_file) VALUES (p_name, 0, p_base64_file)
  ON DUPLICATE KEY UPDATE base64_file = p_base64_file;
