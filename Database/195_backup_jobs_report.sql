-- The Backup Jobs view (150_web_ui.sql's menu: the Reports space's ReportBackupJobs) shows the Backup Details report
-- (SharedCommon ReportGUIDs.BackupDetails): one row a backup job of the backup log (187's v_backuplogall), the newest
-- first, with its server, client, target, level and size; with its template (the grid starts from it, 150_web_ui.sql).
-- A report monitor takes its report from the dashboard around it, which reads the action's ReportGUID (022
-- DashboardFXHelper.GetDashboardGUID), so the view is a dashboard holding the monitor, as 188's backup servers' screen.
-- Re-runnable. Callers: as the Zones Administration report's (110_reports_alerts.sql).
DELETE c FROM zcommandobject c JOIN zrfx_savedreport r ON r.commandobject_id = c.commandobject_id
WHERE r.savedreport_guid = '3e5b7d9f-2a4c-4e6a-8b1d-5f7a9c2e4b60';
DELETE FROM zrfx_savedreport WHERE savedreport_guid = '3e5b7d9f-2a4c-4e6a-8b1d-5f7a9c2e4b60';
DELETE FROM zrfx_reportderivedtype WHERE reportderivedtype_guid = '900149b2-d52a-48b3-a648-9a7010109999';
DELETE b, s FROM zrfx_reportbasetype b JOIN zrfx_reportdataschema s ON s.reportdataschema_id = b.reportdataschema_id
WHERE b.reportbasetype_guid = '6d1f3a5c-7e9b-4d2f-a4c6-8e0b2d4f6a71';

INSERT INTO zrfx_reportdataschema (reportdataschema_guid, reportdataschema_name, reportdataschema_xml) VALUES
('4b6d8f0a-2c4e-4a6c-9e1b-3d5f7b9d1f82', 'BackupJobs',
 '<ReportDataSchema><DataSet><DataTable Name="BackupJobs"><Columns><Column Name="backup_id" Type="int"/><Column Name="jobdatetime" Type="datetime"/><Column Name="serverfqname" Type="string"/><Column Name="clientfqname" Type="string"/><Column Name="targetname" Type="string"/><Column Name="canonicallevelname" Type="string"/><Column Name="bytecount" Type="double"/><Column Name="errorcount" Type="int"/></Columns></DataTable></DataSet></ReportDataSchema>');
INSERT INTO zrfx_reportbasetype (reportbasetype_guid, reportbasetype_name, reportdataschema_id)
VALUES ('6d1f3a5c-7e9b-4d2f-a4c6-8e0b2d4f6a71', 'MasterDetailTabularReport', LAST_INSERT_ID());
INSERT INTO zrfx_reportderivedtype (reportderivedtype_guid, reportdisplaytype, reportbasetype_id, reportinterface, reportinterface_metadata_xml,
                                    shared_metadata_xml, relations_metadata_xml)
VALUES ('900149b2-d52a-48b3-a648-9a7010109999', 'Backup Details', LAST_INSERT_ID(), 'UmpGetReportDataForBackupJobs', '<ReportInterfaceMetadata/>',
        '<root><ReportTitle Title="Backup Jobs" /><AdditionalSettings><ColumnsSettings sortname="jobdatetime" sortorder="desc">
  <Column name="jobdatetime" label="Job Time" /><Column name="serverfqname" label="Backup Server" /><Column name="clientfqname" label="Client" />
  <Column name="targetname" label="Target" /><Column name="canonicallevelname" label="Level" /><Column name="bytecount" label="Bytes" />
  <Column name="errorcount" label="Errors" /><Column name="backup_id" hidden="true" />
</ColumnsSettings></AdditionalSettings></root>', '<Relations/>');
INSERT INTO zcommandobject (commandobjecttype_id) VALUES (2);
INSERT INTO zrfx_savedreport (commandobject_id, reportderivedtype_id, savedreport_name, savedreport_guid, savedreport_xml, is_template, is_global_default)
SELECT LAST_INSERT_ID(), reportderivedtype_id, 'Backup Details', '3e5b7d9f-2a4c-4e6a-8b1d-5f7a9c2e4b60', '', 1, 1
FROM zrfx_reportderivedtype WHERE reportderivedtype_guid = '900149b2-d52a-48b3-a648-9a7010109999';

DROP PROCEDURE IF EXISTS UmpGetReportDataForBackupJobs;
CREATE PROCEDURE UmpGetReportDataForBackupJobs()
  SELECT backup_id, jobdatetime, serverfqname, clientfqname, targetname, canonicallevelname, bytecount, errorcount
  FROM v_backuplogall
  ORDER BY jobdatetime DESC, backup_id DESC;

-- ---- the menu ----
UPDATE zuimetadata SET metadata = REPLACE(metadata,
  '<Action Name="ReportBackupJobs" Title="Backup Jobs" Command="ShowView" ViewName="ReportBackupJobs" Product="" Group="" />',
  '<Action Name="ReportBackupJobs" Title="Backup Jobs" Command="ShowView" ViewName="ReportBackupJobs" Product="" Group="">
          <Params><Param Name="ReportGUID" Value="900149b2-d52a-48b3-a648-9a7010109999" /></Params>
        </Action>');
UPDATE zuimetadata SET metadata = REPLACE(metadata,
  '<View Name="ReportBackupJobs" Title="Backup Jobs" Control="ReportMonitorControl" />',
  '<View Name="ReportBackupJobs" Title="Backup Jobs" Control="Dashboard">
      <Actions />
      <Views>
        <View Name="BackupJobsMonitor" Title="Backup Jobs" Control="ReportMonitorControl" PreferedWidth="2" PreferedHeight="2" />
      </Views>
    </View>');
