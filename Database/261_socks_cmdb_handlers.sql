-- Handlers of SOCKS proxy servers, rules and rule groups, and of the CMDB client mapping. Callers: 122_DAL
-- SocksServerDAL, SocksRuleDAL, SocksRuleGroupDAL (through 022 SelrifenUI.RulesAndSocks's SOCKS web methods); CmdbPartialClientDAL,
-- SelrifenPartialClientDAL, SelrifenCmdbClientMappingDAL, ServerSnapshotPairDAL (097 CmdbClientMappingBLL, 022
-- SelrifenUI.TicketingDataAndClientMapping's mapping web methods). Re-runnable.

-- ---- SOCKS ----
-- The name the DAL's SQL reads the servers under (SocksServerDAL.GetAllSocksServerPasswords).
CREATE OR REPLACE VIEW zrfx_socks_proxy_server AS
  SELECT socks_proxy_server_id, guid, address, description, port, type, dns_resolution_type, authentication_type, username, password,
         kerberos_protection_level
  FROM socks_proxy_servers;

CREATE TABLE IF NOT EXISTS socks_rule_groups (
  rule_group_id INT AUTO_INCREMENT PRIMARY KEY,
  groupname VARCHAR(255) NOT NULL,
  groupdesc VARCHAR(1024) NULL
);

-- The request TalbeLix (101) runs for a data collection server: its rules written to the SOCKS client there.
INSERT IGNORE INTO zcommandtypes (commandtype, description_short) VALUES ('SocksRules', 'Apply SOCKS Rules');

DELIMITER //

-- Adds a server (socks_proxy_server_id NULL or 0; the new id comes back in it) or updates it. errorcode 0.
DROP PROCEDURE IF EXISTS UmpSaveSocksServer //
CREATE PROCEDURE UmpSaveSocksServer(INOUT p_socks_proxy_server_id INT, IN p_address VARCHAR(255), IN p_description VARCHAR(255), IN p_port INT,
                                    IN p_type INT, IN p_dns_resolution_type INT, IN p_authentication_type INT, IN p_username VARCHAR(255),
                                    IN p_password VARCHAR(1024), IN p_kerberos_protection_level INT, OUT errorcode INT)
BEGIN
  IF IFNULL(p_socks_proxy_server_id, 0) = 0 THEN
    INSERT INTO socks_proxy_servers (guid, address, description, port, type, dns_resolution_type, authentication_type, username, password,
                                     kerberos_protection_level)
    VALUES (UUID(), p_address, p_description, p_port, p_type, p_dns_resolution_type, p_authentication_type, p_username, p_password,
            IFNULL(p_kerberos_protection_level, 0));
    SET p_socks_proxy_server_id = LAST_INSERT_ID(), errorcode = 0;
  ELSEIF NOT EXISTS (SELECT 1 FROM socks_proxy_servers WHERE socks_proxy_server_id = p_socks_proxy_server_id) THEN
    SET errorcode = 7;
  ELSE
    UPDATE socks_proxy_servers
    SET address = p_address, description = p_description, port = p_port, type = p_type, dns_resolution_type = p_dns_resolution_type,
        authentication_type = p_authentication_type, username = p_username, password = p_password,
        kerberos_protection_level = IFNULL(p_kerberos_protection_level, 0)
    WHERE socks_proxy_server_id = p_socks_proxy_server_id;
    SET errorcode = 0;
  END IF;
END //

DROP PROCEDURE IF EXISTS UmpGetSocksServerById //
CREATE PROCEDURE UmpGetSocksServerById(IN p_socks_proxy_server_id INT)
  SELECT socks_proxy_server_id, guid, address, description, port, type, dns_resolution_type, authentication_type, username, password,
         kerberos_protection_level
  FROM socks_proxy_servers WHERE socks_proxy_server_id = p_socks_proxy_server_id //

-- @socks_proxy_server_ids: the servers; their rules lose them.
DROP PROCEDURE IF EXISTS UmpDeleteSocksServers //
CREATE PROCEDURE UmpDeleteSocksServers()
BEGIN
  DELETE FROM socks_rule_proxy_servers WHERE socks_proxy_server_id IN (SELECT c1 FROM `@socks_proxy_server_ids`);
  DELETE FROM socks_proxy_servers WHERE socks_proxy_server_id IN (SELECT c1 FROM `@socks_proxy_server_ids`);
END //

-- Adds a rule (rule_id NULL or 0; its id comes back) or updates it: a backup server's ports through the proxy servers
-- of @socks_proxy_server_ids. errorcode 7: no such backup server (or rule, on update).
DROP PROCEDURE IF EXISTS UmpSaveSocksRule //
CREATE PROCEDURE UmpSaveSocksRule(INOUT p_rule_id INT, IN p_server_id INT, IN socks_proxy_rule_group_id INT, IN p_port_range_min INT,
                                  IN p_port_range_max INT, OUT errorcode INT)
BEGIN
  IF NOT EXISTS (SELECT 1 FROM servers WHERE server_id = p_server_id AND serverstatus <> 'delete')
     OR IFNULL(p_rule_id, 0) <> 0 AND NOT EXISTS (SELECT 1 FROM socks_rules WHERE rule_id = p_rule_id) THEN
    SET errorcode = 7;
  ELSE
    IF IFNULL(p_rule_id, 0) = 0 THEN
      INSERT INTO socks_rules (server_id, address, rule_group_id, port_range_min, port_range_max)
      SELECT server_id, serverfqname, NULLIF(socks_proxy_rule_group_id, 0), p_port_range_min, p_port_range_max FROM servers WHERE server_id = p_server_id;
      SET p_rule_id = LAST_INSERT_ID();
    ELSE
      UPDATE socks_rules r JOIN servers s ON s.server_id = p_server_id
      SET r.server_id = p_server_id, r.address = s.serverfqname, r.network = 32, r.rule_group_id = NULLIF(socks_proxy_rule_group_id, 0),
          r.port_range_min = p_port_range_min, r.port_range_max = p_port_range_max
      WHERE r.rule_id = p_rule_id;
      DELETE FROM socks_rule_proxy_servers WHERE rule_id = p_rule_id;
    END IF;
    INSERT IGNORE INTO socks_rule_proxy_servers (rule_id, socks_proxy_server_id) SELECT p_rule_id, c1 FROM `@socks_proxy_server_ids`;
    SET errorcode = 0;
  END IF;
END //

-- As UmpSelectSocksRuleList's rows.
DROP PROCEDURE IF EXISTS UmpGetSocksRuleById //
CREATE PROCEDURE UmpGetSocksRuleById(IN p_rule_id INT)
  SELECT r.rule_id, COALESCE(r.server_id, 0) AS server_id,
         COALESCE(s.serverfqname, IF(r.network = 32, r.address, CONCAT(r.address, '/', r.network))) AS ServerName,
         r.rule_group_id, r.port_range_min, r.port_range_max,
         (SELECT GROUP_CONCAT(p.socks_proxy_server_id ORDER BY p.socks_proxy_server_id SEPARATOR ',')
          FROM socks_rule_proxy_servers p WHERE p.rule_id = r.rule_id) AS SocksServerIdsCsv
  FROM socks_rules r LEFT JOIN servers s ON s.server_id = r.server_id
  WHERE r.rule_id = p_rule_id //

DROP PROCEDURE IF EXISTS UmpDeleteSocksRules //
CREATE PROCEDURE UmpDeleteSocksRules()
BEGIN
  DELETE FROM socks_rule_proxy_servers WHERE rule_id IN (SELECT c1 FROM `@rule_ids`);
  DELETE FROM socks_rules WHERE rule_id IN (SELECT c1 FROM `@rule_ids`);
END //

-- Adds a group (rule_group_id NULL or 0) or updates it; errorcode 5: another group has the name.
DROP PROCEDURE IF EXISTS UmpSaveSocksRuleGroup //
CREATE PROCEDURE UmpSaveSocksRuleGroup(INOUT p_rule_group_id INT, IN p_groupname VARCHAR(255), IN p_groupdesc VARCHAR(1024), OUT errorcode INT)
BEGIN
  IF EXISTS (SELECT 1 FROM socks_rule_groups WHERE groupname = p_groupname AND rule_group_id <> IFNULL(p_rule_group_id, 0)) THEN
    SET errorcode = 5;
  ELSEIF IFNULL(p_rule_group_id, 0) = 0 THEN
    INSERT INTO socks_rule_groups (groupname, groupdesc) VALUES (p_groupname, p_groupdesc);
    SET p_rule_group_id = LAST_INSERT_ID(), errorcode = 0;
  ELSE
    UPDATE socks_rule_groups SET groupname = p_groupname, groupdesc = p_groupdesc WHERE rule_group_id = p_rule_group_id;
    SET errorcode = 0;
  END IF;
END //

DROP PROCEDURE IF EXISTS UmpGetSocksRuleGroupById //
CREATE PROCEDURE UmpGetSocksRuleGroupById(IN p_rule_group_id INT)
  SELECT rule_group_id, groupname, groupdesc FROM socks_rule_groups WHERE rule_group_id = p_rule_group_id //

DROP PROCEDURE IF EXISTS UmpGetSocksRuleGroupList //
CREATE PROCEDURE UmpGetSocksRuleGroupList()
  SELECT rule_group_id, groupname, groupdesc FROM socks_rule_groups ORDER BY groupname //

-- The groups' rules stay, in no group.
DROP PROCEDURE IF EXISTS UmpDeleteSocksRuleGroups //
CREATE PROCEDURE UmpDeleteSocksRuleGroups()
BEGIN
  UPDATE socks_rules SET rule_group_id = NULL WHERE rule_group_id IN (SELECT c1 FROM `@rule_group_ids`);
  DELETE FROM socks_rule_groups WHERE rule_group_id IN (SELECT c1 FROM `@rule_group_ids`);
END //

-- A pending SocksRules request for each data collection server of @hostnode_ids (no backup server's: server_id 0), one
-- not already waiting.
DROP PROCEDURE IF EXISTS UmpQueueRequestToRunSocksRules //
CREATE PROCEDURE UmpQueueRequestToRunSocksRules()
  INSERT INTO zrequests (server_id, commandtype_id, hostnode_id, statuscode)
  SELECT DISTINCT 0, t.commandtype_id, h.c1, 3 FROM `@hostnode_ids` h JOIN zcommandtypes t ON t.commandtype = 'SocksRules'
  WHERE NOT EXISTS (SELECT 1 FROM zrequests r WHERE r.commandtype_id = t.commandtype_id AND r.hostnode_id = h.c1 AND r.statuscode IN (1, 3)) //

-- The SOCKS grids (SelrifenUI.DeleteSocksServers, DeleteSocksRules, DeleteSocksRuleGroups read their chosen rows' ids).
DROP PROCEDURE IF EXISTS UmpGetReportDataForSocksProxyServers //
CREATE PROCEDURE UmpGetReportDataForSocksProxyServers()
  SELECT socks_proxy_server_id, address, port, description, username FROM socks_proxy_servers ORDER BY address, port //

DROP PROCEDURE IF EXISTS UmpGetReportDataForSocksProxyRules //
CREATE PROCEDURE UmpGetReportDataForSocksProxyRules()
  SELECT r.rule_id, COALESCE(s.serverfqname, IF(r.network = 32, r.address, CONCAT(r.address, '/', r.network))) AS ServerName,
         g.groupname, CONCAT(r.port_range_min, '-', r.port_range_max) AS ports,
         (SELECT GROUP_CONCAT(CONCAT(p.address, ':', p.port) ORDER BY p.socks_proxy_server_id SEPARATOR ', ')
          FROM socks_rule_proxy_servers rp JOIN socks_proxy_servers p ON p.socks_proxy_server_id = rp.socks_proxy_server_id
          WHERE rp.rule_id = r.rule_id) AS proxies
  FROM socks_rules r LEFT JOIN servers s ON s.server_id = r.server_id LEFT JOIN socks_rule_groups g ON g.rule_group_id = r.rule_group_id
  ORDER BY ServerName //

DROP PROCEDURE IF EXISTS UmpGetReportDataForSocksProxyRuleGroups //
CREATE PROCEDURE UmpGetReportDataForSocksProxyRuleGroups()
  SELECT rule_group_id, groupname, groupdesc FROM socks_rule_groups ORDER BY groupname //

DELIMITER ;

CALL AddTabularReport('253efebb-4f24-4379-bcab-0c698f796c96', '6c1d2e3f-4a5b-4c6d-8e7f-901a2b3c4d51', '6c1d2e3f-4a5b-4c6d-8e7f-901a2b3c4d52',
  '6c1d2e3f-4a5b-4c6d-8e7f-901a2b3c4d53', 'SOCKS Proxy Servers',
  '<Column Name="socks_proxy_server_id" Type="int"/><Column Name="address" Type="string"/><Column Name="port" Type="int"/><Column Name="description" Type="string"/><Column Name="username" Type="string"/>',
  'UmpGetReportDataForSocksProxyServers',
  '<ColumnsSettings sortname="address" sortorder="asc"><Column name="address" label="Address" /><Column name="port" label="Port" /><Column name="description" label="Description" /><Column name="username" label="User" /><Column name="socks_proxy_server_id" hidden="true" /></ColumnsSettings>');
CALL AddTabularReport('e37d56c2-830f-47e7-85eb-ed4ad0234b36', '6c1d2e3f-4a5b-4c6d-8e7f-901a2b3c4d61', '6c1d2e3f-4a5b-4c6d-8e7f-901a2b3c4d62',
  '6c1d2e3f-4a5b-4c6d-8e7f-901a2b3c4d63', 'SOCKS Proxy Server Rules',
  '<Column Name="rule_id" Type="int"/><Column Name="ServerName" Type="string"/><Column Name="groupname" Type="string"/><Column Name="ports" Type="string"/><Column Name="proxies" Type="string"/>',
  'UmpGetReportDataForSocksProxyRules',
  '<ColumnsSettings sortname="ServerName" sortorder="asc"><Column name="ServerName" label="Backup Server" /><Column name="groupname" label="Rule Group" /><Column name="ports" label="Ports" /><Column name="proxies" label="SOCKS Proxy Servers" /><Column name="rule_id" hidden="true" /></ColumnsSettings>');
CALL AddTabularReport('c5fbc326-d267-4640-ad9e-a65e14a9936e', '6c1d2e3f-4a5b-4c6d-8e7f-901a2b3c4d71', '6c1d2e3f-4a5b-4c6d-8e7f-901a2b3c4d72',
  '6c1d2e3f-4a5b-4c6d-8e7f-901a2b3c4d73', 'SOCKS Proxy Server Rule Groups',
  '<Column Name="rule_group_id" Type="int"/><Column Name="groupname" Type="string"/><Column Name="groupdesc" Type="string"/>',
  'UmpGetReportDataForSocksProxyRuleGroups',
  '<ColumnsSettings sortname="groupname" sortorder="asc"><Column name="groupname" label="Rule Group" /><Column name="groupdesc" label="Description" /><Column name="rule_group_id" hidden="true" /></ColumnsSettings>');

-- ---- CMDB client mapping ----
-- What a CMDB server's collection (115) commits: each snapshot of the server, and the CMDB clients it listed
-- (cmdb_backup_client_name, clientnickname), each with its snapshot; ignored: left out of the mapping lists by a user.
CREATE TABLE IF NOT EXISTS cmdb_snapshots (
  snapshot_id INT AUTO_INCREMENT PRIMARY KEY,
  server_id INT NOT NULL,
  committed_utcdatetime DATETIME(3) NOT NULL DEFAULT UTC_TIMESTAMP(3),
  KEY ix_cmdb_snapshots_server (server_id)
);

CREATE TABLE IF NOT EXISTS cmdb_clients (
  cmdb_client_id INT AUTO_INCREMENT PRIMARY KEY,
  server_id INT NOT NULL,
  snapshot_id INT NOT NULL,
  cmdb_backup_client_name VARCHAR(255) NOT NULL,
  clientnickname VARCHAR(255) NULL,
  ignored BOOLEAN NOT NULL DEFAULT 0,
  KEY ix_cmdb_clients_server (server_id)
);

-- A backup client mapped to a CMDB client, by the mapping run or by a user (manually_mapped).
CREATE TABLE IF NOT EXISTS selrifen_cmdb_client_mapping (
  bocadaclient_id INT NOT NULL,
  cmdbclient_id INT NOT NULL,
  manually_mapped BOOLEAN NOT NULL DEFAULT 0,
  PRIMARY KEY (bocadaclient_id, cmdbclient_id)
);

-- The last snapshot of each CMDB server the mapping run has mapped; backup clients a user left out of the mapping lists.
CREATE TABLE IF NOT EXISTS cmdb_last_mapped_snapshot (
  server_id INT NOT NULL PRIMARY KEY,
  snapshot_id INT NOT NULL
);

CREATE TABLE IF NOT EXISTS cmdb_ignored_clients (
  client_id INT NOT NULL PRIMARY KEY
);

DELIMITER //

-- Each CMDB server's newest snapshot holding clients (ServerSnapshotPair).
DROP PROCEDURE IF EXISTS UmpGetLatestCmdbSnapshots //
CREATE PROCEDURE UmpGetLatestCmdbSnapshots()
  SELECT s.server_id, MAX(s.snapshot_id) AS snapshot_id FROM cmdb_snapshots s
  WHERE EXISTS (SELECT 1 FROM cmdb_clients c WHERE c.snapshot_id = s.snapshot_id)
  GROUP BY s.server_id //

-- The last snapshot mapped of each CMDB server with snapshots (0: none yet).
DROP PROCEDURE IF EXISTS UmpGetLastMappedCmdbSnapshots //
CREATE PROCEDURE UmpGetLastMappedCmdbSnapshots()
  SELECT s.server_id, IFNULL(m.snapshot_id, 0) AS snapshot_id
  FROM (SELECT DISTINCT server_id FROM cmdb_snapshots) s LEFT JOIN cmdb_last_mapped_snapshot m ON m.server_id = s.server_id //

DROP PROCEDURE IF EXISTS UmpUpdateLastCmdbSnapshotMapping //
CREATE PROCEDURE UmpUpdateLastCmdbSnapshotMapping(IN p_server_id INT, IN p_snapshot_id INT)
  REPLACE INTO cmdb_last_mapped_snapshot (server_id, snapshot_id) VALUES (p_server_id, p_snapshot_id) //

-- A CMDB server's clients as its newest snapshot lists them (CmdbPartialClient; manually_mapped: a user mapped it).
DROP PROCEDURE IF EXISTS UmpGetCmdbPartialClients //
CREATE PROCEDURE UmpGetCmdbPartialClients(IN p_server_id INT)
  SELECT c.cmdb_client_id, c.cmdb_backup_client_name, c.clientnickname,
         EXISTS (SELECT 1 FROM selrifen_cmdb_client_mapping m WHERE m.cmdbclient_id = c.cmdb_client_id AND m.manually_mapped) AS manually_mapped
  FROM cmdb_clients c
  WHERE c.server_id = p_server_id AND c.ignored = 0
    AND c.snapshot_id = (SELECT MAX(snapshot_id) FROM cmdb_clients WHERE server_id = p_server_id) //

-- The backup clients (SelrifenPartialClient: latest_activity their last job, or 1753-01-01 when they had none).
DROP PROCEDURE IF EXISTS UmpGetSelrifenPartialClients //
CREATE PROCEDURE UmpGetSelrifenPartialClients()
  SELECT c.client_id, c.clientfqname, NULL AS clientnickname,
         EXISTS (SELECT 1 FROM selrifen_cmdb_client_mapping m WHERE m.bocadaclient_id = c.client_id AND m.manually_mapped) AS manually_mapped,
         IFNULL(c.lastjobdatetime, '1753-01-01') AS latest_activity
  FROM clients c WHERE c.client_id NOT IN (SELECT client_id FROM cmdb_ignored_clients) //

DROP PROCEDURE IF EXISTS UmpGetSelrifenCmdbClientMapping //
CREATE PROCEDURE UmpGetSelrifenCmdbClientMapping()
  SELECT bocadaclient_id, cmdbclient_id, manually_mapped FROM selrifen_cmdb_client_mapping //

-- The run's new pairs (#new_mappings); p_replace 1 drops the pairs the run made before.
DROP PROCEDURE IF EXISTS UmpAddSelrifenCmdbClientMappings //
CREATE PROCEDURE UmpAddSelrifenCmdbClientMappings(IN p_replace INT)
BEGIN
  IF p_replace = 1 THEN
    DELETE FROM selrifen_cmdb_client_mapping WHERE manually_mapped = 0;
  END IF;
  INSERT IGNORE INTO selrifen_cmdb_client_mapping (bocadaclient_id, cmdbclient_id, manually_mapped)
  SELECT bocadaclient_id, cmdbclient_id, IFNULL(manually_mapped, 0) FROM `#new_mappings`;
END //

-- The CMDB clients a backup client is mapped to, and the backup clients a CMDB client is mapped to.
DROP PROCEDURE IF EXISTS UmpGetCurrentMappedCmdbClients //
CREATE PROCEDURE UmpGetCurrentMappedCmdbClients(IN p_client_id INT)
  SELECT c.cmdb_client_id, c.cmdb_backup_client_name, c.clientnickname, m.manually_mapped
  FROM selrifen_cmdb_client_mapping m JOIN cmdb_clients c ON c.cmdb_client_id = m.cmdbclient_id
  WHERE m.bocadaclient_id = p_client_id ORDER BY c.cmdb_backup_client_name //

DROP PROCEDURE IF EXISTS UmpGetCurrentMappedSelrifenClients //
CREATE PROCEDURE UmpGetCurrentMappedSelrifenClients(IN cmdb_client_id INT)
  SELECT c.client_id, c.clientfqname, NULL AS clientnickname, m.manually_mapped, c.lastjobdatetime AS latest_activity
  FROM selrifen_cmdb_client_mapping m JOIN clients c ON c.client_id = m.bocadaclient_id
  WHERE m.cmdbclient_id = cmdb_client_id ORDER BY c.clientfqname //

-- What may still be mapped to a client: the CMDB clients (of each server's newest snapshot) and the backup clients
-- mapped to nothing and not ignored (the client given is not among them, being mapped to it or not).
DROP PROCEDURE IF EXISTS UmpGetCmdbClientsNotMappedToSelrifenClientAndUnmapped //
CREATE PROCEDURE UmpGetCmdbClientsNotMappedToSelrifenClientAndUnmapped(IN p_client_id INT)
  SELECT c.cmdb_client_id, c.cmdb_backup_client_name, c.clientnickname, 0 AS manually_mapped
  FROM cmdb_clients c
  WHERE c.ignored = 0 AND c.snapshot_id = (SELECT MAX(x.snapshot_id) FROM cmdb_clients x WHERE x.server_id = c.server_id)
    AND NOT EXISTS (SELECT 1 FROM selrifen_cmdb_client_mapping m WHERE m.cmdbclient_id = c.cmdb_client_id)
  ORDER BY c.cmdb_backup_client_name //

DROP PROCEDURE IF EXISTS UmpGetSelrifenClientsNotMappedToCmdbClientAndUnmapped //
CREATE PROCEDURE UmpGetSelrifenClientsNotMappedToCmdbClientAndUnmapped(IN p_client_id INT)
  SELECT c.client_id, c.clientfqname, NULL AS clientnickname, 0 AS manually_mapped, c.lastjobdatetime AS latest_activity
  FROM clients c
  WHERE c.client_id NOT IN (SELECT client_id FROM cmdb_ignored_clients)
    AND NOT EXISTS (SELECT 1 FROM selrifen_cmdb_client_mapping m WHERE m.bocadaclient_id = c.client_id)
  ORDER BY c.clientfqname //

-- A user's mapping: the CMDB clients of #clients_to_map are those of backup client p_client_id, and the backup clients
-- of #clients_to_map those of CMDB client p_client_id (manually mapped).
DROP PROCEDURE IF EXISTS SetCmdbToSelrifenClientMapping //
CREATE PROCEDURE SetCmdbToSelrifenClientMapping(IN p_client_id INT)
BEGIN
  DELETE FROM selrifen_cmdb_client_mapping WHERE bocadaclient_id = p_client_id;
  INSERT IGNORE INTO selrifen_cmdb_client_mapping (bocadaclient_id, cmdbclient_id, manually_mapped)
  SELECT p_client_id, client_id, 1 FROM `#clients_to_map`;
END //

DROP PROCEDURE IF EXISTS SetSelrifenToCmdbClientMapping //
CREATE PROCEDURE SetSelrifenToCmdbClientMapping(IN p_client_id INT)
BEGIN
  DELETE FROM selrifen_cmdb_client_mapping WHERE cmdbclient_id = p_client_id;
  INSERT IGNORE INTO selrifen_cmdb_client_mapping (bocadaclient_id, cmdbclient_id, manually_mapped)
  SELECT client_id, p_client_id, 1 FROM `#clients_to_map`;
END //

-- Ignoring takes clients (#clients_to_ignore) out of the mapping lists, restoring puts them back.
DROP PROCEDURE IF EXISTS UmpIgnoreCmdbClients //
CREATE PROCEDURE UmpIgnoreCmdbClients()
  UPDATE cmdb_clients SET ignored = 1 WHERE cmdb_client_id IN (SELECT client_id FROM `#clients_to_ignore`) //

DROP PROCEDURE IF EXISTS UmpRestoreCmdbClients //
CREATE PROCEDURE UmpRestoreCmdbClients()
  UPDATE cmdb_clients SET ignored = 0 WHERE cmdb_client_id IN (SELECT client_id FROM `#clients_to_ignore`) //

DROP PROCEDURE IF EXISTS UmpIgnoreSelrifenClients //
CREATE PROCEDURE UmpIgnoreSelrifenClients()
  INSERT IGNORE INTO cmdb_ignored_clients (client_id) SELECT client_id FROM `#clients_to_ignore` //

DROP PROCEDURE IF EXISTS UmpRestoreSelrifenClients //
CREATE PROCEDURE UmpRestoreSelrifenClients()
  DELETE FROM cmdb_ignored_clients WHERE client_id IN (SELECT client_id FROM `#clients_to_ignore`) //

-- The grids the ignore and restore web methods read (SelrifenUI.IgnoreClientMapping, RestoreClientMapping): the CMDB
-- clients with the backup clients mapped to them (ReportGUIDs CMDBClientsTabular, rows by cmdb_client_id), and the
-- backup clients no CMDB client is mapped to (NotCMDBClientsTabular, by client_id), ignored ones marked.
DROP PROCEDURE IF EXISTS UmpGetReportDataForCmdbClients //
CREATE PROCEDURE UmpGetReportDataForCmdbClients()
  SELECT c.cmdb_client_id, c.cmdb_backup_client_name, c.clientnickname,
         (SELECT GROUP_CONCAT(b.clientfqname ORDER BY b.clientfqname SEPARATOR ', ')
          FROM selrifen_cmdb_client_mapping m JOIN clients b ON b.client_id = m.bocadaclient_id WHERE m.cmdbclient_id = c.cmdb_client_id) AS clients,
         IF(c.ignored, 'Yes', 'No') AS ignored
  FROM cmdb_clients c WHERE c.snapshot_id = (SELECT MAX(x.snapshot_id) FROM cmdb_clients x WHERE x.server_id = c.server_id)
  ORDER BY c.cmdb_backup_client_name //

DROP PROCEDURE IF EXISTS UmpGetReportDataForNotCmdbClients //
CREATE PROCEDURE UmpGetReportDataForNotCmdbClients()
  SELECT c.client_id, c.clientfqname, s.serverfqname, IF(i.client_id IS NULL, 'No', 'Yes') AS ignored
  FROM clients c LEFT JOIN servers s ON s.server_id = c.server_id LEFT JOIN cmdb_ignored_clients i ON i.client_id = c.client_id
  WHERE NOT EXISTS (SELECT 1 FROM selrifen_cmdb_client_mapping m WHERE m.bocadaclient_id = c.client_id)
  ORDER BY c.clientfqname //

DELIMITER ;

CALL AddTabularReport('11dee8d7-fe52-4ad9-becb-1946b8072778', '6c1d2e3f-4a5b-4c6d-8e7f-901a2b3c4d81', '6c1d2e3f-4a5b-4c6d-8e7f-901a2b3c4d82',
  '6c1d2e3f-4a5b-4c6d-8e7f-901a2b3c4d83', 'CMDB Clients',
  '<Column Name="cmdb_client_id" Type="int"/><Column Name="cmdb_backup_client_name" Type="string"/><Column Name="clientnickname" Type="string"/><Column Name="clients" Type="string"/><Column Name="ignored" Type="string"/>',
  'UmpGetReportDataForCmdbClients',
  '<ColumnsSettings sortname="cmdb_backup_client_name" sortorder="asc"><Column name="cmdb_backup_client_name" label="CMDB Client" /><Column name="clientnickname" label="Nickname" /><Column name="clients" label="Backup Clients" /><Column name="ignored" label="Ignored" /><Column name="cmdb_client_id" hidden="true" /></ColumnsSettings>');
CALL AddTabularReport('ecb60726-2636-4c11-aac4-c7263e19deb0', '6c1d2e3f-4a5b-4c6d-8e7f-901a2b3c4d91', '6c1d2e3f-4a5b-4c6d-8e7f-901a2b3c4d92',
  '6c1d2e3f-4a5b-4c6d-8e7f-901a2b3c4d93', 'Backup Clients Not in CMDB',
  '<Column Name="client_id" Type="int"/><Column Name="clientfqname" Type="string"/><Column Name="serverfqname" Type="string"/><Column Name="ignored" Type="string"/>',
  'UmpGetReportDataForNotCmdbClients',
  '<ColumnsSettings sortname="clientfqname" sortorder="asc"><Column name="clientfqname" label="Backup Client" /><Column name="serverfqname" label="Backup Server" /><Column name="ignored" label="Ignored" /><Column name="client_id" hidden="true" /></ColumnsSettings>');
