-- msdb of a SQL Server (052 MSSQLNative) as MariaDB tables for the SQL Server stand-in: backup sets, media, files,
-- restores, the error log xp_readerrorlog reads, and SERVERPROPERTY; beside it master, model, tempdb, Sales and HR, the
-- databases sys.databases lists to the collector. The collector logs in as collector / sql-secret.
DROP DATABASE IF EXISTS msdb;
CREATE DATABASE msdb;
USE msdb;
CREATE TABLE backupset (backup_set_id INT PRIMARY KEY, name VARCHAR(128), server_name VARCHAR(128), backup_start_date DATETIME,
  backup_finish_date DATETIME, expiration_date DATETIME, backup_size DECIMAL(20,0), compressed_backup_size DECIMAL(20,0),
  database_name VARCHAR(128), user_name VARCHAR(128), `type` CHAR(1), media_set_id INT, database_version INT);
CREATE TABLE backupmediafamily (media_set_id INT, family_sequence_number TINYINT, device_type TINYINT, physical_device_name VARCHAR(260));
CREATE TABLE backupfile (backup_set_id INT, physical_name VARCHAR(260), file_size DECIMAL(20,0), backup_size DECIMAL(20,0), file_type CHAR(1), file_guid VARCHAR(36));
CREATE TABLE restorehistory (restore_history_id INT PRIMARY KEY, restore_date DATETIME, backup_set_id INT, restore_type CHAR(1), stop_at DATETIME, destination_database_name VARCHAR(128));
CREATE TABLE errorlog (LogDate DATETIME, ProcessInfo VARCHAR(64), Text VARCHAR(2000));
CREATE FUNCTION SERVERPROPERTY(property VARCHAR(128)) RETURNS VARCHAR(128) DETERMINISTIC
  RETURN CASE property WHEN 'ProductVersion' THEN '15.0.4138.2' WHEN 'ServerName' THEN 'SQL01' END;
CREATE PROCEDURE xp_readerrorlog(ArchiveID INT, LogType INT, Filter1Text VARCHAR(255), Filter2Text VARCHAR(255), FromDate DATETIME, ToDate DATETIME, SortOrder VARCHAR(4))
  SELECT LogDate, ProcessInfo, Text FROM errorlog
  WHERE Text LIKE CONCAT('%', Filter1Text, '%') AND Text LIKE CONCAT('%', IFNULL(Filter2Text, ''), '%') AND LogDate BETWEEN FromDate AND ToDate
  ORDER BY LogDate;
INSERT INTO backupset VALUES
 (1, 'Sales-Full', 'SQL01', '2024-03-01 01:00:00', '2024-03-01 01:10:00', NULL, 2147483648, 1073741824, 'Sales', 'sa', 'D', 11, 904),
 (2, 'Sales-Log', 'SQL01', '2024-03-01 06:00:00', '2024-03-01 06:01:00', NULL, 52428800, 20971520, 'Sales', 'sa', 'L', 12, 904),
 (3, 'HR-Diff', 'SQL01', '2024-03-01 02:00:00', '2024-03-01 02:05:00', '2024-03-15 02:05:00', 104857600, 52428800, 'HR', 'sa', 'I', 13, 904),
 (4, 'Old-Full', 'SQL01', '2024-02-20 01:00:00', '2024-02-20 01:10:00', NULL, 1073741824, 1073741824, 'Sales', 'sa', 'D', 14, 904),
 (5, 'Other-Full', 'SQL02', '2024-03-01 03:00:00', '2024-03-01 03:10:00', NULL, 1073741824, 1073741824, 'Sales', 'sa', 'D', 15, 904);
INSERT INTO backupmediafamily VALUES (11, 1, 2, 'D:\\Backup\\Sales_full.bak'), (12, 1, 2, 'D:\\Backup\\Sales_log.trn'),
 (13, 1, 2, 'D:\\Backup\\HR_diff.bak'), (14, 1, 2, 'D:\\Backup\\Sales_old.bak'), (15, 1, 2, 'D:\\Backup\\Other.bak');
INSERT INTO backupfile VALUES (1, 'D:\\Data\\Sales.mdf', 2147483648, 2000000000, 'D', 'a1'), (1, 'L:\\Log\\Sales_log.ldf', 536870912, 10000000, 'L', 'a2'),
 (3, 'D:\\Data\\HR.mdf', 1073741824, 104857600, 'D', 'b1');
INSERT INTO restorehistory VALUES (1, '2024-03-01 12:00:00', 3, 'D', NULL, 'HR_copy');
INSERT INTO errorlog VALUES
 ('2024-03-01 04:00:00', 'spid55', 'BACKUP failed to complete the command BACKUP DATABASE Inventory. Check the backup application log for detailed messages.'),
 ('2024-03-01 05:00:00', 'Backup', 'Log was backed up. Database: Sales');
DROP USER IF EXISTS 'collector'@'localhost'; DROP USER IF EXISTS 'collector'@'127.0.0.1';
CREATE USER 'collector'@'localhost' IDENTIFIED BY 'sql-secret';
CREATE USER 'collector'@'127.0.0.1' IDENTIFIED BY 'sql-secret';
GRANT SELECT, EXECUTE ON msdb.* TO 'collector'@'localhost';
GRANT SELECT, EXECUTE ON msdb.* TO 'collector'@'127.0.0.1';
CREATE DATABASE IF NOT EXISTS master; CREATE DATABASE IF NOT EXISTS model; CREATE DATABASE IF NOT EXISTS tempdb; CREATE DATABASE IF NOT EXISTS Sales; CREATE DATABASE IF NOT EXISTS HR;
GRANT SELECT ON master.* TO 'collector'@'localhost'; GRANT SELECT ON master.* TO 'collector'@'127.0.0.1';
GRANT SELECT ON model.* TO 'collector'@'localhost'; GRANT SELECT ON model.* TO 'collector'@'127.0.0.1';
GRANT SELECT ON tempdb.* TO 'collector'@'localhost'; GRANT SELECT ON tempdb.* TO 'collector'@'127.0.0.1';
GRANT SELECT ON Sales.* TO 'collector'@'localhost'; GRANT SELECT ON Sales.* TO 'collector'@'127.0.0.1';
GRANT SELECT ON HR.* TO 'collector'@'localhost'; GRANT SELECT ON HR.* TO 'collector'@'127.0.0.1';
