-- ---- the wizards' other steps (022 TargetRenaming, EditBackupProductSchedule) ----
-- Re-runnable.

-- ---- target renaming ----
-- A rule renames the targets (a job's target name) that match it to its display name: matchingtarget is a LIKE pattern
-- (022 TargetRenaming: "x%" the name's left part, "%x" its right part, "%x%" a part of it), for the targets of one
-- client, of one backup server's clients (client_id NULL) or of all (both NULL), the first match by precedence
-- (from 1) winning. Callers: 122_DAL TargetRenamingRuleDAL, 097_BLL TargetRenamingRuleBLL (its audit names the columns).
CREATE TABLE IF NOT EXISTS ztargetgroups (
  targetgroup_id INT AUTO_INCREMENT PRIMARY KEY,
  server_id INT NULL,
  client_id INT NULL,
  matchingtarget VARCHAR(750) NOT NULL,
  replacementtarget VARCHAR(750) NOT NULL,
  groupdesc VARCHAR(255) NULL,
  precedence INT NOT NULL DEFAULT 1,
  updatedbyesnoflag CHAR(1) NOT NULL DEFAULT 'N',
  updatedby VARCHAR(255) NULL
);

DELIMITER //

-- The rules of the clients #criteria names (BackupClients; none named: all), with those of their backup servers and the
-- global ones, the pattern without its wildcards (as 097 TargetRenamingRuleBLL compares them). Caller: 122_DAL
-- TargetRenamingRuleDAL.GetTargetRenamingRules.
DROP PROCEDURE IF EXISTS UmpGetTargetRenamingRules //
CREATE PROCEDURE UmpGetTargetRenamingRules()
  SELECT g.targetgroup_id, g.groupdesc, REPLACE(g.matchingtarget, '%', '') AS matchingtarget, g.replacementtarget, g.server_id,
         s.serverfqname, g.client_id, c.clientfqname, g.precedence
  FROM ztargetgroups g LEFT JOIN servers s ON s.server_id = g.server_id LEFT JOIN clients c ON c.client_id = g.client_id
  WHERE NOT EXISTS (SELECT 1 FROM `#criteria` WHERE criterianame = 'BackupClients')
     OR g.client_id IN (SELECT value_bigint FROM `#criteria` WHERE criterianame = 'BackupClients')
     OR (g.client_id IS NULL AND (g.server_id IS NULL OR g.server_id IN (SELECT c2.server_id FROM clients c2
         WHERE c2.client_id IN (SELECT value_bigint FROM `#criteria` WHERE criterianame = 'BackupClients'))))
  ORDER BY g.precedence //

-- Saves the rules of #inp_rules (122_DAL TargetRenamingRuleDAL.SetTargetRenamingRules) by their EditState (Common
-- EEditState): Added (2), and New (0) ones not stored yet, are added; Edited (1) changed; Deleted (3) deleted. Each
-- gets its place (precedence from 0, stored from 1).
DROP PROCEDURE IF EXISTS UmpSaveTargetRenamingRules //
CREATE PROCEDURE UmpSaveTargetRenamingRules(IN username VARCHAR(255))
BEGIN
  DELETE g FROM ztargetgroups g JOIN `#inp_rules` r ON r.targetgroup_id = g.targetgroup_id WHERE r.EditState = 3;
  UPDATE ztargetgroups g JOIN `#inp_rules` r ON r.targetgroup_id = g.targetgroup_id
  SET g.server_id = r.server_id, g.client_id = r.client_id, g.matchingtarget = r.matchingtarget, g.replacementtarget = r.replacementtarget,
      g.groupdesc = r.groupdesc, g.precedence = r.precedence + 1, g.updatedbyesnoflag = r.updatedbyesnoflag, g.updatedby = username
  WHERE r.EditState IN (0, 1);
  INSERT INTO ztargetgroups (server_id, client_id, matchingtarget, replacementtarget, groupdesc, precedence, updatedbyesnoflag, updatedby)
  SELECT r.server_id, r.client_id, r.matchingtarget, r.replacementtarget, r.groupdesc, r.precedence + 1, r.updatedbyesnoflag, username
  FROM `#inp_rules` r
  WHERE r.EditState = 2 OR (r.EditState = 0 AND NOT EXISTS (SELECT 1 FROM ztargetgroups g WHERE g.targetgroup_id = r.targetgroup_id));
END //

-- The Target Renaming report (022 TargetRenaming: ReportGUID 4F217898, its grid's rows edited in the window's report
-- cache by SelrifenUI.ProcessTargetRenaming, the grid's editurl): the rules of the wizard's clients (BackupClients), as
-- the grid edits them: the pattern and how it matches (matchtype left, right or contains), the place (precedence),
-- whether the rule can move up and down, EditState 0 as read. ProcessTargetRenaming is an HtmlMethod: the grid posts
-- its Add form as form fields (editform, Scripts/Selrifen.js), its server and client as the step's selects hold them.
DROP PROCEDURE IF EXISTS UmpGetReportDataForTargetRenaming //
CREATE PROCEDURE UmpGetReportDataForTargetRenaming()
  SELECT g.targetgroup_id, g.precedence, REPLACE(g.matchingtarget, '%', '') AS matchingtarget,
         CASE WHEN g.matchingtarget LIKE '\%%\%' THEN 'contains' WHEN g.matchingtarget LIKE '\%%' THEN 'right'
              WHEN g.matchingtarget LIKE '%\%' THEN 'left' ELSE 'contains' END AS matchtype,
         g.replacementtarget, g.server_id, s.serverfqname, g.client_id, c.clientfqname, 0 AS EditState, 1 AS moveup, 1 AS movedown
  FROM ztargetgroups g LEFT JOIN servers s ON s.server_id = g.server_id LEFT JOIN clients c ON c.client_id = g.client_id
  WHERE g.client_id IN (SELECT value_bigint FROM `#criteria` WHERE criterianame = 'BackupClients')
     OR (g.client_id IS NULL AND (g.server_id IS NULL OR g.server_id IN (SELECT c2.server_id FROM clients c2
         WHERE c2.client_id IN (SELECT value_bigint FROM `#criteria` WHERE criterianame = 'BackupClients'))))
  ORDER BY g.precedence //

DELIMITER ;

DELETE c FROM zcommandobject c JOIN zrfx_savedreport r ON r.commandobject_id = c.commandobject_id
WHERE r.savedreport_guid = '7c4e1a9b-3f6d-4b2e-8a5c-9d1f3b7e5a48';
DELETE FROM zrfx_savedreport WHERE savedreport_guid = '7c4e1a9b-3f6d-4b2e-8a5c-9d1f3b7e5a48';
DELETE FROM zrfx_reportderivedtype WHERE reportderivedtype_guid = '4f217898-e937-4680-95cd-3a223e0dd6bc';
DELETE b, s FROM zrfx_reportbasetype b JOIN zrfx_reportdataschema s ON s.reportdataschema_id = b.reportdataschema_id
WHERE b.reportbasetype_guid = '5e2a8c4f-1b7d-4e9a-a3c6-8f4b2d6e1c59';

INSERT INTO zrfx_reportdataschema (reportdataschema_guid, reportdataschema_name, reportdataschema_xml) VALUES
('1a6c3e8f-4d2b-4a7e-9b5d-3c7a1e9f4b6a', 'TargetRenaming',
 '<ReportDataSchema><DataSet><DataTable Name="TargetRenaming"><Columns><Column Name="targetgroup_id" Type="long"/><Column Name="precedence" Type="int"/><Column Name="matchingtarget" Type="string"/><Column Name="matchtype" Type="string"/><Column Name="replacementtarget" Type="string"/><Column Name="server_id" Type="int"/><Column Name="serverfqname" Type="string"/><Column Name="client_id" Type="int"/><Column Name="clientfqname" Type="string"/><Column Name="EditState" Type="int"/><Column Name="moveup" Type="int"/><Column Name="movedown" Type="int"/></Columns></DataTable></DataSet></ReportDataSchema>');
INSERT INTO zrfx_reportbasetype (reportbasetype_guid, reportbasetype_name, reportdataschema_id)
VALUES ('5e2a8c4f-1b7d-4e9a-a3c6-8f4b2d6e1c59', 'MasterDetailTabularReport', LAST_INSERT_ID());
INSERT INTO zrfx_reportderivedtype (reportderivedtype_guid, reportdisplaytype, reportbasetype_id, reportinterface, reportinterface_metadata_xml,
                                    shared_metadata_xml, relations_metadata_xml)
VALUES ('4f217898-e937-4680-95cd-3a223e0dd6bc', 'Target Renaming', LAST_INSERT_ID(), 'UmpGetReportDataForTargetRenaming', '<ReportInterfaceMetadata/>',
        '<root><ReportTitle Title="Target Renaming" /><AdditionalSettings><ColumnsSettings sortname="precedence" sortorder="asc" editurl="SelrifenUI.asmx/ProcessTargetRenaming" editform="true">
  <Column name="precedence" label="Priority" editable="true" /><Column name="matchingtarget" label="Target Name" editable="true" />
  <Column name="matchtype" label="Match (left, right, contains)" editable="true" /><Column name="replacementtarget" label="Display Name" editable="true" />
  <Column name="serverfqname" label="Backup Server" editable="true" /><Column name="clientfqname" label="Backup Client" editable="true" />
  <Column name="targetgroup_id" hidden="true" /><Column name="server_id" hidden="true" /><Column name="client_id" hidden="true" />
  <Column name="EditState" hidden="true" /><Column name="moveup" hidden="true" /><Column name="movedown" hidden="true" />
</ColumnsSettings></AdditionalSettings></root>', '<Relations/>');
INSERT INTO zcommandobject (commandobjecttype_id) VALUES (2);
INSERT INTO zrfx_savedreport (commandobject_id, reportderivedtype_id, savedreport_name, savedreport_guid, savedreport_xml, is_template, is_global_default)
SELECT LAST_INSERT_ID(), reportderivedtype_id, 'Target Renaming', '7c4e1a9b-3f6d-4b2e-8a5c-9d1f3b7e5a48', '', 1, 1
FROM zrfx_reportderivedtype WHERE reportderivedtype_guid = '4f217898-e937-4680-95cd-3a223e0dd6bc';

-- ---- the views ----
-- Where the code places the steps: target renaming is a step over client_id rows (022 TargetRenaming, saved after the
-- wizard's Finish), the client properties wizard's (198_web_ui_clients.sql); the schedule step of the backup server
-- wizards (022 EditBackupProductSchedule: each update type of the servers' products with its schedule group, on or off
-- and priority, in the servers' properties the wizard saves, SavedServersData) before their finish step (188).
SET @views = '  <View Name="TargetRenamingToClientsStep" Title="Target Renaming" Control="TargetRenaming" />
    <View Name="EditBackupProductScheduleStep" Title="Schedules" Control="EditBackupProductSchedule" />
';

UPDATE zuimetadata SET metadata = REPLACE(metadata, '</Views>\n</UMPConfig>', CONCAT(@views, '  </Views>\n</UMPConfig>'))
WHERE metadata NOT LIKE '%"TargetRenamingToClientsStep"%';
UPDATE zuimetadata SET metadata = REPLACE(metadata,
  '<ViewRef Name="step3" Title="Ignore Ranges" ViewName="IgnoreRangesToClientsStep" Optional="true" />',
  '<ViewRef Name="step3" Title="Ignore Ranges" ViewName="IgnoreRangesToClientsStep" Optional="true" />
        <ViewRef Name="step5" Title="Target Renaming" ViewName="TargetRenamingToClientsStep" Optional="true" />')
WHERE metadata NOT LIKE '%ViewName="TargetRenamingToClientsStep" Optional%';
UPDATE zuimetadata SET metadata = REPLACE(metadata,
  '<ViewRef Name="step3" Title="Finish" ViewName="ServerFinishStep" Optional="true" />',
  '<ViewRef Name="step4" Title="Schedules" ViewName="EditBackupProductScheduleStep" Optional="true" />
        <ViewRef Name="step3" Title="Finish" ViewName="ServerFinishStep" Optional="true" />')
WHERE metadata NOT LIKE '%ViewName="EditBackupProductScheduleStep" Optional%';
