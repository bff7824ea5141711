-- Criteria the code names that no earlier file defines, each a zrfx_criteria row with its lookup procedure over the
-- backup-log schema (187_backup_log.sql), as 179_report_view.sql gives Zones: the rule step's lists (022 EditRule: Job
-- Groups, Backup Clients, Media Servers, Media Libraries, Media Pools, Media Groups, and the SLA profiles the clients'
-- list depends on). A lookup returns each item by id and name, those whose name is like the filter (lower case, with
-- its wildcards), within what the list depends on (the control's Dependencies: the rule's other choices, which the
-- selector hands on as #criteria). Re-runnable. Callers: 097 CriteriaMetadataBLL.GetCriteriaLookupItems (122
-- CriteriaMetadataDAL); a rule's statement (097 RuleBLL.GenerateSearchClientPattern) joins the tables below as
-- RuleSearchPatternConstants names them.

-- The media devices (libraries) and media groups jobs and clients name (medialog.mediadevice_id,
-- groupclientpoolinventory.mediagroup_id; 108 TBrSqlDbo reads mediadevice with the library it is part of).
CREATE TABLE IF NOT EXISTS mediadevice (
  mediadevice_id INT AUTO_INCREMENT PRIMARY KEY,
  mediadevicename VARCHAR(255) NOT NULL,
  medialibrary_id INT NULL
);

CREATE TABLE IF NOT EXISTS mediagroup (
  mediagroup_id INT AUTO_INCREMENT PRIMARY KEY,
  mediagroupname VARCHAR(255) NOT NULL
);

DELIMITER //

-- Whether a value passes the caller's criterion p_name in #criteria: true without one, else the value is among its
-- values (negated: among none of them).
DROP FUNCTION IF EXISTS criteria_in //
CREATE FUNCTION criteria_in(p_name VARCHAR(256), p_value BIGINT) RETURNS BOOLEAN READS SQL DATA
RETURN NOT EXISTS (SELECT 1 FROM `#criteria` WHERE criterianame = p_name AND value_bigint IS NOT NULL)
    OR EXISTS (SELECT 1 FROM `#criteria` WHERE criterianame = p_name AND isnegated = 0 AND value_bigint = p_value)
    OR (EXISTS (SELECT 1 FROM `#criteria` WHERE criterianame = p_name AND isnegated = 1)
        AND NOT EXISTS (SELECT 1 FROM `#criteria` WHERE criterianame = p_name AND isnegated = 1 AND value_bigint = p_value)) //

-- Whether the caller scopes by any of the criteria named (a comma list).
DROP FUNCTION IF EXISTS criteria_any //
CREATE FUNCTION criteria_any(p_names VARCHAR(1024)) RETURNS BOOLEAN READS SQL DATA
RETURN EXISTS (SELECT 1 FROM `#criteria` WHERE FIND_IN_SET(criterianame, p_names) AND value_bigint IS NOT NULL) //

-- Job groups, those of the jobs of the backup products and servers chosen.
DROP PROCEDURE IF EXISTS UmpGetJobGroupLookupItems //
CREATE PROCEDURE UmpGetJobGroupLookupItems(IN qualifier VARCHAR(255), IN filter VARCHAR(255))
  SELECT g.backupgroup_id AS Id, g.groupname AS Name FROM backupgroups g
  WHERE LOWER(g.groupname) LIKE IFNULL(NULLIF(filter, ''), '%')
    AND (NOT criteria_any('BackupProducts,BackupServers') OR EXISTS (SELECT 1 FROM backuplog bl JOIN servers s ON s.server_id = bl.server_id
         WHERE bl.backupgroup_id = g.backupgroup_id AND criteria_in('BackupServers', bl.server_id) AND criteria_in('BackupProducts', s.product_id)))
  ORDER BY g.groupname //

-- Backup clients, those of the backup servers, products and SLA profiles chosen.
DROP PROCEDURE IF EXISTS UmpGetBackupClientLookupItems //
CREATE PROCEDURE UmpGetBackupClientLookupItems(IN qualifier VARCHAR(255), IN filter VARCHAR(255))
  SELECT c.client_id AS Id, c.clientfqname AS Name FROM clients c JOIN servers s ON s.server_id = c.server_id
  WHERE LOWER(c.clientfqname) LIKE IFNULL(NULLIF(filter, ''), '%') AND s.serverstatus <> 'delete'
    AND criteria_in('BackupServers', c.server_id) AND criteria_in('BackupProducts', s.product_id) AND criteria_in('SLAProfiles', c.slaprofile_id)
  ORDER BY c.clientfqname, c.client_id //

-- Media servers, media libraries (devices) and media pools, those the jobs of the clients (of the servers and products)
-- chosen wrote to.
DROP PROCEDURE IF EXISTS UmpGetMediaServerLookupItems //
CREATE PROCEDURE UmpGetMediaServerLookupItems(IN qualifier VARCHAR(255), IN filter VARCHAR(255))
  SELECT m.mediaserver_id AS Id, m.mediaservername AS Name FROM mediaserver m
  WHERE LOWER(m.mediaservername) LIKE IFNULL(NULLIF(filter, ''), '%')
    AND (NOT criteria_any('BackupProducts,BackupServers,BackupClients') OR EXISTS (SELECT 1 FROM medialog ml JOIN clients c ON c.client_id = ml.client_id
         JOIN servers s ON s.server_id = c.server_id WHERE ml.mediaserver_id = m.mediaserver_id AND criteria_in('BackupClients', c.client_id)
         AND criteria_in('BackupServers', c.server_id) AND criteria_in('BackupProducts', s.product_id)))
  ORDER BY m.mediaservername //

DROP PROCEDURE IF EXISTS UmpGetMediaLibraryLookupItems //
CREATE PROCEDURE UmpGetMediaLibraryLookupItems(IN qualifier VARCHAR(255), IN filter VARCHAR(255))
  SELECT d.mediadevice_id AS Id, d.mediadevicename AS Name FROM mediadevice d
  WHERE LOWER(d.mediadevicename) LIKE IFNULL(NULLIF(filter, ''), '%')
    AND (NOT criteria_any('BackupProducts,BackupServers,BackupClients') OR EXISTS (SELECT 1 FROM medialog ml JOIN clients c ON c.client_id = ml.client_id
         JOIN servers s ON s.server_id = c.server_id WHERE ml.mediadevice_id = d.mediadevice_id AND criteria_in('BackupClients', c.client_id)
         AND criteria_in('BackupServers', c.server_id) AND criteria_in('BackupProducts', s.product_id)))
  ORDER BY d.mediadevicename //

DROP PROCEDURE IF EXISTS UmpGetMediaPoolLookupItems //
CREATE PROCEDURE UmpGetMediaPoolLookupItems(IN qualifier VARCHAR(255), IN filter VARCHAR(255))
  SELECT p.mediapool_id AS Id, p.mediapoolname AS Name FROM mediapool p
  WHERE LOWER(p.mediapoolname) LIKE IFNULL(NULLIF(filter, ''), '%')
    AND (NOT criteria_any('BackupProducts,BackupServers,BackupClients') OR EXISTS (SELECT 1 FROM groupclientpoolinventory i JOIN clients c ON c.client_id = i.server_id
         JOIN servers s ON s.server_id = c.server_id WHERE i.mediapool_id = p.mediapool_id AND criteria_in('BackupClients', c.client_id)
         AND criteria_in('BackupServers', c.server_id) AND criteria_in('BackupProducts', s.product_id)))
  ORDER BY p.mediapoolname //

-- Media groups, those holding the media pools chosen.
DROP PROCEDURE IF EXISTS UmpGetMediaGroupLookupItems //
CREATE PROCEDURE UmpGetMediaGroupLookupItems(IN qualifier VARCHAR(255), IN filter VARCHAR(255))
  SELECT g.mediagroup_id AS Id, g.mediagroupname AS Name FROM mediagroup g
  WHERE LOWER(g.mediagroupname) LIKE IFNULL(NULLIF(filter, ''), '%')
    AND (NOT criteria_any('MediaPools') OR EXISTS (SELECT 1 FROM groupclientpoolinventory i
         WHERE i.mediagroup_id = g.mediagroup_id AND criteria_in('MediaPools', i.mediapool_id)))
  ORDER BY g.mediagroupname //

-- SLA profiles (0, Unassigned, among them).
DROP PROCEDURE IF EXISTS UmpGetSLAProfileLookupItems //
CREATE PROCEDURE UmpGetSLAProfileLookupItems(IN qualifier VARCHAR(255), IN filter VARCHAR(255))
  SELECT slaprofile_id AS Id, slaprofilename AS Name FROM slaprofile
  WHERE LOWER(slaprofilename) LIKE IFNULL(NULLIF(filter, ''), '%')
  ORDER BY slaprofilename //

DELIMITER ;

DELETE FROM zrfx_criteria WHERE criteria_name IN ('JobGroups', 'BackupClients', 'MediaServers', 'MediaLibraries', 'MediaPools', 'MediaGroups', 'SLAProfiles');
INSERT INTO zrfx_criteria (criteria_name, criteria_type, criteria_xml) VALUES
('JobGroups', 'int', '<Criteria Name="JobGroups"><Reference><DataInterface StoredProcName="UmpGetJobGroupLookupItems" /></Reference></Criteria>'),
('BackupClients', 'int', '<Criteria Name="BackupClients"><Reference><DataInterface StoredProcName="UmpGetBackupClientLookupItems" /></Reference></Criteria>'),
('MediaServers', 'int', '<Criteria Name="MediaServers"><Reference><DataInterface StoredProcName="UmpGetMediaServerLookupItems" /></Reference></Criteria>'),
('MediaLibraries', 'int', '<Criteria Name="MediaLibraries"><Reference><DataInterface StoredProcName="UmpGetMediaLibraryLookupItems" /></Reference></Criteria>'),
('MediaPools', 'int', '<Criteria Name="MediaPools"><Reference><DataInterface StoredProcName="UmpGetMediaPoolLookupItems" /></Reference></Criteria>'),
('MediaGroups', 'int', '<Criteria Name="MediaGroups"><Reference><DataInterface StoredProcName="UmpGetMediaGroupLookupItems" /></Reference></Criteria>'),
('SLAProfiles', 'int', '<Criteria Name="SLAProfiles"><Reference><DataInterface StoredProcName="UmpGetSLAProfileLookupItems" /></Reference></Criteria>');
