-- ---- SLA profiles (022 Controls/SLAProfileAdmin, the client properties wizard's SLA profile step) ----
-- A profile whole (122_DAL SLAProfileEntity: what counts as a success, the backup window, retention and archive
-- goals), its rules (slaprofile_rule, 188_web_ui_admin.sql) and whether it is archived (an archived profile is kept
-- for the clients and reports that name it, but isn't offered any more). The Unassigned profile (0, 187) is the one
-- the code knows by its GUID (A4339E07-...: it can't be archived, and its name and rules can't be changed).
-- Re-runnable.
ALTER TABLE slaprofile ADD COLUMN IF NOT EXISTS slaprofile_guid CHAR(36) NULL,
  ADD COLUMN IF NOT EXISTS timezone_id INT NOT NULL DEFAULT 0, ADD COLUMN IF NOT EXISTS frequencyenabled BOOLEAN NOT NULL DEFAULT 1,
  ADD COLUMN IF NOT EXISTS minoperationalretentiondays INT NULL, ADD COLUMN IF NOT EXISTS maxoperationalretentiondays INT NULL,
  ADD COLUMN IF NOT EXISTS windowstarthour SMALLINT NULL, ADD COLUMN IF NOT EXISTS windowendhour SMALLINT NULL,
  ADD COLUMN IF NOT EXISTS windowincludesweekends TINYINT UNSIGNED NULL, ADD COLUMN IF NOT EXISTS maxbytesperjob DOUBLE NULL,
  ADD COLUMN IF NOT EXISTS maxdayssincefull SMALLINT NULL, ADD COLUMN IF NOT EXISTS maxdayssincebackup SMALLINT NULL,
  ADD COLUMN IF NOT EXISTS minarchiveretentiondays INT NULL, ADD COLUMN IF NOT EXISTS archivefrequency INT NULL,
  ADD COLUMN IF NOT EXISTS archivecycle INT NULL, ADD COLUMN IF NOT EXISTS maxarchivespercycle SMALLINT NULL,
  ADD COLUMN IF NOT EXISTS errormask INT NOT NULL DEFAULT 0, ADD COLUMN IF NOT EXISTS onlyconsiderlastattempt TINYINT UNSIGNED NOT NULL DEFAULT 0,
  ADD COLUMN IF NOT EXISTS frequencyincludesweekends TINYINT UNSIGNED NULL, ADD COLUMN IF NOT EXISTS zerobytefullissuccess TINYINT UNSIGNED NULL,
  ADD COLUMN IF NOT EXISTS oneoccurrencewrt TINYINT UNSIGNED NULL, ADD COLUMN IF NOT EXISTS fulloneoccurrencewrt TINYINT UNSIGNED NULL,
  ADD COLUMN IF NOT EXISTS onceamonth TINYINT UNSIGNED NULL, ADD COLUMN IF NOT EXISTS fullonceamonth TINYINT UNSIGNED NULL,
  ADD COLUMN IF NOT EXISTS isarchived BOOLEAN NOT NULL DEFAULT 0;
UPDATE slaprofile SET slaprofile_guid = 'a4339e07-93fe-4b1c-9040-bfdc50666ca9' WHERE slaprofile_id = 0;
UPDATE slaprofile SET slaprofile_guid = UUID() WHERE slaprofile_guid IS NULL;

-- The six user error categories a clean installation holds (184: errorset bits U3 to U8; an SLA profile's error step,
-- 022 EditSLAProfileStep2Control, names its boxes after categories 1 to 6), which the error mappings' editor renames.
INSERT IGNORE INTO errorcategorynames (errorcategory, categoryname, categorytype) VALUES
  (1, 'User Category 1', 0), (2, 'User Category 2', 0), (3, 'User Category 3', 0), (4, 'User Category 4', 0),
  (5, 'User Category 5', 0), (6, 'User Category 6', 0);

-- Days whose SLA details are to be pruned (the profile wizard's last step; the SLA calculation, not in the tree, takes
-- them). Caller: 122_DAL SLAProfileDAL.PruneSlaDetails.
CREATE TABLE IF NOT EXISTS sladeleterequests (
  sladeleterequest_id INT AUTO_INCREMENT PRIMARY KEY,
  delete_from_day DATETIME NOT NULL,
  daterequested DATETIME(3) NOT NULL DEFAULT CURRENT_TIMESTAMP(3)
);

-- The command type of an SLA calculation request (RunSLACalculation: "recalculate now").
INSERT IGNORE INTO zcommandtypes (commandtype) VALUES ('SLACalculation');

DELIMITER //

-- A profile whole, by id or name; the profiles not archived whose name is like the filter (a LIKE pattern: 122_DAL
-- Utils.FormatForSqlLike). Callers: 122_DAL SLAProfileDAL (GetSLAProfileById, GetSLAProfileByName,
-- GetNonArchivedSLAProfiles: the client wizard's SLA profile step, 022 SLAProfileAssignmentDataContainer).
DROP PROCEDURE IF EXISTS UmpGetSLAProfileById //
CREATE PROCEDURE UmpGetSLAProfileById(IN p_slaprofile_id INT)
  SELECT * FROM slaprofile WHERE slaprofile_id = p_slaprofile_id //

DROP PROCEDURE IF EXISTS UmpGetSLAProfileByName //
CREATE PROCEDURE UmpGetSLAProfileByName(IN p_slaprofilename VARCHAR(255))
  SELECT * FROM slaprofile WHERE slaprofilename = p_slaprofilename //

DROP PROCEDURE IF EXISTS UmpGetNonArchivedSLAProfiles //
CREATE PROCEDURE UmpGetNonArchivedSLAProfiles(IN filter VARCHAR(255))
  SELECT * FROM slaprofile WHERE isarchived = 0 AND slaprofilename LIKE IFNULL(NULLIF(filter, ''), '%') ORDER BY slaprofilename //

-- A profile's rules given as <Rules><Rule><Id/><CalcType/><WeekStartDay/><DaysMask/><LevelsMask/><AttemptType/></Rule>...
-- (122_DAL SLAProfileDAL.GetSlaProfileRulesXml) replace those it had.
DROP PROCEDURE IF EXISTS SaveSLAProfileRules //
CREATE PROCEDURE SaveSLAProfileRules(IN p_slaprofile_id INT, IN p_rules LONGTEXT)
BEGIN
  DECLARE i INT DEFAULT 1;
  DECLARE n INT DEFAULT IFNULL(ExtractValue(p_rules, 'count(/Rules/Rule)'), 0);
  DELETE FROM slaprofile_rule WHERE slaprofile_id = p_slaprofile_id;
  WHILE i <= n DO
    INSERT INTO slaprofile_rule (slaprofile_id, calc_type, week_start_day, days_mask, levels_mask, attempt_type)
    VALUES (p_slaprofile_id, ExtractValue(p_rules, '/Rules/Rule[$i]/CalcType'), ExtractValue(p_rules, '/Rules/Rule[$i]/WeekStartDay'),
            ExtractValue(p_rules, '/Rules/Rule[$i]/DaysMask'), ExtractValue(p_rules, '/Rules/Rule[$i]/LevelsMask'),
            ExtractValue(p_rules, '/Rules/Rule[$i]/AttemptType'));
    SET i = i + 1;
  END WHILE;
END //

-- Adds a profile (its id out) and its rules; updates one by its id. Callers: 122_DAL SLAProfileDAL.Add, Update (022
-- EditSLAProfileStep3Control, the wizards' Finish).
DROP PROCEDURE IF EXISTS UmpAddSLAProfile //
CREATE PROCEDURE UmpAddSLAProfile(OUT slaprofile_id INT, IN p_slaprofilename VARCHAR(255), IN p_slaprofiledesc VARCHAR(1024),
    IN p_timezone_id INT, IN p_frequencyenabled BOOLEAN, IN p_minoperationalretentiondays INT, IN p_maxoperationalretentiondays INT,
    IN p_windowstarthour SMALLINT, IN p_windowendhour SMALLINT, IN p_windowincludesweekends TINYINT UNSIGNED, IN p_maxbytesperjob DOUBLE,
    IN p_maxdayssincefull SMALLINT, IN p_maxdayssincebackup SMALLINT, IN p_minarchiveretentiondays INT, IN p_archivefrequency INT,
    IN p_archivecycle INT, IN p_maxarchivespercycle SMALLINT, IN p_errormask INT, IN p_onlyconsiderlastattempt TINYINT UNSIGNED,
    IN p_frequencyincludesweekends TINYINT UNSIGNED, IN p_zerobytefullissuccess TINYINT UNSIGNED, IN p_oneoccurrencewrt TINYINT UNSIGNED,
    IN p_fulloneoccurrencewrt TINYINT UNSIGNED, IN p_onceamonth TINYINT UNSIGNED, IN p_fullonceamonth TINYINT UNSIGNED, IN p_rules LONGTEXT)
BEGIN
  INSERT INTO slaprofile (slaprofile_guid, slaprofilename, slaprofiledesc, timezone_id, frequencyenabled, minoperationalretentiondays,
    maxoperationalretentiondays, windowstarthour, windowendhour, windowincludesweekends, maxbytesperjob, maxdayssincefull,
    maxdayssincebackup, minarchiveretentiondays, archivefrequency, archivecycle, maxarchivespercycle, errormask, onlyconsiderlastattempt,
    frequencyincludesweekends, zerobytefullissuccess, oneoccurrencewrt, fulloneoccurrencewrt, onceamonth, fullonceamonth)
  VALUES (UUID(), p_slaprofilename, p_slaprofiledesc, IFNULL(p_timezone_id, 0), IFNULL(p_frequencyenabled, 1), p_minoperationalretentiondays,
    p_maxoperationalretentiondays, p_windowstarthour, p_windowendhour, p_windowincludesweekends, p_maxbytesperjob, p_maxdayssincefull,
    p_maxdayssincebackup, p_minarchiveretentiondays, p_archivefrequency, p_archivecycle, p_maxarchivespercycle, IFNULL(p_errormask, 0),
    IFNULL(p_onlyconsiderlastattempt, 0), p_frequencyincludesweekends, p_zerobytefullissuccess, p_oneoccurrencewrt, p_fulloneoccurrencewrt,
    p_onceamonth, p_fullonceamonth);
  SET slaprofile_id = LAST_INSERT_ID();
  CALL SaveSLAProfileRules(slaprofile_id, p_rules);
END //

DROP PROCEDURE IF EXISTS UmpUpdateSLAProfile //
CREATE PROCEDURE UmpUpdateSLAProfile(IN p_slaprofile_id INT, IN p_slaprofilename VARCHAR(255), IN p_slaprofile_guid CHAR(36),
    IN p_slaprofiledesc VARCHAR(1024), IN p_timezone_id INT, IN p_frequencyenabled BOOLEAN, IN p_minoperationalretentiondays INT,
    IN p_maxoperationalretentiondays INT, IN p_windowstarthour SMALLINT, IN p_windowendhour SMALLINT, IN p_windowincludesweekends TINYINT UNSIGNED,
    IN p_maxbytesperjob DOUBLE, IN p_maxdayssincefull SMALLINT, IN p_maxdayssincebackup SMALLINT, IN p_minarchiveretentiondays INT,
    IN p_archivefrequency INT, IN p_archivecycle INT, IN p_maxarchivespercycle SMALLINT, IN p_errormask INT,
    IN p_onlyconsiderlastattempt TINYINT UNSIGNED, IN p_frequencyincludesweekends TINYINT UNSIGNED, IN p_zerobytefullissuccess TINYINT UNSIGNED,
    IN p_oneoccurrencewrt TINYINT UNSIGNED, IN p_fulloneoccurrencewrt TINYINT UNSIGNED, IN p_onceamonth TINYINT UNSIGNED,
    IN p_fullonceamonth TINYINT UNSIGNED, IN p_rules LONGTEXT)
BEGIN
  UPDATE slaprofile SET slaprofilename = p_slaprofilename, slaprofiledesc = p_slaprofiledesc, timezone_id = IFNULL(p_timezone_id, 0),
    frequencyenabled = IFNULL(p_frequencyenabled, 1), minoperationalretentiondays = p_minoperationalretentiondays,
    maxoperationalretentiondays = p_maxoperationalretentiondays, windowstarthour = p_windowstarthour, windowendhour = p_windowendhour,
    windowincludesweekends = p_windowincludesweekends, maxbytesperjob = p_maxbytesperjob, maxdayssincefull = p_maxdayssincefull,
    maxdayssincebackup = p_maxdayssincebackup, minarchiveretentiondays = p_minarchiveretentiondays, archivefrequency = p_archivefrequency,
    archivecycle = p_archivecycle, maxarchivespercycle = p_maxarchivespercycle, errormask = IFNULL(p_errormask, 0),
    onlyconsiderlastattempt = IFNULL(p_onlyconsiderlastattempt, 0), frequencyincludesweekends = p_frequencyincludesweekends,
    zerobytefullissuccess = p_zerobytefullissuccess, oneoccurrencewrt = p_oneoccurrencewrt, fulloneoccurrencewrt = p_fulloneoccurrencewrt,
    onceamonth = p_onceamonth, fullonceamonth = p_fullonceamonth
  WHERE slaprofile_id = p_slaprofile_id;
  CALL SaveSLAProfileRules(p_slaprofile_id, p_rules);
END //

-- Archives a profile (the Unassigned one stays). Caller: 122_DAL SLAProfileDAL.Archive (022 ArchiveSLAProfileControl).
DROP PROCEDURE IF EXISTS UmpArchiveSLAProfile //
CREATE PROCEDURE UmpArchiveSLAProfile(IN p_slaprofile_id INT)
  UPDATE slaprofile SET isarchived = 1 WHERE slaprofile_id = p_slaprofile_id AND slaprofile_id <> 0 //

-- "Recalculate now": a pending SLA calculation request (for the data collection server that runs the calculation, not
-- in the tree), one at a time. Caller: 122_DAL SLAProfileDAL.RunSLACalculation (022 SelrifenUI.RunSLACalculation).
DROP PROCEDURE IF EXISTS UmpQueueRequestToRunSLACalculation //
CREATE PROCEDURE UmpQueueRequestToRunSLACalculation()
  INSERT INTO zrequests (server_id, commandtype_id, statuscode)
  SELECT 0, t.commandtype_id, 3 FROM zcommandtypes t WHERE t.commandtype = 'SLACalculation'
    AND NOT EXISTS (SELECT 1 FROM zrequests r WHERE r.commandtype_id = t.commandtype_id AND r.statuscode = 3) //

DROP PROCEDURE IF EXISTS SlaSubmitDeleteRequest //
CREATE PROCEDURE SlaSubmitDeleteRequest(IN p_delete_from_day DATETIME)
  INSERT INTO sladeleterequests (delete_from_day) VALUES (p_delete_from_day) //

-- The SLA profiles report (SharedCommon ReportGUIDs.SLAConfig): one row a profile not archived, with how many clients
-- it is given to, its id and GUID hidden (the wizards' SlaProfileId, SlaProfileGuid).
DROP PROCEDURE IF EXISTS UmpGetReportDataForSLAProfiles //
CREATE PROCEDURE UmpGetReportDataForSLAProfiles()
  SELECT p.slaprofile_id, p.slaprofile_guid, p.slaprofilename, p.slaprofiledesc,
         (SELECT COUNT(*) FROM clients c WHERE c.slaprofile_id = p.slaprofile_id) AS clientcount
  FROM slaprofile p WHERE p.isarchived = 0 ORDER BY p.slaprofilename //

DELIMITER ;

DELETE c FROM zcommandobject c JOIN zrfx_savedreport r ON r.commandobject_id = c.commandobject_id
WHERE r.savedreport_guid = '5b2e8c4a-1d7f-4e3b-9a6c-8f2d4b7e1a35';
DELETE FROM zrfx_savedreport WHERE savedreport_guid = '5b2e8c4a-1d7f-4e3b-9a6c-8f2d4b7e1a35';
DELETE FROM zrfx_reportderivedtype WHERE reportderivedtype_guid = '73e5ab37-1948-451a-bd27-1b992c3a1f86';
DELETE b, s FROM zrfx_reportbasetype b JOIN zrfx_reportdataschema s ON s.reportdataschema_id = b.reportdataschema_id
WHERE b.reportbasetype_guid = '3c7a9e1b-5d2f-4a8c-b6e4-2d9f7a3c5e16';

INSERT INTO zrfx_reportdataschema (reportdataschema_guid, reportdataschema_name, reportdataschema_xml) VALUES
('8e4c2a6d-9b1f-4d7e-a3c5-6f8b2d4e9a27', 'SLAProfiles',
 '<ReportDataSchema><DataSet><DataTable Name="SLAProfiles"><Columns><Column Name="slaprofile_id" Type="int"/><Column Name="slaprofile_guid" Type="string"/><Column Name="slaprofilename" Type="string"/><Column Name="slaprofiledesc" Type="string"/><Column Name="clientcount" Type="int"/></Columns></DataTable></DataSet></ReportDataSchema>');
INSERT INTO zrfx_reportbasetype (reportbasetype_guid, reportbasetype_name, reportdataschema_id)
VALUES ('3c7a9e1b-5d2f-4a8c-b6e4-2d9f7a3c5e16', 'MasterDetailTabularReport', LAST_INSERT_ID());
INSERT INTO zrfx_reportderivedtype (reportderivedtype_guid, reportdisplaytype, reportbasetype_id, reportinterface, reportinterface_metadata_xml,
                                    shared_metadata_xml, relations_metadata_xml)
VALUES ('73e5ab37-1948-451a-bd27-1b992c3a1f86', 'SLA Profiles', LAST_INSERT_ID(), 'UmpGetReportDataForSLAProfiles', '<ReportInterfaceMetadata/>',
        '<root><ReportTitle Title="SLA Profiles" /><AdditionalSettings><ColumnsSettings sortname="slaprofilename" sortorder="asc">
  <Column name="slaprofilename" label="SLA Profile" /><Column name="slaprofiledesc" label="Description" /><Column name="clientcount" label="Clients" />
  <Column name="slaprofile_id" hidden="true" /><Column name="slaprofile_guid" hidden="true" />
</ColumnsSettings></AdditionalSettings></root>', '<Relations/>');
INSERT INTO zcommandobject (commandobjecttype_id) VALUES (2);
INSERT INTO zrfx_savedreport (commandobject_id, reportderivedtype_id, savedreport_name, savedreport_guid, savedreport_xml, is_template, is_global_default)
SELECT LAST_INSERT_ID(), reportderivedtype_id, 'SLA Profiles', '5b2e8c4a-1d7f-4e3b-9a6c-8f2d4b7e1a35', '', 1, 1
FROM zrfx_reportderivedtype WHERE reportderivedtype_guid = '73e5ab37-1948-451a-bd27-1b992c3a1f86';

-- ---- the views and the menu ----
-- The SLA profiles' screen (Administration -> SLAConfig, licensed: 022 LicenseFeatureRules; MainMaster maps the old
-- AdminSLA to it): a dashboard holding the SLA Profiles report, whose toolbar adds a profile, edits or archives the one
-- chosen (a row's SlaProfileId, and SlaProfileGuid: the Unassigned one can't be archived) and asks for a recalculation
-- (the web method RunSLACalculation). The add and edit wizards' steps are EditSLAProfileStep1Control (a new profile when
-- its view is AddSLAProfileStep1View) to Step4Control, each step saving nothing itself: Step3 adds or updates the
-- profile at Finish, Step4 asks for the pruning when Finish is pressed on it. The client properties wizard
-- (198_web_ui_clients.sql) gets its SLA profile step (PropertiesListControl, which reads its view's name; the Basics
-- edition drops it, 022 ModuleLicenseUtil).
SET @views = '  <View Name="AddSLAProfileWizard" Title="Add SLA Profile" Control="WizardFXControl">
      <Params />
      <Views>
        <ViewRef Name="step1" Title="Name" ViewName="AddSLAProfileStep1View" />
        <ViewRef Name="step2" Title="Errors" ViewName="EditSLAProfileStep2View" />
        <ViewRef Name="step3" Title="Requirements" ViewName="EditSLAProfileStep3View" />
        <ViewRef Name="step4" Title="Pruning" ViewName="EditSLAProfileStep4View" Optional="true" />
      </Views>
    </View>
    <View Name="EditSLAProfileWizard" Title="Edit SLA Profile" Control="WizardFXControl">
      <Params />
      <Views>
        <ViewRef Name="step1" Title="Name" ViewName="EditSLAProfileStep1View" />
        <ViewRef Name="step2" Title="Errors" ViewName="EditSLAProfileStep2View" />
        <ViewRef Name="step3" Title="Requirements" ViewName="EditSLAProfileStep3View" />
        <ViewRef Name="step4" Title="Pruning" ViewName="EditSLAProfileStep4View" Optional="true" />
      </Views>
    </View>
    <View Name="ArchiveSLAProfileWizard" Title="Archive SLA Profile" Control="WizardFXControl">
      <Params />
      <Views><ViewRef Name="step1" Title="Archive" ViewName="ArchiveSLAProfileStep" /></Views>
    </View>
    <View Name="AddSLAProfileStep1View" Title="Name" Control="EditSLAProfileStep1Control" />
    <View Name="EditSLAProfileStep1View" Title="Name" Control="EditSLAProfileStep1Control" />
    <View Name="EditSLAProfileStep2View" Title="Errors" Control="EditSLAProfileStep2Control" />
    <View Name="EditSLAProfileStep3View" Title="Requirements" Control="EditSLAProfileStep3Control" />
    <View Name="EditSLAProfileStep4View" Title="Pruning" Control="EditSLAProfileStep4Control" />
    <View Name="ArchiveSLAProfileStep" Title="Archive" Control="ArchiveSLAProfileControl" />
    <View Name="AssignSLAProfileToClientsStep" Title="SLA Profile" Control="PropertiesListControl" />
    <View Name="SLAConfig" Title="SLA Profiles" Control="Dashboard">
      <Actions>
        <Action Name="AddSLAProfile" Title="Add" Command="Add" ViewName="AddSLAProfileWizard" Group="" />
        <Action Name="EditSLAProfile" Title="Edit" Command="Edit" ViewName="EditSLAProfileWizard" Group=""><Params><Param Name="SlaProfileId" ViewField="slaprofile_id" /></Params></Action>
        <Action Name="ArchiveSLAProfile" Title="Archive" Command="Edit" ViewName="ArchiveSLAProfileWizard" Group=""><Params><Param Name="SlaProfileId" ViewField="slaprofile_id" /><Param Name="SlaProfileGuid" ViewField="slaprofile_guid" /></Params></Action>
        <Action Name="RunSLACalculation" Title="Recalculate" Command="RunSLACalculation" Group="" />
      </Actions>
      <Views>
        <View Name="SLAProfilesMonitor" Title="SLA Profiles" Control="ReportMonitorControl" PreferedWidth="2" PreferedHeight="2" />
      </Views>
    </View>
';

UPDATE zuimetadata SET metadata = REPLACE(metadata, '</Views>\n</UMPConfig>', CONCAT(@views, '  </Views>\n</UMPConfig>'))
WHERE metadata NOT LIKE '%"AddSLAProfileWizard"%';
UPDATE zuimetadata SET metadata = REPLACE(metadata,
  '<ViewRef Name="step2" Title="Price List" ViewName="AssignPriceListToClientsStep" Optional="true" />',
  '<ViewRef Name="step4" Title="SLA Profile" ViewName="AssignSLAProfileToClientsStep" Optional="true" />
        <ViewRef Name="step2" Title="Price List" ViewName="AssignPriceListToClientsStep" Optional="true" />')
WHERE metadata NOT LIKE '%ViewName="AssignSLAProfileToClientsStep"%';
UPDATE zuimetadata SET metadata = REPLACE(metadata,
  '<Action Name="AdminTags" Title="Tags" Command="ShowView" ViewName="TagAdmin" Product="" Group="" />',
  '<Action Name="AdminTags" Title="Tags" Command="ShowView" ViewName="TagAdmin" Product="" Group="" />
        <Action Name="SLAConfig" Title="SLA Profiles" Command="ShowView" ViewName="SLAConfig" Product="" Group="">
          <Params><Param Name="ReportGUID" Value="73e5ab37-1948-451a-bd27-1b992c3a1f86" /></Params>
        </Action>')
WHERE metadata NOT LIKE '%<Action Name="SLAConfig"%';
