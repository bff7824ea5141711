-- The web UI's (022 TormeVan) Global Settings and Customize Dashboard wizards (150_web_ui.sql's menu) open on
-- FramePage.aspx: a wizard view holds Params, even none, since the wizard (WizardFX) looks its parameters up there
-- (see 170_web_ui_views.sql). Re-runnable: a view that holds its Params already is left as it is.
UPDATE zuimetadata SET metadata = REPLACE(metadata,
  '<View Name="EditGeneralSettingsWizard" Title="Global Settings" Control="WizardFXControl">\n      <Views>',
  '<View Name="EditGeneralSettingsWizard" Title="Global Settings" Control="WizardFXControl">\n      <Params />\n      <Views>');
UPDATE zuimetadata SET metadata = REPLACE(metadata,
  '<View Name="DashboardCustomizationWizard" Title="Customize Dashboard" Control="WizardFXControl">\n      <Views>',
  '<View Name="DashboardCustomizationWizard" Title="Customize Dashboard" Control="WizardFXControl">\n      <Params />\n      <Views>');

-- ---- data collectors' settings (Global Settings -> SQL step, Advanced application settings) ----
-- Each data collection server (zinstallations) with each of its own parameters (zparams of its hostnode_id): one row a
-- collector and parameter, a collector without parameters once with paramname NULL. Caller: 122_DAL
-- ConfigParamDAL.GetDataCollectorZParams (SnapshotDirectory, CustomTracePath, MaxConcurrentProcessesPerDcs).
DROP PROCEDURE IF EXISTS UmpGetDataCollectorZParams;
CREATE PROCEDURE UmpGetDataCollectorZParams()
  SELECT i.hostnode_id, i.hostname, i.dusstatus, i.decommissioned, p.paramname, p.paramvalue
  FROM zinstallations i LEFT JOIN zparams p ON p.hostnode_id = i.hostnode_id
  ORDER BY i.hostnode_id, p.paramname;

-- The command types' concurrency a collector sets for itself (hostnode_id, hostname, commandtype_id, commandtype,
-- description_short, concurrent_requests): zcommandhostconcurrency (263_settings_installer_handlers.sql), each command
-- type of each collector, 1 for a type it holds none of (as ConfigParamDAL.SetDataCollectorZParams sends one; Global
-- Settings' DataCollectorControl edits every one of its types). Caller: 122_DAL ConfigParamDAL.GetDataCollectorZParams.
DROP PROCEDURE IF EXISTS UmpGetDataCollectorHostConcurrency;
CREATE PROCEDURE UmpGetDataCollectorHostConcurrency()
  SELECT i.hostnode_id, i.hostname, c.commandtype_id, c.commandtype, c.description_short, IFNULL(MAX(hc.concurrent_requests), 1) AS concurrent_requests
  FROM zinstallations i JOIN zcommandtypes c
    LEFT JOIN zcommandhostconcurrency hc ON hc.hostnode_id = i.hostnode_id AND hc.commandtype_id = c.commandtype_id
  GROUP BY i.hostnode_id, i.hostname, c.commandtype_id, c.commandtype, c.description_short
  ORDER BY i.hostnode_id, c.commandtype;

