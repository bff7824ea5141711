-- ---- the wizards the web UI's code names (022 SelrifenMenu.asmx GetActionMenu, CommonUI SaveChanges.SaveWizardChanges) ----
-- Those whose step controls are in the tree (XML/Common.xml), with the actions that open them on their screens' toolbars
-- (the rows chosen in a screen's grid are their params, a row's column by its ViewField):
-- - RunServerManualUpdatesWizardView (RunServerManualUpdatesControl): the chosen servers' updates run now, a row's
--   ServerId with the update type (CommandType) its action names; from the backup servers' screen (188_web_ui_admin.sql).
-- Re-runnable: the views are added to each menu that doesn't hold them yet.
SET @views = '  <View Name="RunServerManualUpdatesWizardView" Title="Run Updates" Control="WizardFXControl">
      <Params />
      <Views><ViewRef Name="step1" Title="Updates" ViewName="RunServerManualUpdatesStep" /></Views>
    </View>
    <View Name="RunServerManualUpdatesStep" Title="Updates" Control="RunServerManualUpdatesControl" />
';

UPDATE zuimetadata SET metadata = REPLACE(metadata, '</Views>\n</UMPConfig>', CONCAT(@views, '  </Views>\n</UMPConfig>'))
WHERE metadata NOT LIKE '%"RunServerManualUpdatesWizardView"%';

UPDATE zuimetadata SET metadata = REPLACE(metadata,
  '<Action Name="EditServer" Title="Edit" Command="Edit" ViewName="EditServerWizard" Group=""><Params><Param Name="ServerId" ViewField="server_id" /></Params></Action>\n',
  '<Action Name="EditServer" Title="Edit" Command="Edit" ViewName="EditServerWizard" Group=""><Params><Param Name="ServerId" ViewField="server_id" /></Params></Action>
        <Action Name="RunServerManualUpdates" Title="Run Backup Update" Command="Edit" ViewName="RunServerManualUpdatesWizardView" Group=""><Params><Param Name="ServerId" ViewField="server_id" /><Param Name="CommandType" Value="BackupActivity" /></Params></Action>\n')
WHERE metadata NOT LIKE '%"RunServerManualUpdates"%';
