-- The report screen of the web UI (022 TormeVan) for a saved report opened by its link
-- (#&&TargetView=CustomReportViewAction&&Ticket=<saved report GUID>, 022 MainMaster.RedirectToCustomReport): the
-- action carries the report's GUID (ReportGUID, which the dashboard control reads) and opens the view
-- CustomReportView, a dashboard (Dashboard; its toolbar is built from the view's Actions, none here) holding one report
-- monitor (ReportMonitorControl: the report's criteria above its grid, the grid chosen by the report's base type:
-- MasterDetailTabularReport or CustomTabular). Its control is named Dashboard, not CustomizableDashboardControl: the
-- application server refuses a menu whose customizable dashboards hold views of their own (097 UIMetadataBLL.
-- ValidateDashboardCustomizationMetadata: their tiles come from each user's customization). Re-runnable: added to each
-- menu that doesn't hold it yet.
UPDATE zuimetadata SET metadata = REPLACE(metadata, '</Views>\n</UMPConfig>', '  <View Name="CustomReportView" Title="Report" Control="Dashboard">
      <Actions />
      <Views>
        <View Name="CustomReportMonitor" Title="Report" Control="ReportMonitorControl" PreferedWidth="2" PreferedHeight="2" />
      </Views>
    </View>
  </Views>\n</UMPConfig>')
WHERE metadata NOT LIKE '%"CustomReportView"%';

-- ---- favourite saved reports ----
-- A web user's favourite saved reports (savedreport_id, user_sid); the report screen's criteria ask whether the
-- report shown is one (022 CriteriaHolder.OnInit). Callers: 122_DAL FavoriteSavedReportDAL.
CREATE TABLE IF NOT EXISTS zrfx_favoritesavedreport (
  savedreport_id INT NOT NULL,
  user_sid VARCHAR(255) NOT NULL,
  PRIMARY KEY (savedreport_id, user_sid)
);

DROP PROCEDURE IF EXISTS UmpIsSavedReportFavorite;
CREATE PROCEDURE UmpIsSavedReportFavorite(IN p_savedReportId INT, IN p_userSid VARCHAR(255))
  SELECT tsql_bit(EXISTS (SELECT 1 FROM zrfx_favoritesavedreport WHERE savedreport_id = p_savedReportId AND user_sid = p_userSid)) AS is_favorite;

-- ---- the zones report's criteria on the report screen ----
-- The criteria panel shows a report's CriteriaShema (022 BaseCriteriaHolder: each CriteriaControl a criteria control
-- of 022's XML/Common.xml CriteriaList, its Criteria children binding the control's properties to criteria): the
-- Zones Administration report's Zones criterion is a list (ListCriteriaControl, Value = the criterion).
UPDATE zrfx_reportderivedtype SET shared_metadata_xml = REPLACE(shared_metadata_xml, '<Criteria CriteriaName="Zones"/>',
  '<Criteria CriteriaName="Zones"/><CriteriaShema><CriteriaControl ControlName="ListCriteriaControl" Title="Zones"><Criteria ControlPropertyName="Value" CriteriaName="Zones" /></CriteriaControl></CriteriaShema>')
WHERE reportderivedtype_guid = 'db48690d-f2e1-437f-be3e-14db6c4cd379' AND shared_metadata_xml NOT LIKE '%<CriteriaShema>%';

-- The Zones criterion: its choices, each zone by id and name, those whose name is like the filter (lower case, with its
-- wildcards). Caller: 097 CriteriaMetadataBLL.GetCriteriaLookupItems (122_DAL CriteriaMetadataDAL).
DROP PROCEDURE IF EXISTS UmpGetZoneLookupItems;
CREATE PROCEDURE UmpGetZoneLookupItems(IN qualifier VARCHAR(255), IN filter VARCHAR(255))
  SELECT zone_id AS Id, zonename AS Name FROM zones
  WHERE LOWER(zonename) LIKE IFNULL(NULLIF(filter, ''), '%')
  ORDER BY zonename;

DELETE FROM zrfx_criteria WHERE criteria_name = 'Zones';
INSERT INTO zrfx_criteria (criteria_name, criteria_type, criteria_xml) VALUES
('Zones', 'int', '<Criteria Name="Zones"><Reference><DataInterface StoredProcName="UmpGetZoneLookupItems" /></Reference></Criteria>');
