-- The backup log: the jobs data collection finds (backuplog) with what they name (levels, job groups, targets and the
-- clients' assets, media), the backup servers' messages, ignore ranges, and the clients' price lists, SLA profiles
-- and owners; the views the report generator reads them through. Where earlier files hold the same thing under
-- another name, one is the table and the other a view over it: backupjobs (070) is backuplog, zone is zones (020),
-- backupclientzone is clientzones (120).
-- Callers: 108 AlvaNix TBrSfHistoryDbo, TBrSfDetailDbo, TBrSfServerMessageDbo, TBrSqlDbo; 122_DAL MemCache;
-- 097 RuleBLL (a rule's saved statement, which 120's applyclientrules_run runs).

-- Price lists, SLA profiles and owners a client (and a client's asset) is given; 0 is the one given none.
CREATE TABLE pricelist (
  pricelist_id INT AUTO_INCREMENT PRIMARY KEY,
  pricelistname VARCHAR(255) NOT NULL,
  pricelistdesc VARCHAR(1024) NULL
);

CREATE TABLE slaprofile (
  slaprofile_id INT AUTO_INCREMENT PRIMARY KEY,
  slaprofilename VARCHAR(255) NOT NULL,
  slaprofiledesc VARCHAR(1024) NULL
);

CREATE TABLE owners (
  owner_id INT AUTO_INCREMENT PRIMARY KEY,
  ownername VARCHAR(255) NOT NULL,
  ownerdesc VARCHAR(1024) NULL
);

SET SESSION sql_mode = CONCAT(@@sql_mode, ',NO_AUTO_VALUE_ON_ZERO');
-- The price list a client without one has is 1, Unassigned, the value the rule wizard (EditRule) gives it.
INSERT INTO pricelist (pricelist_id, pricelistname) VALUES (1, 'Unassigned');
INSERT INTO slaprofile (slaprofile_id, slaprofilename) VALUES (0, 'Unassigned');
INSERT INTO owners (owner_id, ownername) VALUES (0, 'Unassigned');

ALTER TABLE clients MODIFY pricelist_id INT NOT NULL DEFAULT 1, MODIFY slaprofile_id INT NOT NULL DEFAULT 0,
  MODIFY owner_id INT NOT NULL DEFAULT 0, ADD COLUMN nickname VARCHAR(255) NULL, ADD COLUMN contact VARCHAR(255) NULL,
  ADD COLUMN timezone_id INT NULL;

-- Backup levels: the product's own code and name, and the canonical name reports group by (Full, Incremental, ...).
CREATE TABLE levels (
  level_id INT AUTO_INCREMENT PRIMARY KEY,
  proprietarylevelcode VARCHAR(255) NULL,
  proprietarylevelname VARCHAR(255) NULL,
  canonicallevelname VARCHAR(255) NOT NULL
);

-- Job groups (policies, job definitions) and backup targets (what a job backs up: a volume, a database, ...).
CREATE TABLE backupgroups (
  backupgroup_id INT AUTO_INCREMENT PRIMARY KEY,
  groupname VARCHAR(255) NOT NULL
);

CREATE TABLE backuptargets (
  target_id INT AUTO_INCREMENT PRIMARY KEY,
  targetname VARCHAR(1024) NOT NULL
);

-- A client's target as the product tracks it (asset): its name shown, price list, SLA profile, and the date its
-- jobs are ignored until.
CREATE TABLE asset (
  asset_id INT AUTO_INCREMENT PRIMARY KEY,
  client_id INT NOT NULL,
  target_id INT NOT NULL,
  preferredassetname VARCHAR(1024) NULL,
  pricelist_id INT NOT NULL DEFAULT 1,
  slaprofile_id INT NOT NULL DEFAULT 0,
  ignoreuntildatetime DATETIME(3) NULL,
  UNIQUE KEY ux_asset (client_id, target_id)
);

-- One row a job. jobdatetime/groupdatetime (the start of the job's group session) in UTC, ...local in the backup
-- server's time; jobstatus: 1 success, 0.5 partial (warnings), 0 failed; errorset: the job's error bits;
-- insertiontime: when data collection wrote it.
CREATE TABLE backuplog (
  backup_id BIGINT AUTO_INCREMENT PRIMARY KEY,
  server_id INT NOT NULL,
  client_id INT NOT NULL,
  target_id INT NOT NULL,
  level_id INT NOT NULL,
  backuppolicy_id INT NOT NULL DEFAULT 0,
  backupgroup_id INT NULL,
  groupsessionname VARCHAR(255) NULL,
  jobdatetime DATETIME(3) NULL,
  jobdatetimelocal DATETIME(3) NULL,
  groupdatetime DATETIME(3) NULL,
  groupdatetimelocal DATETIME(3) NULL,
  jobdurationseconds INT NULL,
  groupdurationseconds INT NULL,
  bytecount DOUBLE NULL,
  uncertainbytecount DOUBLE NULL,
  filecount BIGINT NULL,
  jobstatus DOUBLE NOT NULL DEFAULT 1,
  errorset INT NOT NULL DEFAULT 0,
  errorcount INT NOT NULL DEFAULT 0,
  propertyset INT NOT NULL DEFAULT 0,
  description VARCHAR(1024) NULL,
  expirationdatetime DATETIME(3) NULL,
  insertiontime DATETIME(3) NOT NULL DEFAULT CURRENT_TIMESTAMP(3),
  KEY ix_backuplog_client (client_id, jobdatetime),
  KEY ix_backuplog_server (server_id, insertiontime)
);

CREATE VIEW backupjobs AS
  SELECT backup_id, server_id, client_id, target_id, level_id, backuppolicy_id, jobdatetimelocal AS joblocaldatetime,
         bytecount, jobdurationseconds, jobstatus, errorset
  FROM backuplog;

-- Media: the media servers and pools jobs wrote to, and which media server (and device) each job used.
CREATE TABLE mediaserver (
  mediaserver_id INT AUTO_INCREMENT PRIMARY KEY,
  mediaservername VARCHAR(255) NOT NULL
);

CREATE TABLE mediapool (
  mediapool_id INT AUTO_INCREMENT PRIMARY KEY,
  mediapoolname VARCHAR(255) NOT NULL
);

CREATE TABLE medialog (
  backup_id BIGINT NOT NULL,
  client_id INT NOT NULL,
  mediaserver_id INT NULL,
  mediadevice_id INT NULL,
  KEY ix_medialog_backup (backup_id)
);

-- The media groups and pools of a client (server_id: the client, as RuleBLL joins it).
CREATE TABLE groupclientpoolinventory (
  server_id INT NOT NULL,
  mediagroup_id INT NULL,
  mediapool_id INT NULL
);

-- A backup server's messages (errors and warnings it logged), in time order (messageordinal within a time).
CREATE TABLE servermessagelog (
  server_id INT NOT NULL,
  messagedatetime DATETIME(3) NOT NULL,
  messagedatetimelocal DATETIME(3) NULL,
  messageordinal INT NOT NULL DEFAULT 0,
  errorset INT NOT NULL DEFAULT 0,
  errorcount INT NOT NULL DEFAULT 0,
  proprietaryerrorcode VARCHAR(255) NULL,
  messagetext TEXT NULL,
  KEY ix_servermessagelog (server_id, messagedatetime)
);

-- Time ranges in which a client's jobs are ignored (backupclientignore: the client, its range, deleted ones kept).
CREATE TABLE zignorerange (
  ignorerange_id INT AUTO_INCREMENT PRIMARY KEY,
  ignorestartdatetime DATETIME(3) NOT NULL,
  ignoreenddatetime DATETIME(3) NOT NULL
);

CREATE TABLE backupclientignore (
  clientignore_id INT AUTO_INCREMENT PRIMARY KEY,
  client_id INT NOT NULL,
  ignorerange_id INT NOT NULL,
  backupstartdatetime DATETIME(3) NOT NULL,
  backupenddatetime DATETIME(3) NOT NULL,
  isdeleted BOOLEAN NOT NULL DEFAULT 0
);

-- The days an asset is expected to be backed up (its SLA profile's assignment): the backup day's bounds and the
-- error bits that count as failures that day.
CREATE TABLE backupassignment (
  asset_id INT NOT NULL,
  assignmentdate DATE NOT NULL,
  backupdaystart DATETIME(3) NOT NULL,
  backupdayend DATETIME(3) NOT NULL,
  errormask INT NOT NULL DEFAULT 0,
  PRIMARY KEY (asset_id, assignmentdate)
);

-- ---- the names the product's SQL reads ----

CREATE VIEW zone AS
  SELECT zone_id, zonename, zonedesc, fqzonename, zonetype_id, zoneparent_id, success_threshold FROM zones;

-- A client's zone in a zone type; the zones rules and users give are the primary ones.
CREATE VIEW backupclientzone AS
  SELECT client_id, zone_id, zonetype_id, rule_id, 'Y' AS primaryzone FROM clientzones;

CREATE VIEW v_clients_all AS
  SELECT c.client_id, c.clientfqname, c.server_id, s.serverfqname FROM clients c JOIN servers s ON s.server_id = c.server_id;

-- Every client with its jobs (a client without jobs once, its job columns NULL): what the history report reads
-- when it shows inactive clients. lastupdateddatetime: when data collection last wrote a job of the server.
CREATE VIEW v_backupclientlog AS
  SELECT c.client_id, c.clientfqname, c.nickname, c.server_id, s.serverfqname, s.timezone_id, s.product_id, p.productname,
         c.owner_id, o.ownername, c.lastjobdatetime, c.lastjobdatetime AS lastactivitydatetime,
         (SELECT MAX(x.insertiontime) FROM backuplog x WHERE x.server_id = c.server_id) AS lastupdateddatetime,
         bl.backup_id, bl.jobdatetime, bl.jobdatetimelocal, bl.groupdatetime, bl.groupdatetimelocal, DATE(bl.jobdatetime) AS assignmentdate,
         bl.jobdurationseconds, bl.groupdurationseconds, bl.level_id, l.canonicallevelname, l.proprietarylevelcode,
         l.proprietarylevelname, bl.bytecount, bl.uncertainbytecount, bl.filecount, bl.errorset, bl.errorcount, bl.propertyset,
         bl.backupgroup_id, g.groupname, bl.groupsessionname, bl.description, bl.expirationdatetime, bl.target_id, t.targetname,
         a.asset_id, IFNULL(a.preferredassetname, t.targetname) AS preferredassetname, a.ignoreuntildatetime,
         (SELECT MAX(i.clientignore_id) FROM backupclientignore i WHERE i.client_id = c.client_id AND i.isdeleted = 0
            AND i.backupstartdatetime <= bl.jobdatetime AND bl.jobdatetime < i.backupenddatetime) AS clientignore_id
  FROM clients c
  JOIN servers s ON s.server_id = c.server_id
  LEFT JOIN backupproducts p ON p.product_id = s.product_id
  LEFT JOIN owners o ON o.owner_id = c.owner_id
  LEFT JOIN backuplog bl ON bl.client_id = c.client_id
  LEFT JOIN levels l ON l.level_id = bl.level_id
  LEFT JOIN backupgroups g ON g.backupgroup_id = bl.backupgroup_id
  LEFT JOIN backuptargets t ON t.target_id = bl.target_id
  LEFT JOIN asset a ON a.client_id = bl.client_id AND a.target_id = bl.target_id;

-- Every job with its server, client, level, group, target and asset.
CREATE VIEW v_backuplogall AS
  SELECT * FROM v_backupclientlog WHERE backup_id IS NOT NULL;

-- Each asset's backup days with its client, server and SLA profile.
CREATE VIEW v_backupassignmentall AS
  SELECT ba.asset_id, ba.assignmentdate, ba.backupdaystart, ba.backupdayend, ba.errormask, a.preferredassetname,
         a.client_id, c.clientfqname, c.nickname, c.server_id, s.serverfqname, s.timezone_id AS servertimezone_id, s.product_id,
         p.productname, c.owner_id, o.ownername, sp.slaprofilename,
         (SELECT MAX(x.insertiontime) FROM backuplog x WHERE x.server_id = c.server_id) AS lastupdateddatetime
  FROM backupassignment ba
  JOIN asset a ON a.asset_id = ba.asset_id
  JOIN clients c ON c.client_id = a.client_id
  JOIN servers s ON s.server_id = c.server_id
  LEFT JOIN backupproducts p ON p.product_id = s.product_id
  LEFT JOIN owners o ON o.owner_id = c.owner_id
  LEFT JOIN slaprofile sp ON sp.slaprofile_id = a.slaprofile_id;
