-- What the application server (156 over BLL 097 and DAL 122) reads and writes for the web API's (145) jobs beyond the
-- other files: the users' feedback prompts, their feedback and the help button clicks; remote data collectors (RDC)
-- added, renamed and switched on or off.
-- Re-runnable: each table and procedure is dropped first (the rows go with them).
-- Callers: 122_DAL ProductMetricsDAL/UserFeedbackDAL, DusDAL, RdcExchangedPackagesDAL, PackageDAL, DcfuExchangePackageDAL,
-- SupportTicketDAL.

-- ---- user feedback ----
-- The date after which a user may be asked for feedback again (UTC, as UserFeedbackBLL writes it); a user without a
-- row is not asked.
DROP TABLE IF EXISTS zuserfeedbackprompt;
CREATE TABLE zuserfeedbackprompt (
  user_sid VARCHAR(255) NOT NULL PRIMARY KEY,
  next_feedback_date DATETIME(3) NOT NULL
);

-- A user's score (and comment) given in the feedback dialog.
DROP TABLE IF EXISTS zuserfeedback;
CREATE TABLE zuserfeedback (
  userfeedback_id INT AUTO_INCREMENT PRIMARY KEY,
  user_sid VARCHAR(255) NOT NULL,
  score INT NOT NULL,
  feedback_time DATETIME(3) NOT NULL,
  additional TEXT NULL
);

-- A click on the "Help Me Improve This" button, with the report (page) it was on.
DROP TABLE IF EXISTS zhelpbuttonfeedback;
CREATE TABLE zhelpbuttonfeedback (
  helpbuttonfeedback_id INT AUTO_INCREMENT PRIMARY KEY,
  current_report VARCHAR(1024) NULL,
  click_time DATETIME(3) NOT NULL DEFAULT CURRENT_TIMESTAMP(3)
);

DROP PROCEDURE IF EXISTS UmpGetUserNextFeedbackDate;
DROP PROCEDURE IF EXISTS UmpUserDismissedFeedback;
DROP PROCEDURE IF EXISTS UmpAddUserFeedback;
DROP PROCEDURE IF EXISTS UmpAddHelpButtonFeedback;
DROP PROCEDURE IF EXISTS UmpAddRDC;
DROP PROCEDURE IF EXISTS UmpUpdateRDC;
DROP PROCEDURE IF EXISTS UmpToggleRDC;
DROP PROCEDURE IF EXISTS UmpPushChangeRdcsStatusNotification;
DROP PROCEDURE IF EXISTS GetLatestDcfuRdcPackage;
DROP PROCEDURE IF EXISTS GetRdcUpgradePackageList;
DROP PROCEDURE IF EXISTS UmpGetDcfuExchangePackagesList;
DROP FUNCTION IF EXISTS VersionKey;
DROP PROCEDURE IF EXISTS SaveSupportTicket;
DROP PROCEDURE IF EXISTS GetSupportTicketById;

-- ---- support tickets ----
-- A ticket a user writes for the product's support, and the support case made of it (number and link once made;
-- issue_status: Entities.SupportTicket.EnumIssueStatus).
DROP TABLE IF EXISTS zsupporttickets;
CREATE TABLE zsupporttickets (
  supportticket_id INT AUTO_INCREMENT PRIMARY KEY,
  supportticket_number VARCHAR(255) NULL,
  supportticket_link VARCHAR(1024) NULL,
  subject VARCHAR(1024) NULL,
  issue_type TINYINT UNSIGNED NOT NULL DEFAULT 0,
  issue_severity TINYINT UNSIGNED NOT NULL DEFAULT 0,
  issue_status TINYINT UNSIGNED NOT NULL DEFAULT 0,
  issue_datetime DATETIME(3) NULL,
  description LONGTEXT NULL,
  support_user_name VARCHAR(255) NULL,
  file_list LONGTEXT NULL,
  user_sid VARCHAR(255) NULL
);

-- ---- remote data collectors ----
-- An RDC's friendly name (DusDAL reads it with the host name), and when it last reported in (UTC; DusDAL counts it
-- stopped 15 seconds after).
ALTER TABLE zinstallations ADD COLUMN IF NOT EXISTS name VARCHAR(255) NULL,
                           ADD COLUMN IF NOT EXISTS lastpulsedatetime DATETIME(3) NULL;

DELIMITER //

CREATE PROCEDURE UmpGetUserNextFeedbackDate(IN p_user_sid VARCHAR(255))
BEGIN
  SELECT next_feedback_date FROM zuserfeedbackprompt WHERE user_sid = p_user_sid;
END //

CREATE PROCEDURE UmpUserDismissedFeedback(IN p_user_sid VARCHAR(255), IN p_next_feedback_date DATETIME(3))
BEGIN
  INSERT INTO zuserfeedbackprompt (user_sid, next_feedback_date) VALUES (p_user_sid, p_next_feedback_date)
  ON DUPLICATE KEY UPDATE next_feedback_date = p_next_feedback_date;
END //

CREATE PROCEDURE UmpAddUserFeedback(IN p_user_sid VARCHAR(255), IN p_score INT, IN p_feedback_time DATETIME(3),
                                    IN p_next_feedback_date DATETIME(3), IN p_additional TEXT)
BEGIN
  INSERT INTO zuserfeedback (user_sid, score, feedback_time, additional) VALUES (p_user_sid, p_score, p_feedback_time, p_additional);
  INSERT INTO zuserfeedbackprompt (user_sid, next_feedback_date) VALUES (p_user_sid, p_next_feedback_date)
  ON DUPLICATE KEY UPDATE next_feedback_date = p_next_feedback_date;
END //

CREATE PROCEDURE UmpAddHelpButtonFeedback(IN p_current_report VARCHAR(1024))
BEGIN
  INSERT INTO zhelpbuttonfeedback (current_report) VALUES (p_current_report);
END //

-- errorcode (Common.Enums.EDBResult): 0 added (its id in hostnode_id), 5 an installation of that host name exists.
CREATE PROCEDURE UmpAddRDC(OUT p_hostnode_id INT, IN p_hostName VARCHAR(255), IN p_name VARCHAR(255), IN p_installation_guid CHAR(36),
                           IN p_dusStatus VARCHAR(30), IN p_isrdc_hostnode BOOLEAN, IN p_rdc_secret VARCHAR(4000), OUT errorcode INT)
BEGIN
  SET p_hostnode_id = 0;
  IF EXISTS (SELECT 1 FROM zinstallations WHERE hostname = p_hostName) THEN
    SET errorcode = 5;
  ELSE
    INSERT INTO zinstallations (hostname, name, installation_guid, dusstatus, isrdc_hostnode, rdc_secret, is_enabled)
    VALUES (p_hostName, p_name, p_installation_guid, IFNULL(p_dusStatus, 'enabled'), IFNULL(p_isrdc_hostnode, 1), p_rdc_secret, 1);
    SET p_hostnode_id = LAST_INSERT_ID();
    SET errorcode = 0;
  END IF;
END //

-- errorcode: 0 updated, 7 no such installation, 5 another installation has that host name.
CREATE PROCEDURE UmpUpdateRDC(IN p_hostnode_id INT, IN p_hostName VARCHAR(255), IN p_name VARCHAR(255), IN p_rdc_secret VARCHAR(4000),
                              IN p_isrdc_hostnode BOOLEAN, OUT errorcode INT)
BEGIN
  IF NOT EXISTS (SELECT 1 FROM zinstallations WHERE hostnode_id = p_hostnode_id) THEN
    SET errorcode = 7;
  ELSEIF EXISTS (SELECT 1 FROM zinstallations WHERE hostname = p_hostName AND hostnode_id <> p_hostnode_id) THEN
    SET errorcode = 5;
  ELSE
    UPDATE zinstallations SET hostname = p_hostName, name = p_name, rdc_secret = p_rdc_secret,
                              isrdc_hostnode = IFNULL(p_isrdc_hostnode, isrdc_hostnode)
    WHERE hostnode_id = p_hostnode_id;
    SET errorcode = 0;
  END IF;
END //

-- The installations whose ids the table-valued parameter @hostnode_ids holds are switched on or off; errorcode 0.
CREATE PROCEDURE UmpToggleRDC(IN p_enable BOOLEAN, OUT errorcode INT)
BEGIN
  UPDATE zinstallations SET is_enabled = p_enable WHERE hostnode_id IN (SELECT c1 FROM `@hostnode_ids`);
  SET errorcode = 0;
END //

-- Tells an RDC that collectors were switched on or off (actionType: Common.Enums.ERemoteDcsActionType, 0 disable,
-- 1 enable): a pending exchange with no package file, its notification in dusnotification, which the RDC picks up
-- with its packages; audited as a change of the installation (entity type 14, action 3). errorcode 7: no such RDC.
CREATE PROCEDURE UmpPushChangeRdcsStatusNotification(IN p_destinationHostNodeId INT, IN p_actionType INT, IN p_userSid VARCHAR(255),
                                                     INOUT errorcode INT)
BEGIN
  IF NOT EXISTS (SELECT 1 FROM zinstallations WHERE hostnode_id = p_destinationHostNodeId AND isrdc_hostnode = 1) THEN
    SET errorcode = 7;
  ELSE
    INSERT INTO zrdcfx_exchanged_packages (package_id, destination_hostnode_id, filename, status, dusnotification)
    VALUES (NULL, p_destinationHostNodeId, '', 0, p_actionType);
    INSERT INTO zauditlog (entitytype, entity_id, actiontype, user_sid) VALUES (14, p_destinationHostNodeId, 3, p_userSid);
    SET errorcode = 0;
  END IF;
END //

-- Adds a ticket (supportticket_id NULL or 0; its id comes back in supportticket_id) or updates it.
CREATE PROCEDURE SaveSupportTicket(INOUT p_supportticket_id INT, IN p_supportTicketNumber VARCHAR(255), IN p_supportTicketLink VARCHAR(1024),
                                   IN p_subject VARCHAR(1024), IN p_issueType TINYINT UNSIGNED, IN p_issueSeverity TINYINT UNSIGNED,
                                   IN p_issueStatus TINYINT UNSIGNED, IN p_issueDateTime DATETIME(3), IN p_description LONGTEXT,
                                   IN p_supportUserName VARCHAR(255), IN p_fileList LONGTEXT, IN p_userSid VARCHAR(255))
BEGIN
  IF IFNULL(p_supportticket_id, 0) = 0 THEN
    INSERT INTO zsupporttickets (supportticket_number, supportticket_link, subject, issue_type, issue_severity, issue_status, issue_datetime,
                                 description, support_user_name, file_list, user_sid)
    VALUES (p_supportTicketNumber, p_supportTicketLink, p_subject, IFNULL(p_issueType, 0), IFNULL(p_issueSeverity, 0), IFNULL(p_issueStatus, 0),
            p_issueDateTime, p_description, p_supportUserName, p_fileList, p_userSid);
    SET p_supportticket_id = LAST_INSERT_ID();
  ELSE
    UPDATE zsupporttickets t SET t.supportticket_number = p_supportTicketNumber, t.supportticket_link = p_supportTicketLink, t.subject = p_subject,
           t.issue_type = IFNULL(p_issueType, 0), t.issue_severity = IFNULL(p_issueSeverity, 0), t.issue_status = IFNULL(p_issueStatus, 0),
           t.issue_datetime = p_issueDateTime, t.description = p_description, t.support_user_name = p_supportUserName,
           t.file_list = p_fileList, t.user_sid = p_userSid
    WHERE t.supportticket_id = p_supportticket_id;
  END IF;
END //

CREATE PROCEDURE GetSupportTicketById(IN p_supportTicketId INT)
BEGIN
  SELECT supportticket_id, supportticket_number, supportticket_link, subject, issue_type, issue_severity, issue_status, issue_datetime,
         description, support_user_name, file_list, user_sid
  FROM zsupporttickets WHERE supportticket_id = p_supportTicketId;
END //

-- ---- data collector full upgrade (DCFU) packages ----
-- A version (enum_build, e.g. 6.2.10.1) as a key that sorts as the version does: four numbers of six digits.
CREATE FUNCTION VersionKey(v VARCHAR(255)) RETURNS VARCHAR(24) DETERMINISTIC
RETURN CONCAT(LPAD(SUBSTRING_INDEX(v, '.', 1) + 0, 6, '0'),
              LPAD(IF(v LIKE '%.%', SUBSTRING_INDEX(SUBSTRING_INDEX(v, '.', 2), '.', -1), '0') + 0, 6, '0'),
              LPAD(IF(v LIKE '%.%.%', SUBSTRING_INDEX(SUBSTRING_INDEX(v, '.', 3), '.', -1), '0') + 0, 6, '0'),
              LPAD(IF(v LIKE '%.%.%.%', SUBSTRING_INDEX(SUBSTRING_INDEX(v, '.', 4), '.', -1), '0') + 0, 6, '0')) //

-- The DCFU packages an RDC can be upgraded with (available, not deprecated), newest version first.
CREATE PROCEDURE GetRdcUpgradePackageList()
BEGIN
  SELECT package_id, type, enum_build, filepath, description, available, product_id
  FROM zrdcfx_packages WHERE type = 'DCFU' AND available = 1 AND deprecated = 0
  ORDER BY VersionKey(enum_build) DESC, package_id DESC;
END //

-- The newest of them.
CREATE PROCEDURE GetLatestDcfuRdcPackage()
BEGIN
  SELECT package_id, type, enum_build, filepath, description, available, product_id
  FROM zrdcfx_packages WHERE type = 'DCFU' AND available = 1 AND deprecated = 0
  ORDER BY VersionKey(enum_build) DESC, package_id DESC LIMIT 1;
END //

-- The DCFU packages sent to RDCs, newest first: to which RDC, which version, where it stands (the exchange's status:
-- 0 pending, 1 in progress, else done) and the package's last history message.
CREATE PROCEDURE UmpGetDcfuExchangePackagesList()
BEGIN
  SELECT zi.name AS RdcFriendlyName, zi.hostname AS RdcName, p.type AS PackageType,
         CASE ep.status WHEN 0 THEN 'Pending' WHEN 1 THEN 'In Progress' ELSE 'Done' END AS Status,
         p.enum_build AS PackageVersion, IFNULL(ep.lastupdate_utcdatetime, ep.created_utcdatetime) AS UpdateDate,
         (SELECT h.message FROM zrdcfx_packages_history h WHERE h.package_id = p.package_id ORDER BY h.history_id DESC LIMIT 1) AS LastMessage
  FROM zrdcfx_exchanged_packages ep
  JOIN zrdcfx_packages p ON p.package_id = ep.package_id
  JOIN zinstallations zi ON zi.hostnode_id = ep.destination_hostnode_id
  WHERE p.type = 'DCFU'
  ORDER BY UpdateDate DESC, ep.exchanged_package_id DESC;
END //

DELIMITER ;
