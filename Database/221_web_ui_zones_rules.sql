-- The web UI's (022 TormeVan) Zones Administration, rule groups and the rules' order, the rules' queued runs and price
-- lists' delete. Re-runnable.

-- ---- zones ----
-- The clients in each zone of a type (clientzones). Caller: 122_DAL ZoneDAL.GetClientCountZonesByZoneType (the zones
-- screen's Delete, which says how many clients the zones chosen hold).
DROP PROCEDURE IF EXISTS UmpGetClientCountZonesByZoneType;
CREATE PROCEDURE UmpGetClientCountZonesByZoneType(IN zoneTypeId INT)
  SELECT z.zone_id, COUNT(cz.client_id) AS clientcount
  FROM zones z LEFT JOIN clientzones cz ON cz.zone_id = z.zone_id
  WHERE z.zonetype_id = zoneTypeId
  GROUP BY z.zone_id;

-- A zone type saved with its zones at once (122_DAL ZoneTypeDAL.AddorUpdateAll): the type added (zonetype_id 0; a
-- type of that name already there is refused: SIGNAL) or renamed, then the zones of @zonesToDelete (c1 Id) deleted,
-- those of @zonesToEdit renamed and those of @zonesToInsert added under the type, or under their parent (ParentId),
-- each as UmpAddZone, UmpEditZone and UmpDeleteZone do it. The zone tables' columns: c1 ID, c2 Name, c3 Description,
-- c4 FqName, c5 ParentId, c6 SuccessThreshold, c7 TypeId (ZoneEntity.GetZoneDT).
DELIMITER //
DROP PROCEDURE IF EXISTS UmpUpdateAllZoneType //
CREATE PROCEDURE UmpUpdateAllZoneType(IN p_zonetype_id INT, IN p_zonetypename VARCHAR(255), IN p_zonetypedesc VARCHAR(1024),
                                      IN p_cardinality INT, IN userSid VARCHAR(255))
BEGIN
  DECLARE v_type INT DEFAULT NULLIF(p_zonetype_id, 0);
  DECLARE v_id INT;
  DECLARE v_parent INT;
  DECLARE v_name VARCHAR(255);
  DECLARE v_desc VARCHAR(1024);
  DECLARE v_error INT;
  DECLARE v_done BOOLEAN DEFAULT 0;
  DECLARE deleted CURSOR FOR SELECT c1 FROM `@zonesToDelete`;
  DECLARE edited CURSOR FOR SELECT c1, c2, c3 FROM `@zonesToEdit`;
  DECLARE inserted CURSOR FOR SELECT c2, c3, c5 FROM `@zonesToInsert`;
  DECLARE CONTINUE HANDLER FOR NOT FOUND SET v_done = 1;
  IF v_type IS NULL THEN
    IF EXISTS (SELECT 1 FROM zonetypes WHERE zonetypename = p_zonetypename) THEN
      SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = 'A zone type of that name exists.';
    END IF;
    CALL UmpAddZoneType(v_type, 25, p_cardinality, p_zonetypename, p_zonetypedesc, NULL, userSid);
  ELSE
    CALL UmpUpdateZoneType(v_type, p_zonetypename, p_zonetypedesc, p_cardinality, userSid);
  END IF;
  OPEN deleted;
  deleting: LOOP
    FETCH deleted INTO v_id;
    IF v_done THEN LEAVE deleting; END IF;
    CALL UmpDeleteZone(v_id, userSid);
  END LOOP;
  CLOSE deleted;
  SET v_done = 0;
  OPEN edited;
  editing: LOOP
    FETCH edited INTO v_id, v_name, v_desc;
    IF v_done THEN LEAVE editing; END IF;
    CALL UmpEditZone(v_id, v_name, v_desc,
      CONCAT(IFNULL((SELECT p.fqzonename FROM zones z JOIN zones p ON p.zone_id = z.zoneparent_id WHERE z.zone_id = v_id), p_zonetypename), '\\', v_name), userSid);
  END LOOP;
  CLOSE edited;
  SET v_done = 0;
  OPEN inserted;
  inserting: LOOP
    FETCH inserted INTO v_name, v_desc, v_parent;
    IF v_done THEN LEAVE inserting; END IF;
    CALL UmpAddZone(v_id, v_name, v_desc, v_type, NULLIF(v_parent, 0), userSid, v_error);
  END LOOP;
  CLOSE inserted;
END //
DELIMITER ;

-- The Zones Administration screen: AdminZones (Administration, licensed: 022 LicenseFeatureRules), a dashboard holding
-- the Zones Administration report (110_reports_alerts.sql). Its toolbar (Scripts/SelrifenAdmin.js over 022
-- SelrifenUI's zone web methods): Add Zone Type (a type with its zones: AddorUpdateAllZoneType), Add Zone (under the
-- type or zone chosen: AddZone), Edit (the zone or type chosen renamed: UpdateZone) and Delete (the zones and types
-- chosen: DeleteZones, after their clients are counted: GetClientCountZonesByZoneType).
UPDATE zuimetadata SET metadata = REPLACE(metadata,
  '<Action Name="AdminGeneralSettings" Title="Global Settings" Command="ShowView" ViewName="AdminGeneralSettingsView" Product="" Group="" />',
  '<Action Name="AdminGeneralSettings" Title="Global Settings" Command="ShowView" ViewName="AdminGeneralSettingsView" Product="" Group="" />
        <Action Name="AdminZones" Title="Zones" Command="ShowView" ViewName="AdminZones" Product="" Group="" Role="Operator">
          <Params><Param Name="ReportGUID" Value="db48690d-f2e1-437f-be3e-14db6c4cd379" /></Params>
        </Action>')
WHERE metadata NOT LIKE '%<Action Name="AdminZones"%';
UPDATE zuimetadata SET metadata = REPLACE(metadata, '</Views>\n</UMPConfig>', '  <View Name="AdminZones" Title="Zones" Control="Dashboard">
      <Actions>
        <Action Name="AddZoneType" Title="Add Zone Type" Command="AddZoneType" Group="" />
        <Action Name="AddZone" Title="Add Zone" Command="AddZone" Group=""><Params><Param Name="ZoneTypeId" ViewField="zonetype_id" /></Params></Action>
        <Action Name="EditZone" Title="Edit" Command="EditZone" Group=""><Params><Param Name="ZoneId" ViewField="zone_id" /></Params></Action>
        <Action Name="DeleteZones" Title="Delete" Command="DeleteZones" Group=""><Params><Param Name="ZoneId" ViewField="zone_id" /></Params></Action>
      </Actions>
      <Views>
        <View Name="ZonesMonitor" Title="Zones" Control="ReportMonitorControl" PreferedWidth="2" PreferedHeight="2" />
      </Views>
    </View>
  </Views>\n</UMPConfig>')
WHERE metadata NOT LIKE '%<View Name="AdminZones"%';

-- ---- rule groups ----
-- A rule group by its evaluation order; a rule of a group by its order there. Callers: 122_DAL RuleGroupDAL,
-- RuleDAL (097 RuleGroupBLL, RuleBLL: moving groups and rules up and down).
DROP PROCEDURE IF EXISTS UmpGetRuleGroupByEval;
CREATE PROCEDURE UmpGetRuleGroupByEval(IN evalOrder INT)
  SELECT group_id, groupname, group_evaluationorder FROM zrulegroup WHERE group_evaluationorder = evalOrder;

DROP PROCEDURE IF EXISTS UmpGetRuleByGroupAndEval;
CREATE PROCEDURE UmpGetRuleByGroupAndEval(IN evalOrder INT, IN groupId INT)
  SELECT rule_id, evaluationorder, rulename, spclientsearchpattern, querycriteriaset_id, owner_id, pricelist_id, slaprofile_id, timezone_id,
         group_id, search_filter
  FROM zrule WHERE group_id = groupId AND evaluationorder = evalOrder;

-- errorcode: 0 saved, 7 no such group; with the name check 5 when another group has that name.
DELIMITER //
DROP PROCEDURE IF EXISTS UmpUpdateRuleGroup //
CREATE PROCEDURE UmpUpdateRuleGroup(IN groupId INT, IN groupEval INT, IN p_groupName VARCHAR(255), OUT errorcode INT)
BEGIN
  IF NOT EXISTS (SELECT 1 FROM zrulegroup WHERE group_id = groupId) THEN
    SET errorcode = 7;
  ELSE
    UPDATE zrulegroup SET groupname = p_groupName, group_evaluationorder = groupEval WHERE group_id = groupId;
    SET errorcode = 0;
  END IF;
END //

DROP PROCEDURE IF EXISTS UmpUpdateRuleGroupWithNameCheck //
CREATE PROCEDURE UmpUpdateRuleGroupWithNameCheck(IN groupId INT, IN groupEval INT, IN p_groupName VARCHAR(255), OUT errorcode INT)
BEGIN
  IF EXISTS (SELECT 1 FROM zrulegroup WHERE groupname = p_groupName AND group_id <> groupId) THEN
    SET errorcode = 5;
  ELSE
    CALL UmpUpdateRuleGroup(groupId, groupEval, p_groupName, errorcode);
  END IF;
END //

DROP PROCEDURE IF EXISTS UmpDeleteRuleGroup //
CREATE PROCEDURE UmpDeleteRuleGroup(IN groupId INT)
BEGIN
  DELETE FROM zrulegroup WHERE group_id = groupId AND NOT EXISTS (SELECT 1 FROM zrule WHERE group_id = groupId);
END //

-- The groups ranked 1, 2, ... in their evaluation order.
DROP PROCEDURE IF EXISTS UmpRerankRuleGroups //
CREATE PROCEDURE UmpRerankRuleGroups()
BEGIN
  SET @rank = 0;
  UPDATE zrulegroup SET group_evaluationorder = (@rank := @rank + 1) ORDER BY group_evaluationorder, group_id;
END //
DELIMITER ;

-- The Rule Groups report (SharedCommon ReportGUIDs.RuleGroups): one row a group, in evaluation order, with its rules'
-- count; its columns named as 022 SelrifenUI's rule group web methods read them ("Group ID", "Group Name", "Rule
-- Count"); with its template (the grid starts from it).
DELETE c FROM zcommandobject c JOIN zrfx_savedreport r ON r.commandobject_id = c.commandobject_id
WHERE r.savedreport_guid = '6d8f1a3c-5e7b-4d9f-b2a4-8c6e1f3a5d7b';
DELETE FROM zrfx_savedreport WHERE savedreport_guid = '6d8f1a3c-5e7b-4d9f-b2a4-8c6e1f3a5d7b';
DELETE FROM zrfx_reportderivedtype WHERE reportderivedtype_guid = '189597c9-a11e-4f00-9dce-c5482a223f06';
DELETE b, s FROM zrfx_reportbasetype b JOIN zrfx_reportdataschema s ON s.reportdataschema_id = b.reportdataschema_id
WHERE b.reportbasetype_guid = '3b5d7f9a-1c3e-4a5b-8d7f-2e4a6c8e1b3d';

INSERT INTO zrfx_reportdataschema (reportdataschema_guid, reportdataschema_name, reportdataschema_xml) VALUES
('7c9e1b3d-5f7a-4c9e-a1b3-4d6f8a1c3e5b', 'RuleGroups',
 '<ReportDataSchema><DataSet><DataTable Name="RuleGroups"><Columns><Column Name="Group ID" Type="int"/><Column Name="Group Name" Type="string"/><Column Name="Rule Count" Type="int"/><Column Name="Order" Type="int"/></Columns></DataTable></DataSet></ReportDataSchema>');
INSERT INTO zrfx_reportbasetype (reportbasetype_guid, reportbasetype_name, reportdataschema_id)
VALUES ('3b5d7f9a-1c3e-4a5b-8d7f-2e4a6c8e1b3d', 'MasterDetailTabularReport', LAST_INSERT_ID());
INSERT INTO zrfx_reportderivedtype (reportderivedtype_guid, reportdisplaytype, reportbasetype_id, reportinterface, reportinterface_metadata_xml,
                                    shared_metadata_xml, relations_metadata_xml)
VALUES ('189597c9-a11e-4f00-9dce-c5482a223f06', 'Rule Groups', LAST_INSERT_ID(), 'UmpGetReportDataForRuleGroups', '<ReportInterfaceMetadata/>',
        '<root><ReportTitle Title="Rule Groups" /><AdditionalSettings><ColumnsSettings sortname="Order" sortorder="asc">
  <Column name="Order" label="Order" /><Column name="Group Name" label="Group" /><Column name="Rule Count" label="Rules" /><Column name="Group ID" hidden="true" />
</ColumnsSettings></AdditionalSettings></root>', '<Relations/>');
INSERT INTO zcommandobject (commandobjecttype_id) VALUES (2);
INSERT INTO zrfx_savedreport (commandobject_id, reportderivedtype_id, savedreport_name, savedreport_guid, savedreport_xml, is_template, is_global_default)
SELECT LAST_INSERT_ID(), reportderivedtype_id, 'Rule Groups', '6d8f1a3c-5e7b-4d9f-b2a4-8c6e1f3a5d7b', '', 1, 1
FROM zrfx_reportderivedtype WHERE reportderivedtype_guid = '189597c9-a11e-4f00-9dce-c5482a223f06';

DROP PROCEDURE IF EXISTS UmpGetReportDataForRuleGroups;
CREATE PROCEDURE UmpGetReportDataForRuleGroups()
  SELECT g.group_id AS `Group ID`, g.groupname AS `Group Name`, (SELECT COUNT(*) FROM zrule r WHERE r.group_id = g.group_id) AS `Rule Count`,
         g.group_evaluationorder AS `Order`
  FROM zrulegroup g ORDER BY g.group_evaluationorder;

-- The rule groups' screen: AdminRuleGroups (Administration, licensed), a dashboard holding the Rule Groups report,
-- whose toolbar adds a group, renames, deletes (an empty one), and moves up or down the groups chosen; the rules'
-- screen (197_web_ui_rules.sql) deletes the rules chosen, moves them up or down in their group or to the end of
-- another group, and queues a run of the rules (Scripts/SelrifenAdmin.js over 022 SelrifenUI's rule web methods).
UPDATE zuimetadata SET metadata = REPLACE(metadata,
  '<Action Name="AdminGeneralSettings" Title="Global Settings" Command="ShowView" ViewName="AdminGeneralSettingsView" Product="" Group="" />',
  '<Action Name="AdminGeneralSettings" Title="Global Settings" Command="ShowView" ViewName="AdminGeneralSettingsView" Product="" Group="" />
        <Action Name="AdminRuleGroups" Title="Rule Groups" Command="ShowView" ViewName="AdminRuleGroups" Product="" Group="" Role="Administrator">
          <Params><Param Name="ReportGUID" Value="189597c9-a11e-4f00-9dce-c5482a223f06" /></Params>
        </Action>')
WHERE metadata NOT LIKE '%<Action Name="AdminRuleGroups"%';
UPDATE zuimetadata SET metadata = REPLACE(metadata, '</Views>\n</UMPConfig>', '  <View Name="AdminRuleGroups" Title="Rule Groups" Control="Dashboard">
      <Actions>
        <Action Name="AddRuleGroup" Title="Add" Command="AddRuleGroup" Group="" />
        <Action Name="EditRuleGroup" Title="Edit" Command="EditRuleGroup" Group=""><Params><Param Name="GroupId" ViewField="Group ID" /></Params></Action>
        <Action Name="DeleteRuleGroup" Title="Delete" Command="DeleteRuleGroup" Group=""><Params><Param Name="GroupId" ViewField="Group ID" /></Params></Action>
        <Action Name="MoveUpRuleGroup" Title="Move Up" Command="MoveUpRuleGroup" Group=""><Params><Param Name="GroupId" ViewField="Group ID" /></Params></Action>
        <Action Name="MoveDownRuleGroup" Title="Move Down" Command="MoveDownRuleGroup" Group=""><Params><Param Name="GroupId" ViewField="Group ID" /></Params></Action>
      </Actions>
      <Views>
        <View Name="RuleGroupsMonitor" Title="Rule Groups" Control="ReportMonitorControl" PreferedWidth="2" PreferedHeight="2" />
      </Views>
    </View>
  </Views>\n</UMPConfig>')
WHERE metadata NOT LIKE '%<View Name="AdminRuleGroups"%';
UPDATE zuimetadata SET metadata = REPLACE(metadata,
  '<Action Name="RuleCopy" Title="Copy" Command="Add" ViewName="CopyRuleWizard" Group=""><Params><Param Name="Intent" Value="Copy" /><Param Name="RuleId" ViewField="rule_id" /></Params></Action>\n',
  '<Action Name="RuleCopy" Title="Copy" Command="Add" ViewName="CopyRuleWizard" Group=""><Params><Param Name="Intent" Value="Copy" /><Param Name="RuleId" ViewField="rule_id" /></Params></Action>
        <Action Name="DeleteRules" Title="Delete" Command="DeleteRules" Group=""><Params><Param Name="RuleId" ViewField="rule_id" /></Params></Action>
        <Action Name="MoveUpRules" Title="Move Up" Command="MoveUpRules" Group=""><Params><Param Name="RuleId" ViewField="rule_id" /></Params></Action>
        <Action Name="MoveDownRules" Title="Move Down" Command="MoveDownRules" Group=""><Params><Param Name="RuleId" ViewField="rule_id" /></Params></Action>
        <Action Name="MoveRulesToGroup" Title="Move to Group" Command="MoveRulesToGroup" Group=""><Params><Param Name="RuleId" ViewField="rule_id" /></Params></Action>
        <Action Name="ApplyRules" Title="Apply Rules" Command="ApplyRules" Group="" />\n')
WHERE metadata NOT LIKE '%<Action Name="ApplyRules"%';

-- ---- the rules' queued runs ----
-- A run of the rules asked for (022 ApplyRules, ApplyRulesOnClients): a pending (3) request of the Rules command type,
-- with the switch it runs Rules.exe with (commandaction: -incr, -incrAll, -reapply or -reapplyAll, as Rules.exe's usage
-- names them), for the data collection server to start Rules.exe <switch> <request id> on; -incr and -reapply run the
-- new clients and those chosen (zselectedclientruletoprocess, which the chosen clients of ApplyRulesOnClients,
-- #zselectedclientruletoprocess, join). Callers: 122_DAL RuleDAL.ApplyRules, ApplyRulesOnClients.
ALTER TABLE zrequests ADD COLUMN IF NOT EXISTS commandaction VARCHAR(20) NULL;
INSERT INTO zcommandtypes (commandtype, description_short)
SELECT 'Rules', 'Apply rules' FROM DUAL WHERE NOT EXISTS (SELECT 1 FROM zcommandtypes WHERE commandtype = 'Rules');

DELIMITER //
DROP PROCEDURE IF EXISTS QueueRequestToRunRules //
CREATE PROCEDURE QueueRequestToRunRules(IN p_action VARCHAR(20))
BEGIN
  IF p_action NOT IN ('-incr', '-incrAll', '-reapply', '-reapplyAll') THEN
    SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = 'Unknown rules run: -incr, -incrAll, -reapply or -reapplyAll.';
  END IF;
  INSERT INTO zrequests (server_id, commandtype_id, commandaction, statuscode)
  SELECT 0, commandtype_id, p_action, 3 FROM zcommandtypes WHERE commandtype = 'Rules';
END //

DROP PROCEDURE IF EXISTS ApplyRulesOnSelectedClients //
CREATE PROCEDURE ApplyRulesOnSelectedClients(IN p_action VARCHAR(20))
BEGIN
  INSERT INTO zselectedclientruletoprocess (client_id)
  SELECT DISTINCT s.client_id FROM `#zselectedclientruletoprocess` s
  WHERE NOT EXISTS (SELECT 1 FROM zselectedclientruletoprocess p WHERE p.client_id = s.client_id);
  CALL QueueRequestToRunRules(p_action);
END //

-- ---- price lists' delete ----
-- Whether a client holds one of the price lists @pricelist_ids (c1); a price list deleted (errorcode 0), unless a
-- client holds it (3). Callers: 122_DAL PriceListDAL.IsPriceListAssigned, DeletePriceList (the price lists' screen's
-- Delete, which asks first).
DROP PROCEDURE IF EXISTS UmpIsPriceListAssigned //
CREATE PROCEDURE UmpIsPriceListAssigned(INOUT errorcode INT, INOUT isassigned BOOLEAN)
BEGIN
  SET isassigned = EXISTS (SELECT 1 FROM clients WHERE pricelist_id IN (SELECT c1 FROM `@pricelist_ids`));
  SET errorcode = 0;
END //

DROP PROCEDURE IF EXISTS UmpDeletePriceList //
CREATE PROCEDURE UmpDeletePriceList(IN p_pricelist_id INT, INOUT errorcode INT)
BEGIN
  IF EXISTS (SELECT 1 FROM clients WHERE pricelist_id = p_pricelist_id) THEN
    SET errorcode = 3;
  ELSE
    DELETE FROM pricelist WHERE pricelist_id = p_pricelist_id;
    SET errorcode = 0;
  END IF;
END //
DELIMITER ;

UPDATE zuimetadata SET metadata = REPLACE(metadata,
  '<Action Name="EditPrice" Title="Edit" Command="Edit" ViewName="EditPriceWizard" Group=""><Params><Param Name="PriceId" ViewField="pricelist_id" /></Params></Action>\n',
  '<Action Name="EditPrice" Title="Edit" Command="Edit" ViewName="EditPriceWizard" Group=""><Params><Param Name="PriceId" ViewField="pricelist_id" /></Params></Action>
        <Action Name="DeletePriceLists" Title="Delete" Command="DeletePriceLists" Group=""><Params><Param Name="PriceId" ViewField="pricelist_id" /></Params></Action>\n')
WHERE metadata NOT LIKE '%<Action Name="DeletePriceLists"%';
