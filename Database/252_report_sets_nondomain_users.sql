-- The Java report viewer's (Obladex) users, roles, report sets and report security, as the application server reaches
-- them: non-domain users (zuser: signed in by name and password, not from the directory) with their roles and zones;
-- roles (zroles, 160) hold report sets (zreportsets, 160), which hold saved reports (zrfx_savedreport, "V20") and the
-- report generator's custom reports (zcustomreports, 145: the "V5.4" saved reports, whose qualifier, description,
-- SQL, date range and time zone they carry); the report types restricted users may run follow from the report sets
-- roles hold (zreportsecurity, 080). Re-runnable. Callers: 122_DAL ZUserDAL, ZRoleDAL, ZReportSetDAL, ReportSetDAL,
-- SavedReportDAL, V54SavedReportDAL, ReportSecurityDAL, ZoneDAL (097 ZUserBLL, ZRoleBLL, ZReportSetBLL, UIMetadataBLL).
-- A list of ids comes as a table-valued parameter (one column, c1); error_code 0 done, 6 the name is taken, -1 none
-- of the ids was found.

CREATE TABLE IF NOT EXISTS zuser (
  user_id INT AUTO_INCREMENT PRIMARY KEY,
  username VARCHAR(255) NOT NULL UNIQUE,
  password VARCHAR(1024) NULL,
  encryptionversion INT NULL,
  defclientname VARCHAR(255) NULL,
  emailaddress VARCHAR(1024) NULL,
  authenticationtype VARCHAR(50) NULL,
  lastlogintime DATETIME(3) NULL
);

CREATE TABLE IF NOT EXISTS zuserrole (
  user_id INT NOT NULL,
  role_id INT NOT NULL,
  PRIMARY KEY (user_id, role_id)
);

CREATE TABLE IF NOT EXISTS zuserzone (
  user_id INT NOT NULL,
  zone_id INT NOT NULL,
  PRIMARY KEY (user_id, zone_id)
);

CREATE TABLE IF NOT EXISTS zrolereportset (
  role_id INT NOT NULL,
  reportset_id INT NOT NULL,
  PRIMARY KEY (role_id, reportset_id)
);

-- The saved reports of a report set; v54 1: a custom report (zcustomreports.report_id), 0: a saved report.
CREATE TABLE IF NOT EXISTS zreportsetsavedreport (
  reportset_id INT NOT NULL,
  savedreport_id INT NOT NULL,
  v54 BOOLEAN NOT NULL DEFAULT 0,
  PRIMARY KEY (reportset_id, v54, savedreport_id)
);

DELIMITER //

-- ---- non-domain users ----

DROP PROCEDURE IF EXISTS UmpAddNonDomainUser //
CREATE PROCEDURE UmpAddNonDomainUser(IN p_userId INT, IN p_userName VARCHAR(255), IN p_password VARCHAR(1024), IN p_emailAddress VARCHAR(1024),
                                     IN p_defclientname VARCHAR(255), IN p_authenticationtype VARCHAR(50), OUT error_code INT)
BEGIN
  IF EXISTS (SELECT 1 FROM zuser WHERE username = p_userName) THEN
    SET error_code = 6;
  ELSE
    INSERT INTO zuser (username, password, emailaddress, defclientname, authenticationtype)
    VALUES (p_userName, p_password, p_emailAddress, p_defclientname, p_authenticationtype);
    SET error_code = 0;
  END IF;
END //

DROP PROCEDURE IF EXISTS UmpGetNonDomainUser //
CREATE PROCEDURE UmpGetNonDomainUser(IN p_userName VARCHAR(255))
  SELECT user_id, username, password, defclientname, emailaddress, lastlogintime, authenticationtype FROM zuser WHERE username = p_userName //

DROP PROCEDURE IF EXISTS UmpGetNonDomainUserById //
CREATE PROCEDURE UmpGetNonDomainUserById(IN p_user_id INT)
  SELECT user_id, username, password, defclientname, emailaddress, lastlogintime, authenticationtype FROM zuser WHERE user_id = p_user_id //

DROP PROCEDURE IF EXISTS UmpDeleteNonDomainUser //
CREATE PROCEDURE UmpDeleteNonDomainUser(IN p_userId INT, IN p_userName VARCHAR(255))
BEGIN
  DELETE FROM zuserrole WHERE user_id = p_userId;
  DELETE FROM zuserzone WHERE user_id = p_userId;
  DELETE FROM zuser WHERE user_id = p_userId;
END //

DROP PROCEDURE IF EXISTS UmpDeleteNonDomainUsers //
CREATE PROCEDURE UmpDeleteNonDomainUsers(OUT error_code INT)
BEGIN
  DELETE FROM zuserrole WHERE user_id IN (SELECT c1 FROM `@userIds`);
  DELETE FROM zuserzone WHERE user_id IN (SELECT c1 FROM `@userIds`);
  DELETE FROM zuser WHERE user_id IN (SELECT c1 FROM `@userIds`);
  SET error_code = IF(ROW_COUNT() > 0, 0, -1);
END //

DROP PROCEDURE IF EXISTS UmpUpdateNonDomainUser //
CREATE PROCEDURE UmpUpdateNonDomainUser(IN p_uId INT, IN p_username VARCHAR(255), IN p_password VARCHAR(1024), IN p_defclientname VARCHAR(255),
                                        IN p_emailAddress VARCHAR(1024), IN p_authenticationtype VARCHAR(50))
  UPDATE zuser SET username = p_username, password = p_password, defclientname = p_defclientname, emailaddress = p_emailAddress,
         authenticationtype = p_authenticationtype
  WHERE user_id = p_uId //

-- A user signed in (ZUserDAL.ZUserLogin checked the password): when, in UTC.
DROP PROCEDURE IF EXISTS UmpNonDomainUserLoggedIn //
CREATE PROCEDURE UmpNonDomainUserLoggedIn(IN p_username VARCHAR(255))
  UPDATE zuser SET lastlogintime = UTC_TIMESTAMP(3) WHERE username = p_username //

DROP PROCEDURE IF EXISTS UmpAssignRoleToObladexUsers //
CREATE PROCEDURE UmpAssignRoleToObladexUsers(IN p_roleId INT, OUT error_code INT)
BEGIN
  INSERT IGNORE INTO zuserrole (user_id, role_id) SELECT u.user_id, p_roleId FROM zuser u WHERE u.user_id IN (SELECT c1 FROM `@userIds`);
  SET error_code = 0;
END //

DROP PROCEDURE IF EXISTS UmpUnassignRoleFromObladexUsers //
CREATE PROCEDURE UmpUnassignRoleFromObladexUsers(IN p_roleId INT, OUT error_code INT)
BEGIN
  DELETE FROM zuserrole WHERE role_id = p_roleId AND user_id IN (SELECT c1 FROM `@userIds`);
  SET error_code = 0;
END //

-- The user's zones become those given.
DROP PROCEDURE IF EXISTS UmpUpdateZUserZoneAssignment //
CREATE PROCEDURE UmpUpdateZUserZoneAssignment(IN p_user_id INT, OUT error_code INT)
BEGIN
  DELETE FROM zuserzone WHERE user_id = p_user_id;
  INSERT IGNORE INTO zuserzone (user_id, zone_id) SELECT p_user_id, z.zone_id FROM zones z WHERE z.zone_id IN (SELECT c1 FROM `@zonesIds`);
  SET error_code = 0;
END //

DROP PROCEDURE IF EXISTS UmpGetZonesByZUserId //
CREATE PROCEDURE UmpGetZonesByZUserId(IN p_user_id INT)
  SELECT z.* FROM zuserzone uz JOIN v_zones z ON z.zone_id = uz.zone_id WHERE uz.user_id = p_user_id ORDER BY z.fqzonename //

DROP PROCEDURE IF EXISTS UmpGetAllRolesAssingedToUser //
CREATE PROCEDURE UmpGetAllRolesAssingedToUser(IN p_user_id INT)
  SELECT r.role_id, r.rolename, r.description FROM zuserrole ur JOIN zroles r ON r.role_id = ur.role_id
  WHERE ur.user_id = p_user_id ORDER BY r.rolename //

-- ---- roles and report sets ----

DROP PROCEDURE IF EXISTS UmpDeleteRole //
CREATE PROCEDURE UmpDeleteRole(OUT error_code INT)
BEGIN
  DELETE FROM zrolereportset WHERE role_id IN (SELECT c1 FROM `@roleIds`);
  DELETE FROM zuserrole WHERE role_id IN (SELECT c1 FROM `@roleIds`);
  DELETE FROM zroles WHERE role_id IN (SELECT c1 FROM `@roleIds`);
  SET error_code = IF(ROW_COUNT() > 0, 0, -1);
END //

DROP PROCEDURE IF EXISTS UmpDeleteReportSet //
CREATE PROCEDURE UmpDeleteReportSet(OUT error_code INT)
BEGIN
  DELETE FROM zrolereportset WHERE reportset_id IN (SELECT c1 FROM `@reportSetIds`);
  DELETE FROM zreportsetsavedreport WHERE reportset_id IN (SELECT c1 FROM `@reportSetIds`);
  DELETE FROM zreportsets WHERE reportset_id IN (SELECT c1 FROM `@reportSetIds`);
  SET error_code = IF(ROW_COUNT() > 0, 0, -1);
END //

DROP PROCEDURE IF EXISTS UmpAssignReportSetToRole //
CREATE PROCEDURE UmpAssignReportSetToRole(OUT error_code INT)
BEGIN
  INSERT IGNORE INTO zrolereportset (role_id, reportset_id)
  SELECT r.role_id, s.reportset_id FROM zroles r JOIN zreportsets s
  WHERE r.role_id IN (SELECT c1 FROM `@roleIds`) AND s.reportset_id IN (SELECT c1 FROM `@reportSetIds`);
  SET error_code = 0;
END //

DROP PROCEDURE IF EXISTS UmpUnassignReportSetFromRole //
CREATE PROCEDURE UmpUnassignReportSetFromRole(OUT error_code INT)
BEGIN
  DELETE FROM zrolereportset WHERE role_id IN (SELECT c1 FROM `@roleIds`) AND reportset_id IN (SELECT c1 FROM `@reportSetIds`);
  SET error_code = 0;
END //

DROP PROCEDURE IF EXISTS UmpGetReportsetsAssignedToRole //
CREATE PROCEDURE UmpGetReportsetsAssignedToRole(IN p_role_id INT)
  SELECT s.reportset_id, s.reportsetname, s.reportsettag, s.reportsetdesc FROM zrolereportset rs JOIN zreportsets s ON s.reportset_id = rs.reportset_id
  WHERE rs.role_id = p_role_id ORDER BY s.reportsetname //

DROP PROCEDURE IF EXISTS UmpGetReportSetById //
CREATE PROCEDURE UmpGetReportSetById(IN p_reportset_id INT)
  SELECT reportset_id, reportsetname, reportsettag, reportsetdesc FROM zreportsets WHERE reportset_id = p_reportset_id //

-- The report sets a non-domain user's roles hold.
DROP PROCEDURE IF EXISTS UmpGetAllReportSetsForUser //
CREATE PROCEDURE UmpGetAllReportSetsForUser(IN p_user_id INT, IN p_is_admin BOOLEAN, IN p_role VARCHAR(255), IN p_user_sid VARCHAR(255))
  SELECT DISTINCT s.reportset_id, s.reportsetname, s.reportsettag, s.reportsetdesc
  FROM zuserrole ur JOIN zrolereportset rs ON rs.role_id = ur.role_id JOIN zreportsets s ON s.reportset_id = rs.reportset_id
  WHERE ur.user_id = p_user_id ORDER BY s.reportsetname //

-- Saved reports put in report sets (the same procedure for the V20 and the V5.4 ones: v54 tells which).
DROP PROCEDURE IF EXISTS ReportSetSavedReports //
CREATE PROCEDURE ReportSetSavedReports(IN p_v54 BOOLEAN, OUT error_code INT)
BEGIN
  INSERT IGNORE INTO zreportsetsavedreport (reportset_id, savedreport_id, v54)
  SELECT s.reportset_id, r.c1, p_v54 FROM zreportsets s JOIN `@savedReportIds` r WHERE s.reportset_id IN (SELECT c1 FROM `@reportSetIds`);
  SET error_code = 0;
END //

DROP PROCEDURE IF EXISTS UmpAssignSavedReportsToReportSets //
CREATE PROCEDURE UmpAssignSavedReportsToReportSets(OUT error_code INT)
  CALL ReportSetSavedReports(0, error_code) //

DROP PROCEDURE IF EXISTS UmpAssignV54SavedReportsToReportSets //
CREATE PROCEDURE UmpAssignV54SavedReportsToReportSets(OUT error_code INT)
  CALL ReportSetSavedReports(1, error_code) //

DROP PROCEDURE IF EXISTS UmpUnassignSavedReportsFromReportSets //
CREATE PROCEDURE UmpUnassignSavedReportsFromReportSets(OUT error_code INT)
BEGIN
  DELETE FROM zreportsetsavedreport WHERE v54 = 0 AND reportset_id IN (SELECT c1 FROM `@reportSetIds`)
    AND savedreport_id IN (SELECT c1 FROM `@savedReportIds`);
  SET error_code = 0;
END //

DROP PROCEDURE IF EXISTS UmpUnassignV54SavedReportsFromReportSets //
CREATE PROCEDURE UmpUnassignV54SavedReportsFromReportSets(OUT error_code INT)
BEGIN
  DELETE FROM zreportsetsavedreport WHERE v54 = 1 AND reportset_id IN (SELECT c1 FROM `@reportSetIds`)
    AND savedreport_id IN (SELECT c1 FROM `@savedReportIds`);
  SET error_code = 0;
END //

-- A report qualifier type (108 TQualifierType) given to saved reports or to custom reports.
DROP PROCEDURE IF EXISTS UmpAssignV20SavedReportToQualifiers //
CREATE PROCEDURE UmpAssignV20SavedReportToQualifiers(IN p_qualifierId INT, OUT error_code INT)
BEGIN
  UPDATE zrfx_savedreport SET reportqualifiertype_id = p_qualifierId WHERE savedreport_id IN (SELECT c1 FROM `@savedReportIds`);
  SET error_code = 0;
END //

DROP PROCEDURE IF EXISTS UmpAssignV54SavedReportToQualifiers //
CREATE PROCEDURE UmpAssignV54SavedReportToQualifiers(IN p_qualifierId INT, OUT error_code INT)
BEGIN
  UPDATE zcustomreports SET reportqualifiertype_id = p_qualifierId WHERE report_id IN (SELECT c1 FROM `@savedReportIds`);
  SET error_code = 0;
END //

-- The saved reports of a report set the caller sees.
DROP PROCEDURE IF EXISTS UmpGetAllSavedReportsByReportSetId //
CREATE PROCEDURE UmpGetAllSavedReportsByReportSetId(IN p_reportset_id INT, IN p_role VARCHAR(255), IN p_user_sid VARCHAR(255))
  SELECT r.* FROM zreportsetsavedreport s JOIN v_zrfx_savedreport r ON r.savedreport_id = s.savedreport_id
  WHERE s.reportset_id = p_reportset_id AND s.v54 = 0 AND SavedReportVisible(r.owner_sid, r.access_settings, p_user_sid, p_role)
  ORDER BY r.savedreport_name //

-- The saved reports the report sets of a non-domain user's roles hold, as the caller sees them.
DROP PROCEDURE IF EXISTS UmpGetAllSavedReportsForUser //
CREATE PROCEDURE UmpGetAllSavedReportsForUser(IN p_user_id INT, IN p_role VARCHAR(255), IN p_user_sid VARCHAR(255), IN p_is_admin BOOLEAN)
  SELECT r.* FROM v_zrfx_savedreport r
  WHERE r.savedreport_id IN (SELECT s.savedreport_id FROM zuserrole ur JOIN zrolereportset rs ON rs.role_id = ur.role_id
                             JOIN zreportsetsavedreport s ON s.reportset_id = rs.reportset_id AND s.v54 = 0 WHERE ur.user_id = p_user_id)
    AND (p_is_admin OR SavedReportVisible(r.owner_sid, r.access_settings, p_user_sid, p_role))
  ORDER BY r.savedreport_name //

-- Sets the qualifier and description of saved reports (@reportsUpdateInfo, SavedReport.GetReportsUpdateInfo: c1 id,
-- c2 qualifier, c3 description; the rest are the V5.4 reports' own).
DROP PROCEDURE IF EXISTS UmpUpdateSavedReports //
CREATE PROCEDURE UmpUpdateSavedReports()
  UPDATE zrfx_savedreport r JOIN `@reportsUpdateInfo` u ON u.c1 = r.savedreport_id
  SET r.reportqualifiertype_id = IFNULL(u.c2, 0), r.savedreport_description = u.c3 //

-- ---- V5.4 saved reports: the report generator's custom reports ----

DROP VIEW IF EXISTS v_zrfx_v54savedreport //
CREATE VIEW v_zrfx_v54savedreport AS
  SELECT report_id AS savedreport_id, reportname AS savedreport_name, reportdesc AS savedreport_description,
         IFNULL(reportqualifiertype_id, 0) AS reportqualifiertype_id, reportstartdatetime AS savedreport_start_datetime,
         reportenddatetime AS savedreport_end_datetime, IFNULL(timezone_id, 0) AS timezone_id, usersql,
         daterangetype AS savedreport_date_range_type, reportstartdatetime AS datereportcreated, reportstartdatetime AS datereportupdated
  FROM zcustomreports //

DROP PROCEDURE IF EXISTS UmpGetAllV54SavedReports //
CREATE PROCEDURE UmpGetAllV54SavedReports()
  SELECT * FROM v_zrfx_v54savedreport ORDER BY savedreport_name //

DROP PROCEDURE IF EXISTS UmpGetAllV54SavedReportsByReportSetId //
CREATE PROCEDURE UmpGetAllV54SavedReportsByReportSetId(IN p_reportset_id INT)
  SELECT r.* FROM zreportsetsavedreport s JOIN v_zrfx_v54savedreport r ON r.savedreport_id = s.savedreport_id
  WHERE s.reportset_id = p_reportset_id AND s.v54 = 1 ORDER BY r.savedreport_name //

-- @reportsUpdateInfo: c1 id, c2 qualifier, c3 description, c4 SQL, c5 date range type, c6 start, c7 end, c8 time zone.
DROP PROCEDURE IF EXISTS UmpUpdateV54SavedReports //
CREATE PROCEDURE UmpUpdateV54SavedReports()
  UPDATE zcustomreports r JOIN `@reportsUpdateInfo` u ON u.c1 = r.report_id
  SET r.reportqualifiertype_id = u.c2, r.reportdesc = u.c3, r.usersql = u.c4, r.daterangetype = u.c5,
      r.reportstartdatetime = IFNULL(u.c6, r.reportstartdatetime), r.reportenddatetime = IFNULL(u.c7, r.reportenddatetime), r.timezone_id = u.c8 //

-- ---- report security ----
-- The report types a user group may run (ReportSecurity rows): restricted users run the report types of the saved
-- reports in the report sets roles hold; other groups every report type. UIMetadataBLL disallows the rest.
DROP PROCEDURE IF EXISTS UmpGetAllowedActionsByRole //
CREATE PROCEDURE UmpGetAllowedActionsByRole(IN p_usergroupName VARCHAR(255))
  SELECT UserGroupRank(p_usergroupName) AS usergroup, d.reportdisplaytype AS actionname, d.reportderivedtype_guid AS derivedreportguid
  FROM zrfx_reportderivedtype d
  WHERE UserGroupRank(p_usergroupName) < 3
     OR d.reportderivedtype_id IN (SELECT r.reportderivedtype_id FROM zrolereportset rs
                                   JOIN zreportsetsavedreport s ON s.reportset_id = rs.reportset_id AND s.v54 = 0
                                   JOIN zrfx_savedreport r ON r.savedreport_id = s.savedreport_id) //

DROP PROCEDURE IF EXISTS UmpDeleteDisallowedActionsByRole //
CREATE PROCEDURE UmpDeleteDisallowedActionsByRole(IN p_usergroup INT)
  DELETE FROM zreportsecurity WHERE usergroup = p_usergroup //

DELIMITER ;
