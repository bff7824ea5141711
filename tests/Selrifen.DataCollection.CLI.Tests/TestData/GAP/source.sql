CREATE DATABASE gapsource;
CREATE TABLE gapsource.jobs (client VARCHAR(64), target VARCHAR(200), level VARCHAR(32), started DATETIME, grp VARCHAR(64),
  bytes BIGINT, secs INT, message VARCHAR(200), iserror INT);
INSERT INTO gapsource.jobs VALUES
  ('db01', 'master', 'Transaction Log', '2024-03-01 02:00:00', 'SQL', 4096, 12, 'Backup completed', 0),
  ('db02', 'sales', 'Full', '2024-03-01 03:00:00', 'SQL', 8192, 300, 'Backup failed: timed out', 1);
CREATE USER IF NOT EXISTS 'gapreader'@'localhost' IDENTIFIED BY 'gap-secret';
CREATE USER IF NOT EXISTS 'gapreader'@'127.0.0.1' IDENTIFIED BY 'gap-secret';
GRANT SELECT ON gapsource.* TO 'gapreader'@'localhost';
GRANT SELECT ON gapsource.* TO 'gapreader'@'127.0.0.1';
