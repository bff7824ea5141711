-- Alert calculation (156 LaunchAlertCalculation over 097 AlertCalculationBLL and BLL.Alerting) and fired alerts
-- (GetFiredAlerts): the alert types it computes besides 188's Zones type, the state it keeps per alerted entity
-- between runs, the alerts it fires with the backups behind them, and the storage and data collection alerts.
-- Callers: 122_DAL AlertConfigDAL, AlertConfigTypeDAL, AlertsDAL, AlertsStorageDAL, AlertStorageReportDataDAL,
-- AlertCalculationDAL (AlertStateDAL, AlertStateBackupDAL, NewAlertStateDAL, BackupErrorMessageAndCodeDAL).
-- Re-runnable: tables are made when missing, procedures replaced.

-- ---- alert types ----
-- The types AlertConfigFactory tells apart by id: 2 backup failures (the default path; its report mailed with a fired
-- alert is the backups of that alert, ReportGUIDs.AlertBackups, which the wizard offers only under the feature switch
-- ActionMenu-AlertingLegacy), 3 data collection failures (failed collection runs; its alert report the runs of a fired
-- alert), 4 storage (a media pool's free capacity under the threshold, in GB or in percent). Each calculation is the
-- alert's calculation_type, over its default report (the report of the alert's own saved report). The backup
-- calculations count failures per server, client, asset or asset and level, in total in a backup day or
-- consecutively (097 AlertCalculationBLL.CalculateAlertsForBackupFailuresConfiguration).
INSERT IGNORE INTO zrfx_alertconfig_type (alertconfig_type_id, alert_type_name, alert_report_derivedtype_guid, default_signal_more_than_count)
VALUES (2, 'Backup Failures', 'ce46c7e6-1ee1-4bfa-a419-521eab5160fa', 3),
       (3, 'Data Collection Failures', '0cca262a-5fc2-4ff0-8755-60e439ca12d3', 1),
       (4, 'Storage', '38803b36-d231-4dea-823c-8e5542c3eeff', 10);
INSERT IGNORE INTO zrfx_alertconfig_type_calculation (alertconfig_type_calculation_id, alertconfig_type_id, alertconfig_type_calculation_name,
                                                      alertconfig_type_calculation_alias, alertconfig_type_calculation_order, default_reportderived_type_guid)
VALUES (2, 2, 'Consecutive failures per client', 'consecutive_per_client', 1, 'a05f2ab2-34bf-477e-b772-64bc31001a2e'),
       (3, 2, 'Consecutive failures per asset', 'consecutive_per_asset', 2, 'a05f2ab2-34bf-477e-b772-64bc31001a2e'),
       (4, 2, 'Total failures per client', 'total_per_client', 3, 'a05f2ab2-34bf-477e-b772-64bc31001a2e'),
       (5, 2, 'Total failures per asset', 'total_per_asset', 4, 'a05f2ab2-34bf-477e-b772-64bc31001a2e'),
       (6, 2, 'Total failures per asset and level', 'total_per_asset_per_level', 5, 'a05f2ab2-34bf-477e-b772-64bc31001a2e'),
       (7, 2, 'Total failures per server', 'total', 6, 'a05f2ab2-34bf-477e-b772-64bc31001a2e'),
       (8, 3, 'Failed collections', 'datacollection_failures', 1, '0b595920-6bec-4f78-960a-516f984048b9'),
       (9, 4, 'Free capacity under (%)', 'storage_threshold_percent', 1, '38803b36-d231-4dea-823c-8e5542c3eeff'),
       (10, 4, 'Free capacity under (GB)', 'storage_threshold_gb', 2, '38803b36-d231-4dea-823c-8e5542c3eeff');

-- ---- alert states ----
-- What a backup alert knows of an entity between runs (001 Entities.AlertAssetState): the ids it is keyed by (0 where
-- the calculation doesn't key on it), its failure and success counts, the newest backup-log row it has seen
-- (latest_insertiontime: rows inserted no later are not read again) and whether it has signaled.
CREATE TABLE IF NOT EXISTS zrfx_alertassetstate (
  alertstate_id INT AUTO_INCREMENT PRIMARY KEY,
  alertconfig_id INT NOT NULL,
  server_id INT NOT NULL DEFAULT 0,
  client_id INT NOT NULL DEFAULT 0,
  asset_id INT NOT NULL DEFAULT 0,
  level_id INT NOT NULL DEFAULT 0,
  consecutive_failures INT NOT NULL DEFAULT 0,
  consecutive_successes INT NOT NULL DEFAULT 0,
  consecutive_events INT NOT NULL DEFAULT 0,
  latest_insertiontime DATETIME(3) NULL,
  last_jobdatetimelocal DATETIME(3) NULL,
  signaled BOOLEAN NOT NULL DEFAULT 0,
  KEY ix_zrfx_alertassetstate_config (alertconfig_id)
);

-- The backups a state counts that no alert has taken yet (AlertAssetStateBackup; backupstatus S, F or P).
CREATE TABLE IF NOT EXISTS zrfx_alertassetstatebackup (
  aasb_id INT AUTO_INCREMENT PRIMARY KEY,
  alertstate_id INT NOT NULL,
  backup_id BIGINT NOT NULL,
  backupstatus VARCHAR(10) NULL,
  KEY ix_zrfx_alertassetstatebackup_state (alertstate_id)
);

-- The backups a fired alert (zrfx_alert) was fired for.
CREATE TABLE IF NOT EXISTS zrfx_alertbackup (
  alert_id INT NOT NULL,
  alertstate_id INT NOT NULL,
  backup_id BIGINT NOT NULL,
  backupstatus VARCHAR(10) NULL,
  KEY ix_zrfx_alertbackup_alert (alert_id)
);

-- ---- data collection and storage alerts ----
-- A fired data collection alert and the failed collection runs (zrequests) it was fired for.
CREATE TABLE IF NOT EXISTS alerts_data_collection (
  alerts_data_collection_id INT AUTO_INCREMENT PRIMARY KEY,
  alertconfig_id INT NOT NULL,
  insertiontime_utc DATETIME(3) NOT NULL
);
CREATE TABLE IF NOT EXISTS alerts_data_collection_detail (
  alerts_data_collection_id INT NOT NULL,
  request_id INT NOT NULL,
  KEY ix_alerts_data_collection_detail (alerts_data_collection_id)
);

-- A fired storage alert and the media pools it was fired for (AlertStorageState: the free bytes or percent found).
CREATE TABLE IF NOT EXISTS alerts_storage (
  alerts_storage_id INT AUTO_INCREMENT PRIMARY KEY,
  alertconfig_id INT NOT NULL,
  insertiontime_utc DATETIME(3) NOT NULL,
  KEY ix_alerts_storage_config (alertconfig_id, insertiontime_utc)
);
CREATE TABLE IF NOT EXISTS alerts_storage_state (
  alert_storage_state_id INT AUTO_INCREMENT PRIMARY KEY,
  alerts_storage_id INT NOT NULL,
  server_id INT NULL,
  client_id INT NULL,
  zone_id INT NULL,
  mediapool_id INT NULL,
  mediagroup_id INT NULL,
  byteusage DECIMAL(28,4) NULL,
  spike DECIMAL(28,4) NULL,
  total DECIMAL(28,4) NULL,
  insertiontime_utc DATETIME(3) NULL,
  signaled BOOLEAN NOT NULL DEFAULT 0,
  KEY ix_alerts_storage_state (alerts_storage_id)
);

-- A media pool's capacity and the bytes in it, as a media inventory collection found them a day (the storage alerts'
-- data); the pool's server and type on the pool (MediaPoolDAL reads them).
CREATE TABLE IF NOT EXISTS mediapoolinventory (
  server_id INT NOT NULL,
  mediapool_id INT NOT NULL,
  mediagroup_id INT NULL,
  client_id INT NULL,
  pulleddate DATE NOT NULL,
  insertiontime DATETIME(3) NOT NULL DEFAULT CURRENT_TIMESTAMP(3),
  capacity DECIMAL(28,0) NULL,
  bytecount DECIMAL(28,0) NOT NULL DEFAULT 0,
  KEY ix_mediapoolinventory (server_id, pulleddate)
);
ALTER TABLE mediapool ADD COLUMN IF NOT EXISTS server_id INT NULL, ADD COLUMN IF NOT EXISTS mediapooltypename VARCHAR(255) NULL,
  ADD COLUMN IF NOT EXISTS backuptype_id INT NULL;

DELIMITER //

-- A value of the XML the DAL builds (its numbers padded with spaces), NULL when empty.
DROP FUNCTION IF EXISTS alert_xml_value //
CREATE FUNCTION alert_xml_value(p_xml LONGTEXT, p_path VARCHAR(255)) RETURNS TEXT DETERMINISTIC
RETURN NULLIF(TRIM(ExtractValue(p_xml, p_path)), '') //

-- A date the DAL wrote into XML: yyyy-MM-dd HH:mm:ss[.fff], or .NET's invariant default (MM/dd/yyyy HH:mm:ss).
DROP FUNCTION IF EXISTS alert_xml_datetime //
CREATE FUNCTION alert_xml_datetime(p_text TEXT) RETURNS DATETIME(3) DETERMINISTIC
RETURN CASE WHEN p_text IS NULL THEN NULL
            WHEN p_text REGEXP '^[0-9]{4}-' THEN CAST(p_text AS DATETIME(3))
            ELSE STR_TO_DATE(p_text, '%m/%d/%Y %H:%i:%s') END //

DROP PROCEDURE IF EXISTS UmpGetAllActiveAlertConfigs //
CREATE PROCEDURE UmpGetAllActiveAlertConfigs()
BEGIN
  SELECT * FROM zrfx_alertconfig WHERE enabled = 1 ORDER BY alertconfig_id;
END //

DROP PROCEDURE IF EXISTS UmpGetAlertConfigTypeById //
CREATE PROCEDURE UmpGetAlertConfigTypeById(IN p_alertconfig_type_id INT)
BEGIN
  SELECT alertconfig_type_id, alert_type_name, support_write_to_event_viewer, alert_report_derivedtype_guid,
         default_signal_more_than_count, active
  FROM zrfx_alertconfig_type WHERE alertconfig_type_id = p_alertconfig_type_id;
END //

DROP PROCEDURE IF EXISTS UmpGetAlertAssetStates //
CREATE PROCEDURE UmpGetAlertAssetStates(IN p_alertconfig_id INT)
BEGIN
  SELECT * FROM zrfx_alertassetstate WHERE alertconfig_id = p_alertconfig_id ORDER BY alertstate_id;
END //

DROP PROCEDURE IF EXISTS UmpGetAlertAssetStateBackups //
CREATE PROCEDURE UmpGetAlertAssetStateBackups(IN p_alertconfig_id INT)
BEGIN
  SELECT b.aasb_id, b.alertstate_id, b.backup_id, b.backupstatus
  FROM zrfx_alertassetstatebackup b JOIN zrfx_alertassetstate s ON s.alertstate_id = b.alertstate_id
  WHERE s.alertconfig_id = p_alertconfig_id ORDER BY b.aasb_id;
END //

-- Forgets what a configuration's alert has counted (its states and their backups).
DROP PROCEDURE IF EXISTS UmpSetFlushAssetStates //
CREATE PROCEDURE UmpSetFlushAssetStates(IN p_alertconfig_id INT)
BEGIN
  DELETE b FROM zrfx_alertassetstatebackup b JOIN zrfx_alertassetstate s ON s.alertstate_id = b.alertstate_id
  WHERE s.alertconfig_id = p_alertconfig_id;
  DELETE FROM zrfx_alertassetstate WHERE alertconfig_id = p_alertconfig_id;
END //

-- Saves a run's states (<alertstates><alertstate>...): a new one (negative alertstate_id) is added, a known one
-- updated; each state's backups become those of <alertbackups> (what the run leaves uncounted by an alert). Answers
-- each new state's temporary and saved ids.
DROP PROCEDURE IF EXISTS UmpSetAlertAssetStates //
CREATE PROCEDURE UmpSetAlertAssetStates(IN p_AlertStates LONGTEXT, IN p_AlertBackups LONGTEXT)
BEGIN
  DECLARE n, i INT DEFAULT 0;
  DECLARE v_id INT;
  DECLARE v_path VARCHAR(100);
  DROP TEMPORARY TABLE IF EXISTS alert_state_ids;
  CREATE TEMPORARY TABLE alert_state_ids (alertstate_id_neg INT, alertstate_id_pos INT);
  SET n = ExtractValue(p_AlertStates, 'count(/alertstates/alertstate)');
  WHILE i < n DO
    SET i = i + 1, v_path = CONCAT('/alertstates/alertstate[', i, ']/');
    SET v_id = alert_xml_value(p_AlertStates, CONCAT(v_path, 'alertstate_id'));
    IF v_id < 0 THEN
      INSERT INTO zrfx_alertassetstate (alertconfig_id) VALUES (alert_xml_value(p_AlertStates, CONCAT(v_path, 'alertconfig_id')));
      INSERT INTO alert_state_ids VALUES (v_id, LAST_INSERT_ID());
      SET v_id = LAST_INSERT_ID();
    ELSE
      INSERT INTO alert_state_ids VALUES (v_id, v_id);
    END IF;
    UPDATE zrfx_alertassetstate SET
      server_id = alert_xml_value(p_AlertStates, CONCAT(v_path, 'server_id')),
      client_id = alert_xml_value(p_AlertStates, CONCAT(v_path, 'client_id')),
      asset_id = alert_xml_value(p_AlertStates, CONCAT(v_path, 'asset_id')),
      level_id = alert_xml_value(p_AlertStates, CONCAT(v_path, 'level_id')),
      consecutive_failures = alert_xml_value(p_AlertStates, CONCAT(v_path, 'consecutive_failures')),
      consecutive_successes = alert_xml_value(p_AlertStates, CONCAT(v_path, 'consecutive_successes')),
      consecutive_events = alert_xml_value(p_AlertStates, CONCAT(v_path, 'consecutive_events')),
      latest_insertiontime = alert_xml_datetime(alert_xml_value(p_AlertStates, CONCAT(v_path, 'latest_insertiontime'))),
      last_jobdatetimelocal = alert_xml_datetime(alert_xml_value(p_AlertStates, CONCAT(v_path, 'last_jobdatetimelocal'))),
      signaled = alert_xml_value(p_AlertStates, CONCAT(v_path, 'signaled'))
    WHERE alertstate_id = v_id;
  END WHILE;

  DELETE b FROM zrfx_alertassetstatebackup b JOIN alert_state_ids m ON m.alertstate_id_pos = b.alertstate_id;
  SET n = ExtractValue(p_AlertBackups, 'count(/alertbackups/backup)'), i = 0;
  WHILE i < n DO
    SET i = i + 1, v_path = CONCAT('/alertbackups/backup[', i, ']/');
    SET v_id = alert_xml_value(p_AlertBackups, CONCAT(v_path, 'alertstate_id'));
    INSERT INTO zrfx_alertassetstatebackup (alertstate_id, backup_id, backupstatus)
    SELECT m.alertstate_id_pos, alert_xml_value(p_AlertBackups, CONCAT(v_path, 'backup_id')),
           alert_xml_value(p_AlertBackups, CONCAT(v_path, 'backupstatus'))
    FROM alert_state_ids m WHERE m.alertstate_id_neg = v_id;
  END WHILE;

  SELECT alertstate_id_neg, alertstate_id_pos FROM alert_state_ids WHERE alertstate_id_neg < 0;
  DROP TEMPORARY TABLE alert_state_ids;
END //

-- Records the alerts a run fired (<alerts><alert>: item_idx the caller's key, alert_id a temporary negative id) with
-- their backups (<backups><backup>, by the temporary alert id); answers each item's saved alert id.
DROP PROCEDURE IF EXISTS UmpSetFiredAlerts //
CREATE PROCEDURE UmpSetFiredAlerts(IN p_FiredAlerts LONGTEXT, IN p_FiredAlertBackups LONGTEXT)
BEGIN
  DECLARE n, i INT DEFAULT 0;
  DECLARE v_path VARCHAR(100);
  DROP TEMPORARY TABLE IF EXISTS fired_alert_ids;
  CREATE TEMPORARY TABLE fired_alert_ids (item_idx INT, temp_id INT, alert_id INT);
  SET n = ExtractValue(p_FiredAlerts, 'count(/alerts/alert)');
  WHILE i < n DO
    SET i = i + 1, v_path = CONCAT('/alerts/alert[', i, ']/');
    INSERT INTO zrfx_alert (alertconfig_id, alertstate_id, alertdate, result_count)
    VALUES (alert_xml_value(p_FiredAlerts, CONCAT(v_path, 'alertconfig_id')), alert_xml_value(p_FiredAlerts, CONCAT(v_path, 'alertstate_id')),
            alert_xml_datetime(alert_xml_value(p_FiredAlerts, CONCAT(v_path, 'alertdate'))),
            alert_xml_value(p_FiredAlerts, CONCAT(v_path, 'result_count')));
    INSERT INTO fired_alert_ids VALUES (alert_xml_value(p_FiredAlerts, CONCAT(v_path, 'item_idx')),
                                        alert_xml_value(p_FiredAlerts, CONCAT(v_path, 'alert_id')), LAST_INSERT_ID());
  END WHILE;
  SET n = ExtractValue(p_FiredAlertBackups, 'count(/backups/backup)'), i = 0;
  WHILE i < n DO
    SET i = i + 1, v_path = CONCAT('/backups/backup[', i, ']/');
    INSERT INTO zrfx_alertbackup (alert_id, alertstate_id, backup_id, backupstatus)
    SELECT f.alert_id, alert_xml_value(p_FiredAlertBackups, CONCAT(v_path, 'alertstate_id')),
           alert_xml_value(p_FiredAlertBackups, CONCAT(v_path, 'backup_id')), alert_xml_value(p_FiredAlertBackups, CONCAT(v_path, 'backupstatus'))
    FROM fired_alert_ids f WHERE f.temp_id = alert_xml_value(p_FiredAlertBackups, CONCAT(v_path, 'alert_id'));
  END WHILE;
  SELECT item_idx, alert_id FROM fired_alert_ids;
  DROP TEMPORARY TABLE fired_alert_ids;
END //

-- Every fired alert, the newest first.
DROP PROCEDURE IF EXISTS UmpGetFiredAlerts //
CREATE PROCEDURE UmpGetFiredAlerts()
BEGIN
  SELECT alert_id, alertconfig_id, alertstate_id, alertdate, result_count FROM zrfx_alert ORDER BY alertdate DESC, alert_id DESC;
END //

-- The error messages of the backups in #tempbackups (their jobs' messages that carry errors: jobmessagelog, 253).
DROP PROCEDURE IF EXISTS UmpGetErrorMessagesAndCodesForBackups //
CREATE PROCEDURE UmpGetErrorMessagesAndCodesForBackups()
BEGIN
  SELECT DISTINCT IFNULL(m.messagetext, '') AS messagetext, IFNULL(m.proprietaryerrorcode, '') AS proprietaryerrorcode, m.errorset
  FROM jobmessagelog m WHERE m.backup_id IN (SELECT backup_id FROM `#tempbackups`) AND (m.errorset <> 0 OR m.errorcount > 0);
END //

-- The failed jobs of an entity (a client, or one of its assets when target_id isn't 0) in a time range (UTC, as the
-- alert's criteria give it, yyyy-MM-dd or MM/dd/yyyy).
DROP PROCEDURE IF EXISTS GetBackupIdsForBackups //
CREATE PROCEDURE GetBackupIdsForBackups(IN p_server_id INT, IN p_client_id INT, IN p_target_id INT, IN p_beginDatetime VARCHAR(50),
                                        IN p_endDatetime VARCHAR(50))
BEGIN
  SELECT b.backup_id, b.serverfqname, b.clientfqname, b.preferredassetname, IFNULL(b.jobdatetimelocal, b.jobdatetime) AS jobdatetimelocal
  FROM v_backuplogall b JOIN backuplog l ON l.backup_id = b.backup_id
  WHERE b.server_id = p_server_id AND b.client_id = p_client_id AND (IFNULL(p_target_id, 0) = 0 OR b.asset_id = p_target_id)
    AND l.jobstatus = 0 AND b.jobdatetime >= alert_xml_datetime(p_beginDatetime) AND b.jobdatetime <= alert_xml_datetime(p_endDatetime)
  ORDER BY b.jobdatetime, b.backup_id;
END //

-- When data collection last wrote a backup of the server (no row when it never did).
DROP PROCEDURE IF EXISTS AlertingGetMaxBackupInsertion //
CREATE PROCEDURE AlertingGetMaxBackupInsertion(IN p_server_id INT)
BEGIN
  SELECT MAX(insertiontime) AS max_backup_insertion FROM backuplog WHERE server_id = p_server_id HAVING MAX(insertiontime) IS NOT NULL;
END //

-- A fired data collection alert (<alert_data_collection>: alertconfig_id, insertiontime_utc, request_id of each
-- failed run); answers its id (item_id).
DROP PROCEDURE IF EXISTS UmpSetDataCollectionFiredAlerts //
CREATE PROCEDURE UmpSetDataCollectionFiredAlerts(IN p_FiredAlerts LONGTEXT)
BEGIN
  DECLARE n, i INT DEFAULT 0;
  DECLARE v_id INT;
  INSERT INTO alerts_data_collection (alertconfig_id, insertiontime_utc)
  VALUES (alert_xml_value(p_FiredAlerts, '/alert_data_collection/alertconfig_id'),
          alert_xml_datetime(alert_xml_value(p_FiredAlerts, '/alert_data_collection/insertiontime_utc')));
  SET v_id = LAST_INSERT_ID();
  SET n = ExtractValue(p_FiredAlerts, 'count(//alert_data_collection_detail)');
  WHILE i < n DO
    SET i = i + 1;
    INSERT INTO alerts_data_collection_detail (alerts_data_collection_id, request_id)
    VALUES (v_id, alert_xml_value(p_FiredAlerts, CONCAT('//alert_data_collection_detail[', i, ']/request_id')));
  END WHILE;
  SELECT v_id AS item_id;
END //

-- A fired storage alert (<alert_storage>: alertconfig_id, insertiontime_utc and its media pools' states); answers its
-- id (item_id).
DROP PROCEDURE IF EXISTS UmpSetStorageFiredAlerts //
CREATE PROCEDURE UmpSetStorageFiredAlerts(IN p_FiredAlerts LONGTEXT)
BEGIN
  DECLARE n, i INT DEFAULT 0;
  DECLARE v_id INT;
  DECLARE v_path VARCHAR(100);
  INSERT INTO alerts_storage (alertconfig_id, insertiontime_utc)
  VALUES (alert_xml_value(p_FiredAlerts, '/alert_storage/alertconfig_id'),
          alert_xml_datetime(alert_xml_value(p_FiredAlerts, '/alert_storage/insertiontime_utc')));
  SET v_id = LAST_INSERT_ID();
  SET n = ExtractValue(p_FiredAlerts, 'count(//alert_storage_detail)');
  WHILE i < n DO
    SET i = i + 1, v_path = CONCAT('//alert_storage_detail[', i, ']/');
    INSERT INTO alerts_storage_state (alerts_storage_id, server_id, client_id, zone_id, mediapool_id, mediagroup_id, byteusage, spike, total,
                                      insertiontime_utc, signaled)
    VALUES (v_id, NULLIF(alert_xml_value(p_FiredAlerts, CONCAT(v_path, 'server_id')), '0'),
            NULLIF(alert_xml_value(p_FiredAlerts, CONCAT(v_path, 'client_id')), '0'),
            NULLIF(alert_xml_value(p_FiredAlerts, CONCAT(v_path, 'zone_id')), '0'),
            NULLIF(alert_xml_value(p_FiredAlerts, CONCAT(v_path, 'mediapool_id')), '0'),
            NULLIF(alert_xml_value(p_FiredAlerts, CONCAT(v_path, 'mediagroup_id')), '0'),
            alert_xml_value(p_FiredAlerts, CONCAT(v_path, 'byteusage')), alert_xml_value(p_FiredAlerts, CONCAT(v_path, 'spike')),
            alert_xml_value(p_FiredAlerts, CONCAT(v_path, 'total')),
            alert_xml_datetime(alert_xml_value(p_FiredAlerts, CONCAT(v_path, 'insertiontime_utc'))),
            alert_xml_value(p_FiredAlerts, CONCAT(v_path, 'signaled')));
  END WHILE;
  SELECT v_id AS item_id;
END //

-- A fired storage alert without states (the used-space calculation's mails name the buckets).
DROP PROCEDURE IF EXISTS UmpSetStorageFiredAlert //
CREATE PROCEDURE UmpSetStorageFiredAlert(IN p_FiredAlert LONGTEXT)
BEGIN
  INSERT INTO alerts_storage (alertconfig_id, insertiontime_utc)
  VALUES (alert_xml_value(p_FiredAlert, '/alert_storage/alertconfig_id'),
          alert_xml_datetime(alert_xml_value(p_FiredAlert, '/alert_storage/insertiontime_utc')));
  SELECT LAST_INSERT_ID() AS item_id;
END //

-- The storage alerts' data: each media pool's capacity and bytes a day (AlertStorageReportData), pulled since
-- p_pulled_date, of one server and client (all where NULL) or, V2, of the servers and clients in
-- #alertstorage_servers and #alertstorage_clients (all where empty).
DROP PROCEDURE IF EXISTS UmpGetReportDataForAlertStorage //
CREATE PROCEDURE UmpGetReportDataForAlertStorage(IN p_server_id INT, IN p_client_id INT, IN p_pulled_date DATETIME(3))
BEGIN
  SELECT i.server_id, i.client_id, i.mediagroup_id, i.mediapool_id, NULL AS zone_id, c.clientfqname, s.serverfqname,
         p.productname AS product, i.pulleddate, i.insertiontime AS inserteddate, i.bytecount AS byteusage, i.capacity,
         i.bytecount AS utilization
  FROM mediapoolinventory i JOIN servers s ON s.server_id = i.server_id
  LEFT JOIN backupproducts p ON p.product_id = s.product_id LEFT JOIN clients c ON c.client_id = i.client_id
  WHERE i.pulleddate >= DATE(p_pulled_date) AND (p_server_id IS NULL OR i.server_id = p_server_id)
    AND (p_client_id IS NULL OR i.client_id = p_client_id)
  ORDER BY i.pulleddate, i.mediapool_id;
END //

DROP PROCEDURE IF EXISTS UmpGetReportDataForAlertStorageV2 //
CREATE PROCEDURE UmpGetReportDataForAlertStorageV2(IN p_last_complete_date DATETIME(3))
BEGIN
  SELECT i.server_id, i.client_id, i.mediagroup_id, i.mediapool_id, NULL AS zone_id, c.clientfqname, s.serverfqname,
         p.productname AS product, i.pulleddate, i.insertiontime AS inserteddate, i.bytecount AS byteusage, i.capacity,
         i.bytecount AS utilization
  FROM mediapoolinventory i JOIN servers s ON s.server_id = i.server_id
  LEFT JOIN backupproducts p ON p.product_id = s.product_id LEFT JOIN clients c ON c.client_id = i.client_id
  WHERE i.pulleddate >= DATE(p_last_complete_date)
    AND (NOT EXISTS (SELECT 1 FROM `#alertstorage_servers`) OR i.server_id IN (SELECT server_id FROM `#alertstorage_servers`))
    AND (NOT EXISTS (SELECT 1 FROM `#alertstorage_clients`) OR i.client_id IN (SELECT client_id FROM `#alertstorage_clients`))
  ORDER BY i.pulleddate, i.mediapool_id;
END //

DELIMITER ;
