-- Backup servers: their settings, collection schedules, change log and zone assignment.
-- Callers: 122_DAL ServerDAL, ServerPropertiesDAL, BackupServerZoningAssignmentDAL, TimeZoneDAL.
-- A deleted server is marked serverstatus 'delete' (lists leave it out); its collected data stays until
-- the database maintenance removes it.
CREATE TABLE servers (
  server_id INT AUTO_INCREMENT PRIMARY KEY,
  serverfqname VARCHAR(255) NOT NULL,
  product_id INT NOT NULL,
  hostnode_id INT NULL,
  timezone_id INT NULL,
  pluginproperties LONGTEXT NULL,
  updatedays INT NULL,
  backup_collect_chunksize_hours INT NULL,
  run_in_progress_with_backup BOOLEAN NOT NULL DEFAULT 1,
  disable_all_collections BOOLEAN NOT NULL DEFAULT 0,
  debuglevel INT NOT NULL DEFAULT 0,
  servernotes VARCHAR(4000) NULL,
  enable_inventory_mapping BOOLEAN NOT NULL DEFAULT 0,
  remediateurltemplate VARCHAR(2048) NULL,
  serverstatus VARCHAR(30) NOT NULL DEFAULT 'active',
  dateadded DATETIME(3) NOT NULL DEFAULT CURRENT_TIMESTAMP(3),
  KEY ix_servers_name (product_id, serverfqname)
);

-- The collection (update) types, named as the plugins' capabilities and the concurrency settings name them.
CREATE TABLE zcommandtypes (
  commandtype_id INT AUTO_INCREMENT PRIMARY KEY,
  commandtype VARCHAR(100) NOT NULL,
  description_short VARCHAR(255) NULL,
  UNIQUE KEY ux_zcommandtypes (commandtype)
);

INSERT INTO zcommandtypes (commandtype) VALUES
  ('BackupActivity'), ('InProgressJobs'), ('MediaActivity'), ('MediaInventory'), ('DisasterRecovery'),
  ('SystemEvents'), ('PolicyUpdate'), ('BeReportGen'), ('CustomUpdate'), ('Storage');

-- Which schedule group runs each update type of a server; scheduledyesno 'Y' or 'N'.
CREATE TABLE zschedulecommand (
  server_id INT NOT NULL,
  commandtype_id INT NOT NULL,
  schedule_id INT NULL,
  scheduledyesno CHAR(1) NOT NULL DEFAULT 'Y',
  priority SMALLINT NOT NULL DEFAULT 0,
  PRIMARY KEY (server_id, commandtype_id)
);

-- action_type Add, Edit or Delete; server_properties the changed settings as <Server><Property .../></Server>.
CREATE TABLE serverchangelog (
  serverchangelog_id INT AUTO_INCREMENT PRIMARY KEY,
  server_id INT NOT NULL,
  serverfqname VARCHAR(255) NULL,
  user_sid VARCHAR(255) NULL,
  action_type VARCHAR(20) NOT NULL,
  plugin_properties LONGTEXT NULL,
  server_properties LONGTEXT NULL,
  changedatetime DATETIME(3) NOT NULL DEFAULT CURRENT_TIMESTAMP(3)
);

-- The zone a backup server is assigned to.
CREATE TABLE backupserverzone (
  server_id INT NOT NULL PRIMARY KEY,
  zone_id INT NOT NULL,
  zonetype_id INT NOT NULL,
  username VARCHAR(255) NULL,
  dateupdated DATETIME(3) NULL
);

DELIMITER //

-- errorcode: 0 added (its id in server_id), 5 the product already has a server of that name.
CREATE PROCEDURE UmpAddServer(OUT p_server_id INT, IN p_serverfqname VARCHAR(255), IN p_product_id INT, IN p_hostnode_id INT,
                              IN p_timezone_id INT, IN p_pluginproperties LONGTEXT, IN p_updatedays INT,
                              IN p_backup_collect_chunksize_hours INT, IN p_run_in_progress_with_backup BOOLEAN,
                              IN p_disable_all_collections BOOLEAN, IN p_debuglevel INT, IN p_servernotes VARCHAR(4000),
                              IN p_enable_inventory_mapping BOOLEAN, IN p_remediateurltemplate VARCHAR(2048), OUT errorcode INT)
BEGIN
  SET p_server_id = 0;
  IF EXISTS (SELECT 1 FROM servers WHERE product_id = p_product_id AND serverfqname = p_serverfqname AND serverstatus <> 'delete') THEN
    SET errorcode = 5;
  ELSE
    INSERT INTO servers (serverfqname, product_id, hostnode_id, timezone_id, pluginproperties, updatedays, backup_collect_chunksize_hours,
                         run_in_progress_with_backup, disable_all_collections, debuglevel, servernotes, enable_inventory_mapping, remediateurltemplate)
    VALUES (p_serverfqname, p_product_id, p_hostnode_id, p_timezone_id, p_pluginproperties, p_updatedays, p_backup_collect_chunksize_hours,
            IFNULL(p_run_in_progress_with_backup, 1), IFNULL(p_disable_all_collections, 0), IFNULL(p_debuglevel, 0), p_servernotes,
            IFNULL(p_enable_inventory_mapping, 0), p_remediateurltemplate);
    SET p_server_id = LAST_INSERT_ID();
    SET errorcode = 0;
  END IF;
END //

CREATE PROCEDURE UmpCheckIfServerNameExistsInDB(IN p_serverfqname VARCHAR(255), IN p_product_id INT, OUT flag_code BOOLEAN)
BEGIN
  SET flag_code = EXISTS (SELECT 1 FROM servers WHERE product_id = p_product_id AND serverfqname = p_serverfqname AND serverstatus <> 'delete');
END //

-- error_code: 0 deleted, 7 no such server. The server's schedules stop.
CREATE PROCEDURE UmpDeleteServer(IN p_server_id INT, IN user_name VARCHAR(255), OUT error_code INT)
BEGIN
  IF NOT EXISTS (SELECT 1 FROM servers WHERE server_id = p_server_id AND serverstatus <> 'delete') THEN
    SET error_code = 7;
  ELSE
    UPDATE servers SET serverstatus = 'delete' WHERE server_id = p_server_id;
    UPDATE zschedulecommand SET scheduledyesno = 'N' WHERE server_id = p_server_id;
    SET error_code = 0;
  END IF;
END //

-- errorcode: 0 saved, 7 no such update type.
CREATE PROCEDURE UmpSaveServerSchedule(IN p_server_id INT, IN p_schedule_id INT, IN p_scheduledyesno BOOLEAN, IN p_priority SMALLINT,
                                       IN command_type VARCHAR(100), OUT errorcode INT)
BEGIN
  DECLARE typeid INT;
  SELECT commandtype_id INTO typeid FROM zcommandtypes WHERE commandtype = command_type;
  IF typeid IS NULL THEN
    SET errorcode = 7;
  ELSE
    INSERT INTO zschedulecommand (server_id, commandtype_id, schedule_id, scheduledyesno, priority)
    VALUES (p_server_id, typeid, p_schedule_id, IF(p_scheduledyesno, 'Y', 'N'), IFNULL(p_priority, 0))
    ON DUPLICATE KEY UPDATE schedule_id = p_schedule_id, scheduledyesno = IF(p_scheduledyesno, 'Y', 'N'), priority = IFNULL(p_priority, 0);
    SET errorcode = 0;
  END IF;
END //

CREATE PROCEDURE UmpSelectXMLServerPropertiesByServerId(IN serverId INT)
BEGIN
  SELECT p.properties_definition, s.pluginproperties
  FROM servers s JOIN backupproducts p ON p.product_id = s.product_id WHERE s.server_id = serverId;
END //

CREATE PROCEDURE UmpAddServerChangeLogEntry(IN p_serverfqname VARCHAR(255), IN p_server_id INT, IN p_user_sid VARCHAR(255),
                                            IN p_action_type VARCHAR(20), IN p_plugin_properties LONGTEXT, IN p_server_properties LONGTEXT)
BEGIN
  -- A plain SELECT reads without locks (as NOLOCK would): the caller's own transaction may still hold the row.
  DECLARE fqname VARCHAR(255);
  SELECT serverfqname INTO fqname FROM servers WHERE server_id = p_server_id;
  INSERT INTO serverchangelog (server_id, serverfqname, user_sid, action_type, plugin_properties, server_properties)
  VALUES (p_server_id, IFNULL(p_serverfqname, fqname), p_user_sid, p_action_type, p_plugin_properties, p_server_properties);
END //

-- Assigns a server to a zone; no zone removes the assignment.
CREATE PROCEDURE SetBackupServerZoneAssignment(IN p_server_id INT, IN p_zone_id INT, IN p_zonetype_id INT, IN p_username VARCHAR(255), IN p_dateupdated DATETIME(3))
BEGIN
  IF p_zone_id IS NULL THEN
    DELETE FROM backupserverzone WHERE server_id = p_server_id;
  ELSE
    INSERT INTO backupserverzone (server_id, zone_id, zonetype_id, username, dateupdated)
    VALUES (p_server_id, p_zone_id, p_zonetype_id, p_username, IFNULL(p_dateupdated, UTC_TIMESTAMP(3)))
    ON DUPLICATE KEY UPDATE zone_id = p_zone_id, zonetype_id = p_zonetype_id, username = p_username, dateupdated = IFNULL(p_dateupdated, UTC_TIMESTAMP(3));
  END IF;
END //

-- The assignments of the servers in the table-valued parameter @server_ids (one id column).
CREATE PROCEDURE GetBackupServerZoneAssignments()
BEGIN
  SELECT a.server_id, a.zone_id, a.zonetype_id, a.username, a.dateupdated, s.serverfqname, p.productname, z.zonename, z.fqzonename, t.zonetypename
  FROM `@server_ids` ids
  JOIN backupserverzone a ON a.server_id = ids.c1
  JOIN servers s ON s.server_id = a.server_id
  LEFT JOIN backupproducts p ON p.product_id = s.product_id
  LEFT JOIN zones z ON z.zone_id = a.zone_id
  LEFT JOIN zonetypes t ON t.zonetype_id = a.zonetype_id;
END //

-- The zones of the servers in the table-valued parameter @server_ids (dbo.zrfx_IdListType: one id column).
CREATE PROCEDURE GetBackupServerZones()
BEGIN
  SELECT a.server_id, a.zonetype_id, a.zone_id, z.zonename, z.fqzonename
  FROM `@server_ids` ids
  JOIN backupserverzone a ON a.server_id = ids.c1
  JOIN zones z ON z.zone_id = a.zone_id;
END //

DELIMITER ;
