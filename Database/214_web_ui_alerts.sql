-- The Alerts screen (Operations -> OperationsAlertConfig, licensed: 022 LicenseFeatureRules; MainMaster's
-- EditSavedAlert): a dashboard holding the Alerts report (SharedCommon ReportGUIDs.OperationsAlertConfig), one row an
-- alert configuration (its id hidden), whose toolbar's Edit opens the alert wizard (EditAlertWizardView, Intent Edit)
-- on the alert chosen (its alertconfig_id, 022 EditAlertControl) and Delete deletes those chosen (022 SelrifenUI
-- DeleteAlerts, on the grid's rows). Re-runnable. Callers: as the Zones Administration report's (110_reports_alerts.sql).
DELETE c FROM zcommandobject c JOIN zrfx_savedreport r ON r.commandobject_id = c.commandobject_id
WHERE r.savedreport_guid = '7d2e4f6a-8b1c-4d3e-9f5a-6b7c8d9e0f14';
DELETE FROM zrfx_savedreport WHERE savedreport_guid = '7d2e4f6a-8b1c-4d3e-9f5a-6b7c8d9e0f14';
DELETE FROM zrfx_reportderivedtype WHERE reportderivedtype_guid = '300e9894-256a-4504-8ef7-38183b7bfc5d';
DELETE b, s FROM zrfx_reportbasetype b JOIN zrfx_reportdataschema s ON s.reportdataschema_id = b.reportdataschema_id
WHERE b.reportbasetype_guid = '8e3f5a7b-9c2d-4e4f-a06b-7c8d9e0f1a25';

INSERT INTO zrfx_reportdataschema (reportdataschema_guid, reportdataschema_name, reportdataschema_xml) VALUES
('9f4a6b8c-0d3e-4f5a-b17c-8d9e0f1a2b36', 'Alerts',
 '<ReportDataSchema><DataSet><DataTable Name="Alerts"><Columns><Column Name="alertconfig_id" Type="int"/><Column Name="alert_name" Type="string"/><Column Name="alert_type_name" Type="string"/><Column Name="calculation" Type="string"/><Column Name="report" Type="string"/><Column Name="threshold" Type="int"/><Column Name="outcome" Type="string"/><Column Name="enabled" Type="string"/><Column Name="username" Type="string"/><Column Name="dateupdated" Type="datetime"/></Columns></DataTable></DataSet></ReportDataSchema>');
INSERT INTO zrfx_reportbasetype (reportbasetype_guid, reportbasetype_name, reportdataschema_id)
VALUES ('8e3f5a7b-9c2d-4e4f-a06b-7c8d9e0f1a25', 'MasterDetailTabularReport', LAST_INSERT_ID());
INSERT INTO zrfx_reportderivedtype (reportderivedtype_guid, reportdisplaytype, reportbasetype_id, reportinterface, reportinterface_metadata_xml,
                                    shared_metadata_xml, relations_metadata_xml)
VALUES ('300e9894-256a-4504-8ef7-38183b7bfc5d', 'Alerts', LAST_INSERT_ID(), 'UmpGetReportDataForAlertConfigs', '<ReportInterfaceMetadata/>',
        '<root><ReportTitle Title="Alerts" /><AdditionalSettings><ColumnsSettings sortname="alert_name" sortorder="asc">
  <Column name="alert_name" label="Alert" /><Column name="alert_type_name" label="Type" /><Column name="calculation" label="Calculation" />
  <Column name="report" label="Report" /><Column name="threshold" label="Threshold" /><Column name="outcome" label="Outcome" />
  <Column name="enabled" label="Enabled" /><Column name="username" label="Owner" /><Column name="dateupdated" label="Updated" />
  <Column name="alertconfig_id" hidden="true" />
</ColumnsSettings></AdditionalSettings></root>', '<Relations/>');
INSERT INTO zcommandobject (commandobjecttype_id) VALUES (2);
INSERT INTO zrfx_savedreport (commandobject_id, reportderivedtype_id, savedreport_name, savedreport_guid, savedreport_xml, is_template, is_global_default)
SELECT LAST_INSERT_ID(), reportderivedtype_id, 'Alerts', '7d2e4f6a-8b1c-4d3e-9f5a-6b7c8d9e0f14', '', 1, 1
FROM zrfx_reportderivedtype WHERE reportderivedtype_guid = '300e9894-256a-4504-8ef7-38183b7bfc5d';

-- One row an alert configuration: its type and calculation (their names), the report of its saved report, the count
-- it signals at (a storage alert's, type 4, below; the others' above), its outcome, whether it runs, its owner.
DROP PROCEDURE IF EXISTS UmpGetReportDataForAlertConfigs;
CREATE PROCEDURE UmpGetReportDataForAlertConfigs()
  SELECT a.alertconfig_id, a.alert_name, t.alert_type_name, IFNULL(tc.alertconfig_type_calculation_name, a.calculation_type) AS calculation,
         d.reportdisplaytype AS report, IF(a.alertconfig_type_id = 4, a.signaliflessthan_count, a.signalifmorethan_count) AS threshold,
         o.outcome_name AS outcome, IF(a.enabled, 'Yes', 'No') AS enabled, a.username, a.dateupdated
  FROM zrfx_alertconfig a
  LEFT JOIN zrfx_alertconfig_type t ON t.alertconfig_type_id = a.alertconfig_type_id
  LEFT JOIN zrfx_alertconfig_type_calculation tc ON tc.alertconfig_type_id = a.alertconfig_type_id AND tc.alertconfig_type_calculation_alias = a.calculation_type
  LEFT JOIN zrfx_savedreport r ON r.savedreport_id = a.savedreport_id
  LEFT JOIN zrfx_reportderivedtype d ON d.reportderivedtype_id = r.reportderivedtype_id
  LEFT JOIN zrfx_alertoutcometype o ON o.outcometype_id = a.outcometype_id
  ORDER BY a.alert_name, a.alertconfig_id;

-- ---- the view and the menu ----
UPDATE zuimetadata SET metadata = REPLACE(metadata, '</Views>\n</UMPConfig>', '  <View Name="OperationsAlertConfig" Title="Alerts" Control="Dashboard">
      <Actions>
        <Action Name="EditAlert" Title="Edit" Command="Edit" ViewName="EditAlertWizardView" Group="">
          <Params><Param Name="Intent" Value="Edit" /><Param Name="alertconfig_id" ViewField="alertconfig_id" /></Params>
        </Action>
        <Action Name="DeleteAlerts" Title="Delete" Command="DeleteAlerts" Group="" />
      </Actions>
      <Views>
        <View Name="AlertsMonitor" Title="Alerts" Control="ReportMonitorControl" PreferedWidth="2" PreferedHeight="2" />
      </Views>
    </View>
  </Views>\n</UMPConfig>')
WHERE metadata NOT LIKE '%<View Name="OperationsAlertConfig"%';
UPDATE zuimetadata SET metadata = REPLACE(metadata,
  '<Action Name="OperationsBackupServers" Title="Backup Servers" Command="ShowView" ViewName="OperationsBackupServers" Product="" Group="">',
  '<Action Name="OperationsAlertConfig" Title="Alerts" Command="ShowView" ViewName="OperationsAlertConfig" Product="" Group="">
          <Params><Param Name="ReportGUID" Value="300e9894-256a-4504-8ef7-38183b7bfc5d" /></Params>
        </Action>
        <Action Name="OperationsBackupServers" Title="Backup Servers" Command="ShowView" ViewName="OperationsBackupServers" Product="" Group="">')
WHERE metadata NOT LIKE '%<Action Name="OperationsAlertConfig"%';
