-- The web UI's (022 TormeVan) views that open on FramePage.aspx and that the menu of 150_web_ui.sql lacks: the add/edit
-- wizards of the Java report viewer's roles and report sets (022 Controls/Wizards/Obladex). The action that opens one
-- carries Intent (Add or Edit); an edit's row (params) names role_id, RoleName, RoleDescription, or reportset_id,
-- ReportSetName, Description, Tag. A wizard view holds Params, even none: the wizard (WizardFX) looks its
-- parameters up there. Re-runnable: the views are added to each menu that doesn't hold them yet.
SET @views = '  <View Name="ObladexRoleWizard" Title="Role" Control="WizardFXControl">
      <Params />
      <Views>
        <ViewRef Name="step1" Title="Role" ViewName="ObladexRoleStep" />
      </Views>
    </View>
    <View Name="ObladexRoleStep" Title="Role" Control="ObladexRoleWizardControl" />
    <View Name="ObladexReportSetWizard" Title="Report Set" Control="WizardFXControl">
      <Params />
      <Views>
        <ViewRef Name="step1" Title="Report Set" ViewName="ObladexReportSetStep" />
      </Views>
    </View>
    <View Name="ObladexReportSetStep" Title="Report Set" Control="ObladexReportSetWizardControl" />
';

UPDATE zuimetadata SET metadata = REPLACE(metadata, '</Views>\n</UMPConfig>', CONCAT(@views, '  </Views>\n</UMPConfig>'))
WHERE metadata NOT LIKE '%"ObladexRoleWizard"%';

-- ---- dashboards as command objects ----
-- Each dashboard view of the menu (by its view name) is a command object (zcommandobject, type 3 = dashboard,
-- Entities.Enums.EnumZCommandObjectTypes), the handle its e-mail schedules use; the dashboard view reads it on every
-- showing (022 Dashboard.OnPreRender: GetDashboardByName). A dashboard view without tiles shows one dashboard control
-- without a view name (022 Dashboard.ConstructLayout), which asks for no name: it gets the default dashboard,
-- NewDashboard (the action a sign-in opens). Callers: 122_DAL DashboardDAL.
CREATE TABLE IF NOT EXISTS zdashboard (
  commandobject_id INT NOT NULL PRIMARY KEY,
  dashboardname VARCHAR(255) NOT NULL UNIQUE,
  email_addresses TEXT NULL
);

INSERT INTO zcommandobject (commandobjecttype_id)
SELECT 3 FROM DUAL WHERE NOT EXISTS (SELECT 1 FROM zdashboard WHERE dashboardname = 'NewDashboard');
INSERT INTO zdashboard (commandobject_id, dashboardname)
SELECT LAST_INSERT_ID(), 'NewDashboard' FROM DUAL WHERE NOT EXISTS (SELECT 1 FROM zdashboard WHERE dashboardname = 'NewDashboard');

DELIMITER //

DROP PROCEDURE IF EXISTS UmpSelectDashboardByName //
CREATE PROCEDURE UmpSelectDashboardByName(IN p_dashboardname VARCHAR(255))
BEGIN
  SELECT commandobject_id, dashboardname, email_addresses FROM zdashboard
  WHERE dashboardname = IFNULL(p_dashboardname, 'NewDashboard');
END //

DELIMITER ;
