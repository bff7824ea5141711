-- The web UI's (022 TormeVan) favourite saved reports and the Users and Roles screen. Re-runnable.

-- ---- favourite saved reports ----
-- The report screen's star (Scripts/Selrifen.js FavoritesStarDiv) marks the saved report shown a favourite of the
-- signed-in user, or no longer; the favourites list (Reports, FavoritesReport) lists the user's favourites by name.
-- Callers: 122_DAL FavoriteSavedReportDAL (the table: 179_report_view.sql).
DROP PROCEDURE IF EXISTS UmpAddSavedReportToFavorites;
CREATE PROCEDURE UmpAddSavedReportToFavorites(IN p_savedReportId INT, IN p_userSid VARCHAR(255))
  INSERT IGNORE INTO zrfx_favoritesavedreport (savedreport_id, user_sid) VALUES (p_savedReportId, p_userSid);

DROP PROCEDURE IF EXISTS UmpRemoveSavedReportFromFavorites;
CREATE PROCEDURE UmpRemoveSavedReportFromFavorites(IN p_savedReportId INT, IN p_userSid VARCHAR(255))
  DELETE FROM zrfx_favoritesavedreport WHERE savedreport_id = p_savedReportId AND user_sid = p_userSid;

DROP PROCEDURE IF EXISTS UmpGetAllFavoritesSavedReports;
CREATE PROCEDURE UmpGetAllFavoritesSavedReports(IN p_userSid VARCHAR(255))
  SELECT r.savedreport_id, r.savedreport_name
  FROM zrfx_favoritesavedreport f JOIN zrfx_savedreport r ON r.savedreport_id = f.savedreport_id
  WHERE f.user_sid = p_userSid
  ORDER BY r.savedreport_name;

-- The favourites list: the Reports space's FavoritesReport (licensed, beside Saved Reports: 022 LicenseFeatureRules), a
-- view of the client's FavoritesContainer (022 ProductRegistration; Scripts/SelrifenAdmin.js), each favourite opening
-- its report.
UPDATE zuimetadata SET metadata = REPLACE(metadata, '<Space Name="Reports" Title="Reports">\n      <Actions>\n',
  '<Space Name="Reports" Title="Reports">\n      <Actions>
        <Action Name="FavoritesReport" Title="Favorites" Command="ShowView" ViewName="FavoritesReport" Product="" Group="" />\n')
WHERE metadata NOT LIKE '%"FavoritesReport"%';
UPDATE zuimetadata SET metadata = REPLACE(metadata, '</Views>\n</UMPConfig>', '  <View Name="FavoritesReport" Title="Favorites" Control="ProductRegistration">
      <Actions />
      <Params />
    </View>
  </Views>\n</UMPConfig>')
WHERE metadata NOT LIKE '%<View Name="FavoritesReport"%';

-- ---- a user's roles ----
-- The roles (groupname) of the web users and groups among @sids (c1: the caller's SID and its directory groups' SIDs).
-- Caller: 097 GroupBLL.GetUserGroupsBySids (GetMostPrivilegedRoleForCurrentUserOptimized).
DROP PROCEDURE IF EXISTS GetWebUserGroupsBySids;
CREATE PROCEDURE GetWebUserGroupsBySids()
  SELECT DISTINCT groupname AS GroupName FROM zwebusers
  WHERE isdeleted = 0 AND groupname IS NOT NULL AND sid IN (SELECT c1 FROM `@sids`);

-- ---- removing users ----
-- What a user's removal (122_DAL UserDAL.DeleteUser: 097 GroupBLL.RemoveUsers) does to what they own: their alerts run
-- as the administrator removing them (runasuser, the name in username), so do their e-mail schedules
-- (personalization_sid, username); with "delete" their saved reports go (with their command objects and the
-- favourites that name them), with "reassign" the administrator owns them (UmpReAssignSavedReportsOwner).
DELIMITER //
DROP PROCEDURE IF EXISTS ReAssignAlertConfigRunAs //
CREATE PROCEDURE ReAssignAlertConfigRunAs(IN p_sid VARCHAR(255), IN p_adminsid VARCHAR(255), OUT errorcode INT)
BEGIN
  UPDATE zrfx_alertconfig
  SET runasuser = p_adminsid, username = (SELECT username FROM zwebusers WHERE sid = p_adminsid)
  WHERE runasuser = p_sid;
  SET errorcode = 0;
END //

DROP PROCEDURE IF EXISTS UmpReAssignEmailingSchedulesOwner //
CREATE PROCEDURE UmpReAssignEmailingSchedulesOwner(IN p_sid VARCHAR(255), IN p_adminsid VARCHAR(255), OUT errorcode INT)
BEGIN
  UPDATE zrfx_emailingschedule
  SET personalization_sid = p_adminsid, username = (SELECT username FROM zwebusers WHERE sid = p_adminsid)
  WHERE personalization_sid = p_sid;
  SET errorcode = 0;
END //

-- The saved reports a user owns (templates aside), by id.
DROP PROCEDURE IF EXISTS UmpGetSavedReportsBySID //
CREATE PROCEDURE UmpGetSavedReportsBySID(IN p_user_sid VARCHAR(255))
  SELECT r.savedreport_id FROM zrfx_savedreport r JOIN zwebusers u ON u.user_id = r.user_id
  WHERE u.sid = p_user_sid AND r.is_template = 0 //

DROP PROCEDURE IF EXISTS UmpDeleteSavedReportsBySID //
CREATE PROCEDURE UmpDeleteSavedReportsBySID(IN p_user_sid VARCHAR(255))
BEGIN
  CREATE OR REPLACE TEMPORARY TABLE deletedreports AS
    SELECT r.savedreport_id, r.commandobject_id FROM zrfx_savedreport r JOIN zwebusers u ON u.user_id = r.user_id
    WHERE u.sid = p_user_sid AND r.is_template = 0;
  DELETE FROM zrfx_favoritesavedreport WHERE savedreport_id IN (SELECT savedreport_id FROM deletedreports);
  DELETE FROM zrfx_savedreport WHERE savedreport_id IN (SELECT savedreport_id FROM deletedreports);
  DELETE FROM zcommandobject WHERE commandobject_id IN (SELECT commandobject_id FROM deletedreports);
  DROP TEMPORARY TABLE deletedreports;
END //
DELIMITER ;

-- ---- the Users report ----
-- The Users report (SharedCommon ReportGUIDs.Users): the web users of the role its UserGroup criterion names (as the
-- screen's role buttons set it; 022 DeleteUsers reads the role from it), all of them without it: one row a user, its
-- SID (usersid, hidden: DeleteUsers and the zones wizard's SIDS read it), name, e-mail and role (groupname: the
-- reports wizard's GroupName); with its template (the grid starts from it).
DELETE c FROM zcommandobject c JOIN zrfx_savedreport r ON r.commandobject_id = c.commandobject_id
WHERE r.savedreport_guid = '2f8c4d6e-1a3b-4c5d-8e7f-9a0b1c2d3e4f';
DELETE FROM zrfx_savedreport WHERE savedreport_guid = '2f8c4d6e-1a3b-4c5d-8e7f-9a0b1c2d3e4f';
DELETE FROM zrfx_reportderivedtype WHERE reportderivedtype_guid = '61211f9f-f443-49b0-a1d5-9118875d9b2a';
DELETE b, s FROM zrfx_reportbasetype b JOIN zrfx_reportdataschema s ON s.reportdataschema_id = b.reportdataschema_id
WHERE b.reportbasetype_guid = '8e1f3a5c-7b9d-4e2f-a4c6-1d3e5f7a9b2c';

INSERT INTO zrfx_reportdataschema (reportdataschema_guid, reportdataschema_name, reportdataschema_xml) VALUES
('4a6c8e1f-3b5d-4f7a-9c2e-6b8d1f3a5c7e', 'Users',
 '<ReportDataSchema><DataSet><DataTable Name="Users"><Columns><Column Name="usersid" Type="string"/><Column Name="username" Type="string"/><Column Name="useremail" Type="string"/><Column Name="groupname" Type="string"/></Columns></DataTable></DataSet></ReportDataSchema>');
INSERT INTO zrfx_reportbasetype (reportbasetype_guid, reportbasetype_name, reportdataschema_id)
VALUES ('8e1f3a5c-7b9d-4e2f-a4c6-1d3e5f7a9b2c', 'MasterDetailTabularReport', LAST_INSERT_ID());
INSERT INTO zrfx_reportderivedtype (reportderivedtype_guid, reportdisplaytype, reportbasetype_id, reportinterface, reportinterface_metadata_xml,
                                    shared_metadata_xml, relations_metadata_xml)
VALUES ('61211f9f-f443-49b0-a1d5-9118875d9b2a', 'Users', LAST_INSERT_ID(), 'UmpGetReportDataForUsers', '<ReportInterfaceMetadata/>',
        '<root><ReportTitle Title="Users" /><Criteria CriteriaName="UserGroup"/><AdditionalSettings><ColumnsSettings sortname="username" sortorder="asc">
  <Column name="username" label="User" /><Column name="useremail" label="E-mail" /><Column name="groupname" label="Role" /><Column name="usersid" hidden="true" />
</ColumnsSettings></AdditionalSettings></root>', '<Relations/>');
INSERT INTO zcommandobject (commandobjecttype_id) VALUES (2);
INSERT INTO zrfx_savedreport (commandobject_id, reportderivedtype_id, savedreport_name, savedreport_guid, savedreport_xml, is_template, is_global_default)
SELECT LAST_INSERT_ID(), reportderivedtype_id, 'Users', '2f8c4d6e-1a3b-4c5d-8e7f-9a0b1c2d3e4f', '', 1, 1
FROM zrfx_reportderivedtype WHERE reportderivedtype_guid = '61211f9f-f443-49b0-a1d5-9118875d9b2a';

DROP PROCEDURE IF EXISTS UmpGetReportDataForUsers;
CREATE PROCEDURE UmpGetReportDataForUsers()
  SELECT u.sid AS usersid, u.username, IFNULL(u.useremail, '') AS useremail, u.groupname
  FROM zwebusers u
  WHERE u.isdeleted = 0 AND u.groupname IS NOT NULL
    AND (NOT EXISTS (SELECT 1 FROM `#criteria` c WHERE c.criterianame = 'UserGroup')
         OR u.groupname IN (SELECT c.value_string FROM `#criteria` c WHERE c.criterianame = 'UserGroup'))
  ORDER BY u.username;

-- ---- the Users and Roles screen ----
-- AdminUsers (Administration, licensed: 022 LicenseFeatureRules), a dashboard holding the Users report. Its toolbar:
-- a button for each role (SelectUserGroup: the role whose users the grid lists, Scripts/SelrifenAdmin.js), Add Users
-- (the directory's accounts found by name, added to that role: FindUsers, AddUsersToGroup), Delete (the users chosen,
-- their saved reports deleted or given to the administrator: DeleteUsers), Zones (a user's zones:
-- AssignZoneToUsersWizard, a row's SIDS) and Reports (the reports the chosen user's role may see:
-- AssignReportsToRolesWizard, a row's GroupName).
UPDATE zuimetadata SET metadata = REPLACE(metadata,
  '<Action Name="AdminGeneralSettings" Title="Global Settings" Command="ShowView" ViewName="AdminGeneralSettingsView" Product="" Group="" />',
  '<Action Name="AdminGeneralSettings" Title="Global Settings" Command="ShowView" ViewName="AdminGeneralSettingsView" Product="" Group="" />
        <Action Name="AdminUsers" Title="Users and Roles" Command="ShowView" ViewName="AdminUsers" Product="" Group="" Role="Administrator">
          <Params><Param Name="ReportGUID" Value="61211f9f-f443-49b0-a1d5-9118875d9b2a" /></Params>
        </Action>')
WHERE metadata NOT LIKE '%"AdminUsers"%';
UPDATE zuimetadata SET metadata = REPLACE(metadata, '</Views>\n</UMPConfig>', '  <View Name="AdminUsers" Title="Users and Roles" Control="Dashboard">
      <Actions>
        <Action Name="UsersAdministrator" Title="Administrator" Command="SelectUserGroup" Group=""><Params><Param Name="GroupName" Value="Administrator" /></Params></Action>
        <Action Name="UsersOperator" Title="Operator" Command="SelectUserGroup" Group=""><Params><Param Name="GroupName" Value="Operator" /></Params></Action>
        <Action Name="UsersStandardUser" Title="Standard User" Command="SelectUserGroup" Group=""><Params><Param Name="GroupName" Value="Standard User" /></Params></Action>
        <Action Name="UsersRestrictedUser" Title="Restricted User" Command="SelectUserGroup" Group=""><Params><Param Name="GroupName" Value="Restricted User" /></Params></Action>
        <Action Name="AddUsers" Title="Add Users" Command="AddUsers" Group="" />
        <Action Name="DeleteUsers" Title="Delete" Command="DeleteUsers" Group=""><Params><Param Name="SIDS" ViewField="usersid" /></Params></Action>
        <Action Name="AssignZoneToUsers" Title="Zones" Command="Edit" ViewName="AssignZoneToUsersWizard" Group=""><Params><Param Name="SIDS" ViewField="usersid" /></Params></Action>
        <Action Name="AssignReportsToRoles" Title="Reports" Command="Edit" ViewName="AssignReportsToRolesWizard" Group=""><Params><Param Name="GroupName" ViewField="groupname" /></Params></Action>
      </Actions>
      <Views>
        <View Name="UsersMonitor" Title="Users" Control="ReportMonitorControl" PreferedWidth="2" PreferedHeight="2" />
      </Views>
    </View>
  </Views>\n</UMPConfig>')
WHERE metadata NOT LIKE '%<View Name="AdminUsers"%';

-- ---- the reports each role may see ----
-- The reports wizard (022 EditReportRoleAssignment, as SelrifenUI GetAvailableReports) lists the menu's actions whose
-- first param is a report's GUID, each for the roles up to the one its Role names; an action whose params name no
-- report is Protected (the dashboard's DefaultReport). Re-runnable: each action's Role is set once.
UPDATE zuimetadata SET metadata = REPLACE(metadata, '<Action Name="NewDashboard" Title="Dashboard" Command="ShowView" ViewName="NewDashboard" Product="" Group="">',
  '<Action Name="NewDashboard" Title="Dashboard" Command="ShowView" ViewName="NewDashboard" Product="" Group="" Role="Protected">');
UPDATE zuimetadata SET metadata = REPLACE(metadata, '<Action Name="SavedReports" Title="Saved Reports" Command="ShowView" ViewName="SavedReports" Product="" Group="">',
  '<Action Name="SavedReports" Title="Saved Reports" Command="ShowView" ViewName="SavedReports" Product="" Group="" Role="Restricted User">');
UPDATE zuimetadata SET metadata = REPLACE(metadata, '<Action Name="AdminPriceLists" Title="Price Lists" Command="ShowView" ViewName="AdminPriceLists" Product="" Group="">',
  '<Action Name="AdminPriceLists" Title="Price Lists" Command="ShowView" ViewName="AdminPriceLists" Product="" Group="" Role="Operator">');
UPDATE zuimetadata SET metadata = REPLACE(metadata, '<Action Name="AdminRules" Title="Rules" Command="ShowView" ViewName="AdminRules" Product="" Group="">',
  '<Action Name="AdminRules" Title="Rules" Command="ShowView" ViewName="AdminRules" Product="" Group="" Role="Administrator">');
-- A dashboard leaves out a report its viewer's role may not see (022 Dashboard.AddLayout: its view's first param).
UPDATE zuimetadata SET metadata = REPLACE(metadata,
  '<View Name="PriceListsMonitor" Title="Price Lists" Control="ReportMonitorControl" PreferedWidth="2" PreferedHeight="2" />',
  '<View Name="PriceListsMonitor" Title="Price Lists" Control="ReportMonitorControl" PreferedWidth="2" PreferedHeight="2"><Params><Param Name="ReportGUID" Value="61e2b070-7e42-4009-8bb3-755d46f00dfc" /></Params></View>');
