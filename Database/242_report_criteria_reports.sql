-- The criteria controls of 022's XML/Common.xml CriteriaList on the reports their code ties them to (as 241 puts the
-- others on Backup Details): the chart type (ChartTypeCriteriaControl: MSChart's chart types by name, as the bar chart
-- control reads its BarReportStyles) on the Zones by Zone Type chart (172_report_charts.sql); the data collector
-- (DUSSelectorCriteriaControl: GetDUSList's host nodes, hostnode_id) on Backup Server Properties (188_web_ui_admin.sql),
-- a server without one being the master's; and the reports their code names that the database lacked, in their plainest
-- form: Report Actions (ReportActionTypeControl: the report runs of zreportdata by what they were for, its action
-- types, 183_schedules_metrics.sql), Performance Metrics (PerformanceMetricCriteriaControl: a product metric, "group,
-- name", per day and item from the product metrics' rollups) and Run Queries (SharedCommon ReportGUIDs.AdminSQLQueries,
-- the Administration space's AdminSQLQueries, licensed, as 022 LicenseFeatureRules names it: TextBoxCriteriaControl's
-- query, which the control checks against the custom SQL settings, run as typed). Re-runnable.

-- ---- the chart type on Zones by Zone Type ----
UPDATE zrfx_reportderivedtype SET shared_metadata_xml = REPLACE(shared_metadata_xml, '<Criteria CriteriaName="Zones"/>',
  '<Criteria CriteriaName="Zones"/><CriteriaShema><CriteriaControl ControlName="ChartTypeCriteriaControl" Title="Chart Type"><Criteria ControlPropertyName="Value" CriteriaName="BarReportStyles" DefaultValue="Bar3DStacked" /></CriteriaControl></CriteriaShema>')
WHERE reportderivedtype_guid = '7e2c4b90-1f3a-4d6e-8a5b-c9d0e1f2a3b4' AND shared_metadata_xml NOT LIKE '%<CriteriaShema>%';

-- ---- the data collector on Backup Server Properties ----
UPDATE zrfx_reportderivedtype SET shared_metadata_xml = REPLACE(shared_metadata_xml, '<root><ReportTitle Title="Backup Server Properties" />',
  '<root><ReportTitle Title="Backup Server Properties" /><CriteriaShema><CriteriaControl ControlName="DUSSelectorCriteriaControl" Title="Data Collector"><Criteria ControlPropertyName="Value" CriteriaName="hostnode_id" /></CriteriaControl></CriteriaShema>')
WHERE reportderivedtype_guid = 'de6fb675-8b19-4143-bbe4-60d7ae7ea64c' AND shared_metadata_xml NOT LIKE '%<CriteriaShema>%';

DROP PROCEDURE IF EXISTS UmpGetReportDataForBackupServers;
CREATE PROCEDURE UmpGetReportDataForBackupServers()
  SELECT s.server_id, s.serverfqname, IFNULL(p.displayname, p.productname) AS productname, i.hostname, s.servernotes
  FROM servers s JOIN backupproducts p ON p.product_id = s.product_id LEFT JOIN zinstallations i ON i.hostnode_id = s.hostnode_id
  WHERE s.serverstatus <> 'delete'
    AND (NOT EXISTS (SELECT 1 FROM `#criteria` WHERE criterianame = 'hostnode_id')
         OR IFNULL(s.hostnode_id, (SELECT MIN(hostnode_id) FROM zinstallations WHERE dusstatus = 'master'))
            IN (SELECT value_bigint FROM `#criteria` WHERE criterianame = 'hostnode_id'))
  ORDER BY s.serverfqname;

-- ---- Report Actions ----
-- One row a report run (zreportdata): when, the report, who, and what it was for: its action type (the run's
-- EReportDataActionType name) as the control names them: AlertCalculation (the nightly alert processor), ScheduledExport
-- (a scheduled report generated), ScheduledEmail (a schedule or dashboard mailed, an e-mail attachment made),
-- ManualExport, ManualEmail, ManualRun (any other). ActionType: the action types ticked (none ticked, no runs).
DELETE c FROM zcommandobject c JOIN zrfx_savedreport r ON r.commandobject_id = c.commandobject_id
WHERE r.savedreport_guid IN ('6c8e0a2b-4d6f-4a8c-9e1b-3f5a7c9e1b24', '7d9f1b3c-5e7a-4b9d-8f2c-4a6b8d0f2c35', '8e0a2c4d-6f8b-4cae-9a3d-5b7c9e1a3d46');
DELETE FROM zrfx_savedreport WHERE savedreport_guid IN ('6c8e0a2b-4d6f-4a8c-9e1b-3f5a7c9e1b24', '7d9f1b3c-5e7a-4b9d-8f2c-4a6b8d0f2c35', '8e0a2c4d-6f8b-4cae-9a3d-5b7c9e1a3d46');
DELETE b, s FROM zrfx_reportderivedtype d JOIN zrfx_reportbasetype b ON b.reportbasetype_id = d.reportbasetype_id
JOIN zrfx_reportdataschema s ON s.reportdataschema_id = b.reportdataschema_id
WHERE d.reportderivedtype_guid IN ('1b3d5f7a-9c2e-4f6a-8b1d-3e5f7a9c2e61', '2c4e6a8b-0d3f-4a7b-9c2e-4f6a8b0d3f72', '4a0bdc3d-2519-4fdd-b3b8-fbbde01afeb5');
DELETE FROM zrfx_reportderivedtype WHERE reportderivedtype_guid IN ('1b3d5f7a-9c2e-4f6a-8b1d-3e5f7a9c2e61', '2c4e6a8b-0d3f-4a7b-9c2e-4f6a8b0d3f72', '4a0bdc3d-2519-4fdd-b3b8-fbbde01afeb5');

INSERT INTO zrfx_reportdataschema (reportdataschema_guid, reportdataschema_name, reportdataschema_xml) VALUES
('3d5f7b9d-1e4a-4b8c-ad3f-5a7b9d1e4a83', 'ReportActions',
 '<ReportDataSchema><DataSet><DataTable Name="ReportActions"><Columns><Column Name="reportdata_id" Type="int"/><Column Name="start_time" Type="datetime"/><Column Name="end_time" Type="datetime"/><Column Name="reportname" Type="string"/><Column Name="username" Type="string"/><Column Name="actiontype" Type="string"/></Columns></DataTable></DataSet></ReportDataSchema>');
INSERT INTO zrfx_reportbasetype (reportbasetype_guid, reportbasetype_name, reportdataschema_id)
VALUES ('5f7b9d1e-3a6c-4d0e-bf5a-7c9d1e3a6c94', 'MasterDetailTabularReport', LAST_INSERT_ID());
INSERT INTO zrfx_reportderivedtype (reportderivedtype_guid, reportdisplaytype, reportbasetype_id, reportinterface, reportinterface_metadata_xml,
                                    shared_metadata_xml, relations_metadata_xml)
VALUES ('1b3d5f7a-9c2e-4f6a-8b1d-3e5f7a9c2e61', 'Report Actions', LAST_INSERT_ID(), 'UmpGetReportDataForReportActions', '<ReportInterfaceMetadata/>',
        '<root><ReportTitle Title="Report Actions" /><CriteriaShema>
  <CriteriaControl ControlName="ReportActionTypeControl" Title="ActionType" DisplayTitle="Action Types"><Criteria ControlPropertyName="Value" CriteriaName="ActionType" DefaultValue="AlertCalculation,ScheduledExport,ScheduledEmail,ManualExport,ManualEmail,ManualRun" /></CriteriaControl>
</CriteriaShema><AdditionalSettings><ColumnsSettings sortname="start_time" sortorder="desc">
  <Column name="start_time" label="Started" /><Column name="end_time" label="Ended" /><Column name="reportname" label="Report" />
  <Column name="username" label="User" /><Column name="actiontype" label="Action Type" /><Column name="reportdata_id" hidden="true" />
</ColumnsSettings></AdditionalSettings></root>', '<Relations/>');
INSERT INTO zcommandobject (commandobjecttype_id) VALUES (2);
INSERT INTO zrfx_savedreport (commandobject_id, reportderivedtype_id, savedreport_name, savedreport_guid, savedreport_xml, is_template, is_global_default)
SELECT LAST_INSERT_ID(), reportderivedtype_id, 'Report Actions', '6c8e0a2b-4d6f-4a8c-9e1b-3f5a7c9e1b24', '', 1, 1
FROM zrfx_reportderivedtype WHERE reportderivedtype_guid = '1b3d5f7a-9c2e-4f6a-8b1d-3e5f7a9c2e61';

DROP PROCEDURE IF EXISTS UmpGetReportDataForReportActions;
CREATE PROCEDURE UmpGetReportDataForReportActions()
  SELECT * FROM (
    SELECT r.reportdata_id, r.start_time, r.end_time, IFNULL(d.reportdisplaytype, r.reportderivedtype_guid) AS reportname,
           IFNULL(u.username, r.user_sid) AS username,
           CASE WHEN r.action_type = 'NightlyAlertProcessor' THEN 'AlertCalculation'
                WHEN r.action_type = 'GenerateScheduledReport' THEN 'ScheduledExport'
                WHEN r.action_type IN ('MailingScheduledObject', 'MailingDashboard', 'GenerateEmailAttachment') THEN 'ScheduledEmail'
                WHEN r.action_type IN ('Export', 'ExportReport') THEN 'ManualExport'
                WHEN r.action_type = 'Email' THEN 'ManualEmail'
                ELSE 'ManualRun' END AS actiontype
    FROM zreportdata r
    LEFT JOIN zrfx_reportderivedtype d ON d.reportderivedtype_guid = r.reportderivedtype_guid
    LEFT JOIN zwebusers u ON u.sid = r.user_sid) a
  WHERE NOT EXISTS (SELECT 1 FROM `#criteria` WHERE criterianame = 'ActionType')
     OR a.actiontype IN (SELECT value_string FROM `#criteria` WHERE criterianame = 'ActionType')
  ORDER BY a.start_time DESC, a.reportdata_id DESC;

-- ---- Performance Metrics ----
-- A product metric per day and item, from the rollups the product metrics jobs write (183_schedules_metrics.sql): the
-- backup products' servers, clients, jobs and bytes, the data collection servers' requests and failed ones per command
-- type, the report runs and their users per report. PerformanceMetric: the metric's group ("group:" and its name) and
-- name.
INSERT INTO zrfx_reportdataschema (reportdataschema_guid, reportdataschema_name, reportdataschema_xml) VALUES
('6a8c0e2f-4b7d-4e1f-c06b-8d0e2f4b7da5', 'PerformanceMetrics',
 '<ReportDataSchema><DataSet><DataTable Name="PerformanceMetrics"><Columns><Column Name="rollupdate" Type="datetime"/><Column Name="item" Type="string"/><Column Name="metric" Type="string"/><Column Name="value" Type="double"/></Columns></DataTable></DataSet></ReportDataSchema>');
INSERT INTO zrfx_reportbasetype (reportbasetype_guid, reportbasetype_name, reportdataschema_id)
VALUES ('7b9d1f3a-5c8e-4f2a-d17c-9e1f3a5c8eb6', 'MasterDetailTabularReport', LAST_INSERT_ID());
INSERT INTO zrfx_reportderivedtype (reportderivedtype_guid, reportdisplaytype, reportbasetype_id, reportinterface, reportinterface_metadata_xml,
                                    shared_metadata_xml, relations_metadata_xml)
VALUES ('2c4e6a8b-0d3f-4a7b-9c2e-4f6a8b0d3f72', 'Performance Metrics', LAST_INSERT_ID(), 'UmpGetReportDataForPerformanceMetrics', '<ReportInterfaceMetadata/>',
        '<root><ReportTitle Title="Performance Metrics" /><CriteriaShema>
  <CriteriaControl ControlName="PerformanceMetricCriteriaControl" Title="Metric"><Criteria ControlPropertyName="Value" CriteriaName="PerformanceMetric" DefaultValue="Backup products,Jobs" /></CriteriaControl>
</CriteriaShema><AdditionalSettings><ColumnsSettings sortname="rollupdate" sortorder="asc">
  <Column name="rollupdate" label="Date" /><Column name="item" label="Item" /><Column name="metric" label="Metric" /><Column name="value" label="Value" />
</ColumnsSettings></AdditionalSettings></root>', '<Relations/>');
INSERT INTO zcommandobject (commandobjecttype_id) VALUES (2);
INSERT INTO zrfx_savedreport (commandobject_id, reportderivedtype_id, savedreport_name, savedreport_guid, savedreport_xml, is_template, is_global_default)
SELECT LAST_INSERT_ID(), reportderivedtype_id, 'Performance Metrics', '7d9f1b3c-5e7a-4b9d-8f2c-4a6b8d0f2c35', '', 1, 1
FROM zrfx_reportderivedtype WHERE reportderivedtype_guid = '2c4e6a8b-0d3f-4a7b-9c2e-4f6a8b0d3f72';

DELIMITER //

DROP PROCEDURE IF EXISTS UmpGetReportDataForPerformanceMetrics //
CREATE PROCEDURE UmpGetReportDataForPerformanceMetrics()
BEGIN
  DECLARE v_group, v_name VARCHAR(255);
  SELECT MAX(SUBSTRING(value_string, 7)) INTO v_group FROM `#criteria` WHERE criterianame = 'PerformanceMetric' AND value_string LIKE 'group:%';
  SELECT MAX(value_string) INTO v_name FROM `#criteria` WHERE criterianame = 'PerformanceMetric' AND value_string NOT LIKE 'group:%';
  SELECT rollupdate, item, v_name AS metric, value FROM (
    SELECT s.rollupdate, IFNULL(p.displayname, p.productname) AS item,
           CASE v_name WHEN 'Servers' THEN s.servercount WHEN 'Clients' THEN s.clientcount WHEN 'Jobs' THEN s.jobcount ELSE s.bytecount END AS value
    FROM pmbackupproductstatistics s LEFT JOIN backupproducts p ON p.product_id = s.product_id
    WHERE v_group = 'Backup products' AND v_name IN ('Servers', 'Clients', 'Jobs', 'Bytes')
    UNION ALL
    SELECT m.rollupdate, IFNULL(t.commandtype, m.commandtype_id), IF(v_name = 'Requests', m.requestcount, m.failedcount)
    FROM pmdcsmetrics m LEFT JOIN zcommandtypes t ON t.commandtype_id = m.commandtype_id
    WHERE v_group = 'Data collection' AND v_name IN ('Requests', 'Failed requests')
    UNION ALL
    SELECT r.rollupdate, IFNULL(d.reportdisplaytype, r.reportderivedtype_guid), IF(v_name = 'Runs', r.runcount, r.usercount)
    FROM pmreportdatarollup r LEFT JOIN zrfx_reportderivedtype d ON d.reportderivedtype_guid = r.reportderivedtype_guid
    WHERE v_group = 'Reports' AND v_name IN ('Runs', 'Users')) m
  ORDER BY rollupdate, item;
END //

-- ---- Run Queries ----
-- The query typed (TextBoxCriteria) run as typed (as a rule's saved statement, through tsql_text); none typed, no rows.
DROP PROCEDURE IF EXISTS UmpRunAdminSqlQuery //
CREATE PROCEDURE UmpRunAdminSqlQuery()
BEGIN
  SET @adminsqlquery = (SELECT MAX(value_string) FROM `#criteria` WHERE criterianame = 'TextBoxCriteria');
  IF TRIM(IFNULL(@adminsqlquery, '')) = '' THEN
    SELECT '' AS result FROM DUAL WHERE FALSE;
  ELSE
    SET @adminsqlquery = tsql_text(@adminsqlquery);
    PREPARE adminsqlquery_stmt FROM @adminsqlquery;
    EXECUTE adminsqlquery_stmt;
    DEALLOCATE PREPARE adminsqlquery_stmt;
  END IF;
END //

DELIMITER ;

INSERT INTO zrfx_reportdataschema (reportdataschema_guid, reportdataschema_name, reportdataschema_xml) VALUES
('8c0e2a4b-6d9f-4a3b-e28d-0f2a4b6d9fc7', 'RunQueries', '<ReportDataSchema><DataSet><DataTable Name="RunQueries"><Columns /></DataTable></DataSet></ReportDataSchema>');
INSERT INTO zrfx_reportbasetype (reportbasetype_guid, reportbasetype_name, reportdataschema_id)
VALUES ('9d1f3b5c-7e0a-4b4c-f39e-1a3b5c7e0ad8', 'MasterDetailTabularReport', LAST_INSERT_ID());
INSERT INTO zrfx_reportderivedtype (reportderivedtype_guid, reportdisplaytype, reportbasetype_id, reportinterface, reportinterface_metadata_xml,
                                    shared_metadata_xml, relations_metadata_xml)
VALUES ('4a0bdc3d-2519-4fdd-b3b8-fbbde01afeb5', 'Run Queries', LAST_INSERT_ID(), 'UmpRunAdminSqlQuery', '<ReportInterfaceMetadata/>',
        '<root><ReportTitle Title="Run Queries" /><CriteriaShema>
  <CriteriaControl ControlName="TextBoxCriteriaControl" Title="Edit SQL"><Criteria ControlPropertyName="Value" CriteriaName="TextBoxCriteria" /></CriteriaControl>
</CriteriaShema><AdditionalSettings><ColumnsSettings Dynamic="true" HiddenColumnsByDefault="false" /></AdditionalSettings></root>', '<Relations/>');
INSERT INTO zcommandobject (commandobjecttype_id) VALUES (2);
INSERT INTO zrfx_savedreport (commandobject_id, reportderivedtype_id, savedreport_name, savedreport_guid, savedreport_xml, is_template, is_global_default)
SELECT LAST_INSERT_ID(), reportderivedtype_id, 'Run Queries', '8e0a2c4d-6f8b-4cae-9a3d-5b7c9e1a3d46', '', 1, 1
FROM zrfx_reportderivedtype WHERE reportderivedtype_guid = '4a0bdc3d-2519-4fdd-b3b8-fbbde01afeb5';

UPDATE zuimetadata SET metadata = REPLACE(metadata,
  '<Action Name="AdminGeneralSettings" Title="Global Settings" Command="ShowView" ViewName="AdminGeneralSettingsView" Product="" Group="" />\n',
  '<Action Name="AdminGeneralSettings" Title="Global Settings" Command="ShowView" ViewName="AdminGeneralSettingsView" Product="" Group="" />
        <Action Name="AdminSQLQueries" Title="Run Queries" Command="ShowView" ViewName="AdminSQLQueries" Product="" Group="">
          <Params><Param Name="ReportGUID" Value="4a0bdc3d-2519-4fdd-b3b8-fbbde01afeb5" /></Params>
        </Action>\n')
WHERE metadata NOT LIKE '%"AdminSQLQueries"%';
UPDATE zuimetadata SET metadata = REPLACE(metadata, '</Views>\n</UMPConfig>', '  <View Name="AdminSQLQueries" Title="Run Queries" Control="Dashboard">
      <Actions />
      <Views>
        <View Name="SQLQueriesMonitor" Title="Run Queries" Control="ReportMonitorControl" PreferedWidth="2" PreferedHeight="2" />
      </Views>
    </View>
  </Views>\n</UMPConfig>')
WHERE metadata NOT LIKE '%<View Name="AdminSQLQueries"%';

-- The criteria these reports' lookups read: the product metrics ("group,name").
DELETE FROM zrfx_criteria WHERE criteria_name = 'PerformanceMetric';
INSERT INTO zrfx_criteria (criteria_name, criteria_type, criteria_xml) VALUES
('PerformanceMetric', 'string', '<Criteria Name="PerformanceMetric"><Values><Value Id="1" Name="Backup products,Servers" /><Value Id="2" Name="Backup products,Clients" /><Value Id="3" Name="Backup products,Jobs" /><Value Id="4" Name="Backup products,Bytes" /><Value Id="5" Name="Data collection,Requests" /><Value Id="6" Name="Data collection,Failed requests" /><Value Id="7" Name="Reports,Runs" /><Value Id="8" Name="Reports,Users" /></Values></Criteria>');
