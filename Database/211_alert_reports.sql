-- The reports the alert types of 210_alert_calculation.sql read and mail: each calculation's report (an alert's own
-- saved report is one of it, a copy of its default saved report, which the alert wizard copies) and each type's
-- report of a fired alert (its rows by the criterion alert_id: mailed with the alert, logged, and ticket templates'
-- data). The alert calculation passes its criteria (#criteria): FromDatetime and ToDatetime (UTC), AlertConfigId,
-- SkipIgnoredItemsForAlerting, and the saved report's own (BackupServers, BackupClients: ids, negated or not).
-- Re-runnable. Callers: as the Zones Administration report's (110_reports_alerts.sql); 097 AlertCalculationBLL,
-- BLL.Alerting, AlertGenerationBLL, TicketsBLL.
DELETE c FROM zcommandobject c JOIN zrfx_savedreport r ON r.commandobject_id = c.commandobject_id
WHERE r.savedreport_guid IN ('4a1c7e2b-6d3f-4b8a-9e5c-1f2a3b4c5d61', '4a1c7e2b-6d3f-4b8a-9e5c-1f2a3b4c5d62', '4a1c7e2b-6d3f-4b8a-9e5c-1f2a3b4c5d63');
DELETE FROM zrfx_savedreport WHERE savedreport_guid IN ('4a1c7e2b-6d3f-4b8a-9e5c-1f2a3b4c5d61', '4a1c7e2b-6d3f-4b8a-9e5c-1f2a3b4c5d62',
                                                      '4a1c7e2b-6d3f-4b8a-9e5c-1f2a3b4c5d63');
DELETE FROM zrfx_reportderivedtype WHERE reportderivedtype_guid IN ('a05f2ab2-34bf-477e-b772-64bc31001a2e', 'ce46c7e6-1ee1-4bfa-a419-521eab5160fa',
  '0b595920-6bec-4f78-960a-516f984048b9', '0cca262a-5fc2-4ff0-8755-60e439ca12d3', '38803b36-d231-4dea-823c-8e5542c3eeff');
DELETE b, s FROM zrfx_reportbasetype b JOIN zrfx_reportdataschema s ON s.reportdataschema_id = b.reportdataschema_id
WHERE b.reportbasetype_guid IN ('5e2d8f1a-3b4c-4d6e-8f0a-2b3c4d5e6f71', '5e2d8f1a-3b4c-4d6e-8f0a-2b3c4d5e6f72', '5e2d8f1a-3b4c-4d6e-8f0a-2b3c4d5e6f73');

-- Backup jobs (one schema), data collection runs, media pools.
INSERT INTO zrfx_reportdataschema (reportdataschema_guid, reportdataschema_name, reportdataschema_xml) VALUES
('6c3e9a2d-4f5b-4a7c-9d1e-3a4b5c6d7e81', 'AlertBackups',
 '<ReportDataSchema><DataSet><DataTable Name="AlertBackups"><Columns><Column Name="backup_id" Type="int64"/><Column Name="server" Type="string"/><Column Name="client" Type="string"/><Column Name="target" Type="string"/><Column Name="level" Type="string"/><Column Name="jobdatetimelocal" Type="datetime"/><Column Name="status" Type="string"/></Columns></DataTable></DataSet></ReportDataSchema>');
INSERT INTO zrfx_reportbasetype (reportbasetype_guid, reportbasetype_name, reportdataschema_id)
VALUES ('5e2d8f1a-3b4c-4d6e-8f0a-2b3c4d5e6f71', 'MasterDetailTabularReport', LAST_INSERT_ID());
INSERT INTO zrfx_reportderivedtype (reportderivedtype_guid, reportdisplaytype, reportbasetype_id, reportinterface, reportinterface_metadata_xml,
                                    shared_metadata_xml, relations_metadata_xml)
VALUES ('a05f2ab2-34bf-477e-b772-64bc31001a2e', 'Backup Activity', LAST_INSERT_ID(), 'UmpGetReportDataForBackupActivity', '<ReportInterfaceMetadata/>',
        '<root><ReportTitle Title="Backup Activity" /><AdditionalSettings><ColumnsSettings sortname="jobdatetimelocal" sortorder="asc">
  <Column name="jobdatetimelocal" label="Job Time" /><Column name="server" label="Backup Server" /><Column name="client" label="Client" />
  <Column name="target" label="Target" /><Column name="level" label="Level" /><Column name="status" label="Status" />
  <Column name="client_id" hidden="true" /><Column name="asset_id" hidden="true" /><Column name="insertiontime" hidden="true" />
  <Column name="backup_id" hidden="true" /><Column name="server_id" hidden="true" /><Column name="level_id" hidden="true" />
</ColumnsSettings></AdditionalSettings></root>', '<Relations/>'),
       ('ce46c7e6-1ee1-4bfa-a419-521eab5160fa', 'Alert Backups', LAST_INSERT_ID(), 'UmpGetReportDataForAlertBackups', '<ReportInterfaceMetadata/>',
        '<root><ReportTitle Title="Alert Backups" /><AdditionalSettings><ColumnsSettings sortname="jobdatetimelocal" sortorder="asc">
  <Column name="alert_name" label="Alert" /><Column name="alertdate" label="Fired" /><Column name="server" label="Backup Server" />
  <Column name="client" label="Client" /><Column name="target" label="Target" /><Column name="level" label="Level" />
  <Column name="jobdatetimelocal" label="Job Time" /><Column name="status" label="Status" /><Column name="alert_id" hidden="true" />
  <Column name="backup_id" hidden="true" />
</ColumnsSettings></AdditionalSettings></root>', '<Relations/>');

INSERT INTO zrfx_reportdataschema (reportdataschema_guid, reportdataschema_name, reportdataschema_xml) VALUES
('6c3e9a2d-4f5b-4a7c-9d1e-3a4b5c6d7e82', 'DataCollection',
 '<ReportDataSchema><DataSet><DataTable Name="DataCollection"><Columns><Column Name="requestid" Type="int"/><Column Name="serverid" Type="int"/><Column Name="server name" Type="string"/><Column Name="operation type" Type="string"/><Column Name="commandtype" Type="string"/><Column Name="status" Type="int"/><Column Name="last error" Type="string"/><Column Name="starttimeutc" Type="datetime"/><Column Name="finished" Type="datetime"/></Columns></DataTable></DataSet></ReportDataSchema>');
INSERT INTO zrfx_reportbasetype (reportbasetype_guid, reportbasetype_name, reportdataschema_id)
VALUES ('5e2d8f1a-3b4c-4d6e-8f0a-2b3c4d5e6f72', 'MasterDetailTabularReport', LAST_INSERT_ID());
INSERT INTO zrfx_reportderivedtype (reportderivedtype_guid, reportdisplaytype, reportbasetype_id, reportinterface, reportinterface_metadata_xml,
                                    shared_metadata_xml, relations_metadata_xml)
VALUES ('0b595920-6bec-4f78-960a-516f984048b9', 'Data Collection', LAST_INSERT_ID(), 'UmpGetReportDataForDataCollection', '<ReportInterfaceMetadata/>',
        '<root><ReportTitle Title="Data Collection" /><AdditionalSettings><ColumnsSettings sortname="starttimeutc" sortorder="desc">
  <Column name="starttimeutc" label="Requested" /><Column name="server name" label="Backup Server" /><Column name="operation type" label="Operation Type" />
  <Column name="status" label="Status" /><Column name="last error" label="Last Error" /><Column name="finished" label="Finished" />
  <Column name="requestid" hidden="true" /><Column name="serverid" hidden="true" /><Column name="commandtype" hidden="true" />
</ColumnsSettings></AdditionalSettings></root>', '<Relations/>'),
       ('0cca262a-5fc2-4ff0-8755-60e439ca12d3', 'Data Collection Alerts Detail', LAST_INSERT_ID(), 'UmpGetReportDataForDataCollectionAlertsDetail',
        '<ReportInterfaceMetadata/>', '<root><ReportTitle Title="Data Collection Alerts Detail" /></root>', '<Relations/>');

INSERT INTO zrfx_reportdataschema (reportdataschema_guid, reportdataschema_name, reportdataschema_xml) VALUES
('6c3e9a2d-4f5b-4a7c-9d1e-3a4b5c6d7e83', 'StorageCollections',
 '<ReportDataSchema><DataSet><DataTable Name="StorageCollections"><Columns><Column Name="server_id" Type="int"/><Column Name="server" Type="string"/><Column Name="mediapool_id" Type="int"/><Column Name="mediapool" Type="string"/><Column Name="pulleddate" Type="datetime"/><Column Name="capacity" Type="float"/><Column Name="used" Type="float"/></Columns></DataTable></DataSet></ReportDataSchema>');
INSERT INTO zrfx_reportbasetype (reportbasetype_guid, reportbasetype_name, reportdataschema_id)
VALUES ('5e2d8f1a-3b4c-4d6e-8f0a-2b3c4d5e6f73', 'MasterDetailTabularReport', LAST_INSERT_ID());
INSERT INTO zrfx_reportderivedtype (reportderivedtype_guid, reportdisplaytype, reportbasetype_id, reportinterface, reportinterface_metadata_xml,
                                    shared_metadata_xml, relations_metadata_xml)
VALUES ('38803b36-d231-4dea-823c-8e5542c3eeff', 'Storage Collections', LAST_INSERT_ID(), 'UmpGetReportDataForStorageCollections',
        '<ReportInterfaceMetadata/>', '<root><ReportTitle Title="Storage Collections" /><AdditionalSettings><ColumnsSettings sortname="server" sortorder="asc">
  <Column name="server" label="Backup Server" /><Column name="mediapool" label="Media Pool" /><Column name="pulleddate" label="Collected" />
  <Column name="capacity" label="Capacity (bytes)" /><Column name="used" label="Used (bytes)" /><Column name="server_id" hidden="true" />
  <Column name="mediapool_id" hidden="true" />
</ColumnsSettings></AdditionalSettings></root>', '<Relations/>');

-- The calculations' reports' default saved reports (global defaults everyone sees).
INSERT INTO zcommandobject (commandobjecttype_id) VALUES (2);
INSERT INTO zrfx_savedreport (commandobject_id, reportderivedtype_id, savedreport_name, savedreport_guid, savedreport_xml, access_settings, is_template, is_global_default)
SELECT LAST_INSERT_ID(), reportderivedtype_id, 'Backup Activity', '4a1c7e2b-6d3f-4b8a-9e5c-1f2a3b4c5d61', '', 3, 0, 1
FROM zrfx_reportderivedtype WHERE reportderivedtype_guid = 'a05f2ab2-34bf-477e-b772-64bc31001a2e';
INSERT INTO zcommandobject (commandobjecttype_id) VALUES (2);
INSERT INTO zrfx_savedreport (commandobject_id, reportderivedtype_id, savedreport_name, savedreport_guid, savedreport_xml, access_settings, is_template, is_global_default)
SELECT LAST_INSERT_ID(), reportderivedtype_id, 'Data Collection', '4a1c7e2b-6d3f-4b8a-9e5c-1f2a3b4c5d62', '', 3, 0, 1
FROM zrfx_reportderivedtype WHERE reportderivedtype_guid = '0b595920-6bec-4f78-960a-516f984048b9';
INSERT INTO zcommandobject (commandobjecttype_id) VALUES (2);
INSERT INTO zrfx_savedreport (commandobject_id, reportderivedtype_id, savedreport_name, savedreport_guid, savedreport_xml, access_settings, is_template, is_global_default)
SELECT LAST_INSERT_ID(), reportderivedtype_id, 'Storage Collections', '4a1c7e2b-6d3f-4b8a-9e5c-1f2a3b4c5d63', '', 3, 0, 1
FROM zrfx_reportderivedtype WHERE reportderivedtype_guid = '38803b36-d231-4dea-823c-8e5542c3eeff';

DELIMITER //

-- Whether #criteria holds an id criterion, and whether an id passes it (chosen, or not among the negated ones).
DROP FUNCTION IF EXISTS alert_criteria_has //
CREATE FUNCTION alert_criteria_has(p_name VARCHAR(256)) RETURNS BOOLEAN NOT DETERMINISTIC READS SQL DATA
RETURN EXISTS (SELECT 1 FROM `#criteria` WHERE criterianame = p_name AND value_bigint IS NOT NULL) //

DROP FUNCTION IF EXISTS alert_criteria_passes //
CREATE FUNCTION alert_criteria_passes(p_name VARCHAR(256), p_id BIGINT) RETURNS BOOLEAN NOT DETERMINISTIC READS SQL DATA
RETURN NOT EXISTS (SELECT 1 FROM `#criteria` WHERE criterianame = p_name AND value_bigint IS NOT NULL AND isnegated = 0)
         AND NOT EXISTS (SELECT 1 FROM `#criteria` WHERE criterianame = p_name AND value_bigint = p_id AND isnegated = 1)
       OR EXISTS (SELECT 1 FROM `#criteria` WHERE criterianame = p_name AND value_bigint = p_id AND isnegated = 0) //

-- Backup jobs by job time (UTC, FromDatetime to ToDatetime) with their status: S success, P partial, F failed. For an
-- alert (AlertConfigId) only the rows its states have not seen yet (inserted after the newest row the state of their
-- server, client, asset and level has counted; a state keys with 0 what it doesn't count by; the state's time came
-- back through the client's datetime, to 1/300 s, and its XML, to the millisecond below), and with
-- SkipIgnoredItemsForAlerting not the jobs of a client's ignore ranges or of an asset ignored until after them.
DROP PROCEDURE IF EXISTS UmpGetReportDataForBackupActivity //
CREATE PROCEDURE UmpGetReportDataForBackupActivity()
BEGIN
  DECLARE v_from, v_to DATETIME(3);
  DECLARE v_config INT;
  DECLARE v_skip BOOLEAN;
  SELECT MAX(IF(criterianame = 'FromDatetime', value_datetime, NULL)), MAX(IF(criterianame = 'ToDatetime', value_datetime, NULL)),
         MAX(IF(criterianame = 'AlertConfigId', value_bigint, NULL)), IFNULL(MAX(IF(criterianame = 'SkipIgnoredItemsForAlerting', value_bool, NULL)), 0)
  INTO v_from, v_to, v_config, v_skip FROM `#criteria`;
  SELECT b.client_id, IFNULL(b.asset_id, 0) AS asset_id, CASE WHEN l.jobstatus >= 1 THEN 'S' WHEN l.jobstatus > 0 THEN 'P' ELSE 'F' END AS status,
         l.insertiontime, b.clientfqname AS client, b.preferredassetname AS target, IFNULL(b.jobdatetimelocal, b.jobdatetime) AS jobdatetimelocal,
         b.backup_id, b.server_id, b.serverfqname AS server, b.level_id, b.canonicallevelname AS level
  FROM v_backuplogall b JOIN backuplog l ON l.backup_id = b.backup_id
  WHERE (v_from IS NULL OR b.jobdatetime >= v_from) AND (v_to IS NULL OR b.jobdatetime <= v_to)
    AND alert_criteria_passes('BackupServers', b.server_id) AND alert_criteria_passes('BackupClients', b.client_id)
    AND (NOT v_skip OR (b.clientignore_id IS NULL AND (b.ignoreuntildatetime IS NULL OR b.ignoreuntildatetime < b.jobdatetime)))
    AND (v_config IS NULL OR NOT EXISTS (
      SELECT 1 FROM zrfx_alertassetstate s
      WHERE s.alertconfig_id = v_config AND s.server_id = b.server_id AND s.client_id IN (0, b.client_id)
        AND s.asset_id IN (0, IFNULL(b.asset_id, 0)) AND s.level_id IN (0, b.level_id) AND s.latest_insertiontime >= l.insertiontime - INTERVAL 3000 MICROSECOND))
  ORDER BY b.jobdatetime, b.backup_id;
END //

-- The backups of fired alerts (of the alerts the criterion alert_id names, or all).
DROP PROCEDURE IF EXISTS UmpGetReportDataForAlertBackups //
CREATE PROCEDURE UmpGetReportDataForAlertBackups()
BEGIN
  SELECT a.alert_id, c.alert_name, a.alertdate, b.backup_id, l.serverfqname AS server, l.clientfqname AS client, l.preferredassetname AS target,
         l.canonicallevelname AS level, IFNULL(l.jobdatetimelocal, l.jobdatetime) AS jobdatetimelocal, b.backupstatus AS status
  FROM zrfx_alertbackup b JOIN zrfx_alert a ON a.alert_id = b.alert_id JOIN zrfx_alertconfig c ON c.alertconfig_id = a.alertconfig_id
  JOIN v_backuplogall l ON l.backup_id = b.backup_id
  WHERE NOT alert_criteria_has('alert_id') OR a.alert_id IN (SELECT value_bigint FROM `#criteria` WHERE criterianame = 'alert_id')
  ORDER BY a.alert_id, l.jobdatetime, b.backup_id;
END //

-- Data collection runs (zrequests) requested from FromDatetime to ToDatetime (UTC): status Common.Enums.EStatusCode
-- (0 done, 2 failed, 3 pending), the error of a failed one. The runs keep no start or finish of their own: started is
-- when it was requested.
DROP PROCEDURE IF EXISTS UmpGetReportDataForDataCollection //
CREATE PROCEDURE UmpGetReportDataForDataCollection()
BEGIN
  DECLARE v_from, v_to DATETIME(3);
  SELECT MAX(IF(criterianame = 'FromDatetime', value_datetime, NULL)), MAX(IF(criterianame = 'ToDatetime', value_datetime, NULL))
  INTO v_from, v_to FROM `#criteria`;
  SELECT r.request_id AS requestid, r.server_id AS serverid, s.serverfqname AS `server name`, IFNULL(t.description_short, t.commandtype) AS `operation type`,
         t.commandtype, CAST(r.statuscode AS INT) AS status, r.errormessagetext AS `last error`, r.daterequested AS starttimeutc,
         CAST(NULL AS DATETIME(3)) AS finished
  FROM zrequests r JOIN servers s ON s.server_id = r.server_id JOIN zcommandtypes t ON t.commandtype_id = r.commandtype_id
  WHERE (v_from IS NULL OR r.daterequested >= v_from) AND (v_to IS NULL OR r.daterequested <= v_to)
    AND alert_criteria_passes('BackupServers', r.server_id)
  ORDER BY r.daterequested, r.request_id;
END //

-- The failed runs of fired data collection alerts (of the alert_id criterion's, or all).
DROP PROCEDURE IF EXISTS UmpGetReportDataForDataCollectionAlertsDetail //
CREATE PROCEDURE UmpGetReportDataForDataCollectionAlertsDetail()
BEGIN
  SELECT a.alerts_data_collection_id AS alert_id, c.alert_name, a.insertiontime_utc AS fired, r.request_id AS requestid, s.serverfqname AS `server name`,
         t.commandtype, r.daterequested AS starttimeutc, r.errormessagetext AS `last error`
  FROM alerts_data_collection a JOIN alerts_data_collection_detail d ON d.alerts_data_collection_id = a.alerts_data_collection_id
  JOIN zrfx_alertconfig c ON c.alertconfig_id = a.alertconfig_id JOIN zrequests r ON r.request_id = d.request_id
  JOIN servers s ON s.server_id = r.server_id JOIN zcommandtypes t ON t.commandtype_id = r.commandtype_id
  WHERE NOT alert_criteria_has('alert_id') OR a.alerts_data_collection_id IN (SELECT value_bigint FROM `#criteria` WHERE criterianame = 'alert_id')
  ORDER BY a.alerts_data_collection_id, r.request_id;
END //

-- Media pools with their capacity and bytes as last collected; with alert_id, the pools of those fired storage alerts.
DROP PROCEDURE IF EXISTS UmpGetReportDataForStorageCollections //
CREATE PROCEDURE UmpGetReportDataForStorageCollections()
BEGIN
  SELECT i.server_id, s.serverfqname AS server, i.mediapool_id, p.mediapoolname AS mediapool, CAST(i.pulleddate AS DATETIME) AS pulleddate,
         CAST(i.capacity AS DOUBLE) AS capacity, CAST(i.bytecount AS DOUBLE) AS used
  FROM mediapoolinventory i JOIN servers s ON s.server_id = i.server_id LEFT JOIN mediapool p ON p.mediapool_id = i.mediapool_id
  WHERE i.pulleddate = (SELECT MAX(l.pulleddate) FROM mediapoolinventory l WHERE l.server_id = i.server_id AND l.mediapool_id = i.mediapool_id)
    AND alert_criteria_passes('BackupServers', i.server_id)
    AND (NOT alert_criteria_has('alert_id') OR EXISTS (
      SELECT 1 FROM alerts_storage_state st WHERE st.mediapool_id = i.mediapool_id AND st.server_id = i.server_id
        AND st.alerts_storage_id IN (SELECT value_bigint FROM `#criteria` WHERE criterianame = 'alert_id')))
  ORDER BY s.serverfqname, p.mediapoolname;
END //

DELIMITER ;
