-- ---- custom SQL reports (022 EditCustomReportControl, the Custom Report List) ----
-- A custom SQL report type is a report type (zrfx_reportderivedtype) of the custom base type (110: its reports carry
-- their own SQL as their interface, 122_DAL ReportDAL), its id the custom report type's id (022 EditCustomReportControl
-- opens it by a row's reportderivedtype_id); what 097_BLL CustomReportTypeBLL saves beside it: who may see it
-- (accessSettings, as a saved report's access_settings: 0 administrators, 1 operators, 2 everyone), who made it and
-- when, and its sum columns, which live in its metadata (Column footerOp="sum"). Its template saved report (its
-- criteria) is saved by 251's UmpSaveTemplate. Re-runnable.
ALTER TABLE zrfx_reportderivedtype ADD COLUMN IF NOT EXISTS access_settings INT NULL,
  ADD COLUMN IF NOT EXISTS owner_sid VARCHAR(255) NULL, ADD COLUMN IF NOT EXISTS created_by VARCHAR(255) NULL,
  ADD COLUMN IF NOT EXISTS datereportcreated DATETIME(3) NULL, ADD COLUMN IF NOT EXISTS datereportupdated DATETIME(3) NULL;

DELIMITER //

-- The custom report types a user (SID, most privileged role) sees, as 097 CustomReportType reads them.
-- Callers: 122_DAL CustomReportTypeDAL.GetCustomReportTypesList, GetCustomReportTypeById.
DROP VIEW IF EXISTS v_customreporttype //
CREATE VIEW v_customreporttype AS
  SELECT d.reportderivedtype_id AS customreporttype_id, d.reportdisplaytype AS customreporttype_name, d.datereportcreated,
         d.datereportupdated, d.reportinterface AS customreporttype_sql,
         NULLIF(REPLACE(ExtractValue(d.shared_metadata_xml, '/root/AdditionalSettings/ColumnsSettings/Column[@footerOp="sum"]/@name'), ' ', ','), '')
           AS customreporttype_sum_columns,
         IFNULL(d.access_settings, 0) AS accessSettings, d.created_by, d.owner_sid
  FROM zrfx_reportderivedtype d JOIN zrfx_reportbasetype b ON b.reportbasetype_id = d.reportbasetype_id
  WHERE b.reportbasetype_guid = '70990690-3b50-478e-af4c-dd7e5e390e3b' //

DROP PROCEDURE IF EXISTS UmpGetCustomReportTypesList //
CREATE PROCEDURE UmpGetCustomReportTypesList(IN p_user_sid VARCHAR(255), IN p_role VARCHAR(255))
  SELECT * FROM v_customreporttype WHERE SavedReportVisible(owner_sid, accessSettings, p_user_sid, p_role)
  ORDER BY customreporttype_name //

DROP PROCEDURE IF EXISTS UmpGetCustomReportTypeById //
CREATE PROCEDURE UmpGetCustomReportTypeById(IN p_customreporttype_id INT, IN p_role VARCHAR(255), IN p_user_sid VARCHAR(255))
  SELECT * FROM v_customreporttype
  WHERE customreporttype_id = p_customreporttype_id AND SavedReportVisible(owner_sid, accessSettings, p_user_sid, p_role) //

-- Adds a custom report type (reporttype_id 0; its new id out) or updates the one the user sees; errorcode 0 saved, 5 a
-- custom report of that name is there, 7 no such custom report the user sees. Caller: 122_DAL
-- CustomReportTypeDAL.SaveCustomReportType (022 EditCustomReportControl, SelrifenUI.SaveCustomSqlTemplate).
DROP PROCEDURE IF EXISTS UmpSaveCustomReportType //
CREATE PROCEDURE UmpSaveCustomReportType(IN p_reporttype_name VARCHAR(255), IN p_reporttype_sql LONGTEXT, IN p_accessSettings INT,
    IN p_user_sid VARCHAR(255), IN p_user_name VARCHAR(255), IN p_shared_metadata LONGTEXT, INOUT p_reporttype_id INT, OUT p_errorcode INT)
BEGIN
  IF EXISTS (SELECT 1 FROM v_customreporttype WHERE customreporttype_name = p_reporttype_name AND customreporttype_id <> IFNULL(p_reporttype_id, 0)) THEN
    SET p_errorcode = 5;
  ELSEIF IFNULL(p_reporttype_id, 0) = 0 THEN
    INSERT INTO zrfx_reportderivedtype (reportderivedtype_guid, reportdisplaytype, reportbasetype_id, reportinterface, reportinterface_metadata_xml,
                                        shared_metadata_xml, relations_metadata_xml, access_settings, owner_sid, created_by, datereportcreated,
                                        datereportupdated)
    SELECT UUID(), p_reporttype_name, reportbasetype_id, p_reporttype_sql, '<ReportInterfaceMetadata/>', p_shared_metadata, '<Relations/>',
           p_accessSettings, p_user_sid, p_user_name, CURRENT_TIMESTAMP(3), CURRENT_TIMESTAMP(3)
    FROM zrfx_reportbasetype WHERE reportbasetype_guid = '70990690-3b50-478e-af4c-dd7e5e390e3b';
    SET p_reporttype_id = LAST_INSERT_ID(), p_errorcode = 0;
  ELSEIF NOT EXISTS (SELECT 1 FROM v_customreporttype WHERE customreporttype_id = p_reporttype_id) THEN
    SET p_errorcode = 7;
  ELSE
    UPDATE zrfx_reportderivedtype SET reportdisplaytype = p_reporttype_name, reportinterface = p_reporttype_sql, shared_metadata_xml = p_shared_metadata,
           access_settings = p_accessSettings, datereportupdated = CURRENT_TIMESTAMP(3)
    WHERE reportderivedtype_id = p_reporttype_id;
    SET p_errorcode = 0;
  END IF;
END //

-- Deletes a custom report type the user may change (an administrator any) with its saved reports; error_code 0
-- deleted, 3 not the user's, 7 no such custom report. Caller: 122_DAL CustomReportTypeDAL.DeleteCustomReportTypes
-- (022 SelrifenUI.DeleteCustomReports: the Custom Report List's chosen rows).
DROP PROCEDURE IF EXISTS UmpDeleteCustomReportTypeById //
CREATE PROCEDURE UmpDeleteCustomReportTypeById(IN p_role VARCHAR(255), IN p_user_sid VARCHAR(255), IN p_customreporttype_id INT, OUT p_error_code INT)
BEGIN
  IF NOT EXISTS (SELECT 1 FROM v_customreporttype WHERE customreporttype_id = p_customreporttype_id) THEN
    SET p_error_code = 7;
  ELSEIF NOT EXISTS (SELECT 1 FROM v_customreporttype WHERE customreporttype_id = p_customreporttype_id
                     AND (p_role = 'Administrator' OR owner_sid <=> p_user_sid)) THEN
    SET p_error_code = 3;
  ELSE
    DELETE c FROM zcommandobject c JOIN zrfx_savedreport r ON r.commandobject_id = c.commandobject_id
    WHERE r.reportderivedtype_id = p_customreporttype_id;
    DELETE FROM zrfx_savedreport WHERE reportderivedtype_id = p_customreporttype_id;
    DELETE FROM zrfx_reportderivedtype WHERE reportderivedtype_id = p_customreporttype_id;
    SET p_error_code = 0;
  END IF;
END //

-- The Custom Report List (SharedCommon ReportGUIDs.CustomReportList): one row a custom SQL report, its name the link
-- to its screen (its template's ticket, savedreport_guid: the report link 022 MainMaster.ScriptManager1_Navigate
-- opens), with the columns 022 SelrifenUI.DeleteCustomReports reads (Type "Custom SQL", reportbasetype_id,
-- reportderivedtype_id).
DROP PROCEDURE IF EXISTS UmpGetReportDataForCustomReportList //
CREATE PROCEDURE UmpGetReportDataForCustomReportList()
  SELECT d.reportderivedtype_id, d.reportbasetype_id, 'Custom SQL' AS `Type`, d.reportdisplaytype, d.created_by, d.datereportupdated,
         CONCAT('', (SELECT MIN(r.savedreport_guid) FROM zrfx_savedreport r WHERE r.reportderivedtype_id = d.reportderivedtype_id AND r.is_template = 1))
           AS savedreport_guid
  FROM zrfx_reportderivedtype d JOIN zrfx_reportbasetype b ON b.reportbasetype_id = d.reportbasetype_id
  WHERE b.reportbasetype_guid = '70990690-3b50-478e-af4c-dd7e5e390e3b'
  ORDER BY d.reportdisplaytype //

DELIMITER ;

DELETE c FROM zcommandobject c JOIN zrfx_savedreport r ON r.commandobject_id = c.commandobject_id
WHERE r.savedreport_guid = '6a3f9d2b-8c1e-4b7a-95d4-3e7c1f8a2b46';
DELETE FROM zrfx_savedreport WHERE savedreport_guid = '6a3f9d2b-8c1e-4b7a-95d4-3e7c1f8a2b46';
DELETE FROM zrfx_reportderivedtype WHERE reportderivedtype_guid = '2da2cf6f-a2f3-4872-829f-905a8b226621';
DELETE b, s FROM zrfx_reportbasetype b JOIN zrfx_reportdataschema s ON s.reportdataschema_id = b.reportdataschema_id
WHERE b.reportbasetype_guid = '4d8b1e3f-6a2c-4f9d-b7e5-1a3c5e7f9b28';

INSERT INTO zrfx_reportdataschema (reportdataschema_guid, reportdataschema_name, reportdataschema_xml) VALUES
('9f5d3b1a-7e2c-4a8f-b6d4-2c4e6a8f1b39', 'CustomReportList',
 '<ReportDataSchema><DataSet><DataTable Name="CustomReportList"><Columns><Column Name="reportderivedtype_id" Type="int"/><Column Name="reportbasetype_id" Type="int"/><Column Name="Type" Type="string"/><Column Name="reportdisplaytype" Type="string"/><Column Name="created_by" Type="string"/><Column Name="datereportupdated" Type="datetime"/><Column Name="savedreport_guid" Type="string"/></Columns></DataTable></DataSet></ReportDataSchema>');
INSERT INTO zrfx_reportbasetype (reportbasetype_guid, reportbasetype_name, reportdataschema_id)
VALUES ('4d8b1e3f-6a2c-4f9d-b7e5-1a3c5e7f9b28', 'MasterDetailTabularReport', LAST_INSERT_ID());
INSERT INTO zrfx_reportderivedtype (reportderivedtype_guid, reportdisplaytype, reportbasetype_id, reportinterface, reportinterface_metadata_xml,
                                    shared_metadata_xml, relations_metadata_xml)
VALUES ('2da2cf6f-a2f3-4872-829f-905a8b226621', 'Custom Report List', LAST_INSERT_ID(), 'UmpGetReportDataForCustomReportList', '<ReportInterfaceMetadata/>',
        '<root><ReportTitle Title="Custom SQL Reports" /><AdditionalSettings><ColumnsSettings sortname="reportdisplaytype" sortorder="asc">
  <Column name="reportdisplaytype" label="Report" link="#&amp;&amp;TargetView=CustomReportViewAction&amp;&amp;Ticket={savedreport_guid}" /><Column name="Type" label="Type" /><Column name="created_by" label="Created By" />
  <Column name="datereportupdated" label="Updated" /><Column name="reportderivedtype_id" hidden="true" /><Column name="reportbasetype_id" hidden="true" />
  <Column name="savedreport_guid" hidden="true" />
</ColumnsSettings></AdditionalSettings></root>', '<Relations/>');
INSERT INTO zcommandobject (commandobjecttype_id) VALUES (2);
INSERT INTO zrfx_savedreport (commandobject_id, reportderivedtype_id, savedreport_name, savedreport_guid, savedreport_xml, is_template, is_global_default)
SELECT LAST_INSERT_ID(), reportderivedtype_id, 'Custom Report List', '6a3f9d2b-8c1e-4b7a-95d4-3e7c1f8a2b46', '', 1, 1
FROM zrfx_reportderivedtype WHERE reportderivedtype_guid = '2da2cf6f-a2f3-4872-829f-905a8b226621';

-- ---- the screens ----
-- A custom SQL report's screen: its metadata names the view ReportWizardBasic (097 CustomReportTypeBLL; 022 Dashboard
-- shows the view a report's AdditionalSettings name), a dashboard holding its report, as 179's CustomReportView.
-- Administration -> AdminCustomSQLDefinitions (licensed, 022 LicenseFeatureRules): a dashboard holding the Custom
-- Report List, whose toolbar adds a custom SQL report, edits the one chosen (193's EditCustomReportWizardView, Intent Add
-- or Edit, a row's reportderivedtype_id) and deletes those chosen (the web method DeleteCustomReports).
SET @views = '  <View Name="ReportWizardBasic" Title="Report" Control="Dashboard">
      <Actions />
      <Views>
        <View Name="ReportWizardBasicMonitor" Title="Report" Control="ReportMonitorControl" PreferedWidth="2" PreferedHeight="2" />
      </Views>
    </View>
    <View Name="AdminCustomSQLDefinitions" Title="Custom SQL Reports" Control="Dashboard">
      <Actions>
        <Action Name="AddCustomReport" Title="Add" Command="Add" ViewName="EditCustomReportWizardView" Group=""><Params><Param Name="Intent" Value="Add" /></Params></Action>
        <Action Name="EditCustomReport" Title="Edit" Command="Edit" ViewName="EditCustomReportWizardView" Group=""><Params><Param Name="reportderivedtype_id" ViewField="reportderivedtype_id" /><Param Name="Intent" Value="Edit" /></Params></Action>
        <Action Name="DeleteCustomReports" Title="Delete" Command="DeleteCustomReports" Group="" />
      </Actions>
      <Views>
        <View Name="CustomReportListMonitor" Title="Custom SQL Reports" Control="ReportMonitorControl" PreferedWidth="2" PreferedHeight="2" />
      </Views>
    </View>
';

UPDATE zuimetadata SET metadata = REPLACE(metadata, '</Views>\n</UMPConfig>', CONCAT(@views, '  </Views>\n</UMPConfig>'))
WHERE metadata NOT LIKE '%<View Name="ReportWizardBasic"%';
UPDATE zuimetadata SET metadata = REPLACE(metadata,
  '<Action Name="AdminTags" Title="Tags" Command="ShowView" ViewName="TagAdmin" Product="" Group="" />',
  '<Action Name="AdminTags" Title="Tags" Command="ShowView" ViewName="TagAdmin" Product="" Group="" />
        <Action Name="AdminCustomSQLDefinitions" Title="Custom SQL Reports" Command="ShowView" ViewName="AdminCustomSQLDefinitions" Product="" Group="">
          <Params><Param Name="ReportGUID" Value="2da2cf6f-a2f3-4872-829f-905a8b226621" /></Params>
        </Action>')
WHERE metadata NOT LIKE '%<Action Name="AdminCustomSQLDefinitions"%';
