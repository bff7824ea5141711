-- What the application server (156 over BLL, hosted by 106) reads and writes beyond the other files: the reports each
-- user group may not run (report security), which AppServer.Security reads for every user who isn't an administrator,
-- and the audit log of changes made through it. Callers: 122_DAL ReportSecurityDAL, AuditLogDAL.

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

DELIMITER ;
