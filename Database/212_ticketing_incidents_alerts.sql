-- Ticketing incidents raised by alerts (097 TicketingIncidentBLL.CreateOrUpdateIncidents and CreateIncident, from the
-- alert calculation and the CreateIncident operation; BLL.Alerting.DataCollectionFailuresAlertConfig): the incidents
-- (165's zticket_incident) with the entity each covers, the backups and failed collection runs it was opened or
-- updated for (185's tables); the alert states' incidents that failed to open (zticket_incident_failed, with the
-- error) and, with the config param UseQueueInTicketingIntegration, the queue of incidents to open again
-- (zticket_incident_queue, with the errors of the state's backups). errorcode 0 where the DAL reads one.
-- Callers: 122_DAL TicketingAPIDAL (TicketingIncidentDAL, IncidentEntityDAL, IncidentBackupDAL, IncidentFailedSystemDAL,
-- IncidentQueueSystemDal, IncidentQueueErrorSystemDal, IncidentDataCollectionAlertDAL), AlertStateDAL, ZoneDAL.
-- Re-runnable: tables are made when missing, procedures replaced.

CREATE TABLE IF NOT EXISTS zticket_incident_failed (
  incidentfailed_id INT AUTO_INCREMENT PRIMARY KEY,
  alertconfig_id INT NOT NULL,
  insertiontime DATETIME(3) NOT NULL,
  backup_id BIGINT NULL,
  server_id INT NULL,
  client_id INT NULL,
  asset_id INT NULL,
  errormessage TEXT NULL
);

-- incident_generated: opened since (incident_number, generationtime).
CREATE TABLE IF NOT EXISTS zticket_incident_queue (
  incidentqueue_id INT AUTO_INCREMENT PRIMARY KEY,
  alertstate_id INT NOT NULL,
  entity_name VARCHAR(1024) NULL,
  alertconfig_id INT NOT NULL,
  insertiontime DATETIME(3) NOT NULL,
  incident_generated BOOLEAN NOT NULL DEFAULT 0,
  active BOOLEAN NOT NULL DEFAULT 1,
  generationtime DATETIME(3) NULL,
  incident_number VARCHAR(255) NULL
);

CREATE TABLE IF NOT EXISTS zticket_incident_queue_error (
  incidentqueueerror_id INT AUTO_INCREMENT PRIMARY KEY,
  incidentqueue_id INT NOT NULL,
  errorcode VARCHAR(255) NULL,
  errormessage TEXT NULL,
  KEY ix_zticket_incident_queue_error (incidentqueue_id)
);

DELIMITER //

-- ---- incidents ----

-- errorcode 0: added (its id in incident_id).
DROP PROCEDURE IF EXISTS AddTicketIncident //
CREATE PROCEDURE AddTicketIncident(OUT p_incident_id INT, IN p_snow_instance_id INT, IN p_sn_table_name VARCHAR(255), IN p_sys_id VARCHAR(255),
  IN p_number VARCHAR(255), IN p_state VARCHAR(255), IN p_active VARCHAR(20), IN p_created_time DATETIME(3),
  IN p_last_snow_update_time DATETIME(3), IN p_category VARCHAR(255), IN p_priority INT, IN p_urgency INT, IN p_severity INT,
  IN p_close_code VARCHAR(255), IN p_description TEXT, IN p_short_description TEXT, IN p_assignment_group VARCHAR(255),
  IN p_assigned_to VARCHAR(255), IN p_alertassetstate_id INT, IN p_alertconfig_id INT, IN p_number_of_failures INT, OUT p_errorcode INT)
BEGIN
  INSERT INTO zticket_incident (snow_instance_id, sn_table_name, sys_id, number, state, active, created_time, last_snow_update_time, category,
                                priority, urgency, severity, close_code, description, short_description, assignment_group, assigned_to,
                                alertassetstate_id, alertconfig_id, number_of_failures)
  VALUES (p_snow_instance_id, p_sn_table_name, p_sys_id, p_number, p_state, p_active, p_created_time, p_last_snow_update_time, p_category,
          p_priority, p_urgency, p_severity, p_close_code, p_description, p_short_description, p_assignment_group, p_assigned_to,
          p_alertassetstate_id, p_alertconfig_id, GREATEST(IFNULL(p_number_of_failures, 1), 1));
  SET p_incident_id = LAST_INSERT_ID(), p_errorcode = 0;
END //

DROP PROCEDURE IF EXISTS GetTicketIncidentById //
CREATE PROCEDURE GetTicketIncidentById(IN p_snow_incident_id INT)
BEGIN
  SELECT * FROM zticket_incident WHERE snow_incident_id = p_snow_incident_id;
END //

DROP PROCEDURE IF EXISTS GetTicketIncidentBySysId //
CREATE PROCEDURE GetTicketIncidentBySysId(IN p_sys_id VARCHAR(255))
BEGIN
  SELECT * FROM zticket_incident WHERE sys_id = p_sys_id ORDER BY snow_incident_id LIMIT 1;
END //

-- p_sys_ids: sys_ids separated by commas.
DROP PROCEDURE IF EXISTS GetTicketIncidentsBySysIdList //
CREATE PROCEDURE GetTicketIncidentsBySysIdList(IN p_sys_ids LONGTEXT)
BEGIN
  SELECT * FROM zticket_incident WHERE FIND_IN_SET(sys_id, p_sys_ids) > 0 ORDER BY snow_incident_id;
END //

-- One more failure reported on the incident.
DROP PROCEDURE IF EXISTS UpdateTicketIncidentNumFailures //
CREATE PROCEDURE UpdateTicketIncidentNumFailures(IN p_snow_incident_id INT)
BEGIN
  UPDATE zticket_incident SET number_of_failures = number_of_failures + 1 WHERE snow_incident_id = p_snow_incident_id;
END //

-- ---- what an incident covers ----

DROP PROCEDURE IF EXISTS AddTicketIncidentEntity //
CREATE PROCEDURE AddTicketIncidentEntity(IN p_incident_id INT, IN p_entity_type VARCHAR(50), IN p_server_id INT, IN p_client_id INT,
  IN p_target_id INT, IN p_level_id INT, IN p_backupJobDateTime DATETIME(3), OUT p_errorcode INT)
BEGIN
  INSERT INTO zticket_incident_entity (incident_id, entity_type, server_id, client_id, target_id, level_id, backupjobdatetime)
  VALUES (p_incident_id, p_entity_type, p_server_id, p_client_id, p_target_id, p_level_id, p_backupJobDateTime);
  SET p_errorcode = 0;
END //

-- The instance's open incidents an alert on this entity escalates through (ids -1 where the entity has none): those of
-- its server and of the server's clients, the targets of its client, and the levels of its target.
DROP PROCEDURE IF EXISTS UmpIdentifyOpenIncidents //
CREATE PROCEDURE UmpIdentifyOpenIncidents(IN p_server_id INT, IN p_client_id INT, IN p_target_id INT, IN p_level_id INT, IN p_instance_id INT)
BEGIN
  SELECT e.snow_incident_entity_id, e.incident_id, e.entity_type, e.server_id, e.client_id, e.target_id, e.level_id,
         e.backupjobdatetime AS BackupJobDateTime
  FROM zticket_incident_entity e JOIN zticket_incident i ON i.snow_incident_id = e.incident_id
  WHERE i.snow_instance_id = p_instance_id AND i.active = 'True' AND e.server_id = p_server_id
    AND (e.entity_type IN ('server', 'client') OR (e.entity_type = 'target' AND e.client_id = p_client_id)
         OR (e.entity_type = 'target_level' AND e.target_id = p_target_id))
  ORDER BY e.incident_id;
END //

DROP PROCEDURE IF EXISTS AddIncidentBackup //
CREATE PROCEDURE AddIncidentBackup(IN p_instance_id INT, IN p_incident_id INT, IN p_backup_id BIGINT, OUT p_errorcode INT)
BEGIN
  INSERT IGNORE INTO zticket_incident_backup (snow_incident_id, backup_id) VALUES (p_incident_id, p_backup_id);
  SET p_errorcode = 0;
END //

-- A backup an incident covers, with its job.
DROP PROCEDURE IF EXISTS GetBackupsByIncident //
CREATE PROCEDURE GetBackupsByIncident(IN p_incident_id INT)
BEGIN
  SELECT b.snow_incident_id, b.backup_id, l.jobdatetime, l.jobdatetimelocal, l.insertiontime AS jobInsertiontime, l.server_id, l.client_id,
         l.target_id
  FROM zticket_incident_backup b LEFT JOIN backuplog l ON l.backup_id = b.backup_id
  WHERE b.snow_incident_id = p_incident_id ORDER BY b.backup_id;
END //

-- Which of the backups in @backup_ids (c1) an incident of the instance already covers.
DROP PROCEDURE IF EXISTS GetBackupIdsByInstance //
CREATE PROCEDURE GetBackupIdsByInstance(IN p_instance_id INT)
BEGIN
  SELECT b.snow_incident_id, b.backup_id
  FROM zticket_incident_backup b JOIN zticket_incident i ON i.snow_incident_id = b.snow_incident_id
  WHERE i.snow_instance_id = p_instance_id AND b.backup_id IN (SELECT c1 FROM `@backup_ids`);
END //

-- A client's zones (the primary ones, from rules or by hand) of a zone type.
DROP PROCEDURE IF EXISTS UmpGetPrimaryZonesByZoneTypeAndClient //
CREATE PROCEDURE UmpGetPrimaryZonesByZoneTypeAndClient(IN p_zonetype_id INT, IN p_client_id INT)
BEGIN
  SELECT z.zone_id, z.zonename, z.zonedesc, z.fqzonename, z.zonetype_id, z.zoneparent_id, z.success_threshold
  FROM clientzones c JOIN zones z ON z.zone_id = c.zone_id
  WHERE c.client_id = p_client_id AND c.zonetype_id = p_zonetype_id ORDER BY z.fqzonename;
END //

-- ---- data collection incidents ----

-- The failed runs of a fired data collection alert, with their server, product, collection type and schedule.
DROP PROCEDURE IF EXISTS GetIncidentDataCollectionAlertByAlertDCId //
CREATE PROCEDURE GetIncidentDataCollectionAlertByAlertDCId(IN p_alertDataCollectionId INT)
BEGIN
  SELECT 0 AS incident_id, a.alerts_data_collection_id, r.request_id, a.insertiontime_utc AS alert_datetime, r.commandtype_id, t.commandtype,
         r.server_id, s.serverfqname AS servername, p.productname AS productName, IFNULL(sc.schedule_id, 0) AS schedule_id,
         g.groupname AS schedule, r.daterequested AS datacollection_datetime, r.daterequested AS datacollection_started,
         r.daterequested AS datacollection_finished, r.daterequested AS datacollection_queued, r.errormessagetext AS datacollection_message
  FROM alerts_data_collection a JOIN alerts_data_collection_detail d ON d.alerts_data_collection_id = a.alerts_data_collection_id
  JOIN zrequests r ON r.request_id = d.request_id JOIN servers s ON s.server_id = r.server_id
  JOIN zcommandtypes t ON t.commandtype_id = r.commandtype_id LEFT JOIN backupproducts p ON p.product_id = s.product_id
  LEFT JOIN zschedulecommand sc ON sc.server_id = r.server_id AND sc.commandtype_id = r.commandtype_id
  LEFT JOIN zschedulegroups g ON g.schedule_id = sc.schedule_id
  WHERE a.alerts_data_collection_id = p_alertDataCollectionId ORDER BY r.request_id;
END //

DROP PROCEDURE IF EXISTS AddTicketIncidentDataCollectionAlert //
CREATE PROCEDURE AddTicketIncidentDataCollectionAlert(IN p_incident_id INT, IN p_alert_datacollection_id INT, IN p_request_id INT,
  IN p_alert_datetime DATETIME(3), IN p_commandtype_id INT, IN p_server_id INT, IN p_datacollection_datetime DATETIME(3),
  IN p_datacollection_started DATETIME(3), IN p_datacollection_finished DATETIME(3), IN p_datacollection_queued DATETIME(3),
  IN p_schedule_id INT, IN p_datacollection_message TEXT, OUT p_errorcode INT)
BEGIN
  INSERT INTO zticket_incident_datacollection_alert (incident_id, alert_datacollection_id, request_id, alert_datetime, commandtype_id, server_id,
    datacollection_datetime, datacollection_started, datacollection_finished, datacollection_queued, schedule_id, datacollection_message)
  VALUES (p_incident_id, p_alert_datacollection_id, p_request_id, p_alert_datetime, p_commandtype_id, p_server_id, p_datacollection_datetime,
          p_datacollection_started, p_datacollection_finished, p_datacollection_queued, p_schedule_id, p_datacollection_message);
  SET p_errorcode = 0;
END //

-- The instance's open incidents a data collection alert opened, and the servers they cover.
DROP PROCEDURE IF EXISTS GetActiveIncidentsForDataCollectionAlerts //
CREATE PROCEDURE GetActiveIncidentsForDataCollectionAlerts(IN p_instance_id INT, IN p_alertConfigId INT)
BEGIN
  SELECT * FROM zticket_incident
  WHERE snow_instance_id = p_instance_id AND alertconfig_id = p_alertConfigId AND active = 'True'
    AND snow_incident_id IN (SELECT incident_id FROM zticket_incident_entity WHERE entity_type = 'datacollection')
  ORDER BY snow_incident_id;
END //

DROP PROCEDURE IF EXISTS GetIncidentEntitiesForDataCollection //
CREATE PROCEDURE GetIncidentEntitiesForDataCollection(IN p_instance_id INT, IN p_alertConfigId INT)
BEGIN
  SELECT e.snow_incident_entity_id, e.incident_id, e.entity_type, e.server_id, e.client_id, e.target_id, e.level_id,
         e.backupjobdatetime AS BackupJobDateTime
  FROM zticket_incident_entity e JOIN zticket_incident i ON i.snow_incident_id = e.incident_id
  WHERE i.snow_instance_id = p_instance_id AND i.alertconfig_id = p_alertConfigId AND e.entity_type = 'datacollection'
  ORDER BY e.incident_id;
END //

-- ---- incidents that failed to open ----

DROP PROCEDURE IF EXISTS AddTicketIncidentFailed //
CREATE PROCEDURE AddTicketIncidentFailed(IN p_alertconfig_id INT, IN p_insertion_time DATETIME(3), IN p_backup_id BIGINT, IN p_server_id INT,
  IN p_client_id INT, IN p_asset_id INT, IN p_error_message TEXT, OUT p_incidentFailed_Id INT, OUT p_errorcode INT)
BEGIN
  INSERT INTO zticket_incident_failed (alertconfig_id, insertiontime, backup_id, server_id, client_id, asset_id, errormessage)
  VALUES (p_alertconfig_id, p_insertion_time, p_backup_id, p_server_id, p_client_id, p_asset_id, p_error_message);
  SET p_incidentFailed_Id = LAST_INSERT_ID(), p_errorcode = 0;
END //

DROP PROCEDURE IF EXISTS AddTicketIncidentQueue //
CREATE PROCEDURE AddTicketIncidentQueue(IN p_alertstate_id INT, IN p_entity_name VARCHAR(1024), IN p_alertconfig_id INT,
  IN p_insertion_time DATETIME(3), OUT p_incidentqueue_id INT, OUT p_errorcode INT)
BEGIN
  INSERT INTO zticket_incident_queue (alertstate_id, entity_name, alertconfig_id, insertiontime)
  VALUES (p_alertstate_id, p_entity_name, p_alertconfig_id, p_insertion_time);
  SET p_incidentqueue_id = LAST_INSERT_ID(), p_errorcode = 0;
END //

DROP PROCEDURE IF EXISTS AddTicketIncidentQueueErrors //
CREATE PROCEDURE AddTicketIncidentQueueErrors(IN p_incidentqueue_id INT, IN p_errorCodeIncident VARCHAR(255), IN p_errorMessageIncident TEXT)
BEGIN
  INSERT INTO zticket_incident_queue_error (incidentqueue_id, errorcode, errormessage)
  VALUES (p_incidentqueue_id, p_errorCodeIncident, p_errorMessageIncident);
END //

-- The queue keeps what is still to open: the entries opened since (and their errors) go.
DROP PROCEDURE IF EXISTS DeleteTicketIncidentQueue //
CREATE PROCEDURE DeleteTicketIncidentQueue()
BEGIN
  DELETE e FROM zticket_incident_queue_error e JOIN zticket_incident_queue q ON q.incidentqueue_id = e.incidentqueue_id
  WHERE q.incident_generated = 1;
  DELETE FROM zticket_incident_queue WHERE incident_generated = 1;
END //

DROP PROCEDURE IF EXISTS GetListTicketIncidentQueue //
CREATE PROCEDURE GetListTicketIncidentQueue(IN p_alertconfig_id INT)
BEGIN
  SELECT * FROM zticket_incident_queue WHERE alertconfig_id = p_alertconfig_id AND incident_generated = 0 AND active = 1
  ORDER BY incidentqueue_id;
END //

DROP PROCEDURE IF EXISTS GetListTicketIncidentQueueErrors //
CREATE PROCEDURE GetListTicketIncidentQueueErrors(IN p_alertconfig_id INT)
BEGIN
  SELECT e.* FROM zticket_incident_queue_error e JOIN zticket_incident_queue q ON q.incidentqueue_id = e.incidentqueue_id
  WHERE q.alertconfig_id = p_alertconfig_id AND q.incident_generated = 0 ORDER BY e.incidentqueueerror_id;
END //

DROP PROCEDURE IF EXISTS UpdateTicketIncidentQueue //
CREATE PROCEDURE UpdateTicketIncidentQueue(IN p_incidentqueue_id INT, IN p_incident_number VARCHAR(255), IN p_generation_time DATETIME(3))
BEGIN
  UPDATE zticket_incident_queue SET incident_generated = 1, incident_number = p_incident_number, generationtime = p_generation_time
  WHERE incidentqueue_id = p_incidentqueue_id;
END //

-- The states of a configuration with incidents still queued.
DROP PROCEDURE IF EXISTS GetAlertAssetStatesByIncidentQueue //
CREATE PROCEDURE GetAlertAssetStatesByIncidentQueue(IN p_alertconfig_id INT)
BEGIN
  SELECT s.* FROM zrfx_alertassetstate s
  WHERE s.alertconfig_id = p_alertconfig_id
    AND s.alertstate_id IN (SELECT alertstate_id FROM zticket_incident_queue WHERE alertconfig_id = p_alertconfig_id AND incident_generated = 0)
  ORDER BY s.alertstate_id;
END //

DELIMITER ;
