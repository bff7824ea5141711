-- Ticketing incidents: the incidents the product opened in a ticketing instance (zticket_instance_api_connection), as
-- the periodic pull (097 TicketingIncidentBLL.PullAllIncidentUpdateInfo) keeps them in step with the ticketing system.
-- Callers: 122_DAL TicketingIncidentDAL, TicketingInstanceApiDAL.UpdateInstanceCheckDateTime.
-- Re-runnable: each procedure is dropped first, the table made only when it is missing.

-- One incident a row (the columns 001 Entities.TicketingIncident reads). An incident opened as an event (event mode)
-- has no sys_id and number until the pull finds it in the ticketing system by its own id (snow_incident_id).
CREATE TABLE IF NOT EXISTS zticket_incident (
  snow_incident_id INT AUTO_INCREMENT PRIMARY KEY,
  snow_instance_id INT NOT NULL,
  sn_table_name VARCHAR(255) NULL,
  sys_id VARCHAR(255) NULL,
  number VARCHAR(255) NULL,
  state VARCHAR(255) NULL,
  active VARCHAR(20) NULL,
  created_time DATETIME(3) NULL,
  last_snow_update_time DATETIME(3) NULL,
  category VARCHAR(255) NULL,
  priority INT NULL,
  urgency INT NULL,
  severity INT NULL,
  close_code VARCHAR(255) NULL,
  close_notes TEXT NULL,
  closed_date DATETIME(3) NULL,
  resolved_date DATETIME(3) NULL,
  description TEXT NULL,
  short_description TEXT NULL,
  assignment_group VARCHAR(255) NULL,
  assigned_to VARCHAR(255) NULL,
  alertassetstate_id INT NULL,
  alertconfig_id INT NULL,
  number_of_failures INT NOT NULL DEFAULT 1,
  KEY ix_zticket_incident_instance (snow_instance_id, sys_id)
);

DELIMITER //

-- The instance's incidents opened as events that the ticketing system hasn't numbered for the product yet.
DROP PROCEDURE IF EXISTS GetTicketIncidentsWithoutIncidentNumber //
CREATE PROCEDURE GetTicketIncidentsWithoutIncidentNumber(IN p_instanceId INT)
BEGIN
  SELECT * FROM zticket_incident WHERE snow_instance_id = p_instanceId AND COALESCE(number, '') = ''
  ORDER BY snow_incident_id;
END //

-- An incident's state as the ticketing system reports it, found by the instance and its sys_id.
-- errorcode: 0 saved, 7 no such incident.
DROP PROCEDURE IF EXISTS UpdateTicketIncident //
CREATE PROCEDURE UpdateTicketIncident(
  IN p_instance_id INT, IN p_sys_id VARCHAR(255), IN p_number VARCHAR(255), IN p_state VARCHAR(255),
  IN p_active VARCHAR(20), IN p_last_snow_update_time DATETIME(3), IN p_category VARCHAR(255), IN p_priority INT,
  IN p_urgency INT, IN p_severity INT, IN p_close_code VARCHAR(255), IN p_close_notes TEXT, IN p_closed_date DATETIME(3),
  IN p_resolved_date DATETIME(3), IN p_description TEXT, IN p_short_description TEXT, IN p_assignment_group VARCHAR(255),
  IN p_assigned_to VARCHAR(255), OUT p_errorcode INT)
BEGIN
  UPDATE zticket_incident SET
    number = p_number, state = p_state, active = p_active, last_snow_update_time = p_last_snow_update_time,
    category = p_category, priority = p_priority, urgency = p_urgency, severity = p_severity, close_code = p_close_code,
    close_notes = p_close_notes, closed_date = p_closed_date, resolved_date = p_resolved_date,
    description = p_description, short_description = p_short_description, assignment_group = p_assignment_group,
    assigned_to = p_assigned_to
  WHERE snow_instance_id = p_instance_id AND sys_id = p_sys_id;
  SET p_errorcode = IF(ROW_COUNT() > 0, 0, 7);
END //

-- Likewise, found by the product's own id (an event-mode incident, which also gets its sys_id here).
-- errorcode: 0 saved, 7 no such incident.
DROP PROCEDURE IF EXISTS UpdateTicketIncidentBySelrifenId //
CREATE PROCEDURE UpdateTicketIncidentBySelrifenId(
  IN p_snow_incident_id INT, IN p_sys_id VARCHAR(255), IN p_number VARCHAR(255), IN p_state VARCHAR(255),
  IN p_active VARCHAR(20), IN p_last_snow_update_time DATETIME(3), IN p_category VARCHAR(255), IN p_priority INT,
  IN p_urgency INT, IN p_severity INT, IN p_close_code VARCHAR(255), IN p_close_notes TEXT, IN p_closed_date DATETIME(3),
  IN p_resolved_date DATETIME(3), IN p_description TEXT, IN p_short_description TEXT, IN p_assignment_group VARCHAR(255),
  IN p_assigned_to VARCHAR(255), OUT p_errorcode INT)
BEGIN
  UPDATE zticket_incident SET
    sys_id = p_sys_id, number = p_number, state = p_state, active = p_active,
    last_snow_update_time = p_last_snow_update_time, category = p_category, priority = p_priority,
    urgency = p_urgency, severity = p_severity, close_code = p_close_code, close_notes = p_close_notes,
    closed_date = p_closed_date, resolved_date = p_resolved_date, description = p_description,
    short_description = p_short_description, assignment_group = p_assignment_group, assigned_to = p_assigned_to
  WHERE snow_incident_id = p_snow_incident_id;
  SET p_errorcode = IF(ROW_COUNT() > 0, 0, 7);
END //

-- Drops the instance's incidents the ticketing system no longer lists (@sys_ids: one sys_id a row, column c1);
-- incidents without a sys_id yet (events not yet found there) stay.
DROP PROCEDURE IF EXISTS DeleteTicketIncidentNotInSysIdList //
CREATE PROCEDURE DeleteTicketIncidentNotInSysIdList(IN p_instance_id INT)
BEGIN
  DELETE FROM zticket_incident
  WHERE snow_instance_id = p_instance_id AND COALESCE(sys_id, '') <> ''
    AND sys_id NOT IN (SELECT c1 FROM `@sys_ids` WHERE c1 IS NOT NULL);
END //

-- When the pull last asked the ticketing system for changes (the next pull asks from there).
DROP PROCEDURE IF EXISTS UmpUpdateInstanceCheckDateTime //
CREATE PROCEDURE UmpUpdateInstanceCheckDateTime(IN p_snowinstance_id INT, IN p_latest_check_datetime DATETIME(3))
BEGIN
  UPDATE zticket_instance_api_connection SET last_check_datetime_utc = p_latest_check_datetime
  WHERE snow_instance_api_connection_id = p_snowinstance_id;
END //

DELIMITER ;
