-- What the application server (156 over BLL, hosted by 106) reads and writes beyond the other files: the reports each
-- user group may not run (report security), which AppServer.Security reads for every user who isn't an administrator,
-- and the audit log of changes made through it, and the collection runs users request of a backup server.
-- Callers: 122_DAL ReportSecurityDAL, AuditLogDAL, ServerDAL (RunUpdate, CheckServerConnectionStatus),
-- ScheduleGroupDAL (EnsureScheduleCommands), ServerScheduleDAL.

-- usergroup: 0 Administrator, 1 Operator, 2 Standard User, 3 Restricted User (098 User's group mapping).
CREATE TABLE zreportsecurity (
  usergroup INT NOT NULL,
  actionname VARCHAR(255) NOT NULL,
  derivedreportguid CHAR(36) NOT NULL,
  PRIMARY KEY (usergroup, derivedreportguid)
);

-- entitytype: Common.Enums.EAuditLogEntityType; actiontype: EAuditLogActionType. One row per change, the changed
-- columns in zauditlogchange.
CREATE TABLE zauditlog (
  auditlog_id INT AUTO_INCREMENT PRIMARY KEY,
  entitytype TINYINT UNSIGNED NOT NULL,
  entity_id INT NULL,
  actiontype TINYINT UNSIGNED NOT NULL,
  user_sid VARCHAR(255) NULL,
  dateadded DATETIME(3) NOT NULL DEFAULT CURRENT_TIMESTAMP(3)
);

CREATE TABLE zauditlogchange (
  auditlog_id INT NOT NULL,
  dbcolumnname VARCHAR(255) NULL,
  friendlycolumnname VARCHAR(255) NULL,
  value TEXT NULL,
  oldvalue TEXT NULL
);

-- Server groups and the group each backup server belongs to (none: "Unassigned"). Callers: 122_DAL ServerDAL,
-- ServerGroupDAL.
CREATE TABLE servergroup (
  servergroup_id INT AUTO_INCREMENT PRIMARY KEY,
  servergroupname VARCHAR(255) NOT NULL,
  servergroupdesc VARCHAR(1024) NULL
);

CREATE TABLE servertoservergroup (
  server_id INT NOT NULL PRIMARY KEY,
  servergroup_id INT NOT NULL
);

-- A collection run requested of a backup server; statuscode: Common.Enums.EStatusCode (3 Pending until the data
-- collection server takes it, 0 done).
CREATE TABLE zrequests (
  request_id INT AUTO_INCREMENT PRIMARY KEY,
  server_id INT NOT NULL,
  commandtype_id INT NOT NULL,
  username VARCHAR(255) NULL,
  fromdate DATETIME(3) NULL,
  todate DATETIME(3) NULL,
  timeout VARCHAR(20) NULL,
  statuscode TINYINT UNSIGNED NOT NULL DEFAULT 3,
  errormessagetext TEXT NULL,
  daterequested DATETIME(3) NOT NULL DEFAULT CURRENT_TIMESTAMP(3)
);

DELIMITER //

-- @changes: the table-valued parameter (dbColumnName, friendlyColumnName, value, oldValue).
CREATE PROCEDURE UmpAddAuditLogEntry(IN entityType TINYINT UNSIGNED, IN entityId INT, IN actionType TINYINT UNSIGNED, IN userSid VARCHAR(255))
BEGIN
  INSERT INTO zauditlog (entitytype, entity_id, actiontype, user_sid) VALUES (entityType, entityId, actionType, userSid);
  INSERT INTO zauditlogchange (auditlog_id, dbcolumnname, friendlycolumnname, value, oldvalue)
  SELECT LAST_INSERT_ID(), c1, c2, c3, c4 FROM `@changes`;
END //

CREATE PROCEDURE UmpGetDisallowedActionsByRole(IN p_usergroup INT)
BEGIN
  SELECT usergroup, actionname, derivedreportguid FROM zreportsecurity WHERE usergroup = p_usergroup;
END //

CREATE PROCEDURE UmpClearDisallowedReportsForRole(IN p_usergroup INT)
BEGIN
  DELETE FROM zreportsecurity WHERE usergroup = p_usergroup;
END //

CREATE PROCEDURE UmpSetDisallowedActionsByRole(IN p_usergroup INT, IN p_actionname VARCHAR(255), IN p_derivedreportguid CHAR(36))
BEGIN
  INSERT INTO zreportsecurity (usergroup, actionname, derivedreportguid) VALUES (p_usergroup, p_actionname, p_derivedreportguid)
  ON DUPLICATE KEY UPDATE actionname = p_actionname;
END //

-- errorcode: 0 queued (its id in request_id), 5 the server has that run still pending, 7 no such server or update type.
CREATE PROCEDURE UmpRunServerUpdate(IN p_server_id INT, IN p_username VARCHAR(255), IN p_commandtype VARCHAR(100), IN fromDate DATETIME(3),
                                    IN toDate DATETIME(3), IN p_timeout VARCHAR(20), OUT p_request_id INT, OUT errorcode INT)
BEGIN
  DECLARE v_commandtype_id INT DEFAULT NULL;
  SET p_request_id = 0;
  SET v_commandtype_id = (SELECT commandtype_id FROM zcommandtypes WHERE commandtype = p_commandtype);
  IF v_commandtype_id IS NULL OR NOT EXISTS (SELECT 1 FROM servers WHERE server_id = p_server_id AND serverstatus <> 'delete') THEN
    SET errorcode = 7;
  ELSEIF EXISTS (SELECT 1 FROM zrequests r WHERE r.server_id = p_server_id AND r.commandtype_id = v_commandtype_id AND r.statuscode IN (1, 3)) THEN
    SET errorcode = 5;
  ELSE
    INSERT INTO zrequests (server_id, commandtype_id, username, fromdate, todate, timeout)
    VALUES (p_server_id, v_commandtype_id, p_username, fromDate, toDate, p_timeout);
    SET p_request_id = LAST_INSERT_ID();
    SET errorcode = 0;
  END IF;
END //

-- Gives each server in the caller's #serverIds (server_id) a schedule row for every update type its product allows, as
-- the caller's #productCommands (product_id, commandtype) lists them; rows already there stay as they are.
CREATE PROCEDURE UmpEnsureScheduleCommands()
BEGIN
  INSERT IGNORE INTO zschedulecommand (server_id, commandtype_id)
  SELECT s.server_id, t.commandtype_id
  FROM `#serverIds` i
  JOIN servers s ON s.server_id = i.server_id
  JOIN `#productCommands` pc ON pc.product_id = s.product_id
  JOIN zcommandtypes t ON t.commandtype = pc.commandtype;
END //

-- The schedule rows of a server: all of them for an empty or missing command_type, else that update type's.
CREATE PROCEDURE UmpSelectServerSchedule(IN p_server_id INT, IN command_type VARCHAR(100))
BEGIN
  SELECT c.server_id, IFNULL(c.schedule_id, 0) AS schedule_id, c.scheduledyesno = 'Y' AS scheduledyesno, IFNULL(c.priority, 0) AS priority,
         t.commandtype, t.description_short
  FROM zschedulecommand c JOIN zcommandtypes t ON t.commandtype_id = c.commandtype_id
  WHERE c.server_id = p_server_id AND (IFNULL(command_type, '') = '' OR t.commandtype = command_type)
  ORDER BY t.commandtype;
END //

DELIMITER ;
