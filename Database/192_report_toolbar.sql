-- The report screen's toolbar in the web UI (022 TormeVan): the view CustomReportView (179) shows its actions in the
-- action menu (022 SelrifenMenu.GetActionMenuVueItems: only with the config param ActionMenu-<view> TRUE, only actions
-- of type Standalone, Menu or Menu2; the dashboard then builds no right-hand buttons for them, and the criteria holder
-- mounts the toolbar, TopToolbarContainer). Export and E-mail open the toolbar's dialogs (022 Scripts/Selrifen.js
-- ToolbarDialogs, by the action's ViewName: ExportReport, SendReportByMail on the report shown); Add Alert opens the
-- alert wizard on the report shown (188's action, now in the menu; its group stays empty, as the AddAlertAllowed rule
-- keeps an action of that group to the listed reports and roles). Re-runnable.
INSERT INTO zparams (paramname, paramvalue)
SELECT 'ActionMenu-CustomReportView', 'TRUE' FROM DUAL WHERE NOT EXISTS (SELECT 1 FROM zparams WHERE paramname = 'ActionMenu-CustomReportView');
UPDATE zuimetadata SET metadata = REPLACE(metadata,
  '<Action Name="AddNewAlert" Title="Add Alert" Command="Add" ViewName="EditAlertWizardView" Group=""><Params><Param Name="Intent" Value="Add" /></Params></Action>',
  '<Action Name="ExportReport" Title="Export" Command="ShowDialog" ViewName="ExportReportDialog" Type="Standalone" Group="" />
        <Action Name="EmailReport" Title="E-mail" Command="ShowDialog" ViewName="EmailReportDialog" Type="Standalone" Group="" />
        <Action Name="AddNewAlert" Title="Add Alert" Command="Add" ViewName="EditAlertWizardView" Type="Standalone" Group=""><Params><Param Name="Intent" Value="Add" /></Params></Action>')
WHERE metadata NOT LIKE '%"ExportReportDialog"%';
