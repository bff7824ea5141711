-- Handlers of settings, shared-report export, tags, owners and images, the installer's custom actions (074) and the
-- stored passwords' re-encryption. Callers: 122_DAL ConfigParamDAL, RenraVoDAL, OwnerDAL, ImageDAL,
-- Tag/TagDAL, ReportDAL/SharedReportDAL, SharedReportParamDAL, GeneralSettingsDAL (097 GeneralSettingsBLL.SetEncryptionKey);
-- 074 DbCustomAction (CustomActions.ForceGuidCommon, AppServerInstaller, DbUtils/DbHelper.ShutdownDCS, which the setup
-- wizard's (090) step that stops the collectors runs). Re-runnable.

-- ---- what a data collection server runs (074 CustomActions: EnsureCommandHostSettings) ----
-- The command types a host runs, and how many of each it runs at once (ConfigParamDAL.GetDataCollectorZParams).
CREATE TABLE IF NOT EXISTS zcommandhosts (
  hostnode_id INT NULL,
  commandtype_id INT NOT NULL,
  KEY ix_zcommandhosts (hostnode_id, commandtype_id)
);

CREATE TABLE IF NOT EXISTS zcommandhostconcurrency (
  hostnode_id INT NULL,
  commandtype_id INT NOT NULL,
  concurrent_requests INT NOT NULL DEFAULT 1,
  KEY ix_zcommandhostconcurrency (hostnode_id, commandtype_id)
);

-- The schedule groups under the name the installer's SQL gives them (AppServerInstaller.UpdateProductMetricScheduleSql).
CREATE OR REPLACE VIEW zschedulegroup AS SELECT * FROM zschedulegroups;

-- The metering licence key the install seeds (CustomActions.InitializeMeteringLicense; AwsMeteringDAL.GetAllLicenseKeys).
CREATE TABLE IF NOT EXISTS license_metering (
  license_metering_id INT AUTO_INCREMENT PRIMARY KEY,
  start_datetime DATETIME(3) NOT NULL,
  start_datetime_local DATETIME(3) NULL,
  status INT NOT NULL DEFAULT 0,
  description VARCHAR(1024) NULL,
  consecutive_failures INT NOT NULL DEFAULT 0,
  license_key VARCHAR(1024) NULL
);

DELIMITER //

-- A collector's settings (Global Settings' data collection): its folders and process limit (its own zparams), enabled
-- (the master stays master) or disabled, decommissioned, and each command type's concurrency (-1: not set).
DROP PROCEDURE IF EXISTS UmpSetHostConcurrency //
CREATE PROCEDURE UmpSetHostConcurrency(IN p_hostnode_id INT, IN p_commandtype VARCHAR(100), IN p_concurrency INT)
BEGIN
  IF p_concurrency >= 0 THEN
    DELETE hc FROM zcommandhostconcurrency hc JOIN zcommandtypes c ON c.commandtype_id = hc.commandtype_id
    WHERE hc.hostnode_id = p_hostnode_id AND c.commandtype = p_commandtype;
    INSERT INTO zcommandhostconcurrency (hostnode_id, commandtype_id, concurrent_requests)
    SELECT p_hostnode_id, commandtype_id, p_concurrency FROM zcommandtypes WHERE commandtype = p_commandtype;
  END IF;
END //

DROP PROCEDURE IF EXISTS UmpUpdateDataCollectorHostConcurrency //
CREATE PROCEDURE UmpUpdateDataCollectorHostConcurrency(IN p_hostnode_id INT, IN customTracePath VARCHAR(1024), IN snapshotDirectory VARCHAR(1024),
  IN enabledStatus BOOLEAN, IN p_decommissioned BOOLEAN, IN maxConcurrentProcessesPerDcs INT, IN backupActivityConcurrency INT,
  IN inProgressJobsConcurrency INT, IN mediaInventoryConcurrency INT, IN disasterRecoveryConcurrency INT, IN systemEventsConcurrency INT,
  IN mediaActivityConcurrency INT, IN policyUpdateConcurrency INT, IN beReportGenConcurrency INT, IN storageConcurrency INT,
  IN xdmUpdateConcurrency INT)
BEGIN
  CALL UmpUpdateConfigParam('CustomTracePath', customTracePath, NULL, p_hostnode_id);
  CALL UmpUpdateConfigParam('SnapshotDirectory', snapshotDirectory, NULL, p_hostnode_id);
  CALL UmpUpdateConfigParam('MaxConcurrentProcessesPerDcs', maxConcurrentProcessesPerDcs, NULL, p_hostnode_id);
  UPDATE zinstallations SET decommissioned = IFNULL(p_decommissioned, 0),
         dusstatus = IF(dusstatus = 'master', dusstatus, IF(enabledStatus, 'enabled', 'disabled'))
  WHERE hostnode_id = p_hostnode_id;
  CALL UmpSetHostConcurrency(p_hostnode_id, 'BackupActivity', backupActivityConcurrency);
  CALL UmpSetHostConcurrency(p_hostnode_id, 'InProgressJobs', inProgressJobsConcurrency);
  CALL UmpSetHostConcurrency(p_hostnode_id, 'MediaInventory', mediaInventoryConcurrency);
  CALL UmpSetHostConcurrency(p_hostnode_id, 'DisasterRecovery', disasterRecoveryConcurrency);
  CALL UmpSetHostConcurrency(p_hostnode_id, 'SystemEvents', systemEventsConcurrency);
  CALL UmpSetHostConcurrency(p_hostnode_id, 'MediaActivity', mediaActivityConcurrency);
  CALL UmpSetHostConcurrency(p_hostnode_id, 'PolicyUpdate', policyUpdateConcurrency);
  CALL UmpSetHostConcurrency(p_hostnode_id, 'BeReportGen', beReportGenConcurrency);
  CALL UmpSetHostConcurrency(p_hostnode_id, 'Storage', storageConcurrency);
  CALL UmpSetHostConcurrency(p_hostnode_id, 'CustomUpdate', xdmUpdateConcurrency);
END //

-- The collectors stop (the installer stops them before it upgrades): the host's, or every one's for NULL; with the
-- database to upgrade, told so. A collector reads its zinstallations row's dusnotification.
DROP PROCEDURE IF EXISTS ShutdownHostDcs //
CREATE PROCEDURE ShutdownHostDcs(IN dcsHostname VARCHAR(255), IN upgradeDB BOOLEAN)
  UPDATE zinstallations SET dusnotification = IF(upgradeDB, 'ShutdownForUpgrade', 'Shutdown')
  WHERE dcsHostname IS NULL OR LOWER(TRIM(hostname)) = LOWER(TRIM(dcsHostname)) //

-- Whether a disaster recovery collection has succeeded.
DROP PROCEDURE IF EXISTS zdr_have_disaster_recovery_data //
CREATE PROCEDURE zdr_have_disaster_recovery_data()
  SELECT tsql_bit(EXISTS (SELECT 1 FROM zrequests r JOIN zcommandtypes t ON t.commandtype_id = r.commandtype_id
                          WHERE t.commandtype = 'DisasterRecovery' AND r.statuscode = 0)) AS dr_data_present //

-- A support log capture (a BoSup<update type> request) of a server, as UmpRunServerUpdate queues it.
DROP PROCEDURE IF EXISTS UmpRunLogCaptureCollection //
CREATE PROCEDURE UmpRunLogCaptureCollection(IN p_server_id INT, IN p_username VARCHAR(255), IN p_commandtype VARCHAR(100), OUT errorcode INT)
  CALL UmpRunServerUpdate(p_server_id, p_username, p_commandtype, NULL, NULL, NULL, NULL, NULL, NULL, @request_id, errorcode) //

DROP PROCEDURE IF EXISTS UmpGetOwnerById //
CREATE PROCEDURE UmpGetOwnerById(IN ownerId INT)
  SELECT owner_id, ownername, ownerdesc FROM owners WHERE owner_id = ownerId //

-- Each image as shown: the one uploaded, else the factory default.
DROP PROCEDURE IF EXISTS GetAllActiveImages //
CREATE PROCEDURE GetAllActiveImages()
  SELECT i.name, i.base64_file FROM zimages i
  WHERE i.factory_default = 0 OR NOT EXISTS (SELECT 1 FROM zimages u WHERE u.name = i.name AND u.factory_default = 0)
  ORDER BY i.name //

-- ---- tags (TagDAL) ----
DROP PROCEDURE IF EXISTS UmpGetTags //
CREATE PROCEDURE UmpGetTags()
  SELECT tag_id, tag_key, product_id, zonetype_id, assignment_type FROM tag ORDER BY tag_key //

DROP PROCEDURE IF EXISTS UmpUpdateTag //
CREATE PROCEDURE UmpUpdateTag(IN p_tag_id INT, IN p_tag_key VARCHAR(255), IN p_product_id INT)
  UPDATE tag SET tag_key = p_tag_key, product_id = IFNULL(p_product_id, 0) WHERE tag_id = p_tag_id //

DROP PROCEDURE IF EXISTS UmpDeleteTag //
CREATE PROCEDURE UmpDeleteTag(IN p_tag_id INT)
  DELETE FROM tag WHERE tag_id = p_tag_id //

-- ---- shared reports (the report generator's iterations of a custom report, exported) ----
DROP PROCEDURE IF EXISTS UmpGetAllSharedReports //
CREATE PROCEDURE UmpGetAllSharedReports()
  SELECT s.sharedreport_id, r.reportname, s.reportstartdatetime, s.reportenddatetime, s.user_id, s.daterangetype
  FROM zsharedreport s JOIN zcustomreports r ON r.report_id = s.report_id ORDER BY s.sharedreport_id //

DROP PROCEDURE IF EXISTS UmpGetSharedReportById //
CREATE PROCEDURE UmpGetSharedReportById(IN sharedReport_id INT)
  SELECT s.sharedreport_id, r.reportname, s.reportstartdatetime, s.reportenddatetime, s.user_id, s.daterangetype
  FROM zsharedreport s JOIN zcustomreports r ON r.report_id = s.report_id WHERE s.sharedreport_id = sharedReport_id //

DROP PROCEDURE IF EXISTS UmpGetSharedReportParamsById //
CREATE PROCEDURE UmpGetSharedReportParamsById(IN sharedReport_id INT)
  SELECT p.sharedreport_id, p.paramvalue FROM zsharedreportparam p WHERE p.sharedreport_id = sharedReport_id ORDER BY p.sharedreportparam_id //

-- An iteration's text page of a file type at an index, replaced; the iteration's last generation is now.
DROP PROCEDURE IF EXISTS UmpUpdateSharedReportOutputText //
CREATE PROCEDURE UmpUpdateSharedReportOutputText(IN p_sharedreport_id INT, IN p_index INT, IN p_filetype VARCHAR(30), IN p_reporttext LONGTEXT)
BEGIN
  DELETE FROM zreportoutputtext WHERE sharedreport_id = p_sharedreport_id AND reporttextindex = p_index AND filetype = p_filetype;
  INSERT INTO zreportoutputtext (sharedreport_id, reporttextindex, reporttext, filetype) VALUES (p_sharedreport_id, p_index, p_reporttext, p_filetype);
  UPDATE zsharedreport SET lastgendatetime = NOW(3) WHERE sharedreport_id = p_sharedreport_id;
END //

-- ---- the stored passwords re-encrypted with a new key (GeneralSettingsDAL.SaveAllEncryptedPasswords) ----
-- Each table-valued parameter holds (id, the password or secret encrypted with the new key): non-domain users' passwords
-- (user_id), SOCKS proxy servers' (socks_proxy_server_id), backup servers' plugin properties (server_id), ticketing
-- instances' passwords (snow_instance_api_connection_id), metering licence keys (start_datetime, as 121 writes it) and
-- encrypted config params (paramname). All are saved, the configurable key switched on (ConfigurableEncryptionKey), the new
-- key's version added (its GUID) and the host that holds it (this one, p_localhost) stamped with it, or nothing is.
DROP PROCEDURE IF EXISTS TorrirenSaveAllEncryptedPasswords //
CREATE PROCEDURE TorrirenSaveAllEncryptedPasswords(IN encryptionkey_guid CHAR(36), IN p_localhost VARCHAR(255))
BEGIN
  DECLARE v_id INT;
  DECLARE EXIT HANDLER FOR SQLEXCEPTION BEGIN ROLLBACK; RESIGNAL; END;
  START TRANSACTION;
  UPDATE zuser u JOIN `@zuserPasswords` p ON p.c1 = CAST(u.user_id AS CHAR) SET u.password = p.c2;
  UPDATE socks_proxy_servers s JOIN `@socketServerPasswords` p ON p.c1 = CAST(s.socks_proxy_server_id AS CHAR) SET s.password = p.c2;
  UPDATE servers s JOIN `@serverProperties` p ON p.c1 = CAST(s.server_id AS CHAR) SET s.pluginproperties = p.c2;
  UPDATE zticket_instance_api_connection t JOIN `@ticketingInstanePasswords` p ON p.c1 = CAST(t.snow_instance_api_connection_id AS CHAR)
  SET t.password = p.c2;
  UPDATE license_metering l JOIN `@licenseMeteringStatusKeys` p ON LEFT(p.c1, 23) = LEFT(DATE_FORMAT(l.start_datetime, '%Y-%m-%d %H:%i:%s.%f'), 23)
  SET l.license_key = p.c2;
  UPDATE zparams z JOIN `@passwordsInZparams` p ON p.c1 = z.paramname SET z.paramvalue = p.c2;
  CALL UmpUpdateConfigParam('ConfigurableEncryptionKey', 'TRUE', NULL, NULL);
  INSERT INTO encryptionkey_version (encryptionkey_guid) VALUES (encryptionkey_guid);
  SET v_id = LAST_INSERT_ID();
  UPDATE zinstallations SET encryptionkey_id = v_id WHERE LOWER(TRIM(hostname)) = LOWER(TRIM(p_localhost));
  UPDATE zapplicationservers SET encryptionkey_id = v_id WHERE LOWER(TRIM(hostname)) = LOWER(TRIM(p_localhost));
  COMMIT;
END //

DELIMITER ;
