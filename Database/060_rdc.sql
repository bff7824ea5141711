-- Remote data collectors (RDC, zinstallations rows with isrdc_hostnode = 1): their registration with the data
-- mover API and the packages the central server sends them.
-- Callers: 027 data mover API RdcBLL; 122_DAL DusDAL (RegisterRdcHost, the 'Upgrading' status);
-- 120 RestSqlExecuter (through the data mover API's query endpoint).

-- One package sent to a host node: status 0 pending, 1 in progress (both still to install), other values done.
-- filename is the package's file in the destination's storage folder (zinstallations.rdc_file_storage_path,
-- sub-folder packages).
CREATE TABLE zrdcfx_exchanged_packages (
  exchanged_package_id INT AUTO_INCREMENT PRIMARY KEY,
  package_id INT NULL,
  source_hostnode_id INT NULL,
  destination_hostnode_id INT NOT NULL,
  filename VARCHAR(1024) NOT NULL,
  status TINYINT UNSIGNED NOT NULL DEFAULT 0,
  created_utcdatetime DATETIME(3) NOT NULL DEFAULT UTC_TIMESTAMP(3),
  lastupdate_utcdatetime DATETIME(3) NULL,
  dusnotification SMALLINT NULL,
  attempts_count INT NOT NULL DEFAULT 0,
  KEY ix_zrdcfx_exchanged_packages_destination (destination_hostnode_id, status)
);

DELIMITER //

-- Stores what a collector's registration (or token refresh) hands out: its refresh token, its public key and
-- its file storage path, on its zinstallations row.
CREATE PROCEDURE RegisterRdcHost(IN p_hostnode_id INT, IN p_installationId VARCHAR(255), IN p_rdc_refresh_token VARCHAR(4000),
                                 IN p_rdc_public_key VARCHAR(4000), IN p_rdc_file_storage_path VARCHAR(1024))
BEGIN
  UPDATE zinstallations
  SET rdc_refresh_token = p_rdc_refresh_token, rdc_public_key = p_rdc_public_key, rdc_file_storage_path = p_rdc_file_storage_path
  WHERE hostnode_id = p_hostnode_id AND installation_guid = p_installationId;
END //

DELIMITER ;
