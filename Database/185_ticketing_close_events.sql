-- Ticketing incidents, continued (165): what an incident was opened for (its entity: a backup server, client, target or
-- target and level, or a data collection), the backup jobs and data-collection alerts it covers, and its events (event
-- mode); what the pull reads to close incidents whose backups or collections have since succeeded (097
-- TicketingIncidentBLL.CloseActiveIncidents, under EnableServiceNowNewSettings); deleting ticketing instances.
-- Backup jobs are the job history in backupjobs (070_machine_learning: jobstatus 1 success, 0 failed), named through
-- servers and clients; collection runs are zrequests (statuscode Common.Enums.EStatusCode: 0 done, 2 failed).
-- Callers: 122_DAL JobsByIncidentDAL, BackupJobIncidentDAL, DataCollectionIncidentDAL, IncidentEventDAL,
-- TicketingInstanceApiDAL. Re-runnable: each procedure is dropped first, a table made only when it is missing.

-- The entity an incident covers (001 Entities.TicketingIncidentEntity); entity_type: server, client, target,
-- target_level or datacollection; ids of 0 or NULL are not part of it. backupjobdatetime: the failure it was opened for.
CREATE TABLE IF NOT EXISTS zticket_incident_entity (
  snow_incident_entity_id INT AUTO_INCREMENT PRIMARY KEY,
  incident_id INT NOT NULL,
  entity_type VARCHAR(50) NOT NULL,
  server_id INT NULL,
  client_id INT NULL,
  target_id INT NULL,
  level_id INT NULL,
  backupjobdatetime DATETIME(3) NULL,
  KEY ix_zticket_incident_entity_incident (incident_id)
);

-- The failed backup jobs an incident was opened or updated for (TicketingIncidentBackup).
CREATE TABLE IF NOT EXISTS zticket_incident_backup (
  snow_incident_id INT NOT NULL,
  backup_id BIGINT NOT NULL,
  PRIMARY KEY (snow_incident_id, backup_id)
);

-- The failed collection runs (zrequests) a data-collection incident was opened for (IncidentDataCollectionAlert).
CREATE TABLE IF NOT EXISTS zticket_incident_datacollection_alert (
  incident_id INT NOT NULL,
  alert_datacollection_id INT NULL,
  request_id INT NOT NULL,
  alert_datetime DATETIME(3) NULL,
  commandtype_id INT NOT NULL,
  server_id INT NOT NULL,
  datacollection_datetime DATETIME(3) NULL,
  datacollection_started DATETIME(3) NULL,
  datacollection_finished DATETIME(3) NULL,
  datacollection_queued DATETIME(3) NULL,
  schedule_id INT NULL,
  datacollection_message TEXT NULL,
  KEY ix_zticket_incident_datacollection_alert_incident (incident_id)
);

-- Event mode: what the product tells the ticketing system about an incident (IncidentEvent; event_type
-- Selrifen.Ticketing.Common.IncidentEventType), mapped_fields the JSON the event carries.
CREATE TABLE IF NOT EXISTS zticket_incident_event (
  event_id BIGINT AUTO_INCREMENT PRIMARY KEY,
  event_type INT NOT NULL,
  snow_incident_id INT NOT NULL,
  backup_id BIGINT NULL,
  created_date DATETIME(3) NOT NULL,
  mapped_fields LONGTEXT NULL,
  KEY ix_zticket_incident_event_incident (snow_incident_id)
);

DELIMITER //

-- Per active backup incident of the instance, the jobs of its entity in the last p_nextHours hours: the failed ones,
-- and the successful ones run after the failure it was opened for.
DROP PROCEDURE IF EXISTS GetTotalJobByIncident //
CREATE PROCEDURE GetTotalJobByIncident(IN p_instance_id INT, IN p_nextHours INT)
BEGIN
  SELECT i.snow_incident_id AS incident_id, i.sys_id, i.number, i.state, e.entity_type, e.server_id, e.client_id,
         e.target_id,
         SUM(j.jobstatus = 1 AND j.joblocaldatetime > COALESCE(e.backupjobdatetime, '1900-01-01')) AS totalJob_success,
         SUM(j.jobstatus = 0) AS totalJob_failure
  FROM zticket_incident i
  JOIN zticket_incident_entity e ON e.incident_id = i.snow_incident_id AND e.entity_type <> 'datacollection'
  JOIN backupjobs j ON j.server_id = e.server_id AND (COALESCE(e.client_id, 0) <= 0 OR j.client_id = e.client_id)
   AND (COALESCE(e.target_id, 0) <= 0 OR j.target_id = e.target_id) AND (COALESCE(e.level_id, 0) <= 0 OR j.level_id = e.level_id)
   AND j.joblocaldatetime >= NOW() - INTERVAL p_nextHours HOUR
  WHERE i.snow_instance_id = p_instance_id AND i.active = 'True'
  GROUP BY i.snow_incident_id, i.sys_id, i.number, i.state, e.snow_incident_entity_id, e.entity_type, e.server_id,
           e.client_id, e.target_id
  ORDER BY i.snow_incident_id;
END //

-- The successful jobs GetTotalJobByIncident counted for one incident, as the close note tells them.
DROP PROCEDURE IF EXISTS UmpGetBackupJobsToCloseIncidentById //
CREATE PROCEDURE UmpGetBackupJobsToCloseIncidentById(IN p_instance_id INT, IN p_incident_id INT, IN p_nextHours INT)
BEGIN
  SELECT i.snow_incident_id AS incident_id, i.sys_id, i.number, i.state, e.entity_type, j.server_id, j.client_id,
         j.target_id, j.backup_id AS Backup_Id, j.joblocaldatetime AS BackupJobDateTime, s.serverfqname AS ServerName,
         c.clientfqname AS ClientName, j.jobdurationseconds
  FROM zticket_incident i
  JOIN zticket_incident_entity e ON e.incident_id = i.snow_incident_id AND e.entity_type <> 'datacollection'
  JOIN backupjobs j ON j.server_id = e.server_id AND (COALESCE(e.client_id, 0) <= 0 OR j.client_id = e.client_id)
   AND (COALESCE(e.target_id, 0) <= 0 OR j.target_id = e.target_id) AND (COALESCE(e.level_id, 0) <= 0 OR j.level_id = e.level_id)
   AND j.joblocaldatetime >= NOW() - INTERVAL p_nextHours HOUR
   AND j.jobstatus = 1 AND j.joblocaldatetime > COALESCE(e.backupjobdatetime, '1900-01-01')
  LEFT JOIN servers s ON s.server_id = j.server_id
  LEFT JOIN clients c ON c.client_id = j.client_id
  WHERE i.snow_instance_id = p_instance_id AND i.snow_incident_id = p_incident_id
  ORDER BY j.joblocaldatetime, j.backup_id;
END //

-- Per failed collection run of the instance's active data-collection incidents, the server's latest finished run of
-- that collection type since then (the failed run itself while none followed).
DROP PROCEDURE IF EXISTS GetActiveDataCollectionIncidents //
CREATE PROCEDURE GetActiveDataCollectionIncidents(IN p_instance_id INT)
BEGIN
  SELECT i.snow_incident_id AS incident_id, i.snow_instance_id AS instance_id, i.sys_id, i.number, i.state,
         'datacollection' AS entity_type, r.server_id, s.serverfqname, r.commandtype_id, t.commandtype AS commandName,
         r.request_id, r.statuscode, 0 AS warnings
  FROM zticket_incident i
  JOIN zticket_incident_datacollection_alert a ON a.incident_id = i.snow_incident_id
  JOIN zrequests r ON r.request_id = (SELECT MAX(l.request_id) FROM zrequests l
                                      WHERE l.server_id = a.server_id AND l.commandtype_id = a.commandtype_id
                                        AND l.request_id >= a.request_id AND l.statuscode IN (0, 2))
  LEFT JOIN servers s ON s.server_id = r.server_id
  LEFT JOIN zcommandtypes t ON t.commandtype_id = r.commandtype_id
  WHERE i.snow_instance_id = p_instance_id AND i.active = 'True'
  ORDER BY i.snow_incident_id, r.request_id;
END //

-- errorcode: 0 added (its id in incidentEventId).
DROP PROCEDURE IF EXISTS AddIncidentEvent //
CREATE PROCEDURE AddIncidentEvent(IN p_event_type INT, IN p_snow_incident_id INT, IN p_backup_id BIGINT,
  IN p_created_date DATETIME(3), IN p_mapped_fields LONGTEXT, OUT p_incidentEventId BIGINT, OUT p_errorcode INT)
BEGIN
  INSERT INTO zticket_incident_event (event_type, snow_incident_id, backup_id, created_date, mapped_fields)
  VALUES (p_event_type, p_snow_incident_id, p_backup_id, p_created_date, p_mapped_fields);
  SET p_incidentEventId = LAST_INSERT_ID();
  SET p_errorcode = 0;
END //

DROP PROCEDURE IF EXISTS GetIncidentEventByIncidentId //
CREATE PROCEDURE GetIncidentEventByIncidentId(IN p_incidentId INT)
BEGIN
  SELECT * FROM zticket_incident_event WHERE snow_incident_id = p_incidentId ORDER BY event_id;
END //

-- The events of the instance's incidents, oldest first, in the order they are to reach the ticketing system.
DROP PROCEDURE IF EXISTS GetAllIncidentEventsToSend //
CREATE PROCEDURE GetAllIncidentEventsToSend(IN p_instanceId INT)
BEGIN
  SELECT v.* FROM zticket_incident_event v
  JOIN zticket_incident i ON i.snow_incident_id = v.snow_incident_id
  WHERE i.snow_instance_id = p_instanceId
  ORDER BY v.event_id;
END //

-- The alert configurations that open incidents in the instance. errorcode 0.
DROP PROCEDURE IF EXISTS GetCountAlertsByInstanceId //
CREATE PROCEDURE GetCountAlertsByInstanceId(IN p_instanceid INT, OUT p_alertsByInstanceId INT, OUT p_errorcode INT)
BEGIN
  SELECT COUNT(*) INTO p_alertsByInstanceId FROM zrfx_alertconfig WHERE snow_instance_id = p_instanceid;
  SET p_errorcode = 0;
END //

-- A deleted instance is marked 'Deleted' (lists leave it out). errorcode: 0 deleted, 7 no such instance.
DROP PROCEDURE IF EXISTS DeleteTicketingInstanceById //
CREATE PROCEDURE DeleteTicketingInstanceById(IN p_snowinstance_id INT, OUT p_errorcode INT)
BEGIN
  UPDATE zticket_instance_api_connection SET instance_status = 'Deleted'
  WHERE snow_instance_api_connection_id = p_snowinstance_id;
  SET p_errorcode = IF(ROW_COUNT() > 0, 0, 7);
END //

DELIMITER ;
