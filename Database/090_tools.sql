-- Tables and procedures of the small tools.
--
-- SOCKS proxy servers and the rules that route a backup server's traffic through them.
-- Callers: 122_DAL SocksServerDAL, SocksRuleDAL (101_TalbeLix writes the OpenText SOCKS Client settings from
-- them, and imports such a settings file). A rule names its backup server (server_id) or, when imported from
-- a settings file, an address/mask, matched to the server of that name when there is one.
CREATE TABLE socks_proxy_servers (
  socks_proxy_server_id INT AUTO_INCREMENT PRIMARY KEY,
  guid CHAR(36) NOT NULL,
  address VARCHAR(255) NOT NULL,
  description VARCHAR(255) NULL,
  port INT NOT NULL,
  type INT NOT NULL,
  dns_resolution_type INT NOT NULL,
  authentication_type INT NOT NULL,
  username VARCHAR(255) NULL,
  password VARCHAR(1024) NULL,
  kerberos_protection_level INT NOT NULL DEFAULT 0,
  UNIQUE KEY ux_socks_proxy_servers_guid (guid)
);

CREATE TABLE socks_rules (
  rule_id INT AUTO_INCREMENT PRIMARY KEY,
  server_id INT NULL,
  address VARCHAR(255) NULL,
  network TINYINT UNSIGNED NOT NULL DEFAULT 32,
  rule_group_id INT NULL,
  port_range_min INT NOT NULL,
  port_range_max INT NOT NULL
);

CREATE TABLE socks_rule_proxy_servers (
  rule_id INT NOT NULL,
  socks_proxy_server_id INT NOT NULL,
  PRIMARY KEY (rule_id, socks_proxy_server_id)
);

DELIMITER //

CREATE PROCEDURE UmpSelectSocksServerList()
BEGIN
  SELECT socks_proxy_server_id, guid, address, description, port, type, dns_resolution_type, authentication_type,
         username, password, kerberos_protection_level
  FROM socks_proxy_servers ORDER BY socks_proxy_server_id;
END //

-- ServerName: the backup server's name, else the imported address (with its mask unless /32);
-- SocksServerIdsCsv: the rule's proxy servers, in id order.
CREATE PROCEDURE UmpSelectSocksRuleList()
BEGIN
  SELECT r.rule_id, COALESCE(r.server_id, 0) AS server_id,
         COALESCE(s.serverfqname, IF(r.network = 32, r.address, CONCAT(r.address, '/', r.network))) AS ServerName,
         r.rule_group_id, r.port_range_min, r.port_range_max,
         (SELECT GROUP_CONCAT(p.socks_proxy_server_id ORDER BY p.socks_proxy_server_id SEPARATOR ',')
          FROM socks_rule_proxy_servers p WHERE p.rule_id = r.rule_id) AS SocksServerIdsCsv
  FROM socks_rules r LEFT JOIN servers s ON s.server_id = r.server_id
  ORDER BY r.rule_id;
END //

-- An imported server keeps its GUID; importing the same GUID again updates that server.
CREATE PROCEDURE UmpAddImportedSocksServer(IN socks_proxy_server_guid CHAR(36), IN p_address VARCHAR(255),
  IN p_description VARCHAR(255), IN p_port INT, IN p_type INT, IN p_dns_resolution_type INT, IN p_authentication_type INT)
BEGIN
  INSERT INTO socks_proxy_servers (guid, address, description, port, type, dns_resolution_type, authentication_type)
  VALUES (socks_proxy_server_guid, p_address, p_description, p_port, p_type, p_dns_resolution_type, p_authentication_type)
  ON DUPLICATE KEY UPDATE address = p_address, description = p_description, port = p_port, type = p_type,
    dns_resolution_type = p_dns_resolution_type, authentication_type = p_authentication_type;
END //

-- @socks_proxy_server_guids: a table of GUIDs (c1) naming the rule's proxy servers.
CREATE PROCEDURE UmpAddImportedSocksRule(IN p_address VARCHAR(255), IN p_network TINYINT UNSIGNED,
  IN p_port_range_min INT, IN p_port_range_max INT)
BEGIN
  DECLARE v_rule_id INT;
  INSERT INTO socks_rules (server_id, address, network, port_range_min, port_range_max)
  VALUES ((SELECT MIN(server_id) FROM servers WHERE serverfqname = p_address AND serverstatus <> 'delete'),
          p_address, p_network, p_port_range_min, p_port_range_max);
  SET v_rule_id = LAST_INSERT_ID();
  INSERT INTO socks_rule_proxy_servers (rule_id, socks_proxy_server_id)
  SELECT DISTINCT v_rule_id, p.socks_proxy_server_id
  FROM `@socks_proxy_server_guids` g JOIN socks_proxy_servers p ON p.guid = g.c1;
END //

DELIMITER ;
