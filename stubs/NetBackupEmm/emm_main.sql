-- Stand-in for NetBackup's EMM database (Sybase SQL Anywhere, vendor-only), which 011_nbuOdbc64Bridge reads
-- over ODBC: database emm_main on MariaDB with the storage-unit tables and columns the bridge's query names,
-- reached through unixODBC's MariaDB driver (odbc-mariadb). Run as root: mariadb < emm_main.sql.
-- Login emm / Emm-1 (read only). Sample rows: a disk storage unit on a media server with one mount point,
-- and a tape storage unit without a media server.
DROP DATABASE IF EXISTS emm_main;
CREATE DATABASE emm_main;
CREATE USER IF NOT EXISTS 'emm'@'localhost' IDENTIFIED BY 'Emm-1';
CREATE USER IF NOT EXISTS 'emm'@'127.0.0.1' IDENTIFIED BY 'Emm-1';
GRANT SELECT ON emm_main.* TO 'emm'@'localhost';
GRANT SELECT ON emm_main.* TO 'emm'@'127.0.0.1';
USE emm_main;

CREATE TABLE emm_machine (MachineKey INT PRIMARY KEY, MachinePrimaryName VARCHAR(255) NOT NULL);
CREATE TABLE emm_storageunit (StorageUnitKey INT PRIMARY KEY, StorageUnitType INT NOT NULL, RobotType INT NOT NULL,
  RobotNumber INT NOT NULL, StorageUnitName VARCHAR(255) NOT NULL, MediaServerKey INT NULL);
CREATE TABLE emm_storageunit_machine (StorageUnitKey INT NOT NULL, MachineKey INT NOT NULL);
CREATE TABLE emm_diskgroup (DiskGroupKey INT PRIMARY KEY, flags INT NOT NULL);
CREATE TABLE emm_diskgroup_storageunit (DiskGroupKey INT NOT NULL, StorageUnitKey INT NOT NULL);
CREATE TABLE emm_diskvolume (DiskVolumeKey INT PRIMARY KEY, DiskGroupKey INT NOT NULL);
CREATE TABLE emm_diskvolumemountpoint (DiskVolumeKey INT NOT NULL, MountPoint VARCHAR(1024) NOT NULL);

INSERT INTO emm_machine VALUES (1, 'media1.example.com');
INSERT INTO emm_storageunit VALUES (10, 0, 0, -1, 'disk-stu-1', NULL), (20, 1, 8, 0, 'tape-stu-1', NULL);
INSERT INTO emm_storageunit_machine VALUES (10, 1);
INSERT INTO emm_diskgroup VALUES (100, 127953);
INSERT INTO emm_diskgroup_storageunit VALUES (100, 10);
INSERT INTO emm_diskvolume VALUES (1000, 100);
INSERT INTO emm_diskvolumemountpoint VALUES (1000, '/backups/pool1');
