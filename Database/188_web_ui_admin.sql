-- ---- report titles ----
-- A report's shared metadata names its title (<ReportTitle Title="..."/>): an export or e-mail of a window's report
-- whose saved report has no name (criteria set on the screen, 022 SetWindowReportCriteria) takes the title from there
-- (044 RendererBase/OldRenderer.Initialize), as the report screen's criteria panel does (022 CriteriaHolder). Each
-- report without one gets its display name. Re-runnable.
UPDATE zrfx_reportderivedtype
SET shared_metadata_xml = REPLACE(shared_metadata_xml, '<SharedMetadata>', CONCAT('<SharedMetadata><ReportTitle Title="', reportdisplaytype, '" />'))
WHERE shared_metadata_xml LIKE '<SharedMetadata>%' AND shared_metadata_xml NOT LIKE '%<ReportTitle%';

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
