-- ---- the wizards the web UI's code names (022 SelrifenMenu.asmx GetActionMenu, CommonUI SaveChanges.SaveWizardChanges) ----
-- Those whose step controls are in the tree (XML/Common.xml), with the actions that open them on their screens' toolbars
-- (the rows chosen in a screen's grid are their params, a row's column by its ViewField):
-- - RunServerManualUpdatesWizardView (RunServerManualUpdatesControl): the chosen servers' updates run now, a row's
--   ServerId with the update type (CommandType) its action names; from the backup servers' screen (188_web_ui_admin.sql);
-- - AddPriceWizard and EditPriceWizard (EditPriceList), on the price lists' screen (below).
-- ClientPropertiesWizard and IgnoreRangesToClientsStep are defined in 198_web_ui_clients.sql.
-- Re-runnable: the views are added to each menu that doesn't hold them yet.
SET @views = '  <View Name="RunServerManualUpdatesWizardView" Title="Run Updates" Control="WizardFXControl">
      <Params />
      <Views><ViewRef Name="step1" Title="Updates" ViewName="RunServerManualUpdatesStep" /></Views>
    </View>
    <View Name="RunServerManualUpdatesStep" Title="Updates" Control="RunServerManualUpdatesControl" />
';

UPDATE zuimetadata SET metadata = REPLACE(metadata, '</Views>\n</UMPConfig>', CONCAT(@views, '  </Views>\n</UMPConfig>'))
WHERE metadata NOT LIKE '%"RunServerManualUpdatesWizardView"%';

UPDATE zuimetadata SET metadata = REPLACE(metadata,
  '<Action Name="EditServer" Title="Edit" Command="Edit" ViewName="EditServerWizard" Group=""><Params><Param Name="ServerId" ViewField="server_id" /></Params></Action>\n',
  '<Action Name="EditServer" Title="Edit" Command="Edit" ViewName="EditServerWizard" Group=""><Params><Param Name="ServerId" ViewField="server_id" /></Params></Action>
        <Action Name="RunServerManualUpdates" Title="Run Backup Update" Command="Edit" ViewName="RunServerManualUpdatesWizardView" Group=""><Params><Param Name="ServerId" ViewField="server_id" /><Param Name="CommandType" Value="BackupActivity" /></Params></Action>\n')
WHERE metadata NOT LIKE '%"RunServerManualUpdates"%';

-- ---- price lists ----
-- A price list's charges (122_DAL PriceList: per backup job, per backup megabyte, per occupancy megabyte), its wizards
-- AddPriceWizard and EditPriceWizard (EditPriceList; IdentifyName is the save the wizard runs, 022
-- SaveChanges.SaveWizardChanges: SavePriceList; a row's PriceId the list edited) and their screen, AdminPriceLists (022
-- LicenseFeatureRules; a dashboard holding the Price Lists report, SharedCommon ReportGUIDs.PriceLists, one row a price
-- list, its id hidden, twice: pricelist_id for the wizards, Id for 022 SelrifenUI DeletePriceLists), in the Administration space. Callers: 122_DAL PriceListDAL.GetPriceListById, SavePriceList
-- (a name another list holds: NameCollision, 5).
ALTER TABLE pricelist ADD COLUMN IF NOT EXISTS chargeperbackupjob DECIMAL(19,4) NOT NULL DEFAULT 0,
  ADD COLUMN IF NOT EXISTS chargeperbackupjobmegabyte DECIMAL(19,4) NOT NULL DEFAULT 0,
  ADD COLUMN IF NOT EXISTS chargeperocupmegabyte DECIMAL(19,4) NOT NULL DEFAULT 0;

DROP PROCEDURE IF EXISTS UmpGetPriceListById;
CREATE PROCEDURE UmpGetPriceListById(IN p_pricelist_id INT)
  SELECT pricelist_id, pricelistname, pricelistdesc, chargeperbackupjob, chargeperbackupjobmegabyte, chargeperocupmegabyte
  FROM pricelist WHERE pricelist_id = p_pricelist_id;

DROP PROCEDURE IF EXISTS UmpSavePriceList;
DELIMITER //
CREATE PROCEDURE UmpSavePriceList(INOUT p_pricelist_id INT, IN p_pricelistname VARCHAR(255), IN p_pricelistdesc VARCHAR(1024),
                                  IN p_chargeperbackupjob DECIMAL(19,4), IN p_chargeperbackupjobmegabyte DECIMAL(19,4),
                                  IN p_chargeperocupmegabyte DECIMAL(19,4), INOUT errorcode INT)
BEGIN
  IF EXISTS (SELECT 1 FROM pricelist WHERE pricelistname = p_pricelistname AND pricelist_id <> IFNULL(p_pricelist_id, 0)) THEN
    SET errorcode = 5;
  ELSEIF p_pricelist_id IS NULL THEN
    INSERT INTO pricelist (pricelistname, pricelistdesc, chargeperbackupjob, chargeperbackupjobmegabyte, chargeperocupmegabyte)
    VALUES (p_pricelistname, p_pricelistdesc, IFNULL(p_chargeperbackupjob, 0), IFNULL(p_chargeperbackupjobmegabyte, 0), IFNULL(p_chargeperocupmegabyte, 0));
    SET p_pricelist_id = LAST_INSERT_ID(), errorcode = 0;
  ELSE
    UPDATE pricelist SET pricelistname = p_pricelistname, pricelistdesc = p_pricelistdesc, chargeperbackupjob = IFNULL(p_chargeperbackupjob, 0),
      chargeperbackupjobmegabyte = IFNULL(p_chargeperbackupjobmegabyte, 0), chargeperocupmegabyte = IFNULL(p_chargeperocupmegabyte, 0)
    WHERE pricelist_id = p_pricelist_id;
    SET errorcode = 0;
  END IF;
END //
DELIMITER ;

DELETE c FROM zcommandobject c JOIN zrfx_savedreport r ON r.commandobject_id = c.commandobject_id
WHERE r.savedreport_guid = '3d5c7e9a-2b4f-4c6d-8e1a-9f0b2c4d6e8f';
DELETE FROM zrfx_savedreport WHERE savedreport_guid = '3d5c7e9a-2b4f-4c6d-8e1a-9f0b2c4d6e8f';
DELETE FROM zrfx_reportderivedtype WHERE reportderivedtype_guid = '61e2b070-7e42-4009-8bb3-755d46f00dfc';
DELETE b, s FROM zrfx_reportbasetype b JOIN zrfx_reportdataschema s ON s.reportdataschema_id = b.reportdataschema_id
WHERE b.reportbasetype_guid = '5e7f9a1b-3c5d-4e6f-8a9b-1c2d3e4f5a6b';

INSERT INTO zrfx_reportdataschema (reportdataschema_guid, reportdataschema_name, reportdataschema_xml) VALUES
('7b9d1f3a-5c7e-4a9b-8d1f-3a5c7e9b1d2f', 'PriceLists',
 '<ReportDataSchema><DataSet><DataTable Name="PriceLists"><Columns><Column Name="pricelist_id" Type="int"/><Column Name="pricelistname" Type="string"/><Column Name="pricelistdesc" Type="string"/><Column Name="chargeperbackupjob" Type="decimal"/><Column Name="chargeperbackupjobmegabyte" Type="decimal"/><Column Name="Id" Type="int"/></Columns></DataTable></DataSet></ReportDataSchema>');
INSERT INTO zrfx_reportbasetype (reportbasetype_guid, reportbasetype_name, reportdataschema_id)
VALUES ('5e7f9a1b-3c5d-4e6f-8a9b-1c2d3e4f5a6b', 'MasterDetailTabularReport', LAST_INSERT_ID());
INSERT INTO zrfx_reportderivedtype (reportderivedtype_guid, reportdisplaytype, reportbasetype_id, reportinterface, reportinterface_metadata_xml,
                                    shared_metadata_xml, relations_metadata_xml)
VALUES ('61e2b070-7e42-4009-8bb3-755d46f00dfc', 'Price Lists', LAST_INSERT_ID(), 'UmpGetReportDataForPriceLists', '<ReportInterfaceMetadata/>',
        '<root><ReportTitle Title="Price Lists" /><AdditionalSettings><ColumnsSettings sortname="pricelistname" sortorder="asc">
  <Column name="pricelistname" label="Price List" /><Column name="pricelistdesc" label="Description" /><Column name="chargeperbackupjob" label="Charge per Backup Job" />
  <Column name="chargeperbackupjobmegabyte" label="Charge per Backup GB" /><Column name="pricelist_id" hidden="true" /><Column name="Id" hidden="true" />
</ColumnsSettings></AdditionalSettings></root>', '<Relations/>');
INSERT INTO zcommandobject (commandobjecttype_id) VALUES (2);
INSERT INTO zrfx_savedreport (commandobject_id, reportderivedtype_id, savedreport_name, savedreport_guid, savedreport_xml, is_template, is_global_default)
SELECT LAST_INSERT_ID(), reportderivedtype_id, 'Price Lists', '3d5c7e9a-2b4f-4c6d-8e1a-9f0b2c4d6e8f', '', 1, 1
FROM zrfx_reportderivedtype WHERE reportderivedtype_guid = '61e2b070-7e42-4009-8bb3-755d46f00dfc';

DROP PROCEDURE IF EXISTS UmpGetReportDataForPriceLists;
CREATE PROCEDURE UmpGetReportDataForPriceLists()
  SELECT pricelist_id, pricelistname, pricelistdesc, chargeperbackupjob, chargeperbackupjobmegabyte, pricelist_id AS Id FROM pricelist ORDER BY pricelistname;

SET @views = '  <View Name="AddPriceWizard" Title="Add Price List" Control="WizardFXControl">
      <Params><Param Name="IdentifyName" Value="AddPriceWizard" /></Params>
      <Views><ViewRef Name="step1" Title="Price List" ViewName="EditPriceListStep" /></Views>
    </View>
    <View Name="EditPriceWizard" Title="Edit Price List" Control="WizardFXControl">
      <Params><Param Name="IdentifyName" Value="EditPriceWizard" /></Params>
      <Views><ViewRef Name="step1" Title="Price List" ViewName="EditPriceListStep" /></Views>
    </View>
    <View Name="EditPriceListStep" Title="Price List" Control="EditPriceList" />
    <View Name="AdminPriceLists" Title="Price Lists" Control="Dashboard">
      <Actions>
        <Action Name="AddPrice" Title="Add" Command="Add" ViewName="AddPriceWizard" Group="" />
        <Action Name="EditPrice" Title="Edit" Command="Edit" ViewName="EditPriceWizard" Group=""><Params><Param Name="PriceId" ViewField="pricelist_id" /></Params></Action>
      </Actions>
      <Views>
        <View Name="PriceListsMonitor" Title="Price Lists" Control="ReportMonitorControl" PreferedWidth="2" PreferedHeight="2" />
      </Views>
    </View>
';

UPDATE zuimetadata SET metadata = REPLACE(metadata, '</Views>\n</UMPConfig>', CONCAT(@views, '  </Views>\n</UMPConfig>'))
WHERE metadata NOT LIKE '%"AddPriceWizard"%';
UPDATE zuimetadata SET metadata = REPLACE(metadata,
  '<Action Name="AdminGeneralSettings" Title="Global Settings" Command="ShowView" ViewName="AdminGeneralSettingsView" Product="" Group="" />',
  '<Action Name="AdminGeneralSettings" Title="Global Settings" Command="ShowView" ViewName="AdminGeneralSettingsView" Product="" Group="" />
        <Action Name="AdminPriceLists" Title="Price Lists" Command="ShowView" ViewName="AdminPriceLists" Product="" Group="">
          <Params><Param Name="ReportGUID" Value="61e2b070-7e42-4009-8bb3-755d46f00dfc" /></Params>
        </Action>')
WHERE metadata NOT LIKE '%<Action Name="AdminPriceLists"%';
