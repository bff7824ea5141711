-- What the application server (156 over BLL, hosted by 106) reads and writes beyond the other files: the reports each
-- user group may not run (report security), which AppServer.Security reads for every user who isn't an administrator,
-- and the audit log of changes made through it, and the collection runs users request of a backup server.
-- Callers: 122_DAL ReportSecurityDAL, AuditLogDAL, ServerDAL (RunUpdate, CheckServerConnectionStatus),
-- ScheduleGroupDAL (EnsureScheduleCommands), ServerScheduleDAL, RuleGroupDAL, RuleDAL.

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

-- Rule groups and the rules in them, each group and each rule within its group ranked by its evaluation order (1, 2,
-- ...); a rule's client search pattern picks the clients it puts in its zones. Callers: 122_DAL RuleGroupDAL, RuleDAL.
CREATE TABLE zrulegroup (
  group_id INT AUTO_INCREMENT PRIMARY KEY,
  groupname VARCHAR(255) NOT NULL,
  group_evaluationorder INT NOT NULL
);

CREATE TABLE zrule (
  rule_id INT AUTO_INCREMENT PRIMARY KEY,
  group_id INT NOT NULL,
  evaluationorder INT NOT NULL,
  rulename VARCHAR(255) NOT NULL,
  spclientsearchpattern TEXT NULL,
  querycriteriaset_id INT NOT NULL DEFAULT 0,
  owner_id INT NULL,
  pricelist_id INT NULL,
  slaprofile_id INT NULL,
  timezone_id INT NULL,
  search_filter TEXT NULL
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
  hostnode_id INT NULL,
  snapshotfile VARCHAR(1000) NULL,
  parent_request_id INT NULL,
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
CREATE PROCEDURE UmpRunServerUpdate(IN p_server_id INT, IN p_username VARCHAR(255), IN p_commandtype VARCHAR(100), IN p_fromDate DATETIME(3),
                                    IN p_toDate DATETIME(3), IN p_timeout VARCHAR(20), IN p_hostnode_id INT, IN p_snapshotfile VARCHAR(1000),
                                    IN p_parent_request_id INT, OUT p_request_id INT, OUT errorcode INT)
BEGIN
  DECLARE v_commandtype_id INT DEFAULT NULL;
  SET p_request_id = 0;
  SET v_commandtype_id = (SELECT commandtype_id FROM zcommandtypes WHERE commandtype = p_commandtype);
  IF v_commandtype_id IS NULL OR NOT EXISTS (SELECT 1 FROM servers WHERE server_id = p_server_id AND serverstatus <> 'delete') THEN
    SET errorcode = 7;
  ELSEIF EXISTS (SELECT 1 FROM zrequests r WHERE r.server_id = p_server_id AND r.commandtype_id = v_commandtype_id AND r.statuscode IN (1, 3)) THEN
    SET errorcode = 5;
  ELSE
    INSERT INTO zrequests (server_id, commandtype_id, username, fromdate, todate, timeout, hostnode_id, snapshotfile, parent_request_id)
    VALUES (p_server_id, v_commandtype_id, p_username, p_fromDate, p_toDate, p_timeout, p_hostnode_id, p_snapshotfile, p_parent_request_id);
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

-- errorcode: 0 added (its id in groupId), 5 a group of that name exists.
CREATE PROCEDURE UmpAddRuleGroup(IN p_groupName VARCHAR(255), OUT groupId INT, OUT errorcode INT)
BEGIN
  SET groupId = 0;
  IF EXISTS (SELECT 1 FROM zrulegroup WHERE groupname = p_groupName) THEN
    SET errorcode = 5;
  ELSE
    INSERT INTO zrulegroup (groupname, group_evaluationorder)
    SELECT p_groupName, IFNULL(MAX(group_evaluationorder), 0) + 1 FROM zrulegroup;
    SET groupId = LAST_INSERT_ID();
    SET errorcode = 0;
  END IF;
END //

CREATE PROCEDURE UmpGetRuleGroups()
BEGIN
  SELECT group_id, groupname, group_evaluationorder FROM zrulegroup ORDER BY group_evaluationorder;
END //

CREATE PROCEDURE UmpGetRuleGroupById(IN groupId INT)
BEGIN
  SELECT group_id, groupname, group_evaluationorder FROM zrulegroup WHERE group_id = groupId;
END //

-- errorcode: 0 added last in its group (its id in ruleID), 5 the group has a rule of that name, 7 no such group.
CREATE PROCEDURE UmpAddRule(IN p_ruleName VARCHAR(255), IN spClient TEXT, IN qcsID INT, IN ownerID INT, IN pricelistID INT,
                            IN slaprofileID INT, IN groupID INT, IN timezoneID INT, IN searchFilter TEXT, OUT ruleID INT, OUT errorcode INT)
BEGIN
  SET ruleID = 0;
  IF NOT EXISTS (SELECT 1 FROM zrulegroup WHERE group_id = groupID) THEN
    SET errorcode = 7;
  ELSEIF EXISTS (SELECT 1 FROM zrule WHERE group_id = groupID AND rulename = p_ruleName) THEN
    SET errorcode = 5;
  ELSE
    INSERT INTO zrule (group_id, evaluationorder, rulename, spclientsearchpattern, querycriteriaset_id, owner_id, pricelist_id, slaprofile_id,
                       timezone_id, search_filter)
    SELECT groupID, IFNULL(MAX(evaluationorder), 0) + 1, p_ruleName, spClient, IFNULL(qcsID, 0), ownerID, pricelistID, slaprofileID,
           timezoneID, searchFilter
    FROM zrule WHERE group_id = groupID;
    SET ruleID = LAST_INSERT_ID();
    SET errorcode = 0;
  END IF;
END //

-- errorcode: 0 saved, 5 another rule of the group has that name, 7 no such rule.
CREATE PROCEDURE UmpUpdateRule(IN ruleID INT, IN evalOrder INT, IN p_ruleName VARCHAR(255), IN spClient TEXT, IN qcsID INT, IN ownerID INT,
                               IN pricelistID INT, IN slaprofileID INT, IN groupID INT, IN timezoneID INT, IN searchFilter TEXT, OUT errorcode INT)
BEGIN
  IF NOT EXISTS (SELECT 1 FROM zrule WHERE rule_id = ruleID) THEN
    SET errorcode = 7;
  ELSEIF EXISTS (SELECT 1 FROM zrule WHERE group_id = groupID AND rulename = p_ruleName AND rule_id <> ruleID) THEN
    SET errorcode = 5;
  ELSE
    UPDATE zrule SET evaluationorder = evalOrder, rulename = p_ruleName, spclientsearchpattern = spClient, querycriteriaset_id = IFNULL(qcsID, 0),
           owner_id = ownerID, pricelist_id = pricelistID, slaprofile_id = slaprofileID, group_id = groupID, timezone_id = timezoneID,
           search_filter = searchFilter
    WHERE rule_id = ruleID;
    SET errorcode = 0;
  END IF;
END //

-- groupId: the group the rule was in, which the caller reranks.
CREATE PROCEDURE UmpDeleteRule(IN ruleId INT, OUT groupId INT)
BEGIN
  SET groupId = (SELECT group_id FROM zrule WHERE rule_id = ruleId);
  DELETE FROM zrule WHERE rule_id = ruleId;
END //

CREATE PROCEDURE UmpRerankRulesInGroup(IN groupId INT)
BEGIN
  SET @rank = 0;
  UPDATE zrule SET evaluationorder = (@rank := @rank + 1) WHERE group_id = groupId ORDER BY evaluationorder, rule_id;
END //

CREATE PROCEDURE UmpGetRuleById(IN ruleId INT)
BEGIN
  SELECT rule_id, evaluationorder, rulename, spclientsearchpattern, querycriteriaset_id, owner_id, pricelist_id, slaprofile_id, timezone_id,
         group_id, search_filter
  FROM zrule WHERE rule_id = ruleId;
END //

CREATE PROCEDURE UmpGetRulesByGroupId(IN groupId INT)
BEGIN
  SELECT rule_id, evaluationorder, rulename, spclientsearchpattern, querycriteriaset_id, owner_id, pricelist_id, slaprofile_id, timezone_id,
         group_id, search_filter
  FROM zrule WHERE group_id = groupId ORDER BY evaluationorder;
END //

DELIMITER ;
