CREATE DATABASE cmdbsource;
CREATE TABLE cmdbsource.ci (sys_id VARCHAR(32), name VARCHAR(100), short_name VARCHAR(64), owner VARCHAR(64), os VARCHAR(64),
  ip VARCHAR(40), installed DATETIME, backup VARCHAR(8), site VARCHAR(64));
INSERT INTO cmdbsource.ci VALUES
  ('a1f3', 'app01.corp.local', 'app01', 'Ann Lee', 'Windows Server 2022', '10.1.0.21', '2023-06-15 08:30:00', 'Y', 'London'),
  ('b7c2', 'app02.corp.local', 'app02', 'Bob Ray', 'RHEL 9', '10.1.0.22', NULL, 'n', 'Paris'),
  ('a1f3', 'app01-old.corp.local', 'app01', '', '', '', NULL, '', 'London'),
  ('',     'lab01.corp.local', 'lab01', '', '', '', NULL, '', '');
CREATE USER IF NOT EXISTS 'cmdbreader'@'localhost' IDENTIFIED BY 'cmdb-secret';
CREATE USER IF NOT EXISTS 'cmdbreader'@'127.0.0.1' IDENTIFIED BY 'cmdb-secret';
GRANT SELECT ON cmdbsource.* TO 'cmdbreader'@'localhost';
GRANT SELECT ON cmdbsource.* TO 'cmdbreader'@'127.0.0.1';
