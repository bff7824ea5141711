-- Report charts and the export logo, as the web UI (022) and the reporting exporters (044) read them through the
-- application server. Re-runnable. Callers: in each section.

-- ---- a chart report ----
-- A report's chart is named by its report base type (022 BaseMonitor.LoadReportControl picks the chart control by it:
-- MSPieChart, MSBarChart, MSLineChart, MSScatterChart; 097 HighChartsBLL.GetChartReportType the HighCharts type) and
-- drawn from the rows its procedure returns: the first column the label, each further column a series (044/097
-- MSChart.DoBar). Its shared metadata holds the chart's render options (022 BaseMonitor.LoadSharedMetadata, 097
-- HighChartsBLL.GetChartOptions: //RenderOptions/Height, Width, LabelFormat, YLabelFormat, ToolTipFormat, YAxisTitle,
-- HcXAxisIsCategory), its relations XML the related reports (BaseMonitor.LoadRelationsData loads it). The zones
-- by zone type report: the zones its Zones criterion shows (as the Zones Administration report, 110_reports_alerts.sql,
-- chooses them), counted by zone type; with its template (150_web_ui.sql: the grid and chart start from it).
DELETE c FROM zcommandobject c JOIN zrfx_savedreport r ON r.commandobject_id = c.commandobject_id
WHERE r.savedreport_guid = 'c3a1e0b2-5d4f-4e7a-9b8c-2f6d1e0a7b93';
DELETE FROM zrfx_savedreport WHERE savedreport_guid = 'c3a1e0b2-5d4f-4e7a-9b8c-2f6d1e0a7b93';
DELETE FROM zrfx_reportderivedtype WHERE reportderivedtype_guid = '7e2c4b90-1f3a-4d6e-8a5b-c9d0e1f2a3b4';
DELETE b, s FROM zrfx_reportbasetype b JOIN zrfx_reportdataschema s ON s.reportdataschema_id = b.reportdataschema_id
WHERE b.reportbasetype_guid = '0b6f3d2e-8c1a-4e5b-9d7f-a1b2c3d4e5f6';

INSERT INTO zrfx_reportdataschema (reportdataschema_guid, reportdataschema_name, reportdataschema_xml) VALUES
('4f1e2d3c-6b5a-4978-8e0d-1c2b3a4f5e6d', 'ZonesByType',
 '<ReportDataSchema><DataSet><DataTable Name="ZonesByType"><Columns><Column Name="zonetypename" Type="string"/><Column Name="Zones" Type="int"/></Columns></DataTable></DataSet></ReportDataSchema>');
INSERT INTO zrfx_reportbasetype (reportbasetype_guid, reportbasetype_name, reportdataschema_id)
VALUES ('0b6f3d2e-8c1a-4e5b-9d7f-a1b2c3d4e5f6', 'MSBarChart', LAST_INSERT_ID());
INSERT INTO zrfx_reportderivedtype (reportderivedtype_guid, reportdisplaytype, reportbasetype_id, reportinterface, reportinterface_metadata_xml,
                                    shared_metadata_xml, relations_metadata_xml)
VALUES ('7e2c4b90-1f3a-4d6e-8a5b-c9d0e1f2a3b4', 'Zones by Zone Type', LAST_INSERT_ID(), 'UmpGetReportDataForZonesByType', '<ReportInterfaceMetadata/>',
        '<root><Criteria CriteriaName="Zones"/><RenderOptions><Height>300</Height><Width>600</Width><YLabelFormat>{F0}</YLabelFormat><ToolTipFormat>#VALX: #VALY</ToolTipFormat><YAxisTitle>Zones</YAxisTitle><HcXAxisIsCategory>true</HcXAxisIsCategory></RenderOptions></root>',
        '<Relations/>');
INSERT INTO zcommandobject (commandobjecttype_id) VALUES (2);
INSERT INTO zrfx_savedreport (commandobject_id, reportderivedtype_id, savedreport_name, savedreport_guid, savedreport_xml,
                              is_template, is_global_default)
SELECT LAST_INSERT_ID(), reportderivedtype_id, 'Zones by Zone Type', 'c3a1e0b2-5d4f-4e7a-9b8c-2f6d1e0a7b93', '', 1, 1
FROM zrfx_reportderivedtype WHERE reportderivedtype_guid = '7e2c4b90-1f3a-4d6e-8a5b-c9d0e1f2a3b4';

-- The Zones Administration report's relations (none), which the report screen loads with its shared metadata.
UPDATE zrfx_reportderivedtype SET relations_metadata_xml = '<Relations/>'
WHERE reportderivedtype_guid = 'db48690d-f2e1-437f-be3e-14db6c4cd379' AND relations_metadata_xml IS NULL;

DELIMITER //

DROP PROCEDURE IF EXISTS UmpGetReportDataForZonesByType //
CREATE PROCEDURE UmpGetReportDataForZonesByType()
BEGIN
  SELECT t.zonetypename, COUNT(*) AS Zones
  FROM zones z JOIN zonetypes t ON t.zonetype_id = z.zonetype_id
  WHERE (NOT EXISTS (SELECT 1 FROM `#criteria` c WHERE c.criterianame = 'Zones' AND c.isnegated = 0)
         OR z.zone_id IN (SELECT c.value_bigint FROM `#criteria` c WHERE c.criterianame = 'Zones' AND c.isnegated = 0))
    AND z.zone_id NOT IN (SELECT c.value_bigint FROM `#criteria` c WHERE c.criterianame = 'Zones' AND c.isnegated = 1 AND c.value_bigint IS NOT NULL)
  GROUP BY t.zonetype_id, t.zonetypename
  ORDER BY t.zonetypename;
END //

DELIMITER ;

-- ---- the export logo ----
-- The logo as shipped (factory_default 1) at the top of each page of a PDF export (044 OldPdfRenderer draws it on
-- every page and needs one) and of HTML and Excel exports, until a custom one replaces it: 097 ReportBLL
-- GetAdditionalInfoExportReport reads it with ImageBLL.GetImage(ExportLogo) (GetImage, 120_clients_mail_ticketing.sql).
DELETE FROM zimages WHERE name = 'ExportLogo' AND factory_default = 1;
INSERT INTO zimages (name, factory_default, base64_file) VALUES ('ExportLogo', 1,
'iVBORw0KGgoAAAANSUhEUgAAAPQAAAApCAYAAAACjwQPAAAABGdBTUEAALGPC/xhBQAAAAFzUkdCAK7OHOkAAAAgY0hSTQAAeiYAAICEAAD6AAAAgOgAAHUwAADqYAAAOpgAABdwnLpRPAAACN9JREFUeJzt3XtQVNcdB/Dv3UUegoAgILLILg95LAoCGpEgoGIaLQ/FwbZoEhMxEB81mc40D6pJNWnsdDIk0QwJCamdkjp5gKCj8YFILWIjYEBQURBQQAiIiggs7O7tH9bVzb7ucu/uNcv5/MXee875/e7q7z7P7lI0TdMgCMIiCPhOgCAI7pCCJggLQgqaICyIFZvOXX13UNVwFfUtN9DW3YdbdwehVNIQCCi4OjlA4umGOX7eiA71h6erM1c5EwShA2XsTTElTeNkzUUUHjuD2ivtYNKdoihEBoqRsWwhEiKCIaCocSdMEIRuRhV0fcsN7NpXisvtXeMOGCL2Qs4LyQiViMY9BkEQ2jEqaCVN47OScuSVlEOpVLIOKhQK8ErqEmxIigNFjtYEwRmDBS1XKJCT/x0OV9VxHjwpZi7eeWklrIRCzscmiIlI711umqbxdsEBkxQzABysPI+c/O+gJHNbCIITegv605JylP6n1qQJHK6qQ8GhCpPGIIiJQmdB17fcQF5JuVmS2FtchobWDrPEIghLpvUaWknT+M2OT1jdzTaWVOKFr3ZkG3WTTDYmR1FFNcqqG3G1owf3hkZga20FZwd7THN2QJDPDMz2FeGpED+4T3VU67swaycGh0cYxclMjseWtESdfXO3ZmBxZIjBcXTFpCgKdjaT4ObsCKnEC8kxc7FwdgCjMX4em8vtYtPX1noSjvztD3B1clDrV99yA2v/nKd6HSL2wv53XmEUkzBM68SSkzUXzVrMANDY2olT5y8jISKYUfufbg8gc3cBWm/2qi0fHFZgcFiGjt5+/Hj1OvZD8z/fk4amaQyNjKK9uw/t3X04XFWH1fHzsH19Kt+pjdvI6Bg+P1SBP2as4DuVCUXrKXfhsTPmzgMA8M+jlYzbvp73tUYxW5JvT51Dee0lvtNg5ZuTP6Cn/y7faUwoGkforr47qL3SzkcuqGlqQ3f/XUx3cdLbrvVmL6ovt6peW1tZYUNSHKKCJHCYbIvBoRFc6+pFdVMrKuuvMIqdmRyPOX7eWtf5eExjvhFGeHNdEp6S+uH+iAzVl1vx0TfHIVcoVOuP/nCB8RmLLmy2i+17MiqXI//gKeQ8n2I4UYITGgVd1XCV0XROU1DSNKoamrFyUaTeds0dPWqvf5u4AFmpi9WWRQVJkL54PmRjcvTeGTAYWyr2Qlx4kPFJs+A+1RESTzcAQKhEhLabfSiqqFat7+y9zToGm+3i4j0pqqjBiysWYca0qazGIZjROOWub7nBRx4qdc3XDbZRKNV3OJ29t3XuhGwmWUHk5sJJbqYm9lQ/6tlYs/rsDK88/n+WJVcokHfAPE9LCC1H6LabfXzk8Sh+t+H4s7ynq70+Ud2I5NdzERs2C3N8vREi8cJMD1ej4ja2dUIo1P4UL2Z2gFlms/XcUr/e9J3hznpMNtvFpm9mUjx27SsBAJRWnseGpDij/00I42kUdP+9+3zkoXJ7wHB83xluiJk9C5UXHl0fP7xD/JCbsyOWRoVg7TMx8HY3fITOLz2lc92/97wF5ymTDY5hLCVNQ6FQYkg2inOXruHA6UeTeAQCAdIT5rOOwWa72PRdHBmMoopqXGzrhFKpxCfFZXg/K51JygQLGrtf2egYH3moDMtGGbXbnZ2ORWGBOtf33hnAv06cReobuThYeZ6r9Dj12sdfYe6Lf0JM9k5s+6gQ90dkAB5cJry3cTX8RR48Z8jOplVLVH9/f7YeLZ0/8ZjNxKBR0DbWk/jIQ8XOxppRO0d7O+x57Tn8I+dl/C4xGv4iD62fsx6TK7Dji2J09PZznapJ2Nva4ONXn8Py6DC+U2EtNixQdZdcSdPYW3SC54wsn8Ypt4ujvdqpq7m5ONob1T48YCbCA2YCAAaHZahpasXhqjocOVuvaiNXKHCiuhEvPBurcxyms71M7f6IDJs+2Ifd2WuwNErKejw228XFe7I5LREb/1oAACiruYgFUn9W4xH6aRyhHz5G4YuYRXwHOxvEhQdhd/Ya/GrBHLV13beevAkOuVsz8OOXO1H83u8xL0iiWj4mV+Ctz75FtwVMylgg9UNkoBjAgxlx+QdP8ZqPpdMoaF0TCcwlzN9w/OaOHvz9yGkMDst0trH72aXDZIan8uYmEAjg5+WOD7etg5vzFNXyYdkoPvz6KI+ZcWfzY9Nuycwx09I45Y4O9QdFUbxMLhFQFKIZnJLdGxrBB/u/x96iMiwKC8T8YF/4izzgZG+He0MjOF3XhJLT6h/7DPTx1Dumvkc0zg6TEeY/0yR9H3Kws8GmVUvxdkGxatmRs/XYmJLA21kTF9sFAJGBYiyQ+uFsYwuX6RFaaBS0p6szIgPFalMrzSUqWKKakMCEbHQMx8814Pi5Br3tPFycEG9gxpO+RzRRQRIUvLHBJH0fl/J0BD4/WKG6gaekaeQdOInd2WsY9ecaV9sFPDhKk4I2Pa2734xlC82dBwBgLcO4ttaTGE/0cHG0R+7WDN7v3jMhFArwckqC2rKj/72Aa12//A+hzPHzRqyex4wEN7QWdEJEMELEXmZNJNRXxHjecLB4Bir2vIm/ZKUjLX4eQiUiTJ1iDyuhEFZCIVwc7REVJMG29GdQ+v6rkErMuy1sJMWEw2f6oymgSppGXslJHjPizuZVS/lOweLp/JLAhmsdWLfrUygU7L/l0xChUIDC7Vlm34kQhKXR+RVEob4ibFq5RNdqTm1JSyTFTBAc0PslgS/9Og6psfo/ysjWiugwrF+ue8IHQRDM6S1oiqKwfX0KkmLmmiR48tMR2JW5mnzZPkFwhNEvZ9A0jS8OVWBvcRkn19RCoQBb0hKxfnksKWaC4JBRv23V0NqBd/eVorG1c9wBQ31FyHk+mVwzE4QJGP3rkzRNo7z2EgqPnUFNUxujX70QUBSigiVYu2wh4sKDyFGZIEzE6IJ+XHf/XVQ1NKOu+Trau/twa2AQcrkSVlYCuDo6wGf6NIQHzES01N+oGWAEQYwPq4ImCOLJovcuN0EQvyykoAnCgpCCJggL8j/uNB8neFznVAAAAABJRU5ErkJggg==');
