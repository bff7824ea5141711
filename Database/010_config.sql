-- Config parameters (zparams) and the settings kept beside them: zero-byte error levels, product keys (licences),
-- encryption key versions, the installed hosts (data collection servers and application servers).
-- Callers: 122_DAL ConfigParamDAL, GeneralSettingsDAL, ZoneDAL; 023 RemoteWcfHelpers; 074 installer.

-- A parameter is global (hostnode_id NULL) or belongs to one data collection server.
CREATE TABLE zparams (
  zparam_id INT AUTO_INCREMENT PRIMARY KEY,
  paramname VARCHAR(255) NOT NULL,
  paramvalue LONGTEXT NULL,
  hostnode_id INT NULL,
  user_sid VARCHAR(255) NULL,
  dateupdated DATETIME(3) NOT NULL DEFAULT CURRENT_TIMESTAMP(3),
  KEY ix_zparams_name (paramname, hostnode_id)
);

-- Canonical level names whose zero-byte backups count as errors.
CREATE TABLE zerobyteerrorlevels (
  canonicallevelname VARCHAR(30) NOT NULL PRIMARY KEY
);

CREATE TABLE zproductlicenses (
  productlicense_id INT AUTO_INCREMENT PRIMARY KEY,
  productlicense VARCHAR(4000) NOT NULL,
  dateadded DATETIME(3) NOT NULL DEFAULT CURRENT_TIMESTAMP(3)
);

CREATE TABLE encryptionkey_version (
  encryptionkey_id INT AUTO_INCREMENT PRIMARY KEY,
  encryptionkey_guid CHAR(36) NOT NULL,
  datecreated DATETIME(3) NOT NULL DEFAULT CURRENT_TIMESTAMP(3)
);

-- Data collection servers (host nodes).
CREATE TABLE zinstallations (
  hostnode_id INT AUTO_INCREMENT PRIMARY KEY,
  hostname VARCHAR(255) NOT NULL,
  installation_guid CHAR(36) NULL,
  dusstatus VARCHAR(30) NOT NULL DEFAULT 'enabled',
  dusnotification VARCHAR(30) NULL,
  is_enabled BOOLEAN NOT NULL DEFAULT 1,
  isrdc_hostnode BOOLEAN NOT NULL DEFAULT 0,
  rdc_secret VARCHAR(4000) NULL,
  rdc_refresh_token VARCHAR(4000) NULL,
  rdc_public_key VARCHAR(4000) NULL,
  rdc_file_storage_path VARCHAR(1024) NULL,
  encryptionkey_id INT NULL
);

CREATE TABLE zapplicationservers (
  applicationserver_id INT AUTO_INCREMENT PRIMARY KEY,
  hostname VARCHAR(255) NOT NULL,
  dusstatus VARCHAR(30) NOT NULL DEFAULT 'enabled',
  installation_guid CHAR(36) NULL,
  encryptionkey_id INT NULL
);

DELIMITER //

-- The value of a parameter: the global one, or the one of host node p_hostnode_id.
CREATE PROCEDURE UmpSelectConfigParam(IN p_paramname VARCHAR(255), IN p_hostnode_id INT)
BEGIN
  SELECT paramvalue FROM zparams
  WHERE paramname = p_paramname AND hostnode_id <=> p_hostnode_id
  ORDER BY zparam_id DESC LIMIT 1;
END //

-- Sets a parameter, adding it when it is not there yet.
CREATE PROCEDURE UmpUpdateConfigParam(IN p_paramname VARCHAR(255), IN p_paramvalue LONGTEXT, IN p_user_sid VARCHAR(255), IN p_hostnode_id INT)
BEGIN
  UPDATE zparams SET paramvalue = p_paramvalue, user_sid = p_user_sid, dateupdated = NOW(3)
  WHERE paramname = p_paramname AND hostnode_id <=> p_hostnode_id;
  IF ROW_COUNT() = 0 THEN
    INSERT INTO zparams (paramname, paramvalue, hostnode_id, user_sid) VALUES (p_paramname, p_paramvalue, p_hostnode_id, p_user_sid);
  END IF;
END //

-- Adds the global parameter only if there is none: an existing secret is kept.
CREATE PROCEDURE UmpEnsureDashboardExportTokenSecret(IN p_paramname VARCHAR(255), IN p_paramvalue LONGTEXT, IN p_user_sid VARCHAR(255))
BEGIN
  IF NOT EXISTS (SELECT 1 FROM zparams WHERE paramname = p_paramname AND hostnode_id IS NULL) THEN
    INSERT INTO zparams (paramname, paramvalue, hostnode_id, user_sid) VALUES (p_paramname, p_paramvalue, NULL, p_user_sid);
  END IF;
END //

-- The folder of the remote collectors' packages: the global RDCPackagesRepositoryPath the installer sets.
CREATE PROCEDURE GetRdcPackagesRepositoryPath()
BEGIN
  SELECT paramvalue FROM zparams WHERE paramname = 'RDCPackagesRepositoryPath' AND hostnode_id IS NULL;
END //

-- Sets the zone enforcement level (zparams ZoneEnforcement, which ZoneBLL reads).
CREATE PROCEDURE SetZoneEnforcementLevel(IN p_level VARCHAR(255))
BEGIN
  CALL UmpUpdateConfigParam('ZoneEnforcement', p_level, NULL, NULL);
END //

CREATE PROCEDURE UmpGetZeroByteErrorLevels()
BEGIN
  SELECT canonicallevelname FROM zerobyteerrorlevels ORDER BY canonicallevelname;
END //

-- Replaces the levels with the rows of the caller's temporary table #zerobytelevels.
CREATE PROCEDURE UmpUpdateZeroByteErrorLevels()
BEGIN
  DELETE FROM zerobyteerrorlevels;
  INSERT INTO zerobyteerrorlevels (canonicallevelname)
    SELECT DISTINCT TRIM(canonicallevelname) FROM `#zerobytelevels` WHERE TRIM(canonicallevelname) <> '';
END //

CREATE PROCEDURE TorrirenGetAllLicenses()
BEGIN
  SELECT productlicense FROM zproductlicenses ORDER BY productlicense_id;
END //

-- Stores a product key; a key already stored gives errorcode 6 (ITEM_ALREADY_EXISTS).
CREATE PROCEDURE TorrirenAddProductKey(IN p_productlicense VARCHAR(4000), INOUT errorcode INT)
BEGIN
  IF EXISTS (SELECT 1 FROM zproductlicenses WHERE productlicense = p_productlicense) THEN
    SET errorcode = 6;
  ELSE
    INSERT INTO zproductlicenses (productlicense) VALUES (p_productlicense);
    SET errorcode = 0;
  END IF;
END //

CREATE PROCEDURE TorrirenDeleteProductKey(IN p_productlicense VARCHAR(4000))
BEGIN
  DELETE FROM zproductlicenses WHERE productlicense = p_productlicense;
END //

DELIMITER ;
