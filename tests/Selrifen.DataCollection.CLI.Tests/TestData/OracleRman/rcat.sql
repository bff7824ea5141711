-- The RMAN recovery catalog views the plugin reads (as tables under their Oracle names; NUMBER columns as
-- DECIMAL), with the runs of one catalogued database ORCL and its pluggable database SALES. Times are the
-- catalog's clock.
CREATE TABLE RC_DATABASE (DB_KEY DECIMAL(20), DBID DECIMAL(20), NAME VARCHAR(8));
CREATE TABLE RC_RMAN_STATUS (DB_KEY DECIMAL(20), DB_NAME VARCHAR(8), RSR_KEY DECIMAL(20), SESSION_KEY DECIMAL(20),
    ROW_TYPE VARCHAR(19), OPERATION VARCHAR(33), STATUS VARCHAR(23), OBJECT_TYPE VARCHAR(13), OUTPUT_DEVICE_TYPE VARCHAR(17),
    START_TIME DATETIME, END_TIME DATETIME, INPUT_BYTES DECIMAL(20), OUTPUT_BYTES DECIMAL(20));
CREATE TABLE RC_RMAN_BACKUP_JOB_DETAILS (SESSION_KEY DECIMAL(20), START_TIME DATETIME, END_TIME DATETIME);
CREATE TABLE RC_BACKUP_SET (BS_KEY DECIMAL(20), PDB_KEY DECIMAL(20));
CREATE TABLE RC_BACKUP_SET_DETAILS (BS_KEY DECIMAL(20), DB_NAME VARCHAR(8), SESSION_KEY DECIMAL(20), KEEP_UNTIL DATETIME, INCREMENTAL_LEVEL DECIMAL(20));
CREATE TABLE RC_PDBS (PDB_KEY DECIMAL(20), NAME VARCHAR(128), DBID DECIMAL(20));
CREATE TABLE RC_RMAN_OUTPUT (DB_KEY DECIMAL(20), RSR_KEY DECIMAL(20), STAMP DECIMAL(20), RECID DECIMAL(20), OUTPUT VARCHAR(130));

INSERT INTO RC_DATABASE VALUES (1, 1234567890, 'ORCL');
INSERT INTO RC_PDBS VALUES (10, 'PDB$SEED', 111), (11, 'SALES', 2222222222);

INSERT INTO RC_RMAN_BACKUP_JOB_DETAILS VALUES
  (100, '2024-03-01 01:00:00', '2024-03-01 01:30:00'),
  (101, '2024-03-01 06:00:00', '2024-03-01 06:10:00'),
  (102, '2024-03-01 22:00:00', NULL),
  (99,  '2024-02-28 01:00:00', '2024-02-28 01:30:00');

INSERT INTO RC_RMAN_STATUS VALUES
  -- a level 0 backup of the container's files to disk, with a SESSION row the plugin doesn't read
  (1, 'ORCL', 1001, 100, 'COMMAND', 'BACKUP', 'COMPLETED', 'DB INCR', 'DISK', '2024-03-01 01:00:00', '2024-03-01 01:30:00', 10737418240, 2147483648),
  (1, 'ORCL', 1000, 100, 'SESSION', 'RMAN', 'COMPLETED', NULL, NULL, '2024-03-01 01:00:00', '2024-03-01 01:30:00', NULL, NULL),
  -- an archive log backup to tape that failed
  (1, 'ORCL', 1011, 101, 'COMMAND', 'BACKUP', 'FAILED', 'ARCHIVELOG', 'SBT_TAPE', '2024-03-01 06:00:00', '2024-03-01 06:10:00', 52428800, NULL),
  -- still running
  (1, 'ORCL', 1021, 102, 'COMMAND', 'BACKUP', 'RUNNING', 'DB FULL', 'DISK', '2024-03-01 22:00:00', NULL, 1073741824, NULL),
  -- the day before the window
  (1, 'ORCL', 991, 99, 'COMMAND', 'BACKUP', 'COMPLETED', 'DB FULL', 'DISK', '2024-02-28 01:00:00', '2024-02-28 01:30:00', 1000, 1000);

INSERT INTO RC_BACKUP_SET VALUES (500, 10), (501, 11), (502, 11);
INSERT INTO RC_BACKUP_SET_DETAILS VALUES
  (500, 'ORCL', 100, '2024-03-08 01:30:00', 0),
  (501, 'ORCL', 100, '2024-03-08 01:30:00', 0),
  (502, 'ORCL', 100, '2024-03-15 01:30:00', 0);

INSERT INTO RC_RMAN_OUTPUT VALUES
  (1, 1001, 1, 1, 'Starting backup at 01-MAR-24'),
  (1, 1001, 1, 2, 'channel ORA_DISK_1: starting incremental level 0 datafile backup set'),
  (1, 1001, 1, 3, 'input datafile file number=00001 name=/u01/oradata/ORCL/system01.dbf'),
  (1, 1001, 1, 4, 'input datafile file number=00003 name=/u01/oradata/ORCL/sysaux01.dbf'),
  (1, 1001, 1, 5, 'including current control file in backup set'),
  (1, 1001, 1, 6, 'channel ORA_DISK_1: backup set complete, elapsed time: 00:29:50'),
  (1, 1001, 1, 7, 'Finished backup at 01-MAR-24'),
  (1, 1011, 2, 1, 'Starting backup at 01-MAR-24'),
  (1, 1011, 2, 2, 'archived log thread=1 sequence=42 RECID=40 STAMP=1162540800'),
  (1, 1011, 2, 3, 'RMAN-03009: failure of backup command on ORA_SBT_TAPE_1 channel at 03/01/2024 06:09:00'),
  (1, 1011, 2, 4, 'ORA-19511: non RMAN, but media manager or vendor specific failure'),
  (1, 1011, 2, 5, 'RMAN-00571: ==========================================================='),
  (1, 1011, 2, 6, 'Finished backup at 01-MAR-24'),
  (1, 1011, 2, 7, 'RMAN-06820: warning: failed to archive current log at primary database'),
  (1, 1021, 3, 1, 'Starting backup at 01-MAR-24');
