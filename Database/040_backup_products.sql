-- Backup products (one a collector plugin) and the plugins installed on each data collection server.
-- Callers: 122_DAL BackupProductDAL, ServerDAL, ServerPropertiesDAL, DusDAL.
-- plugin_descriptor: the plugin's XML, whose root's <Capability name="..." value="yes"/> children are the
-- update types it supports; properties_definition: the XML schema of a server's pluginproperties.
CREATE TABLE backupproducts (
  product_id INT NOT NULL PRIMARY KEY,
  productname VARCHAR(255) NOT NULL,
  displayname VARCHAR(255) NULL,
  reportdisplayname VARCHAR(255) NULL,
  vendorname VARCHAR(255) NULL,
  plugin_descriptor LONGTEXT NULL,
  properties_definition LONGTEXT NULL,
  inventory_mapping_available BOOLEAN NOT NULL DEFAULT 0
);

CREATE TABLE zinstalledplugins (
  hostnode_id INT NOT NULL,
  product_id INT NOT NULL,
  PRIMARY KEY (hostnode_id, product_id)
);

DELIMITER //

CREATE PROCEDURE UmpSelectBackupProductById(IN productId INT)
BEGIN
  SELECT product_id, productname, displayname, reportdisplayname, vendorname, plugin_descriptor, properties_definition, inventory_mapping_available
  FROM backupproducts WHERE product_id = productId;
END //

CREATE PROCEDURE UmpSelectBackupProductByServerId(IN serverId INT)
BEGIN
  SELECT p.product_id, p.productname, p.displayname, p.reportdisplayname, p.vendorname, p.plugin_descriptor, p.properties_definition, p.inventory_mapping_available
  FROM servers s JOIN backupproducts p ON p.product_id = s.product_id WHERE s.server_id = serverId;
END //

DELIMITER ;
