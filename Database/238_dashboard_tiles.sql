-- ---- the classic dashboard's tiles (022 Controls/DashboardFX: Customize Dashboard, TileMonitor) ----
-- Administration -> Customize Dashboard customizes the dashboard its action names (View: 022
-- DashboardCustomizationWizardStepPageControl), HealthCheckDashboardView, one of the two dashboards whose tiles the
-- application server takes from the customizations (097 UIMetadataBLL: each tile a view of it, TileMonitorControl with
-- its report type and saved report, 097 DashboardMetadataBLL). Its steps: how many tiles, each tile's report type (those
-- the view offers, zrfx_dashboardreporttype) and saved report, and for whom (the user, roles): 022 DashboardSettings
-- .StoreChanges, SetDashboardCustomizationSettings. The dashboard (Dashboards -> HealthCheckDashboard, licensed: 022
-- LicenseFeatureRules) shows them, each tile's criteria edited in DashboardReportCriteriaWizard (022 TileMonitor: its
-- EditSettings action, the step EditDashboardReportCriteria). Re-runnable.
-- The tiles are zdashboardsettingsreport rows (110) of a zdashboardsettings row named after the view, one a user (user_id)
-- or a role (rolename).

DELIMITER //

-- A user's (sid) or a role's (rolename, sid empty) customization of a dashboard view: the one there (its id out), else
-- added. Caller: 122_DAL DashboardCustomizationDAL.SetDashboardCustomizationSettings.
DROP PROCEDURE IF EXISTS UmpUpdateDashboardCustomization //
CREATE PROCEDURE UmpUpdateDashboardCustomization(INOUT p_dashboardsettings_id INT, IN p_dashboardname VARCHAR(255), IN p_sid VARCHAR(255),
                                                 IN p_rolename VARCHAR(255))
BEGIN
  DECLARE v_user_id INT DEFAULT (SELECT user_id FROM zwebusers WHERE sid = NULLIF(p_sid, ''));
  SET p_dashboardsettings_id = (SELECT MIN(dashboardsettings_id) FROM zdashboardsettings WHERE dashboardname = p_dashboardname
                                AND user_id <=> v_user_id AND (v_user_id IS NOT NULL OR rolename <=> NULLIF(p_rolename, '')));
  IF p_dashboardsettings_id IS NULL THEN
    INSERT INTO zdashboardsettings (dashboardname, user_id, rolename, user_id_owner)
    VALUES (p_dashboardname, v_user_id, IF(v_user_id IS NULL, NULLIF(p_rolename, ''), NULL), v_user_id);
    SET p_dashboardsettings_id = LAST_INSERT_ID();
  END IF;
END //

DROP PROCEDURE IF EXISTS UmpDeleteDashboardMetadataInfo //
CREATE PROCEDURE UmpDeleteDashboardMetadataInfo(IN p_dashboardsettings_id INT)
  DELETE FROM zdashboardsettingsreport WHERE dashboardsettings_id = p_dashboardsettings_id //

-- A tile: its saved report and report type by GUID; error_code 0, 7 when either isn't there.
DROP PROCEDURE IF EXISTS UmpSaveDashboardMetadataInfo //
CREATE PROCEDURE UmpSaveDashboardMetadataInfo(IN p_dashboardsettings_id INT, IN p_savedreport_guid CHAR(36), IN p_reportderivedtype_guid CHAR(36),
    IN p_tile_num TINYINT UNSIGNED, IN p_tile_control VARCHAR(50), IN p_preferred_height INT, IN p_preferred_width INT, OUT p_error_code INT)
BEGIN
  INSERT INTO zdashboardsettingsreport (dashboardsettings_id, tile_num, savedreport_id, reportderivedtype_id, tile_control, preferred_height, preferred_width)
  SELECT p_dashboardsettings_id, p_tile_num, r.savedreport_id, d.reportderivedtype_id, p_tile_control, p_preferred_height, p_preferred_width
  FROM zrfx_savedreport r JOIN zrfx_reportderivedtype d ON d.reportderivedtype_guid = p_reportderivedtype_guid
  WHERE r.savedreport_guid = p_savedreport_guid;
  SET p_error_code = IF(ROW_COUNT() > 0, 0, 7);
END //

-- A customization's tiles, as the application server writes them into the dashboard view (097 DashboardMetadataBLL).
-- Caller: 122_DAL DashboardMetadataDAL.GetDashboardMetadataInfo.
DROP PROCEDURE IF EXISTS UmpGetDashboardMetadataInfo //
CREATE PROCEDURE UmpGetDashboardMetadataInfo(IN p_dashboard_settings_id INT, IN p_user_sid VARCHAR(255))
  SELECT s.dashboardname, r.savedreport_guid, d.reportderivedtype_guid, t.tile_num, t.tile_control, t.preferred_height, t.preferred_width
  FROM zdashboardsettingsreport t JOIN zdashboardsettings s ON s.dashboardsettings_id = t.dashboardsettings_id
  JOIN zrfx_savedreport r ON r.savedreport_id = t.savedreport_id JOIN zrfx_reportderivedtype d ON d.reportderivedtype_id = t.reportderivedtype_id
  WHERE t.dashboardsettings_id = p_dashboard_settings_id
  ORDER BY t.tile_num //

-- A user's own customization of a dashboard view goes (the role's then applies). Caller: 122_DAL
-- DashboardCustomizationDAL.DeleteUserDashboardsCustomization.
DROP PROCEDURE IF EXISTS UmpDeleteUserDashboardsCustomization //
CREATE PROCEDURE UmpDeleteUserDashboardsCustomization(IN p_sid VARCHAR(255), IN p_dashboardname VARCHAR(255), OUT p_error_code INT)
BEGIN
  DELETE t, s FROM zdashboardsettings s LEFT JOIN zdashboardsettingsreport t ON t.dashboardsettings_id = s.dashboardsettings_id
  WHERE s.dashboardname = p_dashboardname AND s.user_id = (SELECT user_id FROM zwebusers WHERE sid = p_sid);
  SET p_error_code = 0;
END //

DELIMITER ;

-- The report types the dashboard offers for its tiles (194 gave it the zones chart): the Zones Administration report,
-- a grid with the Zones criterion.
INSERT INTO zrfx_dashboardreporttype (dashboard_name, reportderivedtype_id)
SELECT 'HealthCheckDashboardView', reportderivedtype_id FROM zrfx_reportderivedtype d
WHERE reportderivedtype_guid = 'db48690d-f2e1-437f-be3e-14db6c4cd379'
  AND NOT EXISTS (SELECT 1 FROM zrfx_dashboardreporttype t WHERE t.dashboard_name = 'HealthCheckDashboardView' AND t.reportderivedtype_id = d.reportderivedtype_id);

-- The zones chart's Zones criterion shows on its tile and in the tile's criteria step (022 BaseCriteriaHolder: a
-- report's CriteriaShema), as 179 shows the Zones Administration report's.
UPDATE zrfx_reportderivedtype SET shared_metadata_xml = REPLACE(shared_metadata_xml, '<Criteria CriteriaName="Zones"/>',
  '<Criteria CriteriaName="Zones"/><CriteriaShema><CriteriaControl ControlName="ListCriteriaControl" Title="Zones"><Criteria ControlPropertyName="Value" CriteriaName="Zones" /></CriteriaControl></CriteriaShema>')
WHERE reportderivedtype_guid = '7e2c4b90-1f3a-4d6e-8a5b-c9d0e1f2a3b4' AND shared_metadata_xml NOT LIKE '%<CriteriaShema>%';

-- The dashboard view is a command object, as 170's NewDashboard (022 Dashboard reads it each time it shows it).
INSERT INTO zcommandobject (commandobjecttype_id)
SELECT 3 FROM DUAL WHERE NOT EXISTS (SELECT 1 FROM zdashboard WHERE dashboardname = 'HealthCheckDashboardView');
INSERT INTO zdashboard (commandobject_id, dashboardname)
SELECT LAST_INSERT_ID(), 'HealthCheckDashboardView' FROM DUAL WHERE NOT EXISTS (SELECT 1 FROM zdashboard WHERE dashboardname = 'HealthCheckDashboardView');

-- ---- the views and the menu ----
SET @views = '  <View Name="HealthCheckDashboardView" Title="Health Check" Control="CustomizableDashboardControl" />
    <View Name="DashboardReportCriteriaWizard" Title="Tile Criteria" Control="WizardFXControl">
      <Params />
      <Views><ViewRef Name="step1" Title="Criteria" ViewName="EditDashboardReportCriteriaStep" /></Views>
    </View>
    <View Name="EditDashboardReportCriteriaStep" Title="Criteria" Control="EditDashboardReportCriteria" />
';

UPDATE zuimetadata SET metadata = REPLACE(metadata, '</Views>\n</UMPConfig>', CONCAT(@views, '  </Views>\n</UMPConfig>'))
WHERE metadata NOT LIKE '%"HealthCheckDashboardView"%';
-- Its param names a view, not a report: Protected, as the reports-per-role lists read it (022 EditReportRoleAssignment).
UPDATE zuimetadata SET metadata = REPLACE(metadata,
  '<Action Name="DashboardCustomization" Title="Customize Dashboard" Command="ShowWizard" ViewName="DashboardCustomizationWizard" Product="" Group="" />',
  '<Action Name="DashboardCustomization" Title="Customize Dashboard" Command="ShowWizard" ViewName="DashboardCustomizationWizard" Product="" Group="" Role="Protected">
          <Params><Param Name="View" Value="HealthCheckDashboardView" /></Params>
        </Action>')
WHERE metadata NOT LIKE '%<Param Name="View" Value="HealthCheckDashboardView" />%';
UPDATE zuimetadata SET metadata = REPLACE(metadata,
  '<Action Name="NewDashboard" Title="Dashboard" Command="ShowView" ViewName="NewDashboard" Product="" Group="">',
  '<Action Name="HealthCheckDashboard" Title="Health Check" Command="ShowView" ViewName="HealthCheckDashboardView" Product="" Group="" />
        <Action Name="NewDashboard" Title="Dashboard" Command="ShowView" ViewName="NewDashboard" Product="" Group="">')
WHERE metadata NOT LIKE '%<Action Name="HealthCheckDashboard"%';
