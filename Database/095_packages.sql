-- Remote data collector packages: the package zips the package service (131) finds in the packages folder
-- (zparams RDCPackagesRepositoryPath), validates and registers, with a history of what happened to each.
-- Callers: 122_DAL PackageDAL (through 131 RepositoryService); 120 RestSqlExecuter joins zrdcfx_packages.

-- One package version (enum_build) of a backup product (product_id NULL: for no product). filepath is the
-- deployable zip in the folder's _deployable sub-folder; available 0: refused (incompatible) or deprecated.
CREATE TABLE zrdcfx_packages (
  package_id INT AUTO_INCREMENT PRIMARY KEY,
  type VARCHAR(10) NOT NULL,
  enum_build VARCHAR(255) NOT NULL,
  filepath VARCHAR(1024) NULL,
  description LONGTEXT NULL,
  available BOOLEAN NOT NULL DEFAULT 1,
  deprecated BOOLEAN NOT NULL DEFAULT 0,
  product_id INT NULL,
  owner_sid VARCHAR(255) NULL,
  dateadded DATETIME(3) NOT NULL DEFAULT CURRENT_TIMESTAMP(3),
  dateupdated DATETIME(3) NULL,
  KEY ix_zrdcfx_packages_build (product_id, enum_build)
);

-- What was done to a package, why (the caller's audit message) and by whom.
CREATE TABLE zrdcfx_packages_history (
  history_id INT AUTO_INCREMENT PRIMARY KEY,
  package_id INT NOT NULL,
  message LONGTEXT NULL,
  user_sid VARCHAR(255) NULL,
  dateadded DATETIME(3) NOT NULL DEFAULT CURRENT_TIMESTAMP(3)
);

-- The installed version of each data collection server (PackageDAL reads enum_build of the hosts not
-- decommissioned, and of the master, as a string: '' until a version is known, for rows added without one).
ALTER TABLE zinstallations ADD COLUMN IF NOT EXISTS enum_build VARCHAR(255) NOT NULL DEFAULT '',
                           ADD COLUMN IF NOT EXISTS decommissioned BOOLEAN NOT NULL DEFAULT 0;

DELIMITER //

-- Adds a package version, or updates the one already held for the same product and version.
CREATE PROCEDURE SaveRdcPackage(IN packageType VARCHAR(10), IN p_filePath VARCHAR(1024), IN enumBuild VARCHAR(255),
                                IN p_description LONGTEXT, IN p_available BOOLEAN, IN productId INT,
                                IN auditMessage LONGTEXT, IN userSid VARCHAR(255), INOUT packageId INT, INOUT errorcode INT)
BEGIN
  SET packageId = (SELECT package_id FROM zrdcfx_packages WHERE product_id <=> productId AND enum_build = enumBuild
                   ORDER BY package_id DESC LIMIT 1);
  IF packageId IS NULL THEN
    INSERT INTO zrdcfx_packages (type, enum_build, filepath, description, available, product_id, owner_sid)
    VALUES (packageType, enumBuild, p_filePath, p_description, p_available, productId, userSid);
    SET packageId = LAST_INSERT_ID();
  ELSE
    UPDATE zrdcfx_packages
    SET type = packageType, filepath = p_filePath, description = p_description, available = p_available,
        deprecated = 0, owner_sid = userSid, dateupdated = CURRENT_TIMESTAMP(3)
    WHERE package_id = packageId;
  END IF;
  INSERT INTO zrdcfx_packages_history (package_id, message, user_sid) VALUES (packageId, auditMessage, userSid);
  SET errorcode = 0;
END //

-- Deprecates one version of a product's packages.
CREATE PROCEDURE MarkObsoleteRdcPackageAsDeprecated(IN productId INT, IN enumBuild VARCHAR(255), IN auditMessage LONGTEXT,
                                                    IN userSid VARCHAR(255), INOUT errorcode INT)
BEGIN
  INSERT INTO zrdcfx_packages_history (package_id, message, user_sid)
  SELECT package_id, auditMessage, userSid FROM zrdcfx_packages
  WHERE product_id <=> productId AND enum_build = enumBuild AND deprecated = 0;
  UPDATE zrdcfx_packages SET available = 0, deprecated = 1, dateupdated = CURRENT_TIMESTAMP(3)
  WHERE product_id <=> productId AND enum_build = enumBuild AND deprecated = 0;
  SET errorcode = 0;
END //

-- Deprecates every version of a product's packages up to enumBuildLessThanOrEqual (compared as text).
CREATE PROCEDURE MarkObsoleteRdcPackagesAsDeprecated(IN productId INT, IN enumBuildLessThanOrEqual VARCHAR(255),
                                                     IN auditMessage LONGTEXT, IN userSid VARCHAR(255), INOUT errorcode INT)
BEGIN
  INSERT INTO zrdcfx_packages_history (package_id, message, user_sid)
  SELECT package_id, auditMessage, userSid FROM zrdcfx_packages
  WHERE product_id <=> productId AND enum_build <= enumBuildLessThanOrEqual AND deprecated = 0;
  UPDATE zrdcfx_packages SET available = 0, deprecated = 1, dateupdated = CURRENT_TIMESTAMP(3)
  WHERE product_id <=> productId AND enum_build <= enumBuildLessThanOrEqual AND deprecated = 0;
  SET errorcode = 0;
END //

-- The available package of a product's version.
CREATE PROCEDURE GetRdcPackage(IN productId INT, IN enumBuild VARCHAR(255))
BEGIN
  SELECT package_id, type, enum_build, filepath, description, available, product_id
  FROM zrdcfx_packages WHERE product_id <=> productId AND enum_build = enumBuild AND available = 1
  ORDER BY package_id DESC LIMIT 1;
END //

-- The package whose deployable zip is p_filePath.
CREATE PROCEDURE GetRdcPackageFromPath(IN p_filePath VARCHAR(1024))
BEGIN
  SELECT package_id, type, enum_build, filepath, description, available, product_id
  FROM zrdcfx_packages WHERE filepath = p_filePath
  ORDER BY package_id DESC LIMIT 1;
END //

DELIMITER ;
