-- The web UI's (022 TormeVan) wizards the code names (SelrifenMenu.asmx.cs, CommonUI/SubClasses.cs SaveWizardChanges)
-- whose step controls are in the tree, the Scheduled Report Management screen with its toolbar, the report screen's
-- Schedule action and the Saved Reports screen, whose toolbar reassigns a saved report's owner. Re-runnable.
--
-- ---- the wizards ----
-- Each opens on FramePage.aspx (a wizard view holds Params, even none: 170_web_ui_views.sql); IdentifyName names the
-- save SaveWizardChanges runs:
-- - a schedule group (022 EditSchedule): AddScheduleWizard and NewScheduleWizard add one (Command Add),
--   EditScheduleWizard edits the one its row names (<Param ID="ScheduleId" .../>, with ScheduleType
--   MaintenanceSchedule when the database maintenance step opens it: MaintenanceControl looks up its own view's Edit
--   action);
-- - the database maintenance settings (022 MaintenanceControl): the step view MaintenanceStep, with that Edit action;
-- - a custom SQL report (022 EditCustomReportControl): EditCustomReportWizardView, Intent Add, Edit or Copy, a row's
--   reportderivedtype_id;
-- - the list of reports a wizard hands back (022 EditReportList, the result ReportsList): EditReportsListWizard;
-- - the reports each role may see (022 EditReportRoleAssignment): AssignReportsToRolesWizard;
-- - a saved report's owner (022 ReAssignSavedReportOwnerControl): ReAssignSavedReportOwnerWizardView, its rows'
--   savedreport_id and Owned By (the Saved Reports screen below).
-- EmailScheduleWizard has no step control in the tree: the report screen's and Scheduled Report Management's
-- Schedule/Edit actions name it, and the client opens its e-mail schedule dialog (Scripts/Selrifen.js) over the
-- schedule web methods (GetScheduleGroupListForEmailingSchedule, GetEmailingSchedule, SaveScheduleExport).
SET @views = '  <View Name="AddScheduleWizard" Title="Add Schedule" Control="WizardFXControl">
      <Params><Param Name="IdentifyName" Value="AddScheduleWizard" /></Params>
      <Views><ViewRef Name="step1" Title="Schedule" ViewName="EditScheduleStep" /></Views>
    </View>
    <View Name="NewScheduleWizard" Title="New Schedule" Control="WizardFXControl">
      <Params><Param Name="IdentifyName" Value="AddScheduleWizard" /></Params>
      <Views><ViewRef Name="step1" Title="Schedule" ViewName="EditScheduleStep" /></Views>
    </View>
    <View Name="EditScheduleWizard" Title="Edit Schedule" Control="WizardFXControl">
      <Params><Param Name="IdentifyName" Value="EditScheduleWizard" /></Params>
      <Views><ViewRef Name="step1" Title="Schedule" ViewName="EditScheduleStep" /></Views>
    </View>
    <View Name="EditScheduleStep" Title="Schedule" Control="EditSchedule" />
    <View Name="MaintenanceStep" Title="Database Maintenance" Control="MaintenanceControl">
      <Actions>
        <Action Name="EditMaintenanceSchedule" Title="Edit Schedule" Command="Edit" ViewName="EditScheduleWizard" Group="" />
      </Actions>
    </View>
    <View Name="EditCustomReportWizardView" Title="Custom Report" Control="WizardFXControl">
      <Params />
      <Views><ViewRef Name="step1" Title="Custom Report" ViewName="EditCustomReportStep" /></Views>
    </View>
    <View Name="EditCustomReportStep" Title="Custom Report" Control="EditCustomReportControl" />
    <View Name="EditReportsListWizard" Title="Reports" Control="WizardFXControl">
      <Params><Param Name="IdentifyName" Value="EditReportsListWizard" /></Params>
      <Views><ViewRef Name="step1" Title="Reports" ViewName="EditReportsListStep" /></Views>
    </View>
    <View Name="EditReportsListStep" Title="Reports" Control="EditReportList" />
    <View Name="AssignReportsToRolesWizard" Title="Assign Reports to Roles" Control="WizardFXControl">
      <Params />
      <Views><ViewRef Name="step1" Title="Reports" ViewName="AssignReportsToRolesStep" /></Views>
    </View>
    <View Name="AssignReportsToRolesStep" Title="Reports" Control="EditReportRoleAssignment" />
    <View Name="ReAssignSavedReportOwnerWizardView" Title="Reassign Owner" Control="WizardFXControl">
      <Params />
      <Views><ViewRef Name="step1" Title="Owner" ViewName="ReAssignSavedReportOwnerStep" /></Views>
    </View>
    <View Name="ReAssignSavedReportOwnerStep" Title="Owner" Control="ReAssignSavedReportOwnerControl" />
    <View Name="OperationsScheduledReportManagement" Title="Scheduled Report Management" Control="Dashboard">
      <Actions>
        <Action Name="EditScheduledReport" Title="Edit" Command="Edit" ViewName="EmailScheduleWizard" Group=""><Params><Param Name="CommandObjectId" ViewField="commandobject_id" /></Params></Action>
        <Action Name="RunScheduledReports" Title="Run Now" Command="RunScheduledReports" Group="" />
        <Action Name="DeleteScheduledReports" Title="Delete" Command="DeleteScheduledReports" Group="" />
        <Action Name="PauseResumeAllSchedules" Title="Pause/Resume All Schedules" Command="PauseResumeAllSchedules" Group="" />
      </Actions>
      <Views>
        <View Name="ScheduledReportsMonitor" Title="Scheduled Report Management" Control="ReportMonitorControl" PreferedWidth="2" PreferedHeight="2" />
      </Views>
    </View>
    <View Name="SavedReports" Title="Saved Reports" Control="Dashboard">
      <Actions>
        <Action Name="ReAssignSavedReportOwner" Title="Reassign Owner" Command="Edit" ViewName="ReAssignSavedReportOwnerWizardView" Group="">
          <Params><Param Name="savedreport_id" ViewField="savedreport_id" /><Param Name="Owned By" ViewField="owner_name" /></Params>
        </Action>
      </Actions>
      <Views>
        <View Name="SavedReportsMonitor" Title="Saved Reports" Control="ReportMonitorControl" PreferedWidth="2" PreferedHeight="2" />
      </Views>
    </View>
';

UPDATE zuimetadata SET metadata = REPLACE(metadata, '</Views>\n</UMPConfig>', CONCAT(@views, '  </Views>\n</UMPConfig>'))
WHERE metadata NOT LIKE '%"AddScheduleWizard"%';

-- ---- the menu ----
-- Where the product's menu and licence rules (022 LicenseFeatureRules) place the screens: Scheduled Report Management
-- (Operations, OperationsScheduledReportManagement) lists the e-mail/export schedules (175_report_mail_schedule.sql's
-- report), its toolbar edits one (the e-mail schedule dialog), runs the selected ones now (a request each in
-- zrequests), deletes them, and pauses or resumes all schedules; Saved Reports (Reports, SavedReports) lists the
-- saved reports, its toolbar reassigns the owner of those selected. The report screen's toolbar schedules the report
-- shown (the e-mail schedule dialog; an action of its menu, 192_report_toolbar.sql). Both screens are licensed: without a licence they stay off the menu.
UPDATE zuimetadata SET metadata = REPLACE(metadata,
  '<Params><Param Name="ReportGUID" Value="de6fb675-8b19-4143-bbe4-60d7ae7ea64c" /></Params>
        </Action>',
  '<Params><Param Name="ReportGUID" Value="de6fb675-8b19-4143-bbe4-60d7ae7ea64c" /></Params>
        </Action>
        <Action Name="OperationsScheduledReportManagement" Title="Scheduled Report Management" Command="ShowView" ViewName="OperationsScheduledReportManagement" Product="" Group="">
          <Params><Param Name="ReportGUID" Value="a7eaae8e-7f38-4b1f-b461-9b53fb186c3f" /></Params>
        </Action>')
WHERE metadata NOT LIKE '%<Action Name="OperationsScheduledReportManagement"%';
UPDATE zuimetadata SET metadata = REPLACE(metadata,
  '<Action Name="ReportBackupJobs" Title="Backup Jobs" Command="ShowView" ViewName="ReportBackupJobs" Product="" Group="" />\n',
  '<Action Name="ReportBackupJobs" Title="Backup Jobs" Command="ShowView" ViewName="ReportBackupJobs" Product="" Group="" />
        <Action Name="SavedReports" Title="Saved Reports" Command="ShowView" ViewName="SavedReports" Product="" Group="">
          <Params><Param Name="ReportGUID" Value="791d651f-70da-419a-9f7e-ffa7f2926296" /></Params>
        </Action>\n')
WHERE metadata NOT LIKE '%<Action Name="SavedReports"%';
UPDATE zuimetadata SET metadata = REPLACE(metadata,
  '<Action Name="AddNewAlert" Title="Add Alert" Command="Add" ViewName="EditAlertWizardView" Type="Standalone" Group=""><Params><Param Name="Intent" Value="Add" /></Params></Action>\n',
  '<Action Name="AddNewAlert" Title="Add Alert" Command="Add" ViewName="EditAlertWizardView" Type="Standalone" Group=""><Params><Param Name="Intent" Value="Add" /></Params></Action>
        <Action Name="ScheduleReport" Title="Schedule" Command="ShowWizard" ViewName="EmailScheduleWizard" Type="Standalone" Group="" />\n')
WHERE metadata NOT LIKE '%<Action Name="ScheduleReport"%';

-- ---- the Saved Reports report ----
-- The Saved Reports report (SharedCommon ReportGUIDs.SavedReports): one row a saved report that is neither a template
-- nor hidden, with its report, owner (the reassign wizard's Owned By) and access, its id hidden; with its template (the
-- grid starts from it), as 188_web_ui_admin.sql's Backup Server Properties.
DELETE c FROM zcommandobject c JOIN zrfx_savedreport r ON r.commandobject_id = c.commandobject_id
WHERE r.savedreport_guid = '4b7e1c9a-2d3f-4e8a-b6c5-9f0a1d2e3c4b';
DELETE FROM zrfx_savedreport WHERE savedreport_guid = '4b7e1c9a-2d3f-4e8a-b6c5-9f0a1d2e3c4b';
DELETE b, s FROM zrfx_reportderivedtype d JOIN zrfx_reportbasetype b ON b.reportbasetype_id = d.reportbasetype_id
JOIN zrfx_reportdataschema s ON s.reportdataschema_id = b.reportdataschema_id
WHERE d.reportderivedtype_guid = '791d651f-70da-419a-9f7e-ffa7f2926296';
DELETE FROM zrfx_reportderivedtype WHERE reportderivedtype_guid = '791d651f-70da-419a-9f7e-ffa7f2926296';
INSERT INTO zrfx_reportdataschema (reportdataschema_guid, reportdataschema_name, reportdataschema_xml) VALUES
('6c1d8e2f-3a4b-4c5d-9e6f-7a8b9c0d1e2f', 'SavedReports',
 '<ReportDataSchema><DataSet><DataTable Name="SavedReports"><Columns><Column Name="savedreport_id" Type="int"/><Column Name="savedreport_name" Type="string"/><Column Name="reportdisplaytype" Type="string"/><Column Name="owner_name" Type="string"/><Column Name="access_settings" Type="int"/></Columns></DataTable></DataSet></ReportDataSchema>');
INSERT INTO zrfx_reportbasetype (reportbasetype_guid, reportbasetype_name, reportdataschema_id)
VALUES ('7d2e9f3a-4b5c-4d6e-8f7a-9b0c1d2e3f4a', 'MasterDetailTabularReport', LAST_INSERT_ID());
INSERT INTO zrfx_reportderivedtype (reportderivedtype_guid, reportdisplaytype, reportbasetype_id, reportinterface, reportinterface_metadata_xml,
                                    shared_metadata_xml, relations_metadata_xml)
VALUES ('791d651f-70da-419a-9f7e-ffa7f2926296', 'Saved Reports', LAST_INSERT_ID(), 'UmpGetReportDataForSavedReports', '<ReportInterfaceMetadata/>',
        '<root><ReportTitle Title="Saved Reports" /><AdditionalSettings><ColumnsSettings sortname="savedreport_name" sortorder="asc">
  <Column name="savedreport_name" label="Name" /><Column name="reportdisplaytype" label="Report" /><Column name="owner_name" label="Owned By" />
  <Column name="access_settings" label="Access" /><Column name="savedreport_id" hidden="true" />
</ColumnsSettings></AdditionalSettings></root>', '<Relations/>');
INSERT INTO zcommandobject (commandobjecttype_id) VALUES (2);
INSERT INTO zrfx_savedreport (commandobject_id, reportderivedtype_id, savedreport_name, savedreport_guid, savedreport_xml, is_template, is_global_default)
SELECT LAST_INSERT_ID(), reportderivedtype_id, 'Saved Reports', '4b7e1c9a-2d3f-4e8a-b6c5-9f0a1d2e3c4b', '', 1, 1
FROM zrfx_reportderivedtype WHERE reportderivedtype_guid = '791d651f-70da-419a-9f7e-ffa7f2926296';

DROP PROCEDURE IF EXISTS UmpGetReportDataForSavedReports;
CREATE PROCEDURE UmpGetReportDataForSavedReports()
  SELECT r.savedreport_id, r.savedreport_name, d.reportdisplaytype, IFNULL(u.username, '') AS owner_name, r.access_settings
  FROM zrfx_savedreport r JOIN zrfx_reportderivedtype d ON d.reportderivedtype_id = r.reportderivedtype_id
  LEFT JOIN zwebusers u ON u.user_id = r.user_id
  WHERE r.is_template = 0 AND r.is_hidden = 0
  ORDER BY r.savedreport_name;

-- Gives the saved reports of the table-valued parameter @savedReportIds (c1) to the web user webUserId, with the access
-- p_access_settings (NULL: as is). errorCode 0 done, -100 no such web user. Callers: 122_DAL
-- SavedReportDAL.ReAssignSaveReportsOwner (the reassign wizard; UserDAL when a user is deleted).
DROP PROCEDURE IF EXISTS UmpReAssignSavedReportsOwner;
DELIMITER //
CREATE PROCEDURE UmpReAssignSavedReportsOwner(IN p_access_settings INT, IN webUserId INT, OUT errorCode INT)
proc: BEGIN
  IF NOT EXISTS (SELECT 1 FROM zwebusers WHERE user_id = webUserId AND isdeleted = 0) THEN
    SET errorCode = -100;
    LEAVE proc;
  END IF;
  UPDATE zrfx_savedreport SET user_id = webUserId, access_settings = IFNULL(p_access_settings, access_settings)
  WHERE savedreport_id IN (SELECT c1 FROM `@savedReportIds`);
  SET errorCode = 0;
END //
DELIMITER ;
