-- ---- the rules' screen ----
-- The Rules report (SharedCommon ReportGUIDs.Rules: reading its grid drops the rule wizards' criteria, 022
-- SelrifenUI.GetReportData): one row a rule (its id, the wizards' RuleId, hidden), in its group, in the order the
-- groups and rules are evaluated; with its template (the grid starts from it). Re-runnable. Callers: as the Backup
-- Server Properties report's (188_web_ui_admin.sql). Its id again as "Rule ID": 022 SelrifenUI's rule web methods read it.
DELETE c FROM zcommandobject c JOIN zrfx_savedreport r ON r.commandobject_id = c.commandobject_id
WHERE r.savedreport_guid = '4e8b2d6a-7c1f-4b3e-9a5d-2f6c8e1b3a7d';
DELETE FROM zrfx_savedreport WHERE savedreport_guid = '4e8b2d6a-7c1f-4b3e-9a5d-2f6c8e1b3a7d';
DELETE FROM zrfx_reportderivedtype WHERE reportderivedtype_guid = '7a5d658e-4bb4-462b-9ffa-f97882346b11';
DELETE b, s FROM zrfx_reportbasetype b JOIN zrfx_reportdataschema s ON s.reportdataschema_id = b.reportdataschema_id
WHERE b.reportbasetype_guid = '5d2f8a1c-3e6b-4f9d-8c7a-1b4e6d2f9a3c';

INSERT INTO zrfx_reportdataschema (reportdataschema_guid, reportdataschema_name, reportdataschema_xml) VALUES
('9c3e5a7b-2d4f-4e6a-8b1c-3f5d7e9a2b4c', 'Rules',
 '<ReportDataSchema><DataSet><DataTable Name="Rules"><Columns><Column Name="rule_id" Type="int"/><Column Name="groupname" Type="string"/><Column Name="rulename" Type="string"/><Column Name="evaluationorder" Type="int"/><Column Name="search_filter" Type="string"/><Column Name="Rule ID" Type="int"/></Columns></DataTable></DataSet></ReportDataSchema>');
INSERT INTO zrfx_reportbasetype (reportbasetype_guid, reportbasetype_name, reportdataschema_id)
VALUES ('5d2f8a1c-3e6b-4f9d-8c7a-1b4e6d2f9a3c', 'MasterDetailTabularReport', LAST_INSERT_ID());
INSERT INTO zrfx_reportderivedtype (reportderivedtype_guid, reportdisplaytype, reportbasetype_id, reportinterface, reportinterface_metadata_xml,
                                    shared_metadata_xml, relations_metadata_xml)
VALUES ('7a5d658e-4bb4-462b-9ffa-f97882346b11', 'Rules', LAST_INSERT_ID(), 'UmpGetReportDataForRules', '<ReportInterfaceMetadata/>',
        '<root><ReportTitle Title="Rules" /><AdditionalSettings><ColumnsSettings sortname="groupname" sortorder="asc">
  <Column name="groupname" label="Group" /><Column name="rulename" label="Rule" /><Column name="evaluationorder" label="Order" />
  <Column name="search_filter" label="Search Term" /><Column name="rule_id" hidden="true" /><Column name="Rule ID" hidden="true" />
</ColumnsSettings></AdditionalSettings></root>', '<Relations/>');
INSERT INTO zcommandobject (commandobjecttype_id) VALUES (2);
INSERT INTO zrfx_savedreport (commandobject_id, reportderivedtype_id, savedreport_name, savedreport_guid, savedreport_xml, is_template, is_global_default)
SELECT LAST_INSERT_ID(), reportderivedtype_id, 'Rules', '4e8b2d6a-7c1f-4b3e-9a5d-2f6c8e1b3a7d', '', 1, 1
FROM zrfx_reportderivedtype WHERE reportderivedtype_guid = '7a5d658e-4bb4-462b-9ffa-f97882346b11';

DROP PROCEDURE IF EXISTS UmpGetReportDataForRules;
CREATE PROCEDURE UmpGetReportDataForRules()
  SELECT r.rule_id, g.groupname, r.rulename, r.evaluationorder, r.search_filter, r.rule_id AS `Rule ID`
  FROM zrule r JOIN zrulegroup g ON g.group_id = r.group_id
  ORDER BY g.group_evaluationorder, r.evaluationorder;

-- Administration holds the rules' screen (AdminRules, licensed, as 022 LicenseFeatureRules names it: a dashboard
-- holding the Rules report, which the action names), whose toolbar adds a rule, and edits or copies the one selected.
-- The rule wizards' actions are named as 022 reads them (EditRule's modes RuleAdd, RuleEdit, RuleCopy: the wizard's
-- criteria lists keep their choices in the rules' store, ListWizardGenerator, ListCriteriaSelectorHolders), each
-- with its Intent. Re-runnable.
UPDATE zuimetadata SET metadata = REPLACE(metadata,
  '<Action Name="AdminGeneralSettings" Title="Global Settings" Command="ShowView" ViewName="AdminGeneralSettingsView" Product="" Group="" />\n',
  '<Action Name="AdminGeneralSettings" Title="Global Settings" Command="ShowView" ViewName="AdminGeneralSettingsView" Product="" Group="" />
        <Action Name="AdminRules" Title="Rules" Command="ShowView" ViewName="AdminRules" Product="" Group="">
          <Params><Param Name="ReportGUID" Value="7a5d658e-4bb4-462b-9ffa-f97882346b11" /></Params>
        </Action>\n')
WHERE metadata NOT LIKE '%"AdminRules"%';
UPDATE zuimetadata SET metadata = REPLACE(metadata, '</Views>\n</UMPConfig>', '  <View Name="AdminRules" Title="Rules" Control="Dashboard">
      <Actions>
        <Action Name="RuleAdd" Title="Add" Command="Add" ViewName="AddRuleWizard" Group=""><Params><Param Name="Intent" Value="Add" /></Params></Action>
        <Action Name="RuleEdit" Title="Edit" Command="Edit" ViewName="EditRuleWizard" Group=""><Params><Param Name="Intent" Value="Edit" /><Param Name="RuleId" ViewField="rule_id" /></Params></Action>
        <Action Name="RuleCopy" Title="Copy" Command="Add" ViewName="CopyRuleWizard" Group=""><Params><Param Name="Intent" Value="Copy" /><Param Name="RuleId" ViewField="rule_id" /></Params></Action>
      </Actions>
      <Views>
        <View Name="RulesMonitor" Title="Rules" Control="ReportMonitorControl" PreferedWidth="2" PreferedHeight="2" />
      </Views>
    </View>
  </Views>\n</UMPConfig>')
WHERE metadata NOT LIKE '%<View Name="AdminRules"%';

-- ---- the rule step's criteria ----
-- The backup products a rule's backup servers are chosen among (022 EditRule: the BackupProducts list criterion, on
-- which the BackupServers list depends: its selector scopes its lookup by it), as 188's BackupServers. Callers: 097
-- CriteriaMetadataBLL.GetCriteriaLookupItems, 122 CriteriaMetadataDAL (the scoping criteria's types).
DROP PROCEDURE IF EXISTS UmpGetBackupProductLookupItems;
CREATE PROCEDURE UmpGetBackupProductLookupItems(IN qualifier VARCHAR(255), IN filter VARCHAR(255))
  SELECT product_id AS Id, IFNULL(displayname, productname) AS Name FROM backupproducts
  WHERE LOWER(IFNULL(displayname, productname)) LIKE IFNULL(NULLIF(filter, ''), '%')
  ORDER BY Name;

DELETE FROM zrfx_criteria WHERE criteria_name = 'BackupProducts';
INSERT INTO zrfx_criteria (criteria_name, criteria_type, criteria_xml) VALUES
('BackupProducts', 'int', '<Criteria Name="BackupProducts"><Reference><DataInterface StoredProcName="UmpGetBackupProductLookupItems" /></Reference></Criteria>');
