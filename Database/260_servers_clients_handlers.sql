-- Handlers of servers, requests and clients: server groups, test connection, requests and their cancel, the
-- server and client lookups, zones of clients, ignore ranges and target ignore dates. Each procedure's shape comes from
-- its reader in 122_DAL (named above it). Re-runnable.

-- A Data Domain policy's effective date, set per backup server and policy (022 SelrifenUI.SetEffectiveDDDate).
CREATE TABLE IF NOT EXISTS zddeffectivedate (
  server_id INT NOT NULL,
  policyname VARCHAR(255) NOT NULL,
  effectivedate DATETIME(3) NULL,
  PRIMARY KEY (server_id, policyname)
);

-- The request a wizard's test connection queues (ServerDAL.TestServerConnection).
INSERT IGNORE INTO zcommandtypes (commandtype, description_short) VALUES ('TestConnection', 'Test Connection');

-- The SIDs of a user and its groups (GroupBLL.GetAllowedSIDSForCurrentUserAsXmlString: <Sids><Sid>...</Sid></Sids>) whose
-- zones restrict what they see: 1 when the zone (of any type) may be seen, that is, when none of those users has zones
-- or one of them has this one.
DROP FUNCTION IF EXISTS UserSidsSeeZone;
DELIMITER //
CREATE FUNCTION UserSidsSeeZone(p_sids TEXT, p_zone_id INT) RETURNS BOOLEAN READS SQL DATA
RETURN p_sids IS NULL
  OR NOT EXISTS (SELECT 1 FROM zwebusers u JOIN zwebuserzone uz ON uz.user_id = u.user_id
                 WHERE CONCAT(' ', ExtractValue(p_sids, '/Sids/Sid'), ' ') LIKE CONCAT('% ', u.sid, ' %'))
  OR EXISTS (SELECT 1 FROM zwebusers u JOIN zwebuserzone uz ON uz.user_id = u.user_id
             WHERE uz.zone_id = p_zone_id AND CONCAT(' ', ExtractValue(p_sids, '/Sids/Sid'), ' ') LIKE CONCAT('% ', u.sid, ' %')) //
DELIMITER ;

DELIMITER //

-- ---- server groups (ServerGroupDAL; ServerDAL.AddServers) ----
-- errorcode 5: a group of that name exists.
DROP PROCEDURE IF EXISTS UmpAddServerGroup //
CREATE PROCEDURE UmpAddServerGroup(OUT p_servergroup_id INT, IN p_servergroupname VARCHAR(255), IN p_servergroupdesc VARCHAR(1024),
                                   OUT error_code INT)
BEGIN
  SET p_servergroup_id = 0;
  IF EXISTS (SELECT 1 FROM servergroup WHERE servergroupname = p_servergroupname) THEN
    SET error_code = 5;
  ELSE
    INSERT INTO servergroup (servergroupname, servergroupdesc) VALUES (p_servergroupname, p_servergroupdesc);
    SET p_servergroup_id = LAST_INSERT_ID(), error_code = 0;
  END IF;
END //

-- Another group's name refuses the edit (RAISERROR: the web method answers NameCollision).
DROP PROCEDURE IF EXISTS UmpEditServerGroup //
CREATE PROCEDURE UmpEditServerGroup(IN p_servergroup_id INT, IN p_servergroupname VARCHAR(255), IN p_servergroupdesc VARCHAR(1024))
BEGIN
  IF EXISTS (SELECT 1 FROM servergroup WHERE servergroupname = p_servergroupname AND servergroup_id <> p_servergroup_id) THEN
    SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = 'A server group of that name exists.';
  END IF;
  UPDATE servergroup SET servergroupname = p_servergroupname, servergroupdesc = p_servergroupdesc WHERE servergroup_id = p_servergroup_id;
END //

-- Its servers go back to no group ("Unassigned").
DROP PROCEDURE IF EXISTS UmpDeleteServerGroup //
CREATE PROCEDURE UmpDeleteServerGroup(IN p_servergroup_id INT)
BEGIN
  DELETE FROM servertoservergroup WHERE servergroup_id = p_servergroup_id;
  DELETE FROM servergroup WHERE servergroup_id = p_servergroup_id;
END //

DROP PROCEDURE IF EXISTS UmpGetServerGroupById //
CREATE PROCEDURE UmpGetServerGroupById(IN groupId INT)
  SELECT servergroup_id, servergroupname, servergroupdesc FROM servergroup WHERE servergroup_id = groupId //

-- A server is in one group; errorcode 7: no such group.
DROP PROCEDURE IF EXISTS UmpSaveServerToServerGroup //
CREATE PROCEDURE UmpSaveServerToServerGroup(IN p_server_id INT, IN p_servergroup_id INT, OUT errorcode INT)
BEGIN
  IF NOT EXISTS (SELECT 1 FROM servergroup WHERE servergroup_id = p_servergroup_id) THEN
    SET errorcode = 7;
  ELSE
    REPLACE INTO servertoservergroup (server_id, servergroup_id) VALUES (p_server_id, p_servergroup_id);
    SET errorcode = 0;
  END IF;
END //

-- The Server Groups list (WebService.DeleteServerGroups reads a row's Name and servergroup_id), with each group's servers.
DROP PROCEDURE IF EXISTS UmpGetReportDataForServerGroups //
CREATE PROCEDURE UmpGetReportDataForServerGroups()
  SELECT g.servergroup_id, g.servergroupname AS Name, g.servergroupdesc AS Description,
         (SELECT GROUP_CONCAT(s.serverfqname ORDER BY s.serverfqname SEPARATOR ', ')
          FROM servertoservergroup m JOIN servers s ON s.server_id = m.server_id WHERE m.servergroup_id = g.servergroup_id) AS Servers
  FROM servergroup g ORDER BY g.servergroupname //

-- ---- servers and requests ----
-- A pending TestConnection request for the server's data collection server (its id in request_id; 0 for no such server).
DROP PROCEDURE IF EXISTS UmpTestServerConnection //
CREATE PROCEDURE UmpTestServerConnection(IN p_server_id INT, IN user_name VARCHAR(255), OUT request_id INT)
BEGIN
  SET request_id = 0;
  IF EXISTS (SELECT 1 FROM servers WHERE server_id = p_server_id AND serverstatus <> 'delete') THEN
    INSERT INTO zrequests (server_id, commandtype_id, username, hostnode_id, statuscode)
    SELECT s.server_id, t.commandtype_id, user_name, s.hostnode_id, 3
    FROM servers s JOIN zcommandtypes t ON t.commandtype = 'TestConnection' WHERE s.server_id = p_server_id;
    SET request_id = LAST_INSERT_ID();
  END IF;
END //

-- @serverPolicyPairs: (server id, policy name) of the rows chosen; a date NULL clears it. errorcode 0.
DROP PROCEDURE IF EXISTS UMPSetEffectiveDDDate //
CREATE PROCEDURE UMPSetEffectiveDDDate(IN p_date DATETIME(3), OUT errorcode INT)
BEGIN
  REPLACE INTO zddeffectivedate (server_id, policyname, effectivedate) SELECT c1, IFNULL(c2, ''), p_date FROM `@serverPolicyPairs`;
  SET errorcode = 0;
END //

-- Each server's update types with the schedule group that runs them (ServerWithScheduleGroupProperties).
DROP PROCEDURE IF EXISTS UmpSelectServerWithScheduleGroupPropertiesList //
CREATE PROCEDURE UmpSelectServerWithScheduleGroupPropertiesList()
  SELECT s.server_id, s.serverfqname, t.commandtype, t.description_short, g.groupname AS schedulegroup,
         sc.schedule_id AS schedulegroup_id, sc.scheduledyesno
  FROM servers s JOIN zschedulecommand sc ON sc.server_id = s.server_id JOIN zcommandtypes t ON t.commandtype_id = sc.commandtype_id
  LEFT JOIN zschedulegroups g ON g.schedule_id = sc.schedule_id
  WHERE s.serverstatus <> 'delete'
  ORDER BY s.serverfqname, t.commandtype //

-- The backup servers the user (@UserSids) may see: those in a zone of theirs, all when they have none (ServerView).
DROP PROCEDURE IF EXISTS UmpGetServerViewList //
CREATE PROCEDURE UmpGetServerViewList(IN UserSids TEXT)
  SELECT s.server_id, s.serverfqname, p.productname, i.hostname, tz.timezonename
  FROM servers s JOIN backupproducts p ON p.product_id = s.product_id
  LEFT JOIN zinstallations i ON i.hostnode_id = s.hostnode_id LEFT JOIN ztimezone tz ON tz.timezone_id = s.timezone_id
  LEFT JOIN backupserverzone bz ON bz.server_id = s.server_id
  WHERE s.serverstatus <> 'delete' AND (UserSidsSeeZone(UserSids, bz.zone_id) OR (bz.zone_id IS NULL AND UserSidsSeeZone(UserSids, -1)))
  ORDER BY s.serverfqname //

-- A server's requests of a command type, newest first (Request).
DROP PROCEDURE IF EXISTS UmpSelectRequestListForServer //
CREATE PROCEDURE UmpSelectRequestListForServer(IN p_server_id INT, IN p_commandtype VARCHAR(100))
  SELECT r.request_id, r.statuscode, r.daterequested AS queueddatetime, r.username AS requestorname, t.commandtype, t.description_short,
         r.server_id, COALESCE(r.hostnode_id, s.hostnode_id, 0) AS hostnode_id
  FROM zrequests r JOIN zcommandtypes t ON t.commandtype_id = r.commandtype_id LEFT JOIN servers s ON s.server_id = r.server_id
  WHERE r.server_id = p_server_id AND t.commandtype = p_commandtype
  ORDER BY r.request_id DESC //

-- The requests of the backup servers the user may see (DatabaseOperation): those of a command type (all for '' or NULL)
-- in a status, their update type scheduled (1), not scheduled (0) or either (-1).
DROP PROCEDURE IF EXISTS UmpSelectDataBaseOperationList //
CREATE PROCEDURE UmpSelectDataBaseOperationList(IN IsScheduled INT, IN CommandType VARCHAR(100), IN StatusCode INT, IN UserSids TEXT)
  SELECT s.server_id, s.serverfqname, r.statuscode, r.errormessagetext, r.username AS requestorname, sc.priority, s.updatedays,
         g.groupname AS schedulegroup, sc.scheduledyesno, tz.timezonename AS timezonesetting, s.hostnode_id, i.hostname,
         r.hostnode_id AS assignedhost_id, ai.hostname AS assignedhostname, p.productname, r.daterequested AS queueddatetime,
         r.request_id, s.product_id, t.commandtype, t.description_short, z.fqzonename, sc.schedule_id AS schedulegroup_id
  FROM zrequests r JOIN servers s ON s.server_id = r.server_id JOIN zcommandtypes t ON t.commandtype_id = r.commandtype_id
  JOIN backupproducts p ON p.product_id = s.product_id
  LEFT JOIN zschedulecommand sc ON sc.server_id = s.server_id AND sc.commandtype_id = r.commandtype_id
  LEFT JOIN zschedulegroups g ON g.schedule_id = sc.schedule_id LEFT JOIN ztimezone tz ON tz.timezone_id = s.timezone_id
  LEFT JOIN zinstallations i ON i.hostnode_id = s.hostnode_id LEFT JOIN zinstallations ai ON ai.hostnode_id = r.hostnode_id
  LEFT JOIN backupserverzone bz ON bz.server_id = s.server_id LEFT JOIN zones z ON z.zone_id = bz.zone_id
  WHERE r.statuscode = StatusCode AND (IFNULL(CommandType, '') = '' OR t.commandtype = CommandType)
    AND (IsScheduled = -1 OR (IsScheduled = 1) = (IFNULL(sc.scheduledyesno, 'N') = 'Y'))
    AND (UserSidsSeeZone(UserSids, bz.zone_id) OR (bz.zone_id IS NULL AND UserSidsSeeZone(UserSids, -1)))
  ORDER BY r.request_id //

-- A pending request is taken off the queue (failed, canceled by the user); a running one is asked to stop (Aborting).
DROP PROCEDURE IF EXISTS UmpCancelRequest //
CREATE PROCEDURE UmpCancelRequest(IN p_request_id INT, IN user_name VARCHAR(255))
  UPDATE zrequests
  SET errormessagetext = IF(statuscode = 3, CONCAT('Canceled by ', IFNULL(user_name, '')), errormessagetext),
      statuscode = IF(statuscode = 3, 2, 5)
  WHERE request_id = p_request_id AND statuscode IN (1, 3) //

-- ---- clients (ClientDAL and the lookups beside it) ----
-- The clients #criteria_clients (clientfqname) names, one a name (ClientEntity).
DROP PROCEDURE IF EXISTS GetClientsByClientNames //
CREATE PROCEDURE GetClientsByClientNames()
  SELECT c.client_id, c.clientfqname, s.serverfqname, c.server_id, c.lastjobdatetime, c.pricelist_id, p.pricelistname,
         c.slaprofile_id, sp.slaprofilename
  FROM clients c LEFT JOIN servers s ON s.server_id = c.server_id LEFT JOIN pricelist p ON p.pricelist_id = c.pricelist_id
    LEFT JOIN slaprofile sp ON sp.slaprofile_id = c.slaprofile_id
  WHERE c.clientfqname IN (SELECT clientfqname FROM `#criteria_clients`)
  ORDER BY c.clientfqname, c.client_id //

-- The clients in the zone of that full name.
DROP PROCEDURE IF EXISTS UmpGetClientsByFqZone //
CREATE PROCEDURE UmpGetClientsByFqZone(IN fqZoneName VARCHAR(1024))
  SELECT c.client_id, c.clientfqname, s.serverfqname, c.server_id, c.lastjobdatetime, c.pricelist_id, c.slaprofile_id
  FROM clients c LEFT JOIN servers s ON s.server_id = c.server_id
  WHERE c.client_id IN (SELECT cz.client_id FROM clientzones cz JOIN zones z ON z.zone_id = cz.zone_id WHERE z.fqzonename = fqZoneName)
  ORDER BY c.clientfqname //

-- The clients whose names match the pattern (T-SQL LIKE as Utils.FormatForSqlLike writes it) in the zone (0: any), or,
-- for zone 0 and a zone type, in none of that type's zones.
DROP PROCEDURE IF EXISTS UmpGetClientsByNamePatternAndZone //
CREATE PROCEDURE UmpGetClientsByNamePatternAndZone(IN namePattern VARCHAR(1024), IN zoneID INT, IN zoneTypeID INT)
  SELECT c.client_id, c.clientfqname, s.serverfqname, c.server_id, c.lastjobdatetime, c.pricelist_id, c.slaprofile_id
  FROM clients c LEFT JOIN servers s ON s.server_id = c.server_id
  WHERE c.clientfqname LIKE REPLACE(REPLACE(REPLACE(namePattern, '[%]', '\\%'), '[_]', '\\_'), '[[]', '[')
    AND (IFNULL(zoneID, 0) <> 0 AND EXISTS (SELECT 1 FROM clientzones cz WHERE cz.client_id = c.client_id AND cz.zone_id = zoneID)
      OR IFNULL(zoneID, 0) = 0 AND (IFNULL(zoneTypeID, 0) = 0
        OR NOT EXISTS (SELECT 1 FROM clientzones cz WHERE cz.client_id = c.client_id AND cz.zonetype_id = zoneTypeID)))
  ORDER BY c.clientfqname //

-- A backup server's clients the user may see (ClientView).
DROP PROCEDURE IF EXISTS UmpGetClientViewList //
CREATE PROCEDURE UmpGetClientViewList(IN p_server_id INT, IN UserSids TEXT)
  SELECT c.client_id, c.clientfqname FROM clients c
  WHERE c.server_id = p_server_id
    AND (UserSidsSeeZone(UserSids, -1)
      OR EXISTS (SELECT 1 FROM clientzones cz WHERE cz.client_id = c.client_id AND UserSidsSeeZone(UserSids, cz.zone_id)))
  ORDER BY c.clientfqname //

-- The zones the clients of #criteria (BackupClients) are in, a row a client and zone (ClientZone).
DROP PROCEDURE IF EXISTS GetZonesAssignedToClients //
CREATE PROCEDURE GetZonesAssignedToClients()
  SELECT cz.client_id, cz.zone_id, z.fqzonename
  FROM clientzones cz JOIN zones z ON z.zone_id = cz.zone_id
  WHERE cz.client_id IN (SELECT value_bigint FROM `#criteria` WHERE criterianame = 'BackupClients')
  ORDER BY cz.client_id, z.fqzonename //

-- The ignore ranges of the clients @client_ids names (ClientIgnore), deleted ones left out.
DROP PROCEDURE IF EXISTS GetIgnoreRanges //
CREATE PROCEDURE GetIgnoreRanges()
  SELECT i.clientignore_id, i.backupstartdatetime AS ignorestartdatetime, i.backupenddatetime AS ignoreenddatetime, i.comment,
         0 AS onlyignorealerting, i.enteredbyusername, i.client_id, c.clientfqname, 0 AS EditState, i.commitdata
  FROM backupclientignore i JOIN clients c ON c.client_id = i.client_id
  WHERE i.isdeleted = 0 AND i.client_id IN (SELECT c1 FROM `@client_ids`)
  ORDER BY c.clientfqname, i.backupstartdatetime //

-- The targets (assets) of the clients of #criteria (BackupClients) with the date their jobs are ignored until (UTC).
DROP PROCEDURE IF EXISTS UmpGetTargetsWithIgnoreDates //
CREATE PROCEDURE UmpGetTargetsWithIgnoreDates()
  SELECT a.asset_id, IFNULL(a.preferredassetname, t.targetname) AS preferredassetname, a.client_id, c.clientfqname, a.ignoreuntildatetime
  FROM asset a JOIN clients c ON c.client_id = a.client_id JOIN backuptargets t ON t.target_id = a.target_id
  WHERE a.client_id IN (SELECT value_bigint FROM `#criteria` WHERE criterianame = 'BackupClients')
  ORDER BY c.clientfqname, preferredassetname //

-- error_code 7: no such asset.
DROP PROCEDURE IF EXISTS UmpSaveTargetIgnoreDate //
CREATE PROCEDURE UmpSaveTargetIgnoreDate(IN p_asset_id INT, IN ignore_until DATETIME(3), OUT error_code INT)
BEGIN
  UPDATE asset SET ignoreuntildatetime = ignore_until WHERE asset_id = p_asset_id;
  SET error_code = IF(EXISTS (SELECT 1 FROM asset WHERE asset_id = p_asset_id), 0, 7);
END //

-- The time zone of each asset's backup server (#criteria Assets).
DROP PROCEDURE IF EXISTS UmpGetServerTimezonesByAssetIds //
CREATE PROCEDURE UmpGetServerTimezonesByAssetIds()
  SELECT a.asset_id, tz.timezone_id, tz.timezonename, tz.zoneinfoname, tz.timezonedotnetname, tz.standardbias, tz.daylightbias
  FROM asset a JOIN clients c ON c.client_id = a.client_id JOIN servers s ON s.server_id = c.server_id
  JOIN ztimezone tz ON tz.timezone_id = s.timezone_id
  WHERE a.asset_id IN (SELECT value_bigint FROM `#criteria` WHERE criterianame = 'Assets') //

DELIMITER ;

-- ---- reports of a grid (the web methods that read chosen rows: SelrifenUI.GetSelectedRows) ----
-- Adds (again) a tabular report of one table, as 198_web_ui_clients.sql's are: its data schema (p_columns: the
-- <Column Name="" Type=""/> elements), base and derived type (its rows from the procedure p_interface; p_settings its
-- <ColumnsSettings>) and its template saved report, from the GUIDs given (derived type, base type, schema, template).
DROP PROCEDURE IF EXISTS AddTabularReport;
DELIMITER //
CREATE PROCEDURE AddTabularReport(IN p_guid CHAR(36), IN p_base_guid CHAR(36), IN p_schema_guid CHAR(36), IN p_template_guid CHAR(36),
                                  IN p_title VARCHAR(255), IN p_columns TEXT, IN p_interface VARCHAR(255), IN p_settings TEXT)
BEGIN
  DELETE c FROM zcommandobject c JOIN zrfx_savedreport r ON r.commandobject_id = c.commandobject_id WHERE r.savedreport_guid = p_template_guid;
  DELETE FROM zrfx_savedreport WHERE savedreport_guid = p_template_guid;
  DELETE FROM zrfx_reportderivedtype WHERE reportderivedtype_guid = p_guid;
  DELETE b, s FROM zrfx_reportbasetype b JOIN zrfx_reportdataschema s ON s.reportdataschema_id = b.reportdataschema_id
  WHERE b.reportbasetype_guid = p_base_guid;
  INSERT INTO zrfx_reportdataschema (reportdataschema_guid, reportdataschema_name, reportdataschema_xml)
  VALUES (p_schema_guid, REPLACE(p_title, ' ', ''), CONCAT('<ReportDataSchema><DataSet><DataTable Name="', REPLACE(p_title, ' ', ''), '"><Columns>',
          p_columns, '</Columns></DataTable></DataSet></ReportDataSchema>'));
  INSERT INTO zrfx_reportbasetype (reportbasetype_guid, reportbasetype_name, reportdataschema_id)
  VALUES (p_base_guid, 'MasterDetailTabularReport', LAST_INSERT_ID());
  INSERT INTO zrfx_reportderivedtype (reportderivedtype_guid, reportdisplaytype, reportbasetype_id, reportinterface, reportinterface_metadata_xml,
                                      shared_metadata_xml, relations_metadata_xml)
  VALUES (p_guid, p_title, LAST_INSERT_ID(), p_interface, '<ReportInterfaceMetadata/>',
          CONCAT('<root><ReportTitle Title="', p_title, '" /><AdditionalSettings>', p_settings, '</AdditionalSettings></root>'), '<Relations/>');
  INSERT INTO zcommandobject (commandobjecttype_id) VALUES (2);
  INSERT INTO zrfx_savedreport (commandobject_id, reportderivedtype_id, savedreport_name, savedreport_guid, savedreport_xml, is_template, is_global_default)
  SELECT LAST_INSERT_ID(), reportderivedtype_id, p_title, p_template_guid, '', 1, 1 FROM zrfx_reportderivedtype WHERE reportderivedtype_guid = p_guid;
END //
DELIMITER ;

-- Server Groups (no GUID in the tree names it).
CALL AddTabularReport('5b7e2c41-9d3a-4f6e-8a21-c4d5e6f70a11', '5b7e2c41-9d3a-4f6e-8a21-c4d5e6f70a12', '5b7e2c41-9d3a-4f6e-8a21-c4d5e6f70a13',
  '5b7e2c41-9d3a-4f6e-8a21-c4d5e6f70a14', 'Server Groups',
  '<Column Name="servergroup_id" Type="int"/><Column Name="Name" Type="string"/><Column Name="Description" Type="string"/><Column Name="Servers" Type="string"/>',
  'UmpGetReportDataForServerGroups',
  '<ColumnsSettings sortname="Name" sortorder="asc"><Column name="Name" label="Server Group" /><Column name="Description" label="Description" /><Column name="Servers" label="Servers" /><Column name="servergroup_id" hidden="true" /></ColumnsSettings>');

-- The backup server wizards' test connection (022 ServerFinish, its grid of the report 3E883013-...): the requests its
-- #criteria request_id names, each with its server, status (Common.Enums.EStatusCode) and the run's message.
DROP PROCEDURE IF EXISTS UmpGetReportDataForTestConnection;
CREATE PROCEDURE UmpGetReportDataForTestConnection()
  SELECT r.request_id, s.serverfqname,
         ELT(r.statuscode + 1, 'Successful', 'InProgress', 'Failed', 'Pending', 'Unscheduled', 'Aborting', 'NeverProcessed') AS Status,
         IFNULL(r.errormessagetext, '') AS Message
  FROM zrequests r JOIN servers s ON s.server_id = r.server_id
  WHERE r.request_id IN (SELECT value_bigint FROM `#criteria` WHERE criterianame = 'request_id')
  ORDER BY s.serverfqname;

CALL AddTabularReport('3e883013-c50e-4d04-a653-c6de39aad253', '5b7e2c41-9d3a-4f6e-8a21-c4d5e6f70a21', '5b7e2c41-9d3a-4f6e-8a21-c4d5e6f70a22',
  '5b7e2c41-9d3a-4f6e-8a21-c4d5e6f70a23', 'Test Connection',
  '<Column Name="request_id" Type="int"/><Column Name="serverfqname" Type="string"/><Column Name="Status" Type="string"/><Column Name="Message" Type="string"/>',
  'UmpGetReportDataForTestConnection',
  '<ColumnsSettings sortname="serverfqname" sortorder="asc"><Column name="serverfqname" label="Backup Server" /><Column name="Status" label="Status" /><Column name="Message" label="Message" /><Column name="request_id" hidden="true" /></ColumnsSettings>');
