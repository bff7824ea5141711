-- ---- report titles ----
-- A report's shared metadata names its title (<ReportTitle Title="..."/>): an export or e-mail of a window's report
-- whose saved report has no name (criteria set on the screen, 022 SetWindowReportCriteria) takes the title from there
-- (044 RendererBase/OldRenderer.Initialize), as the report screen's criteria panel does (022 CriteriaHolder). Each
-- report without one gets its display name. Re-runnable.
UPDATE zrfx_reportderivedtype
SET shared_metadata_xml = REPLACE(shared_metadata_xml, '<SharedMetadata>', CONCAT('<SharedMetadata><ReportTitle Title="', reportdisplaytype, '" />'))
WHERE shared_metadata_xml LIKE '<SharedMetadata>%' AND shared_metadata_xml NOT LIKE '%<ReportTitle%';
