-- The Saved Reports screen (193_web_ui_schedules.sql) in the web UI (022 TormeVan): its toolbar's Edit opens the Edit
-- Saved Report wizard (188's EditSavedReportWizard, 022 EditReportControl: the first row's savedreport_id) on the
-- chosen row, and each row's name links to the saved report's screen (#&&TargetView=CustomReportViewAction&&Ticket=
-- <saved report GUID>, the report link 022 MainMaster.ScriptManager1_Navigate opens; the grid draws a column's link,
-- its row's fields in braces, Scripts/Selrifen.js). Re-runnable.
UPDATE zuimetadata SET metadata = REPLACE(metadata,
  '<Action Name="ReAssignSavedReportOwner" Title="Reassign Owner"',
  '<Action Name="EditSavedReport" Title="Edit" Command="Edit" ViewName="EditSavedReportWizard" Group="">
          <Params><Param Name="savedreport_id" ViewField="savedreport_id" /></Params>
        </Action>
        <Action Name="ReAssignSavedReportOwner" Title="Reassign Owner"')
WHERE metadata NOT LIKE '%<Action Name="EditSavedReport" Title="Edit"%';

UPDATE zrfx_reportdataschema SET reportdataschema_xml = REPLACE(reportdataschema_xml, '<Column Name="access_settings" Type="int"/>',
  '<Column Name="access_settings" Type="int"/><Column Name="savedreport_guid" Type="string"/>')
WHERE reportdataschema_guid = '6c1d8e2f-3a4b-4c5d-9e6f-7a8b9c0d1e2f' AND reportdataschema_xml NOT LIKE '%savedreport_guid%';
UPDATE zrfx_reportderivedtype SET shared_metadata_xml = REPLACE(REPLACE(shared_metadata_xml,
  '<Column name="savedreport_name" label="Name" />',
  '<Column name="savedreport_name" label="Name" link="#&amp;&amp;TargetView=CustomReportViewAction&amp;&amp;Ticket={savedreport_guid}" />'),
  '<Column name="savedreport_id" hidden="true" />', '<Column name="savedreport_id" hidden="true" /><Column name="savedreport_guid" hidden="true" />')
WHERE reportderivedtype_guid = '791d651f-70da-419a-9f7e-ffa7f2926296' AND shared_metadata_xml NOT LIKE '%savedreport_guid%';

-- One row a saved report that is neither a template nor hidden (as 193's), with its GUID.
DROP PROCEDURE IF EXISTS UmpGetReportDataForSavedReports;
CREATE PROCEDURE UmpGetReportDataForSavedReports()
  SELECT r.savedreport_id, r.savedreport_name, d.reportdisplaytype, IFNULL(u.username, '') AS owner_name, r.access_settings,
         CONCAT('', r.savedreport_guid) AS savedreport_guid
  FROM zrfx_savedreport r JOIN zrfx_reportderivedtype d ON d.reportderivedtype_id = r.reportderivedtype_id
  LEFT JOIN zwebusers u ON u.user_id = r.user_id
  WHERE r.is_template = 0 AND r.is_hidden = 0
  ORDER BY r.savedreport_name;
