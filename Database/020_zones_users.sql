-- Zone types, zones, web users and the zones each user is assigned to.
-- Callers: 122_DAL ZoneTypeDAL, ZoneDAL, UserDAL; 074 installer (UmpAddWebUser).
-- A zone's full name is its type's name, then the names of its ancestors and its own, joined by '\'
-- (e.g. Location\Europe\Paris): the UI splits it so.

CREATE TABLE zonetypes (
  zonetype_id INT AUTO_INCREMENT PRIMARY KEY,
  zonetypename VARCHAR(255) NOT NULL,
  zonetypedesc VARCHAR(1024) NULL,
  maxdepth INT NOT NULL DEFAULT 0,
  cardinality INT NOT NULL DEFAULT 0,
  zonetypeimage LONGBLOB NULL,
  UNIQUE KEY ux_zonetypes_name (zonetypename)
);

CREATE TABLE zones (
  zone_id INT AUTO_INCREMENT PRIMARY KEY,
  zonename VARCHAR(255) NOT NULL,
  zonedesc VARCHAR(1024) NULL,
  fqzonename VARCHAR(1024) NOT NULL,
  zonetype_id INT NOT NULL,
  zoneparent_id INT NULL,
  success_threshold INT NULL,
  KEY ix_zones_parent (zonetype_id, zoneparent_id)
);

-- Web (domain) users; a deleted user stays as history.
CREATE TABLE zwebusers (
  user_id INT AUTO_INCREMENT PRIMARY KEY,
  sid VARCHAR(255) NOT NULL,
  username VARCHAR(255) NULL,
  groupname VARCHAR(255) NULL,
  useremail VARCHAR(255) NULL,
  usergroup_id INT NULL,
  lastaccessedreport_guid CHAR(36) NULL,
  darkmode BOOLEAN NULL,
  isdeleted BOOLEAN NOT NULL DEFAULT 0,
  dateadded DATETIME(3) NOT NULL DEFAULT CURRENT_TIMESTAMP(3),
  UNIQUE KEY ux_zwebusers_sid (sid)
);

-- assignment_type: Common.Enums.EUserZoneAssignmentType.
CREATE TABLE zwebuserzone (
  user_id INT NOT NULL,
  zone_id INT NOT NULL,
  assignment_type INT NOT NULL,
  PRIMARY KEY (user_id, zone_id, assignment_type)
);

-- Zones as ZoneEntity reads them.
CREATE VIEW v_zones AS
  SELECT z.zone_id, z.zonename, z.zonedesc, z.fqzonename, z.zonetype_id, z.zoneparent_id, z.success_threshold,
         (SELECT COUNT(*) FROM zones c WHERE c.zoneparent_id = z.zone_id) AS childnodecount
  FROM zones z;

DELIMITER //

-- ---- zone types ----

CREATE PROCEDURE UmpGetZoneTypes()
BEGIN
  SELECT t.zonetype_id, t.maxdepth, t.cardinality, t.zonetypename, t.zonetypedesc,
         (SELECT COUNT(*) FROM zones z WHERE z.zonetype_id = t.zonetype_id AND z.zoneparent_id IS NULL) AS childrenCount
  FROM zonetypes t ORDER BY t.zonetypename;
END //

CREATE PROCEDURE UmpGetZoneTypeById(IN p_Id INT)
BEGIN
  SELECT t.zonetype_id, t.maxdepth, t.cardinality, t.zonetypename, t.zonetypedesc,
         (SELECT COUNT(*) FROM zones z WHERE z.zonetype_id = t.zonetype_id AND z.zoneparent_id IS NULL) AS childrenCount
  FROM zonetypes t WHERE t.zonetype_id = p_Id;
END //

CREATE PROCEDURE UmpGetZoneTypeByName(IN p_name VARCHAR(255))
BEGIN
  SELECT t.zonetype_id, t.maxdepth, t.cardinality, t.zonetypename, t.zonetypedesc,
         (SELECT COUNT(*) FROM zones z WHERE z.zonetype_id = t.zonetype_id AND z.zoneparent_id IS NULL) AS childrenCount
  FROM zonetypes t WHERE t.zonetypename = p_name;
END //

CREATE PROCEDURE UmpAddZoneType(OUT p_zonetype_id INT, IN p_maxdepth INT, IN p_cardinality INT, IN p_zonetypename VARCHAR(255),
                                IN p_zonetypedesc VARCHAR(1024), IN p_zonetypeimage LONGBLOB, IN userSid VARCHAR(255))
BEGIN
  INSERT INTO zonetypes (zonetypename, zonetypedesc, maxdepth, cardinality, zonetypeimage)
  VALUES (p_zonetypename, p_zonetypedesc, IFNULL(p_maxdepth, 0), IFNULL(p_cardinality, 0), p_zonetypeimage);
  SET p_zonetype_id = LAST_INSERT_ID();
END //

-- Renaming a type renames the first part of its zones' full names.
CREATE PROCEDURE UmpUpdateZoneType(IN p_zonetype_id INT, IN p_zonetypename VARCHAR(255), IN p_zonetypedesc VARCHAR(1024),
                                   IN p_cardinality VARCHAR(20), IN username VARCHAR(255))
BEGIN
  DECLARE oldname VARCHAR(255);
  SELECT zonetypename INTO oldname FROM zonetypes WHERE zonetype_id = p_zonetype_id;
  UPDATE zonetypes SET zonetypename = p_zonetypename, zonetypedesc = p_zonetypedesc, cardinality = IFNULL(p_cardinality, cardinality)
  WHERE zonetype_id = p_zonetype_id;
  UPDATE zones SET fqzonename = CONCAT(p_zonetypename, SUBSTRING(fqzonename, CHAR_LENGTH(oldname) + 1))
  WHERE zonetype_id = p_zonetype_id;
END //

-- Deletes the type with its zones and their assignments.
CREATE PROCEDURE UmpDeleteZoneType(IN p_zoneType_id INT, IN userSid VARCHAR(255))
BEGIN
  DELETE FROM zwebuserzone WHERE zone_id IN (SELECT zone_id FROM zones WHERE zonetype_id = p_zoneType_id);
  DELETE FROM backupserverzone WHERE zonetype_id = p_zoneType_id;
  DELETE FROM zones WHERE zonetype_id = p_zoneType_id;
  DELETE FROM zonetypes WHERE zonetype_id = p_zoneType_id;
END //

-- ---- zones ----

-- error_code: 0 added, 7 no such type or parent (or a parent of another type), 5 a sibling has the name.
CREATE PROCEDURE UmpAddZone(OUT p_zone_id INT, IN p_zonename VARCHAR(255), IN p_zonedesc VARCHAR(1024), IN p_zonetype_id INT,
                            IN p_zoneparent_id INT, IN userSid VARCHAR(255), OUT error_code INT)
BEGIN
  DECLARE prefix VARCHAR(1024) DEFAULT NULL;
  SET p_zone_id = 0;
  IF p_zoneparent_id IS NULL THEN
    SELECT zonetypename INTO prefix FROM zonetypes WHERE zonetype_id = p_zonetype_id;
  ELSE
    SELECT fqzonename INTO prefix FROM zones WHERE zone_id = p_zoneparent_id AND zonetype_id = p_zonetype_id;
  END IF;
  IF prefix IS NULL THEN
    SET error_code = 7;
  ELSEIF EXISTS (SELECT 1 FROM zones WHERE zonetype_id = p_zonetype_id AND zoneparent_id <=> p_zoneparent_id AND zonename = p_zonename) THEN
    SET error_code = 5;
  ELSE
    INSERT INTO zones (zonename, zonedesc, fqzonename, zonetype_id, zoneparent_id)
    VALUES (p_zonename, p_zonedesc, CONCAT(prefix, '\\', p_zonename), p_zonetype_id, p_zoneparent_id);
    SET p_zone_id = LAST_INSERT_ID();
    SET error_code = 0;
  END IF;
END //

-- Renames a zone; its descendants' full names follow.
CREATE PROCEDURE UmpEditZone(IN p_zone_id INT, IN p_zonename VARCHAR(255), IN p_zonedesc VARCHAR(1024), IN p_fqname VARCHAR(1024), IN userSid VARCHAR(255))
BEGIN
  DECLARE oldfq VARCHAR(1024);
  SELECT fqzonename INTO oldfq FROM zones WHERE zone_id = p_zone_id;
  UPDATE zones SET zonename = p_zonename, zonedesc = p_zonedesc, fqzonename = p_fqname WHERE zone_id = p_zone_id;
  UPDATE zones SET fqzonename = CONCAT(p_fqname, SUBSTRING(fqzonename, CHAR_LENGTH(oldfq) + 1))
  WHERE zonetype_id = (SELECT zonetype_id FROM zones WHERE zone_id = p_zone_id)
    AND LEFT(fqzonename, CHAR_LENGTH(oldfq) + 1) = CONCAT(oldfq, '\\');
END //

-- Deletes a zone with its descendants and their assignments.
CREATE PROCEDURE UmpDeleteZone(IN p_zone_id INT, IN userSid VARCHAR(255))
BEGIN
  DECLARE fq VARCHAR(1024);
  DECLARE typeid INT;
  SELECT fqzonename, zonetype_id INTO fq, typeid FROM zones WHERE zone_id = p_zone_id;
  CREATE OR REPLACE TEMPORARY TABLE deletedzones AS
    SELECT zone_id FROM zones
    WHERE zone_id = p_zone_id OR (zonetype_id = typeid AND LEFT(fqzonename, CHAR_LENGTH(fq) + 1) = CONCAT(fq, '\\'));
  DELETE FROM zwebuserzone WHERE zone_id IN (SELECT zone_id FROM deletedzones);
  DELETE FROM backupserverzone WHERE zone_id IN (SELECT zone_id FROM deletedzones);
  DELETE FROM zones WHERE zone_id IN (SELECT zone_id FROM deletedzones);
  DROP TEMPORARY TABLE deletedzones;
END //

CREATE PROCEDURE UmpGetZoneById(IN zoneId INT)
BEGIN
  SELECT * FROM v_zones WHERE zone_id = zoneId;
END //

CREATE PROCEDURE UmpGetZoneByName(IN p_fqZoneName VARCHAR(1024))
BEGIN
  SELECT * FROM v_zones WHERE fqzonename = p_fqZoneName;
END //

-- The zones of a type: its top zones only, or all of them.
CREATE PROCEDURE UmpGetZonesByZoneType(IN zoneTypeId INT, IN immediateChildrenOnly BOOLEAN)
BEGIN
  SELECT * FROM v_zones
  WHERE zonetype_id = zoneTypeId AND (NOT immediateChildrenOnly OR zoneparent_id IS NULL)
  ORDER BY fqzonename;
END //

-- The children of a zone; with no parent, the top zones of every type.
CREATE PROCEDURE UmpGetZonesByParentId(IN parentZoneId INT)
BEGIN
  SELECT * FROM v_zones WHERE zoneparent_id <=> parentZoneId ORDER BY fqzonename;
END //

-- filter is a T-SQL LIKE pattern as ZoneBLL makes it ([%], [_] and [[] for literal %, _ and [).
CREATE PROCEDURE UmpSearchZones(IN filter VARCHAR(1024), IN zoneTypeID INT)
BEGIN
  SELECT * FROM v_zones
  WHERE zonetype_id = zoneTypeID
    AND zonename LIKE REPLACE(REPLACE(REPLACE(REPLACE(REPLACE(filter, '\\', '\\\\'), '[%]', '\\%'), '[_]', '\\_'), '[[]', '['), '[]]', ']')
  ORDER BY fqzonename;
END //

-- The zones assigned to a web user, with how each is assigned.
CREATE PROCEDURE UmpGetZonesByUserSid(IN p_sid VARCHAR(255))
BEGIN
  SELECT z.*, uz.assignment_type AS UserZoneAssignmentType
  FROM zwebusers u JOIN zwebuserzone uz ON uz.user_id = u.user_id JOIN v_zones z ON z.zone_id = uz.zone_id
  WHERE u.sid = p_sid AND u.isdeleted = 0
  ORDER BY z.fqzonename;
END //

CREATE PROCEDURE GetZonesBySid(IN UserSid VARCHAR(255))
BEGIN
  SELECT DISTINCT uz.zone_id
  FROM zwebusers u JOIN zwebuserzone uz ON uz.user_id = u.user_id
  WHERE u.sid = UserSid AND u.isdeleted = 0;
END //

-- ---- web users ----

-- Adds a user, or updates the one with that SID (a deleted one comes back); optional values left out
-- keep what the user had.
CREATE PROCEDURE UmpAddWebUser(IN p_sid VARCHAR(255), IN p_username VARCHAR(255), IN p_groupname VARCHAR(255), IN p_useremail VARCHAR(255),
                               IN p_lastaccessedreport_guid CHAR(36), IN p_usergroup_id INT, IN p_darkmode BOOLEAN)
BEGIN
  INSERT INTO zwebusers (sid, username, groupname, useremail, lastaccessedreport_guid, usergroup_id, darkmode)
  VALUES (p_sid, p_username, p_groupname, p_useremail, p_lastaccessedreport_guid, p_usergroup_id, p_darkmode)
  ON DUPLICATE KEY UPDATE username = p_username, groupname = p_groupname, isdeleted = 0,
    useremail = IFNULL(p_useremail, useremail),
    lastaccessedreport_guid = IFNULL(p_lastaccessedreport_guid, lastaccessedreport_guid),
    usergroup_id = IFNULL(p_usergroup_id, usergroup_id),
    darkmode = IFNULL(p_darkmode, darkmode);
END //

CREATE PROCEDURE UmpGetWebUserBySid(IN p_sid VARCHAR(255))
BEGIN
  SELECT user_id, sid, username, useremail, groupname, usergroup_id, lastaccessedreport_guid, darkmode
  FROM zwebusers WHERE sid = p_sid AND isdeleted = 0;
END //

-- Deleted users too.
CREATE PROCEDURE UmpGetHistoricWebUserBySid(IN p_sid VARCHAR(255))
BEGIN
  SELECT user_id, sid, username, useremail, groupname, usergroup_id, lastaccessedreport_guid, darkmode
  FROM zwebusers WHERE sid = p_sid;
END //

CREATE PROCEDURE UmpGetWebUserList()
BEGIN
  SELECT user_id, sid, username, useremail, groupname, usergroup_id, lastaccessedreport_guid, darkmode
  FROM zwebusers WHERE isdeleted = 0 ORDER BY username;
END //

-- Marks the user deleted and drops its zone assignments.
CREATE PROCEDURE UmpDeleteWebUser(IN p_sid VARCHAR(255))
BEGIN
  DELETE uz FROM zwebuserzone uz JOIN zwebusers u ON u.user_id = uz.user_id WHERE u.sid = p_sid;
  UPDATE zwebusers SET isdeleted = 1 WHERE sid = p_sid;
END //

CREATE PROCEDURE UmpUpdateUserLastAccessedReportGuid(IN p_sid VARCHAR(255), IN lastAccessedReportGuid CHAR(36))
BEGIN
  UPDATE zwebusers SET lastaccessedreport_guid = lastAccessedReportGuid WHERE sid = p_sid;
END //

-- The local system account (S-1-5-18) as an administrator, under the DOMAIN\user name the server finds users by.
CREATE PROCEDURE WebUserEnsureUserSystemAsAdministrator()
BEGIN
  IF NOT EXISTS (SELECT 1 FROM zwebusers WHERE sid = 'S-1-5-18' AND isdeleted = 0) THEN
    CALL UmpAddWebUser('S-1-5-18', 'NT AUTHORITY\\SYSTEM', 'Administrator', NULL, NULL, NULL, NULL);
  END IF;
END //

CREATE PROCEDURE UmpRemoveUserZoneAssignment(IN p_sid VARCHAR(255))
BEGIN
  DELETE uz FROM zwebuserzone uz JOIN zwebusers u ON u.user_id = uz.user_id WHERE u.sid = p_sid;
END //

-- zone_ids: <Zones><Zone>3</Zone><Zone>7</Zone></Zones>, as UserDAL writes it.
CREATE PROCEDURE UmpAddUserZoneAssignment(IN p_sid VARCHAR(255), IN zone_ids LONGTEXT, IN p_assignment_type INT)
BEGIN
  DECLARE uid INT;
  DECLARE n INT;
  DECLARE i INT DEFAULT 1;
  SELECT user_id INTO uid FROM zwebusers WHERE sid = p_sid AND isdeleted = 0;
  IF uid IS NULL THEN
    SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = 'No such user.';
  END IF;
  SET n = ExtractValue(zone_ids, 'count(/Zones/Zone)');
  WHILE i <= n DO
    INSERT IGNORE INTO zwebuserzone (user_id, zone_id, assignment_type)
      SELECT uid, zone_id, p_assignment_type FROM zones WHERE zone_id = ExtractValue(zone_ids, CONCAT('/Zones/Zone[', i, ']'));
    SET i = i + 1;
  END WHILE;
END //

DELIMITER ;
