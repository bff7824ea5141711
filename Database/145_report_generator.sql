-- Tables of the report generator (121_PriveTec over 108_AlvaNix): the custom reports it
-- generates, their stored query criteria, the shared (web) report iterations and their saved output.
-- Re-runnable: mariadb Selrifen_<name> < Database/145_report_generator.sql
--
-- zcustomreports: one row per custom report. TBrCustomReportDbo reads reportstartdatetime,
-- reportenddatetime and one column per TBrCustomReportAttribute member (the member's name); flags
-- (..yesno) hold 1/0; exporttype is a TExportType name (disabled, html, csv, image) and reporttype a
-- TBrReportCode number (20: custom tabular report over usersql).
DROP TABLE IF EXISTS zcustomreports;
CREATE TABLE zcustomreports (
  report_id INT AUTO_INCREMENT PRIMARY KEY,
  reportstartdatetime DATETIME(3) NOT NULL,
  reportenddatetime DATETIME(3) NOT NULL,
  reportname VARCHAR(255) NOT NULL,
  reporttype INT NOT NULL,
  reportdesc VARCHAR(1024) NULL,
  daterangetype VARCHAR(30) NULL,
  exporttype VARCHAR(30) NULL,
  reportlocation VARCHAR(1024) NULL,
  notifyaddress VARCHAR(1024) NULL,
  notifysubject VARCHAR(1024) NULL,
  notifyurlyesno TINYINT NULL,
  notifyyesno TINYINT NULL,
  schedule_id INT NULL,
  timezone_id INT NULL,
  scheduledyesno TINYINT NULL,
  priority INT NULL,
  usersqlyesnoflag TINYINT NULL,
  usersql LONGTEXT NULL,
  reportqualifiertype_id INT NULL,
  notifymessage LONGTEXT NULL,
  criteriadesc VARCHAR(1024) NULL,
  querycriteriaset_id INT NULL,
  emailreportcontenttype INT NULL,
  emailreportzipyesno TINYINT NULL,
  jobtypekeyword VARCHAR(255) NULL,
  descending VARCHAR(30) NULL,
  UNIQUE KEY ux_zcustomreports_reportname (reportname)
);

-- zquerycriteria: the criteria of a report (TBrQueryCriteriaDbo), one row per criterion.
DROP TABLE IF EXISTS zquerycriteria;
CREATE TABLE zquerycriteria (
  querycriteria_id INT AUTO_INCREMENT PRIMARY KEY,
  querycriteriaset_id INT NOT NULL,
  criterianame VARCHAR(255) NOT NULL,
  criteriaqualifier VARCHAR(255) NULL,
  criteriavalue LONGTEXT NULL,
  KEY ix_zquerycriteria_set (querycriteriaset_id)
);

-- zsharedreport: the web ("shared") iterations of a custom report (TBrSharedReportDbo): the web user
-- (zwebusers) it was made for, its range, when it was last viewed (only iterations viewed within
-- RetentionQualifiedIterationDays are regenerated) and last generated, and the request (zrequests)
-- its generation clears.
DROP TABLE IF EXISTS zsharedreport;
CREATE TABLE zsharedreport (
  sharedreport_id INT AUTO_INCREMENT PRIMARY KEY,
  report_id INT NOT NULL,
  user_id INT NULL,
  request_id INT NULL,
  reportstartdatetime DATETIME(3) NULL,
  reportenddatetime DATETIME(3) NULL,
  daterangetype VARCHAR(30) NULL,
  description VARCHAR(1024) NULL,
  lastaccessdatetime DATETIME(3) NULL,
  lastgendatetime DATETIME(3) NULL,
  KEY ix_zsharedreport_report (report_id)
);

-- zsharedreportparam: criteria an iteration overrides (paramvalue: "name=value" text).
DROP TABLE IF EXISTS zsharedreportparam;
CREATE TABLE zsharedreportparam (
  sharedreportparam_id INT AUTO_INCREMENT PRIMARY KEY,
  sharedreport_id INT NOT NULL,
  paramvalue LONGTEXT NULL,
  KEY ix_zsharedreportparam_shared (sharedreport_id)
);

-- zreportoutputtext / zreportoutputimage: an iteration's generated pages (TBrReportOutputDbo), by
-- index; text pages by file type (html, csv).
DROP TABLE IF EXISTS zreportoutputtext;
CREATE TABLE zreportoutputtext (
  reportoutputtext_id INT AUTO_INCREMENT PRIMARY KEY,
  sharedreport_id INT NOT NULL,
  reporttextindex INT NOT NULL,
  reporttext LONGTEXT NULL,
  filetype VARCHAR(30) NOT NULL,
  KEY ix_zreportoutputtext_shared (sharedreport_id, reporttextindex)
);

DROP TABLE IF EXISTS zreportoutputimage;
CREATE TABLE zreportoutputimage (
  reportoutputimage_id INT AUTO_INCREMENT PRIMARY KEY,
  sharedreport_id INT NOT NULL,
  reportimageindex INT NOT NULL,
  reportimage LONGBLOB NULL,
  KEY ix_zreportoutputimage_shared (sharedreport_id, reportimageindex)
);

-- The report engine's own time zone ids: 200 is the backup server's local time (TBcTimeZones takes
-- it as the default zone; its name must differ from id 0's).
INSERT IGNORE INTO ztimezone (timezone_id, timezonename, zoneinfoname, timezonedotnetname, standardbias, daylightbias) VALUES
  (200, 'Backup Server Local Time', 'Backup Server Local Time', 'Backup Server Local Time', 0, 0);
