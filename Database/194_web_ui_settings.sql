-- The web UI's (022 TormeVan) Global Settings, tags and dashboard tiles. Re-runnable.

-- ---- Global Settings ----
-- The e-mail settings' SMTP port, 25 until an administrator sets another: the settings read it as a number
-- (022 GetEmailGeneralSettings; 097 MailingBLL refuses to mail without one).
INSERT INTO zparams (paramname, paramvalue)
SELECT 'EmailPort', '25' FROM DUAL WHERE NOT EXISTS (SELECT 1 FROM zparams WHERE paramname = 'EmailPort');
-- Whether mails link to the report they hold (the E-mail step's check box), off until an administrator sets it: the step
-- reads it as a bool (022 GeneralEmailSettings), the site's mails take a missing one as off (022 WebService).
INSERT INTO zparams (paramname, paramvalue)
SELECT 'LinkToSavedReport', 'False' FROM DUAL WHERE NOT EXISTS (SELECT 1 FROM zparams WHERE paramname = 'LinkToSavedReport');

-- ---- tags ----
-- The tag management: the view TagAdmin (022 ProductRegistration: its TagAdminContainer, with
-- the switch EnableNewTagManagmentOption on here), which the Administration space's action AdminTags shows, where the
-- licence rules place it (022 LicenseFeatureRules: AdminTags beside AdminZones; off the menu without a licence), and the
-- tags (tag keys) it lists, adds and deletes.
INSERT INTO zparams (paramname, paramvalue)
SELECT 'EnableNewTagManagmentOption', 'TRUE' FROM DUAL WHERE NOT EXISTS (SELECT 1 FROM zparams WHERE paramname = 'EnableNewTagManagmentOption');
UPDATE zuimetadata SET metadata = REPLACE(metadata,
  '<Action Name="AdminGeneralSettings" Title="Global Settings" Command="ShowView" ViewName="AdminGeneralSettingsView" Product="" Group="" />',
  '<Action Name="AdminGeneralSettings" Title="Global Settings" Command="ShowView" ViewName="AdminGeneralSettingsView" Product="" Group="" />
        <Action Name="AdminTags" Title="Tags" Command="ShowView" ViewName="TagAdmin" Product="" Group="" />')
WHERE metadata NOT LIKE '%"AdminTags"%';
UPDATE zuimetadata SET metadata = REPLACE(metadata, '</Views>\n</UMPConfig>', '  <View Name="TagAdmin" Title="Tags" Control="ProductRegistration">
      <Actions />
      <Params />
    </View>
  </Views>\n</UMPConfig>')
WHERE metadata NOT LIKE '%<View Name="TagAdmin"%';

-- A tag key (tag_key) whose values the clients carry, with the zone type its values are zoned into (zonetype_id, 0 none)
-- and how (assignment_type); manual_tag 1 for one an administrator added. Callers: 122_DAL TagDAL (097 TagBLL; audit
-- entries name dbo.tag's columns), AdminTagReportDAL.
CREATE TABLE IF NOT EXISTS tag (
  tag_id INT AUTO_INCREMENT PRIMARY KEY,
  tag_key VARCHAR(255) NOT NULL,
  product_id INT NOT NULL DEFAULT 0,
  zonetype_id INT NOT NULL DEFAULT 0,
  assignment_type INT NOT NULL DEFAULT 0,
  source VARCHAR(255) NOT NULL DEFAULT 'Manual',
  manual_tag INT NOT NULL DEFAULT 1
);

DROP PROCEDURE IF EXISTS UmpAddTag;
DELIMITER //
CREATE PROCEDURE UmpAddTag(OUT p_tag_id INT, IN p_tag_key VARCHAR(255), IN p_zonetype_id INT, IN p_assignment_type INT)
BEGIN
  INSERT INTO tag (tag_key, zonetype_id, assignment_type) VALUES (p_tag_key, IFNULL(p_zonetype_id, 0), IFNULL(p_assignment_type, 0));
  SET p_tag_id = LAST_INSERT_ID();
END //
DELIMITER ;

-- The tags in the table-valued parameter @tagsToDelete (one id column).
DROP PROCEDURE IF EXISTS UmpDeleteTags;
CREATE PROCEDURE UmpDeleteTags()
  DELETE FROM tag WHERE tag_id IN (SELECT c1 FROM `@tagsToDelete`);

DROP PROCEDURE IF EXISTS UmpGetTagById;
CREATE PROCEDURE UmpGetTagById(IN p_tag_id INT)
  SELECT tag_id, tag_key, product_id, zonetype_id, assignment_type FROM tag WHERE tag_id = p_tag_id;

DROP PROCEDURE IF EXISTS UmpGetTagByKey;
CREATE PROCEDURE UmpGetTagByKey(IN p_tag_key VARCHAR(255))
  SELECT tag_id, tag_key, product_id, zonetype_id, assignment_type FROM tag WHERE tag_key = p_tag_key;

DROP PROCEDURE IF EXISTS UmpUpdateTagZoning;
CREATE PROCEDURE UmpUpdateTagZoning(IN p_tag_id INT, IN new_zonetype_id INT, IN new_assignment_type INT)
  UPDATE tag SET zonetype_id = IFNULL(new_zonetype_id, 0), assignment_type = IFNULL(new_assignment_type, 0) WHERE tag_id = p_tag_id;

-- The tag management's keys: each tag with its zone type's name and the number of its values; this database keeps no
-- client's tag values, so no values, clients or zones are counted.
DROP PROCEDURE IF EXISTS UmpGetReportDataForTagManagment;
CREATE PROCEDURE UmpGetReportDataForTagManagment()
  SELECT t.tag_id, t.tag_key, 0 AS tags, t.zonetype_id, z.zonetypename, t.source, t.manual_tag, t.assignment_type,
         0 AS resources_client, 0 AS resources_cmdb_client, 0 AS zones_assigned
  FROM tag t LEFT JOIN zonetypes z ON z.zonetype_id = t.zonetype_id
  ORDER BY t.tag_key;

-- Their values (tag_id, combined_tag, tag_value, source, manual_tag, the counts): none kept here, so no row.
DROP PROCEDURE IF EXISTS UmpGetReportDataForTagManagment_Det;
CREATE PROCEDURE UmpGetReportDataForTagManagment_Det()
  SELECT t.tag_id, t.tag_key AS combined_tag, t.tag_key AS tag_value, t.source, t.manual_tag,
         0 AS resources_client, 0 AS resources_cmdb_client, 0 AS zones_assigned
  FROM tag t WHERE 1 = 0;

-- ---- the dashboard's tiles ----
-- The report types a customized dashboard offers for its tiles are those of the view HealthCheckDashboardView (097
-- ReportBLL.GetDashboardCustomizationsReportTypesWithSavedReportsRelated): the chart of zones by zone type
-- (172_report_charts.sql), so a user customizing the dashboard can add its saved reports as tiles.
INSERT INTO zrfx_dashboardreporttype (dashboard_name, reportderivedtype_id)
SELECT 'HealthCheckDashboardView', reportderivedtype_id FROM zrfx_reportderivedtype d
WHERE reportderivedtype_guid = '7e2c4b90-1f3a-4d6e-8a5b-c9d0e1f2a3b4'
  AND NOT EXISTS (SELECT 1 FROM zrfx_dashboardreporttype t WHERE t.dashboard_name = 'HealthCheckDashboardView' AND t.reportderivedtype_id = d.reportderivedtype_id);
