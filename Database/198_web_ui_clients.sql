-- ---- a client's properties and ignore ranges (022 ClientPropertiesWizard) ----
-- The backup clients' screen (Operations -> OperationsBackupClients, licensed: 022 LicenseFeatureRules; a dashboard
-- holding the Backup Clients report, SharedCommon ReportGUIDs.OperationsBackupClients, one row a client, its id
-- hidden), whose toolbar's Properties opens ClientPropertiesWizard on the clients chosen (a row's client_id): their
-- zones (022 AssignZonesToUsersControl, which reads the wizard's view name), price list (PropertiesListControl) and
-- ignore ranges (IgnoreRangesToClientsStep: IgnoreRangesControl, a grid of the Ignore Ranges report,
-- ReportGUIDs.IgnoredClientsDrilldown, whose rows the user adds and which its Finish saves: SetClientIgnores). Finish
-- saves the zones and price list (IdentifyName: 022 SaveChanges.SaveWizardChanges, SaveItemsAssignedToClients).
-- No SLA profile step: its list's procedure (UmpGetNonArchivedSLAProfiles) isn't in the database (the Basics
-- edition drops the step too, 022 ModuleLicenseUtil). Re-runnable.

-- Callers: 122_DAL ClientDAL.GetClientById (@clientId), GetClientsByClientIds (#criteria_clients); ClientEntity's
-- columns.
DROP PROCEDURE IF EXISTS UmpGetClientById;
CREATE PROCEDURE UmpGetClientById(IN clientId INT)
  SELECT c.client_id, c.clientfqname, s.serverfqname, c.server_id, c.lastjobdatetime, c.pricelist_id, p.pricelistname,
         c.slaprofile_id, sp.slaprofilename
  FROM clients c LEFT JOIN servers s ON s.server_id = c.server_id LEFT JOIN pricelist p ON p.pricelist_id = c.pricelist_id
    LEFT JOIN slaprofile sp ON sp.slaprofile_id = c.slaprofile_id
  WHERE c.client_id = clientId;

DROP PROCEDURE IF EXISTS UmpGetClientsByClientIds;
CREATE PROCEDURE UmpGetClientsByClientIds()
  SELECT c.client_id, c.clientfqname, s.serverfqname, c.server_id, c.lastjobdatetime, c.pricelist_id, p.pricelistname,
         c.slaprofile_id, sp.slaprofilename
  FROM clients c LEFT JOIN servers s ON s.server_id = c.server_id LEFT JOIN pricelist p ON p.pricelist_id = c.pricelist_id
    LEFT JOIN slaprofile sp ON sp.slaprofile_id = c.slaprofile_id
  WHERE c.client_id IN (SELECT client_id FROM `#criteria_clients`);

-- The zones, SLA profiles and price lists of the clients #criteria names (BackupClients): one row an item (AssignedItem:
-- id, parent_id, name, checked_state 1 when every client holds it, 2 when only some do). Callers: 122_DAL
-- AssignedItemDAL.GetItemsAssignedToClients (097_BLL ClientBLL, one list an EAssignItemType).
DROP PROCEDURE IF EXISTS UmpGetZonesAssignedToClients;
CREATE PROCEDURE UmpGetZonesAssignedToClients()
  SELECT z.zone_id AS id, z.zoneparent_id AS parent_id, z.zonename AS name,
         IF(COUNT(DISTINCT cz.client_id) = (SELECT COUNT(DISTINCT value_bigint) FROM `#criteria` WHERE criterianame = 'BackupClients'), 1, 2) AS checked_state
  FROM clientzones cz JOIN zones z ON z.zone_id = cz.zone_id
  WHERE cz.client_id IN (SELECT value_bigint FROM `#criteria` WHERE criterianame = 'BackupClients')
  GROUP BY z.zone_id, z.zoneparent_id, z.zonename;

DROP PROCEDURE IF EXISTS UmpGetSLAProfilesAssignedToClients;
CREATE PROCEDURE UmpGetSLAProfilesAssignedToClients()
  SELECT sp.slaprofile_id AS id, NULL AS parent_id, sp.slaprofilename AS name,
         IF(COUNT(*) = (SELECT COUNT(DISTINCT value_bigint) FROM `#criteria` WHERE criterianame = 'BackupClients'), 1, 2) AS checked_state
  FROM clients c JOIN slaprofile sp ON sp.slaprofile_id = c.slaprofile_id
  WHERE c.client_id IN (SELECT value_bigint FROM `#criteria` WHERE criterianame = 'BackupClients')
  GROUP BY sp.slaprofile_id, sp.slaprofilename;

DROP PROCEDURE IF EXISTS UmpGetPriceListsAssignedToClients;
CREATE PROCEDURE UmpGetPriceListsAssignedToClients()
  SELECT p.pricelist_id AS id, NULL AS parent_id, p.pricelistname AS name,
         IF(COUNT(*) = (SELECT COUNT(DISTINCT value_bigint) FROM `#criteria` WHERE criterianame = 'BackupClients'), 1, 2) AS checked_state
  FROM clients c JOIN pricelist p ON p.pricelist_id = c.pricelist_id
  WHERE c.client_id IN (SELECT value_bigint FROM `#criteria` WHERE criterianame = 'BackupClients')
  GROUP BY p.pricelist_id, p.pricelistname;

-- Saves what the wizard assigned to and took from the clients of #criteria_clients: criteria Assign_<type> and
-- Unassign_<type> (097_BLL AssignedItemBLL.SaveItemsAssignedToClients), their values the items' ids. A zone is put in
-- by hand (rule_id NULL); a client has one SLA profile and one price list (the last assigned; one taken away leaves
-- it unassigned, 0).
DROP PROCEDURE IF EXISTS UmpSaveItemsAssignedToClients;
DELIMITER //
CREATE PROCEDURE UmpSaveItemsAssignedToClients()
BEGIN
  DELETE FROM clientzones WHERE client_id IN (SELECT client_id FROM `#criteria_clients`)
    AND zone_id IN (SELECT value_bigint FROM `#criteria` WHERE criterianame = 'Unassign_Zones');
  INSERT IGNORE INTO clientzones (client_id, zone_id, zonetype_id, rule_id)
  SELECT cc.client_id, z.zone_id, z.zonetype_id, NULL
  FROM `#criteria_clients` cc JOIN `#criteria` c ON c.criterianame = 'Assign_Zones' JOIN zones z ON z.zone_id = c.value_bigint;

  UPDATE clients SET slaprofile_id = 0 WHERE client_id IN (SELECT client_id FROM `#criteria_clients`)
    AND slaprofile_id IN (SELECT value_bigint FROM `#criteria` WHERE criterianame = 'Unassign_SLAProfiles');
  UPDATE clients SET slaprofile_id = (SELECT MAX(value_bigint) FROM `#criteria` WHERE criterianame = 'Assign_SLAProfiles')
  WHERE client_id IN (SELECT client_id FROM `#criteria_clients`)
    AND EXISTS (SELECT 1 FROM `#criteria` WHERE criterianame = 'Assign_SLAProfiles');

  UPDATE clients SET pricelist_id = 1 WHERE client_id IN (SELECT client_id FROM `#criteria_clients`)
    AND pricelist_id IN (SELECT value_bigint FROM `#criteria` WHERE criterianame = 'Unassign_PriceLists');
  UPDATE clients SET pricelist_id = (SELECT MAX(value_bigint) FROM `#criteria` WHERE criterianame = 'Assign_PriceLists')
  WHERE client_id IN (SELECT client_id FROM `#criteria_clients`)
    AND EXISTS (SELECT 1 FROM `#criteria` WHERE criterianame = 'Assign_PriceLists');
END //
DELIMITER ;

-- ---- the client ignores ----
-- A range's comment, whether its jobs' data is kept (commitdata) or only alerting ignored, who entered it and when
-- (097_BLL ClientIgnoreBLL's audit names these columns; 122_DAL ClientIgnoreDAL.SetClientIgnores sends them).
ALTER TABLE backupclientignore ADD COLUMN IF NOT EXISTS comment VARCHAR(255) NULL,
  ADD COLUMN IF NOT EXISTS commitdata BOOLEAN NOT NULL DEFAULT 0, ADD COLUMN IF NOT EXISTS onlyignorealerting BOOLEAN NOT NULL DEFAULT 0,
  ADD COLUMN IF NOT EXISTS enteredbyusername VARCHAR(255) NULL, ADD COLUMN IF NOT EXISTS modifieddatetime DATETIME(3) NULL;

-- Saves the ranges of #inp_ignores by their EditState (Common EEditState): New (0) and Added (2) are added, each with
-- its range, Edited (1) changed, Deleted (3) marked deleted. An end of 2079-01-01 is "forever".
DROP PROCEDURE IF EXISTS UmpSaveClientIgnores;
DELIMITER //
CREATE PROCEDURE UmpSaveClientIgnores(IN username VARCHAR(255))
BEGIN
  INSERT INTO zignorerange (ignorestartdatetime, ignoreenddatetime)
  SELECT DISTINCT ignorestartdatetime, ignoreenddatetime FROM `#inp_ignores` WHERE EditState IN (0, 2);
  INSERT INTO backupclientignore (client_id, ignorerange_id, backupstartdatetime, backupenddatetime, comment, commitdata,
                                  onlyignorealerting, enteredbyusername, modifieddatetime)
  SELECT i.client_id,
         (SELECT MAX(r.ignorerange_id) FROM zignorerange r WHERE r.ignorestartdatetime = i.ignorestartdatetime AND r.ignoreenddatetime = i.ignoreenddatetime),
         i.ignorestartdatetime, i.ignoreenddatetime, i.comment, IFNULL(i.commitdata, 0), IFNULL(i.onlyignorealerting, 0), username, i.modifieddatetime
  FROM `#inp_ignores` i WHERE i.EditState IN (0, 2);

  UPDATE backupclientignore b JOIN `#inp_ignores` i ON i.clientignore_id = b.clientignore_id
  SET b.backupstartdatetime = i.ignorestartdatetime, b.backupenddatetime = i.ignoreenddatetime, b.comment = i.comment,
      b.commitdata = IFNULL(i.commitdata, 0), b.onlyignorealerting = IFNULL(i.onlyignorealerting, 0), b.enteredbyusername = username,
      b.modifieddatetime = i.modifieddatetime
  WHERE i.EditState = 1;
  UPDATE backupclientignore b JOIN `#inp_ignores` i ON i.clientignore_id = b.clientignore_id
  SET b.isdeleted = 1, b.modifieddatetime = i.modifieddatetime
  WHERE i.EditState = 3;
END //
DELIMITER ;

-- The Ignore Ranges report (SharedCommon ReportGUIDs.IgnoredClientsDrilldown): the ranges of the clients its
-- BackupClients criterion names (022 SelrifenUI CreatedAnnotatedReportCriteria: the grid's instance ID), with the
-- columns the step's grid edits in the window's report cache (022 WebService ProcessIgnoreRanges, IgnoreRangesControl:
-- todelete, ignoreforever and commitdata "Yes"/"No", EditState 0 as read). Its columns editable in the grid are marked
-- so, and the grid's editurl names the web method that takes a row added (Selrifen.js MasterDetailJqGrid).
DELETE c FROM zcommandobject c JOIN zrfx_savedreport r ON r.commandobject_id = c.commandobject_id
WHERE r.savedreport_guid IN ('4b1c2d3e-5f60-4718-9a2b-3c4d5e6f7a81', '9c2d3e4f-6a71-4829-8b3c-4d5e6f7a8b92');
DELETE FROM zrfx_savedreport WHERE savedreport_guid IN ('4b1c2d3e-5f60-4718-9a2b-3c4d5e6f7a81', '9c2d3e4f-6a71-4829-8b3c-4d5e6f7a8b92');
DELETE FROM zrfx_reportderivedtype WHERE reportderivedtype_guid IN ('729aa741-fa31-4488-8a3a-5db6fba864c7', '5395db6d-df41-473c-b0bf-d0d89e08f963');
DELETE b, s FROM zrfx_reportbasetype b JOIN zrfx_reportdataschema s ON s.reportdataschema_id = b.reportdataschema_id
WHERE b.reportbasetype_guid IN ('1d2e3f4a-5b6c-4d7e-8f9a-0b1c2d3e4f51', '2e3f4a5b-6c7d-4e8f-9a0b-1c2d3e4f5a62');

INSERT INTO zrfx_reportdataschema (reportdataschema_guid, reportdataschema_name, reportdataschema_xml) VALUES
('3f4a5b6c-7d8e-4f9a-8b1c-2d3e4f5a6b73', 'IgnoreRanges',
 '<ReportDataSchema><DataSet><DataTable Name="IgnoreRanges"><Columns><Column Name="clientignore_id" Type="int64"/><Column Name="ignorerange_id" Type="int"/><Column Name="client_id" Type="int"/><Column Name="clientfqname" Type="string"/><Column Name="ignorestartdatetime" Type="datetime"/><Column Name="ignoreenddatetime" Type="datetime"/><Column Name="ignoreforever" Type="string"/><Column Name="comment" Type="string"/><Column Name="commitdata" Type="string"/><Column Name="enteredbyusername" Type="string"/><Column Name="EditState" Type="int"/><Column Name="todelete" Type="string"/></Columns></DataTable></DataSet></ReportDataSchema>');
INSERT INTO zrfx_reportbasetype (reportbasetype_guid, reportbasetype_name, reportdataschema_id)
VALUES ('1d2e3f4a-5b6c-4d7e-8f9a-0b1c2d3e4f51', 'MasterDetailTabularReport', LAST_INSERT_ID());
INSERT INTO zrfx_reportderivedtype (reportderivedtype_guid, reportdisplaytype, reportbasetype_id, reportinterface, reportinterface_metadata_xml,
                                    shared_metadata_xml, relations_metadata_xml)
VALUES ('729aa741-fa31-4488-8a3a-5db6fba864c7', 'Ignore Ranges', LAST_INSERT_ID(), 'UmpGetReportDataForIgnoreRanges', '<ReportInterfaceMetadata/>',
        '<root><ReportTitle Title="Ignore Ranges" /><AdditionalSettings><ColumnsSettings sortname="ignorestartdatetime" sortorder="asc" editurl="SelrifenUI.asmx/ProcessIgnoreRanges">
  <Column name="clientfqname" label="Client" /><Column name="ignorestartdatetime" label="Start" editable="true" /><Column name="ignoreenddatetime" label="End" editable="true" />
  <Column name="ignoreforever" label="Forever" editable="true" edittype="checkbox" /><Column name="comment" label="Comment" editable="true" />
  <Column name="commitdata" label="Keep Data" editable="true" edittype="checkbox" /><Column name="enteredbyusername" label="Entered By" />
  <Column name="clientignore_id" hidden="true" /><Column name="ignorerange_id" hidden="true" /><Column name="client_id" hidden="true" />
  <Column name="EditState" hidden="true" /><Column name="todelete" hidden="true" />
</ColumnsSettings></AdditionalSettings></root>', '<Relations/>');
INSERT INTO zcommandobject (commandobjecttype_id) VALUES (2);
INSERT INTO zrfx_savedreport (commandobject_id, reportderivedtype_id, savedreport_name, savedreport_guid, savedreport_xml, is_template, is_global_default)
SELECT LAST_INSERT_ID(), reportderivedtype_id, 'Ignore Ranges', '4b1c2d3e-5f60-4718-9a2b-3c4d5e6f7a81', '', 1, 1
FROM zrfx_reportderivedtype WHERE reportderivedtype_guid = '729aa741-fa31-4488-8a3a-5db6fba864c7';

DROP PROCEDURE IF EXISTS UmpGetReportDataForIgnoreRanges;
CREATE PROCEDURE UmpGetReportDataForIgnoreRanges()
  SELECT i.clientignore_id, i.ignorerange_id, i.client_id, c.clientfqname, i.backupstartdatetime AS ignorestartdatetime,
         IF(i.backupenddatetime >= '2079-01-01', NULL, i.backupenddatetime) AS ignoreenddatetime,
         IF(i.backupenddatetime >= '2079-01-01', 'Yes', 'No') AS ignoreforever, i.comment, IF(i.commitdata, 'Yes', 'No') AS commitdata,
         i.enteredbyusername, 0 AS EditState, 'No' AS todelete
  FROM backupclientignore i JOIN clients c ON c.client_id = i.client_id
  WHERE i.isdeleted = 0 AND i.client_id IN (SELECT value_bigint FROM `#criteria` WHERE criterianame = 'BackupClients')
  ORDER BY i.backupstartdatetime;

-- The Backup Clients report (SharedCommon ReportGUIDs.OperationsBackupClients): one row a client, with its backup
-- server, price list and SLA profile.
INSERT INTO zrfx_reportdataschema (reportdataschema_guid, reportdataschema_name, reportdataschema_xml) VALUES
('4a5b6c7d-8e9f-4a0b-9c2d-3e4f5a6b7c84', 'BackupClients',
 '<ReportDataSchema><DataSet><DataTable Name="BackupClients"><Columns><Column Name="client_id" Type="int"/><Column Name="clientfqname" Type="string"/><Column Name="serverfqname" Type="string"/><Column Name="pricelistname" Type="string"/><Column Name="slaprofilename" Type="string"/></Columns></DataTable></DataSet></ReportDataSchema>');
INSERT INTO zrfx_reportbasetype (reportbasetype_guid, reportbasetype_name, reportdataschema_id)
VALUES ('2e3f4a5b-6c7d-4e8f-9a0b-1c2d3e4f5a62', 'MasterDetailTabularReport', LAST_INSERT_ID());
INSERT INTO zrfx_reportderivedtype (reportderivedtype_guid, reportdisplaytype, reportbasetype_id, reportinterface, reportinterface_metadata_xml,
                                    shared_metadata_xml, relations_metadata_xml)
VALUES ('5395db6d-df41-473c-b0bf-d0d89e08f963', 'Backup Clients', LAST_INSERT_ID(), 'UmpGetReportDataForBackupClients', '<ReportInterfaceMetadata/>',
        '<root><ReportTitle Title="Backup Clients" /><AdditionalSettings><ColumnsSettings sortname="clientfqname" sortorder="asc">
  <Column name="clientfqname" label="Backup Client" /><Column name="serverfqname" label="Backup Server" /><Column name="pricelistname" label="Price List" />
  <Column name="slaprofilename" label="SLA Profile" /><Column name="client_id" hidden="true" />
</ColumnsSettings></AdditionalSettings></root>', '<Relations/>');
INSERT INTO zcommandobject (commandobjecttype_id) VALUES (2);
INSERT INTO zrfx_savedreport (commandobject_id, reportderivedtype_id, savedreport_name, savedreport_guid, savedreport_xml, is_template, is_global_default)
SELECT LAST_INSERT_ID(), reportderivedtype_id, 'Backup Clients', '9c2d3e4f-6a71-4829-8b3c-4d5e6f7a8b92', '', 1, 1
FROM zrfx_reportderivedtype WHERE reportderivedtype_guid = '5395db6d-df41-473c-b0bf-d0d89e08f963';

DROP PROCEDURE IF EXISTS UmpGetReportDataForBackupClients;
CREATE PROCEDURE UmpGetReportDataForBackupClients()
  SELECT c.client_id, c.clientfqname, s.serverfqname, p.pricelistname, sp.slaprofilename
  FROM clients c LEFT JOIN servers s ON s.server_id = c.server_id LEFT JOIN pricelist p ON p.pricelist_id = c.pricelist_id
    LEFT JOIN slaprofile sp ON sp.slaprofile_id = c.slaprofile_id
  ORDER BY c.clientfqname;

-- ---- the views and the menu ----
SET @views = '  <View Name="ClientPropertiesWizard" Title="Client Properties" Control="WizardFXControl">
      <Params><Param Name="IdentifyName" Value="ClientPropertiesWizard" /></Params>
      <Views>
        <ViewRef Name="step1" Title="Zones" ViewName="AssignZonesToClientsStep" />
        <ViewRef Name="step2" Title="Price List" ViewName="AssignPriceListToClientsStep" Optional="true" />
        <ViewRef Name="step3" Title="Ignore Ranges" ViewName="IgnoreRangesToClientsStep" Optional="true" />
      </Views>
    </View>
    <View Name="AssignZonesToClientsStep" Title="Zones" Control="AssignZonesToUsersControl" />
    <View Name="AssignPriceListToClientsStep" Title="Price List" Control="PropertiesListControl" />
    <View Name="IgnoreRangesToClientsStep" Title="Ignore Ranges" Control="IgnoreRangesControl" />
    <View Name="OperationsBackupClients" Title="Backup Clients" Control="Dashboard">
      <Actions>
        <Action Name="ClientProperties" Title="Properties" Command="Edit" ViewName="ClientPropertiesWizard" Group=""><Params><Param Name="client_id" ViewField="client_id" /></Params></Action>
      </Actions>
      <Views>
        <View Name="BackupClientsMonitor" Title="Backup Clients" Control="ReportMonitorControl" PreferedWidth="2" PreferedHeight="2" />
      </Views>
    </View>
';

UPDATE zuimetadata SET metadata = REPLACE(metadata, '</Views>\n</UMPConfig>', CONCAT(@views, '  </Views>\n</UMPConfig>'))
WHERE metadata NOT LIKE '%"ClientPropertiesWizard"%';
UPDATE zuimetadata SET metadata = REPLACE(metadata,
  '<Action Name="OperationsBackupServers" Title="Backup Servers" Command="ShowView" ViewName="OperationsBackupServers" Product="" Group="">',
  '<Action Name="OperationsBackupClients" Title="Backup Clients" Command="ShowView" ViewName="OperationsBackupClients" Product="" Group="">
          <Params><Param Name="ReportGUID" Value="5395db6d-df41-473c-b0bf-d0d89e08f963" /></Params>
        </Action>
        <Action Name="OperationsBackupServers" Title="Backup Servers" Command="ShowView" ViewName="OperationsBackupServers" Product="" Group="">')
WHERE metadata NOT LIKE '%"OperationsBackupClients"%';
