-- ---- schedules, scheduled actions and Global Settings' other steps (022 TormeVan) ----
-- The schedule groups' screen (Operations -> OperationsSchedules, licensed: 022 LicenseFeatureRules; a dashboard
-- holding the Schedules report, SharedCommon ReportGUIDs.OperationsSchedules, one row a group), whose toolbar adds a
-- group (NewScheduleWizard, as 022 SelrifenMenu lists the screens' wizards), edits the one chosen (EditScheduleWizard,
-- its row's schedule_id) and deletes those chosen (the web method DeleteSchedules over the grid's chosen rows); the
-- scheduled actions' screen (OperationsScheduledActions, ReportGUIDs.OperationsScheduledActions: one row a server's
-- update that runs on a schedule group, with its last request), whose Run Now queues each chosen one again
-- (RunScheduledActionNow: QueueClonedRequest). The Global Settings wizard (EditGeneralSettingsWizard, as 022 WizardFX
-- names it) gets the steps whose controls are in the tree: the web server's log (WebSettings), the data collectors
-- (DataCollectorsControl: the chosen collector in a DataCollectorControl; their settings' procedures are in 178 and
-- 263_settings_installer_handlers.sql), security (SecuritySettings), SLA (SlaSettings) and database maintenance
-- (193_web_ui_schedules.sql's MaintenanceStep).
-- Re-runnable.

-- ---- the database maintenance schedule ----
-- The "Update Summary" group the pruning settings edit (097_BLL ConfigParamBLL.GetPruningSettings/SetPruningSettings,
-- 022 MaintenanceControl): daily at 02:00 GMT.
INSERT IGNORE INTO zschedulegroups (groupname, description, timezone_id, frequency, hourly, startminute)
VALUES ('Update Summary', 'Database maintenance', 76, 0, 4, 0);

-- ---- the Schedules report ----
-- One row a schedule group: its name, whether it runs, when (EScheduleFrequency: 0 daily at the hours ticked, 1 weekly
-- on the days ticked, 2 monthly, 4 every few minutes), at what time and in which time zone; its id hidden (the Edit's
-- ScheduleId, DeleteSchedules' schedule_id).
DELETE c FROM zcommandobject c JOIN zrfx_savedreport r ON r.commandobject_id = c.commandobject_id
WHERE r.savedreport_guid IN ('6b7c8d9e-0f1a-4b2c-8d3e-4f5a6b7c8d01', '7c8d9e0f-1a2b-4c3d-9e4f-5a6b7c8d9e02');
DELETE FROM zrfx_savedreport WHERE savedreport_guid IN ('6b7c8d9e-0f1a-4b2c-8d3e-4f5a6b7c8d01', '7c8d9e0f-1a2b-4c3d-9e4f-5a6b7c8d9e02');
DELETE FROM zrfx_reportderivedtype WHERE reportderivedtype_guid IN ('12fad80a-e842-46dd-8bd5-11f64e9655ad', '9e3a849f-67f6-42ca-8c33-b6c0118b2b45');
DELETE b, s FROM zrfx_reportbasetype b JOIN zrfx_reportdataschema s ON s.reportdataschema_id = b.reportdataschema_id
WHERE b.reportbasetype_guid IN ('8d9e0f1a-2b3c-4d4e-8f5a-6b7c8d9e0f03', '9e0f1a2b-3c4d-4e5f-9a6b-7c8d9e0f1a04');

INSERT INTO zrfx_reportdataschema (reportdataschema_guid, reportdataschema_name, reportdataschema_xml) VALUES
('0f1a2b3c-4d5e-4f6a-8b7c-8d9e0f1a2b05', 'Schedules',
 '<ReportDataSchema><DataSet><DataTable Name="Schedules"><Columns><Column Name="schedule_id" Type="int"/><Column Name="groupname" Type="string"/><Column Name="enabled" Type="string"/><Column Name="frequency" Type="string"/><Column Name="days" Type="string"/><Column Name="starttime" Type="string"/><Column Name="timezonename" Type="string"/></Columns></DataTable></DataSet></ReportDataSchema>');
INSERT INTO zrfx_reportbasetype (reportbasetype_guid, reportbasetype_name, reportdataschema_id)
VALUES ('8d9e0f1a-2b3c-4d4e-8f5a-6b7c8d9e0f03', 'MasterDetailTabularReport', LAST_INSERT_ID());
INSERT INTO zrfx_reportderivedtype (reportderivedtype_guid, reportdisplaytype, reportbasetype_id, reportinterface, reportinterface_metadata_xml,
                                    shared_metadata_xml, relations_metadata_xml)
VALUES ('12fad80a-e842-46dd-8bd5-11f64e9655ad', 'Schedules', LAST_INSERT_ID(), 'UmpGetReportDataForSchedules', '<ReportInterfaceMetadata/>',
        '<root><ReportTitle Title="Schedules" /><AdditionalSettings><ColumnsSettings sortname="groupname" sortorder="asc">
  <Column name="groupname" label="Name" /><Column name="enabled" label="Enabled" /><Column name="frequency" label="Runs" />
  <Column name="days" label="Days" /><Column name="starttime" label="At" /><Column name="timezonename" label="Time Zone" />
  <Column name="schedule_id" hidden="true" />
</ColumnsSettings></AdditionalSettings></root>', '<Relations/>');
INSERT INTO zcommandobject (commandobjecttype_id) VALUES (2);
INSERT INTO zrfx_savedreport (commandobject_id, reportderivedtype_id, savedreport_name, savedreport_guid, savedreport_xml, is_template, is_global_default)
SELECT LAST_INSERT_ID(), reportderivedtype_id, 'Schedules', '6b7c8d9e-0f1a-4b2c-8d3e-4f5a6b7c8d01', '', 1, 1
FROM zrfx_reportderivedtype WHERE reportderivedtype_guid = '12fad80a-e842-46dd-8bd5-11f64e9655ad';

DROP PROCEDURE IF EXISTS UmpGetReportDataForSchedules;
CREATE PROCEDURE UmpGetReportDataForSchedules()
  SELECT g.schedule_id, g.groupname, IF(g.enabledyesno, 'Yes', 'No') AS enabled,
         CASE g.frequency WHEN 0 THEN 'Daily' WHEN 1 THEN 'Weekly' WHEN 2 THEN 'Monthly'
                          WHEN 4 THEN CONCAT('Every ', g.`interval`, ' minutes') ELSE '' END AS frequency,
         IF(g.frequency = 1, CONCAT_WS(', ', IF(g.weekly & 1, 'Mon', NULL), IF(g.weekly & 2, 'Tue', NULL), IF(g.weekly & 4, 'Wed', NULL),
                                       IF(g.weekly & 8, 'Thu', NULL), IF(g.weekly & 16, 'Fri', NULL), IF(g.weekly & 32, 'Sat', NULL),
                                       IF(g.weekly & 64, 'Sun', NULL)),
            IF(g.frequency = 2, IF(g.dayofmonth > 0, CONCAT('Day ', g.dayofmonth), 'Weekday'), '')) AS days,
         IF(g.frequency = 0, CONCAT(':', LPAD(g.startminute, 2, '0')),
            CONCAT(LPAD(g.startminute DIV 60, 2, '0'), ':', LPAD(g.startminute MOD 60, 2, '0'))) AS starttime,
         t.timezonename
  FROM zschedulegroups g LEFT JOIN ztimezone t ON t.timezone_id = g.timezone_id
  ORDER BY g.groupname;

-- ---- the Scheduled Actions report ----
-- One row a server's update that runs on a schedule group (zschedulecommand), with the columns Run Now hands
-- RunScheduledActionNow: its last request (-1 when it never ran: nothing to queue again), command type, operation
-- (a server's update: Server, no service code), schedule group and data collector; its server and when it last ran.
INSERT INTO zrfx_reportdataschema (reportdataschema_guid, reportdataschema_name, reportdataschema_xml) VALUES
('1a2b3c4d-5e6f-4a7b-9c8d-9e0f1a2b3c06', 'ScheduledActions',
 '<ReportDataSchema><DataSet><DataTable Name="ScheduledActions"><Columns><Column Name="lastrequest_id" Type="int"/><Column Name="serverfqname" Type="string"/><Column Name="commandtype" Type="string"/><Column Name="commandtype_id" Type="int"/><Column Name="optype" Type="string"/><Column Name="servicecode" Type="int"/><Column Name="schedule_id" Type="int"/><Column Name="groupname" Type="string"/><Column Name="dcs_name" Type="string"/><Column Name="lastrequested" Type="datetime"/></Columns></DataTable></DataSet></ReportDataSchema>');
INSERT INTO zrfx_reportbasetype (reportbasetype_guid, reportbasetype_name, reportdataschema_id)
VALUES ('9e0f1a2b-3c4d-4e5f-9a6b-7c8d9e0f1a04', 'MasterDetailTabularReport', LAST_INSERT_ID());
INSERT INTO zrfx_reportderivedtype (reportderivedtype_guid, reportdisplaytype, reportbasetype_id, reportinterface, reportinterface_metadata_xml,
                                    shared_metadata_xml, relations_metadata_xml)
VALUES ('9e3a849f-67f6-42ca-8c33-b6c0118b2b45', 'Scheduled Actions', LAST_INSERT_ID(), 'UmpGetReportDataForScheduledActions', '<ReportInterfaceMetadata/>',
        '<root><ReportTitle Title="Scheduled Actions" /><AdditionalSettings><ColumnsSettings sortname="serverfqname" sortorder="asc">
  <Column name="serverfqname" label="Backup Server" /><Column name="commandtype" label="Action" /><Column name="groupname" label="Schedule" />
  <Column name="dcs_name" label="Data Collector" /><Column name="lastrequested" label="Last Run" />
  <Column name="lastrequest_id" hidden="true" /><Column name="commandtype_id" hidden="true" /><Column name="optype" hidden="true" />
  <Column name="servicecode" hidden="true" /><Column name="schedule_id" hidden="true" />
</ColumnsSettings></AdditionalSettings></root>', '<Relations/>');
INSERT INTO zcommandobject (commandobjecttype_id) VALUES (2);
INSERT INTO zrfx_savedreport (commandobject_id, reportderivedtype_id, savedreport_name, savedreport_guid, savedreport_xml, is_template, is_global_default)
SELECT LAST_INSERT_ID(), reportderivedtype_id, 'Scheduled Actions', '7c8d9e0f-1a2b-4c3d-9e4f-5a6b7c8d9e02', '', 1, 1
FROM zrfx_reportderivedtype WHERE reportderivedtype_guid = '9e3a849f-67f6-42ca-8c33-b6c0118b2b45';

DROP PROCEDURE IF EXISTS UmpGetReportDataForScheduledActions;
CREATE PROCEDURE UmpGetReportDataForScheduledActions()
  SELECT IFNULL(r.request_id, -1) AS lastrequest_id, s.serverfqname, t.commandtype, t.commandtype_id, 'Server' AS optype, 0 AS servicecode,
         g.schedule_id, g.groupname, IFNULL(i.hostname, '') AS dcs_name, r.daterequested AS lastrequested
  FROM zschedulecommand sc JOIN servers s ON s.server_id = sc.server_id JOIN zcommandtypes t ON t.commandtype_id = sc.commandtype_id
    JOIN zschedulegroups g ON g.schedule_id = sc.schedule_id LEFT JOIN zinstallations i ON i.hostnode_id = s.hostnode_id
    LEFT JOIN zrequests r ON r.request_id = (SELECT MAX(l.request_id) FROM zrequests l WHERE l.server_id = sc.server_id AND l.commandtype_id = sc.commandtype_id)
  WHERE sc.scheduledyesno = 'Y' AND s.serverstatus <> 'delete'
  ORDER BY s.serverfqname, t.commandtype;

-- "Run now": the request p_request_id again, pending (Common.Enums.EStatusCode 3), for its server and command type,
-- asked for by requestorname. Caller: 122_DAL DusDAL.RunScheduledActionNow.
DROP PROCEDURE IF EXISTS QueueClonedRequest;
CREATE PROCEDURE QueueClonedRequest(IN p_request_id INT, IN requestorname VARCHAR(255))
  INSERT INTO zrequests (server_id, commandtype_id, username, timeout, hostnode_id, commandobject_id, statuscode)
  SELECT r.server_id, r.commandtype_id, requestorname, r.timeout, r.hostnode_id, r.commandobject_id, 3
  FROM zrequests r WHERE r.request_id = p_request_id;

-- ---- the views and the menu ----
SET @views = '  <View Name="OperationsSchedules" Title="Schedules" Control="Dashboard">
      <Actions>
        <Action Name="AddSchedule" Title="Add" Command="Add" ViewName="NewScheduleWizard" Group="" />
        <Action Name="EditSchedule" Title="Edit" Command="Edit" ViewName="EditScheduleWizard" Group=""><Params><Param Name="ScheduleId" ViewField="schedule_id" /></Params></Action>
        <Action Name="DeleteSchedules" Title="Delete" Command="DeleteSchedules" Group="" />
      </Actions>
      <Views>
        <View Name="SchedulesMonitor" Title="Schedules" Control="ReportMonitorControl" PreferedWidth="2" PreferedHeight="2" />
      </Views>
    </View>
    <View Name="OperationsScheduledActions" Title="Scheduled Actions" Control="Dashboard">
      <Actions>
        <Action Name="RunScheduledActionNow" Title="Run Now" Command="RunScheduledActionNow" Group="" />
      </Actions>
      <Views>
        <View Name="ScheduledActionsMonitor" Title="Scheduled Actions" Control="ReportMonitorControl" PreferedWidth="2" PreferedHeight="2" />
      </Views>
    </View>
    <View Name="WebSettingsStep" Title="Web" Control="WebSettings" />
    <View Name="DataCollectorSettingsStep" Title="Data Collectors" Control="DataCollectorsControl" />
    <View Name="SecuritySettingsStep" Title="Security" Control="SecuritySettings" />
    <View Name="SlaSettingsStep" Title="SLA" Control="SlaSettings" />
';
UPDATE zuimetadata SET metadata = REPLACE(metadata, '</Views>\n</UMPConfig>', CONCAT(@views, '  </Views>\n</UMPConfig>'))
WHERE metadata NOT LIKE '%"OperationsSchedules"%';
UPDATE zuimetadata SET metadata = REPLACE(metadata,
  '<ViewRef Name="step2" Title="E-mail" ViewName="GeneralEmailSettingsStep" Optional="true" />\n',
  '<ViewRef Name="step2" Title="E-mail" ViewName="GeneralEmailSettingsStep" Optional="true" />
        <ViewRef Name="step3" Title="Web" ViewName="WebSettingsStep" Optional="true" />
        <ViewRef Name="step4" Title="Data Collectors" ViewName="DataCollectorSettingsStep" Optional="true" />
        <ViewRef Name="step5" Title="Security" ViewName="SecuritySettingsStep" Optional="true" />
        <ViewRef Name="step6" Title="SLA" ViewName="SlaSettingsStep" Optional="true" />
        <ViewRef Name="step7" Title="Database Maintenance" ViewName="MaintenanceStep" Optional="true" />\n')
WHERE metadata NOT LIKE '%"WebSettingsStep" Optional%';
UPDATE zuimetadata SET metadata = REPLACE(metadata,
  '<Action Name="OperationsScheduledReportManagement" Title="Scheduled Report Management" Command="ShowView" ViewName="OperationsScheduledReportManagement" Product="" Group="">',
  '<Action Name="OperationsSchedules" Title="Schedules" Command="ShowView" ViewName="OperationsSchedules" Product="" Group="">
          <Params><Param Name="ReportGUID" Value="12fad80a-e842-46dd-8bd5-11f64e9655ad" /></Params>
        </Action>
        <Action Name="OperationsScheduledActions" Title="Scheduled Actions" Command="ShowView" ViewName="OperationsScheduledActions" Product="" Group="">
          <Params><Param Name="ReportGUID" Value="9e3a849f-67f6-42ca-8c33-b6c0118b2b45" /></Params>
        </Action>
        <Action Name="OperationsScheduledReportManagement" Title="Scheduled Report Management" Command="ShowView" ViewName="OperationsScheduledReportManagement" Product="" Group="">')
WHERE metadata NOT LIKE '%<Action Name="OperationsSchedules"%';
