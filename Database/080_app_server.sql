-- What the application server (156 over BLL, hosted by 106) reads beyond the other files: the reports each user
-- group may not run (report security), which AppServer.Security reads for every user who isn't an administrator.
-- Callers: 122_DAL ReportSecurityDAL.

-- usergroup: 0 Administrator, 1 Operator, 2 Standard User, 3 Restricted User (098 User's group mapping).
CREATE TABLE zreportsecurity (
  usergroup INT NOT NULL,
  actionname VARCHAR(255) NOT NULL,
  derivedreportguid CHAR(36) NOT NULL,
  PRIMARY KEY (usergroup, derivedreportguid)
);

DELIMITER //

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
