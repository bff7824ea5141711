-- A PellaRa catalog (the SQL Server databases PellaRaSql.exe reads) in MariaDB, behind the SQL Server stand-in.
-- Times are the backup server's local times, as the catalog keeps them. The dump's queries name the database both
-- "asdb" (asdb.dbo.asjob) and "ASDB" (the database it logs in to, where it reads ashost and the log table): SQL Server
-- takes both for one database, MariaDB doesn't, so the tables are in asdb and ASDB holds a view of each.
DROP DATABASE IF EXISTS asdb;
DROP DATABASE IF EXISTS ASDB;
CREATE DATABASE asdb;
CREATE DATABASE ASDB;
USE asdb;
CREATE TABLE ashost (id INT, tier INT, majorversion INT, minorversion INT, buildnumber INT);
CREATE TABLE asjob (id INT PRIMARY KEY, no INT, type INT, status INT, starttime DATETIME, endtime DATETIME,
                    comment VARCHAR(255), owner VARCHAR(64), jhostname VARCHAR(64));
CREATE TABLE asjobmap (jobid INT, masterslaveflag INT);
CREATE TABLE astpses (id INT PRIMARY KEY, jobid INT, tapeid INT, status INT, type INT, num INT, method INT,
                      starttime DATETIME, endtime DATETIME, totalkb INT, totalfiles INT, totalmissed INT,
                      sizeOnTapeKB INT, srcpathid INT, srchostid INT);
CREATE TABLE astape (id INT PRIMARY KEY, tapename VARCHAR(64));
CREATE TABLE tbl_wcf_node (id INT PRIMARY KEY, Name VARCHAR(64));
CREATE TABLE aspathnamew_1 (id INT PRIMARY KEY, path VARCHAR(255));
CREATE TABLE ASLOGW (id INT PRIMARY KEY, jobid INT, logtime DATETIME, sessid INT, agenthost VARCHAR(64),
                     msgtextid INT, msgtext VARCHAR(1024), msgtypeid INT, severity INT);

INSERT INTO ashost VALUES (1, 2, 11, 0, 1), (2, 1, 16, 5, 1234);

-- status: 0 active, 1 done, 3 failed; type: 0 backup, 7 restore.
INSERT INTO asjob VALUES
 (100, 10, 0, 1, '2024-02-29 10:00:00', '2024-02-29 11:00:00', 'Weekly Rotation', 'caroot', 'ARCSRV01'),
 (101, 11, 0, 1, '2024-03-01 01:00:00', '2024-03-01 01:30:00', 'Nightly Files', 'caroot', 'ARCSRV01'),
 (102, 12, 0, 3, '2024-03-01 02:00:00', '2024-03-01 02:10:00', 'SQL Agent', 'caroot', 'ARCSRV01'),
 (103, 13, 7, 1, '2024-03-01 03:00:00', '2024-03-01 03:20:00', 'Restore Finance', 'caroot', 'ARCSRV01'),
 (104, 14, 0, 1, '2024-03-01 20:00:00', '2024-03-01 21:00:00', 'Evening Files', 'caroot', 'ARCSRV01'),
 (105, 15, 0, 1, '2024-03-01 04:00:00', '2024-03-01 04:30:00', 'Weekly Rotation [web01]', 'caroot', 'ARCSRV01'),
 (106, 16, 0, 0, '2024-03-01 05:00:00', '2024-03-01 05:00:00', 'Tape Cleaning', 'caroot', 'ARCSRV01'),
 (107, 17, 0, 1, '2024-02-29 22:00:00', '2024-02-29 23:30:00', 'Late Files', 'caroot', 'ARCSRV01');
-- 105 is a child of the rotation job 100.
INSERT INTO asjobmap VALUES (105, 100);

INSERT INTO astape VALUES (7, 'TAPE001'), (8, 'TAPE002');
INSERT INTO tbl_wcf_node VALUES (21, 'fileserv01'), (22, 'web01'), (23, 'sqlhost02');
INSERT INTO aspathnamew_1 VALUES (31, 'C:\\Data'), (32, 'D:\\inetpub'), (33, 'MSSQL\\FINANCE');
-- method: 10 full, 12 incremental, 31 database agent (full).
INSERT INTO astpses VALUES
 (1, 101, 7, 1, 0, 1, 10, '2024-03-01 01:01:00', '2024-03-01 01:29:00', 2048, 120, 0, 2100, 31, 21),
 (2, 102, 8, 3, 0, 1, 31, '2024-03-01 02:01:00', '2024-03-01 02:09:00', 0, 0, 0, 0, 33, 23),
 (3, 105, 8, 1, 0, 1, 12, '2024-03-01 04:01:00', '2024-03-01 04:29:00', 1024, 40, 0, 1100, 32, 22),
 (4, 104, 7, 1, 0, 1, 10, '2024-03-01 20:01:00', '2024-03-01 20:59:00', 4096, 300, 0, 4200, 31, 21),
 (5, 107, 7, 1, 0, 1, 12, '2024-02-29 22:01:00', '2024-02-29 23:29:00', 256, 7, 0, 300, 31, 21);

-- msgtypeid 8 is an error record.
INSERT INTO ASLOGW VALUES
 (1, 101, '2024-03-01 01:01:00', 1, 'fileserv01', 0, 'Global Backup Method: Full.', 1, 0),
 (2, 102, '2024-03-01 02:01:00', 1, 'sqlhost02', 3530, 'E3530 Failed to login to database', 8, 3),
 (3, 103, '2024-03-01 03:05:00', 1, 'finsrv03', 0, 'Target Directory: E:\\Finance', 1, 0),
 (4, 105, '2024-03-01 04:01:00', 1, 'web01', 0, 'W3851 Media is full', 1, 2),
 (5, 106, '2024-03-01 05:00:00', 0, 'ARCSRV01', 0, 'Tape engine is waiting for media', 1, 0),
 (6, 104, '2024-03-01 20:01:00', 1, 'fileserv01', 0, 'Global Backup Method: Full.', 1, 0);

USE ASDB;
CREATE VIEW ashost AS SELECT * FROM asdb.ashost;
CREATE VIEW asjob AS SELECT * FROM asdb.asjob;
CREATE VIEW asjobmap AS SELECT * FROM asdb.asjobmap;
CREATE VIEW astpses AS SELECT * FROM asdb.astpses;
CREATE VIEW astape AS SELECT * FROM asdb.astape;
CREATE VIEW tbl_wcf_node AS SELECT * FROM asdb.tbl_wcf_node;
CREATE VIEW aspathnamew_1 AS SELECT * FROM asdb.aspathnamew_1;
CREATE VIEW ASLOGW AS SELECT * FROM asdb.ASLOGW;
