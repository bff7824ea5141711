-- The storage collection (-sc) in the central database (Container1: 105 requests, 046 handlers): each request runs the
-- procedure named after it. What the collection reads (the server by name, its properties and time zone, a flag, its
-- log level, a parameter, the product keys) comes from the other files' tables; what it writes is kept here: the storage
-- units and their attributes by day, the storage tiers and each product's tier map, the server's version, platform
-- and last successful storage update, and the collection summaries with the resources they counted.
-- A server is named by its serverfqname and, where the caller gives one, its connector (backupproducts.productname).
-- Re-runnable: tables are created when missing, procedures replaced.
-- Temporary tables the callers fill with SqlBulkCopy before calling a commit procedure (the stand-in keeps them as
-- MariaDB temporary tables of the session): `#StorageUnit_Stg`, `#StorageUnitAttribute_Stg` (046
-- InsertStorageUnitAndStorageUnitAttributesCommandHandler), `#DataCollectionSummary_Stg`, `#ResourcesCollected_Stg`
-- (InsertDataCollectionSummaryAndResourcesCollectedCommandHandler).

-- One row a storage unit (system, pool, volume, bucket, ...) of a server a day; storageunitkey is the unit's key in the
-- snapshot it came from. Sizes in bytes, NULL where the collection had none.
CREATE TABLE IF NOT EXISTS storageunit (
  storageunit_id INT AUTO_INCREMENT PRIMARY KEY,
  storageunitkey CHAR(36) NOT NULL,
  server_id INT NOT NULL,
  capacity BIGINT NULL,
  used BIGINT NULL,
  objectcount BIGINT NULL,
  lastpulleddate DATE NOT NULL,
  dateadded DATETIME(3) NOT NULL DEFAULT CURRENT_TIMESTAMP(3),
  KEY ix_storageunit_server (server_id, lastpulleddate),
  KEY ix_storageunit_key (storageunitkey)
);

-- The unit's names and values by tier (storagetier_id of the product's map): isattribute marks a value describing the
-- unit rather than naming a level of it; isvisible whether reports show it.
CREATE TABLE IF NOT EXISTS storageunitattribute (
  storageunit_id INT NOT NULL,
  tier INT NOT NULL,
  isattribute BOOLEAN NULL,
  isvisible BOOLEAN NULL,
  name VARCHAR(100) NOT NULL,
  value VARCHAR(1000) NULL,
  KEY ix_storageunitattribute_unit (storageunit_id)
);

-- Storage tiers: 1 and 2, which every product's map uses, are here; the collection adds the others a product needs
-- (InsertStorageTiersIfNecessaryCommand: AzureREST's 3 to 5).
CREATE TABLE IF NOT EXISTS storagetier (
  storagetier_id INT NOT NULL PRIMARY KEY,
  storagetiername VARCHAR(255) NOT NULL,
  productname VARCHAR(255) NULL
);

INSERT IGNORE INTO storagetier (storagetier_id, storagetiername, productname) VALUES (1, 'System', NULL), (2, 'Storage Unit', NULL);

-- Which storage tier each tier of a product's units stands for.
CREATE TABLE IF NOT EXISTS storagetiermap (
  productname VARCHAR(255) NOT NULL,
  storagetier_id INT NOT NULL,
  tier INT NOT NULL,
  PRIMARY KEY (productname, storagetier_id)
);

-- What the last storage collections of a server found out about it.
CREATE TABLE IF NOT EXISTS serverstorageinfo (
  server_id INT NOT NULL PRIMARY KEY,
  serverversion VARCHAR(255) NULL,
  serverplatform VARCHAR(255) NULL,
  lastsuccessfulstorageupdate DATETIME(3) NULL
);

-- A collection's summary a region and account (only AwsNative writes them), and the resources of each type it counted.
CREATE TABLE IF NOT EXISTS datacollectionsummary (
  datacollectionsummary_id INT AUTO_INCREMENT PRIMARY KEY,
  request_id INT NOT NULL,
  servername VARCHAR(255) NULL,
  accesstype VARCHAR(255) NOT NULL,
  accesscredentials VARCHAR(255) NOT NULL,
  accountid VARCHAR(255) NULL,
  accountalias VARCHAR(255) NULL,
  region VARCHAR(100) NOT NULL,
  backupproduct VARCHAR(255) NOT NULL,
  collectiontype VARCHAR(100) NOT NULL,
  insertiontime DATETIME(3) NOT NULL,
  collectionstatus VARCHAR(50) NOT NULL,
  failuremessage VARCHAR(2000) NULL,
  executionstarttime DATETIME(3) NULL,
  KEY ix_datacollectionsummary_request (request_id)
);

CREATE TABLE IF NOT EXISTS resourcescollected (
  datacollectionsummary_id INT NOT NULL,
  resourcetype VARCHAR(255) NOT NULL,
  resourcescollected BIGINT NOT NULL,
  collectionstatus VARCHAR(50) NOT NULL,
  failuremessage VARCHAR(2000) NULL,
  KEY ix_resourcescollected_summary (datacollectionsummary_id)
);

-- A remote collector's central collector (the host node whose SnapshotDirectory parameter names where the snapshots it
-- uploads go: 042 InteropUtils.SendSqliteRepositoryFile).
ALTER TABLE zinstallations ADD COLUMN IF NOT EXISTS central_hostnode_id INT NULL;

DELIMITER //

DROP PROCEDURE IF EXISTS GetServerByNameQuery //
CREATE PROCEDURE GetServerByNameQuery(IN p_Name VARCHAR(255))
BEGIN
  SELECT server_id AS Id, serverfqname AS Name FROM servers WHERE serverfqname = p_Name AND serverstatus <> 'delete' ORDER BY server_id LIMIT 1;
END //

-- The server's plugin properties (XML) and its time zone; no row for a server the connector doesn't have.
DROP PROCEDURE IF EXISTS GetServerPropertiesQuery //
CREATE PROCEDURE GetServerPropertiesQuery(IN p_ServerName VARCHAR(255), IN p_Connector VARCHAR(255))
BEGIN
  SELECT s.pluginproperties AS PluginProperties, z.zoneinfoname AS ZoneInfoName, z.timezonename AS TimeZoneName,
         IFNULL(z.standardbias, 0) AS StandardBias, z.timezonedotnetname AS TimeZoneDotNetName
  FROM servers s
  JOIN backupproducts p ON p.product_id = s.product_id
  LEFT JOIN ztimezone z ON z.timezone_id = s.timezone_id
  WHERE s.serverfqname = p_ServerName AND p.productname = p_Connector AND s.serverstatus <> 'delete'
  ORDER BY s.server_id LIMIT 1;
END //

-- A server's setting as true or false (the server's flag of that name); no row for a server the connector doesn't have.
DROP PROCEDURE IF EXISTS GetServerFlagQuery //
CREATE PROCEDURE GetServerFlagQuery(IN p_Setting VARCHAR(100), IN p_ServerName VARCHAR(255), IN p_ConnectorName VARCHAR(255))
BEGIN
  IF p_Setting <> 'disable_all_collections' THEN
    SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = 'Unknown server setting.';
  END IF;
  SELECT p_Setting AS Setting, s.disable_all_collections AS Value
  FROM servers s JOIN backupproducts p ON p.product_id = s.product_id
  WHERE s.serverfqname = p_ServerName AND p.productname = p_ConnectorName AND s.serverstatus <> 'delete'
  ORDER BY s.server_id LIMIT 1;
END //

-- The server's debug level (servers.debuglevel): 0 none, 1 to 126 information, 127 and up trace.
DROP PROCEDURE IF EXISTS GetServerLogLevelQuery //
CREATE PROCEDURE GetServerLogLevelQuery(IN p_ServerName VARCHAR(255), IN p_Connector VARCHAR(255))
BEGIN
  SELECT s.debuglevel
  FROM servers s JOIN backupproducts p ON p.product_id = s.product_id
  WHERE s.serverfqname = p_ServerName AND p.productname = p_Connector AND s.serverstatus <> 'delete'
  ORDER BY s.server_id LIMIT 1;
END //

-- A config parameter: with HavingNullHostId only the global one, else the global one before any host node's.
DROP PROCEDURE IF EXISTS GetParamQuery //
CREATE PROCEDURE GetParamQuery(IN p_Name VARCHAR(255), IN p_HavingNullHostId BOOLEAN)
BEGIN
  SELECT paramname AS Name, paramvalue AS Value FROM zparams
  WHERE paramname = p_Name AND (NOT IFNULL(p_HavingNullHostId, 0) OR hostnode_id IS NULL)
  ORDER BY hostnode_id IS NULL DESC, zparam_id LIMIT 1;
END //

DROP PROCEDURE IF EXISTS GetProductLicensesQuery //
CREATE PROCEDURE GetProductLicensesQuery()
BEGIN
  SELECT productlicense AS License, dateadded AS InsertedDate FROM zproductlicenses ORDER BY productlicense_id;
END //

DROP PROCEDURE IF EXISTS InsertActivityLogCommand //
CREATE PROCEDURE InsertActivityLogCommand(IN p_ActivityDateTime DATETIME(3), IN p_RequestId INT, IN p_LevelCode INT,
                                          IN p_MessageCode VARCHAR(255), IN p_MessageText LONGTEXT)
BEGIN
  INSERT INTO zactivitylog (activitydatetime, request_id, levelcode, messagecode, messagetext)
  VALUES (p_ActivityDateTime, p_RequestId, p_LevelCode, p_MessageCode, p_MessageText);
END //

-- ProductId2: the product's name.
DROP PROCEDURE IF EXISTS InsertStorageTiersIfNecessaryCommand //
CREATE PROCEDURE InsertStorageTiersIfNecessaryCommand(IN p_StorageTierId INT, IN p_StorageTierName VARCHAR(255), IN p_ProductId2 VARCHAR(255))
BEGIN
  INSERT IGNORE INTO storagetier (storagetier_id, storagetiername, productname) VALUES (p_StorageTierId, p_StorageTierName, p_ProductId2);
END //

DROP PROCEDURE IF EXISTS InsertStorageTiersMapIfNecessaryCommand //
CREATE PROCEDURE InsertStorageTiersMapIfNecessaryCommand(IN p_ProductId2 VARCHAR(255), IN p_StorageTier INT, IN p_Tier INT)
BEGIN
  INSERT IGNORE INTO storagetiermap (productname, storagetier_id, tier) VALUES (p_ProductId2, p_StorageTier, p_Tier);
END //

DROP PROCEDURE IF EXISTS SetServerVersionAndPlatformCommand //
CREATE PROCEDURE SetServerVersionAndPlatformCommand(IN p_Connector VARCHAR(255), IN p_ServerName VARCHAR(255),
                                                    IN p_ServerVersion VARCHAR(255), IN p_ServerPlatform VARCHAR(255))
BEGIN
  INSERT INTO serverstorageinfo (server_id, serverversion, serverplatform)
  SELECT s.server_id, p_ServerVersion, p_ServerPlatform
  FROM servers s JOIN backupproducts p ON p.product_id = s.product_id
  WHERE s.serverfqname = p_ServerName AND p.productname = p_Connector AND s.serverstatus <> 'delete'
  ON DUPLICATE KEY UPDATE serverversion = p_ServerVersion, serverplatform = p_ServerPlatform;
END //

DROP PROCEDURE IF EXISTS SetLastSuccessfulStorageUpdateCommand //
CREATE PROCEDURE SetLastSuccessfulStorageUpdateCommand(IN p_Connector VARCHAR(255), IN p_ServerName VARCHAR(255),
                                                       IN p_LastSuccessfulStorageUpdate DATETIME(3))
BEGIN
  INSERT INTO serverstorageinfo (server_id, lastsuccessfulstorageupdate)
  SELECT s.server_id, p_LastSuccessfulStorageUpdate
  FROM servers s JOIN backupproducts p ON p.product_id = s.product_id
  WHERE s.serverfqname = p_ServerName AND p.productname = p_Connector AND s.serverstatus <> 'delete'
  ON DUPLICATE KEY UPDATE lastsuccessfulstorageupdate = p_LastSuccessfulStorageUpdate;
END //

-- Removes the server's units (and their attributes) of that day, which a new collection of the day replaces.
DROP PROCEDURE IF EXISTS InsertStorageUnitAndStorageUnitAttributesCommandPrune //
CREATE PROCEDURE InsertStorageUnitAndStorageUnitAttributesCommandPrune(IN p_ServerId INT, IN p_LastPulledDate DATETIME(3))
BEGIN
  DELETE a FROM storageunitattribute a JOIN storageunit u ON u.storageunit_id = a.storageunit_id
  WHERE u.server_id = p_ServerId AND u.lastpulleddate = DATE(p_LastPulledDate);
  DELETE FROM storageunit WHERE server_id = p_ServerId AND lastpulleddate = DATE(p_LastPulledDate);
END //

-- Moves the staged units and attributes (`#StorageUnit_Stg`, `#StorageUnitAttribute_Stg`) into the tables. The caller
-- names the procedure alone in its batch, so the time it passes doesn't reach it.
DROP PROCEDURE IF EXISTS InsertStorageUnitAndStorageUnitAttributesCommandCommit //
CREATE PROCEDURE InsertStorageUnitAndStorageUnitAttributesCommandCommit(IN p_LastPulledDate DATETIME(3))
BEGIN
  INSERT INTO storageunit (storageunitkey, server_id, capacity, used, objectcount, lastpulleddate)
  SELECT StorageUnitKey, ServerId, Capacity, Used, ObjectCount, LastPulledDate FROM `#StorageUnit_Stg`;
  INSERT INTO storageunitattribute (storageunit_id, tier, isattribute, isvisible, name, value)
  SELECT u.storageunit_id, a.Tier, a.IsAttribute, a.IsVisible, a.Name, a.Value
  FROM `#StorageUnitAttribute_Stg` a
  JOIN `#StorageUnit_Stg` s ON s.StorageUnitKey = a.StorageUnitKey
  JOIN storageunit u ON u.storageunitkey = s.StorageUnitKey AND u.server_id = s.ServerId AND u.lastpulleddate = s.LastPulledDate;
END //

-- Moves the staged summaries and resources (`#DataCollectionSummary_Stg`, `#ResourcesCollected_Stg`, joined by
-- SummaryKey) into the tables; gives the number of resource rows.
DROP PROCEDURE IF EXISTS InsertDataCollectionSummaryAndResourcesCollectedCommand //
CREATE PROCEDURE InsertDataCollectionSummaryAndResourcesCollectedCommand(IN p_ServerName VARCHAR(255), IN p_RequestId INT,
                                                                         IN p_ExecutionStartTime DATETIME(3))
BEGIN
  DECLARE v_key INT;
  DECLARE v_rows INT DEFAULT 0;
  SET v_key = (SELECT MIN(SummaryKey) FROM `#DataCollectionSummary_Stg`);
  WHILE v_key IS NOT NULL DO
    INSERT INTO datacollectionsummary (request_id, servername, accesstype, accesscredentials, accountid, accountalias, region, backupproduct,
                                       collectiontype, insertiontime, collectionstatus, failuremessage, executionstarttime)
    SELECT p_RequestId, p_ServerName, AccessType, AccessCredentials, AccountId, AccountAlias, Region, BackupProduct,
           CollectionType, InsertionTime, CollectionStatus, FailureMessage, p_ExecutionStartTime
    FROM `#DataCollectionSummary_Stg` WHERE SummaryKey = v_key;
    INSERT INTO resourcescollected (datacollectionsummary_id, resourcetype, resourcescollected, collectionstatus, failuremessage)
    SELECT LAST_INSERT_ID(), ResourceType, ResourcesCollected, CollectionStatus, FailureMessage
    FROM `#ResourcesCollected_Stg` WHERE SummaryKey = v_key;
    SET v_rows = v_rows + ROW_COUNT();
    SET v_key = (SELECT MIN(SummaryKey) FROM `#DataCollectionSummary_Stg` WHERE SummaryKey > v_key);
  END WHILE;
  SELECT v_rows;
END //

DELIMITER ;
