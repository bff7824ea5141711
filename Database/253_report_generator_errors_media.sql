-- What the report generator (121 PriveTec over 108 AlvaNix) reads besides 145/184/187: a job's messages with the
-- user error categories applied (zv_error_categorized_jobmessagelog, the history report's drill-down), and the
-- categories applied to the jobs themselves (RecategorizeErrorSets, which the options page runs: 108
-- TBrOptionsDbo.RunSPRecategorizeErrorSets); the targets a job backed up in parts (backuptargetspartial, the drill-down);
-- the media libraries ($MediaLibraries in a custom report's SQL: 108 TBrFlexSql); the zone types under the name 108
-- TBrZoneTypeDbo reads (zonetype, a view over zonetypes, 020). Re-runnable.

-- A job's messages (errors and warnings the backup product logged for it), in order; errorset as the job's bits
-- (108 TBrBackupErrors), proprietaryerrorcode the product's own code, which errorcategories (184) may put in a user
-- category.
CREATE TABLE IF NOT EXISTS jobmessagelog (
  backup_id BIGINT NOT NULL,
  messageordinal INT NOT NULL DEFAULT 0,
  messagedatetime DATETIME(3) NULL,
  messagedatetimelocal DATETIME(3) NULL,
  errorset INT NOT NULL DEFAULT 0,
  errorcount INT NOT NULL DEFAULT 0,
  proprietaryerrorcode VARCHAR(255) NULL,
  messagetext TEXT NULL,
  KEY ix_jobmessagelog_backup (backup_id, messageordinal)
);

-- The names a target backed up in parts (a job's target_id) was backed up under.
CREATE TABLE IF NOT EXISTS backuptargetspartial (
  target_id INT NOT NULL,
  targetname VARCHAR(1024) NOT NULL,
  KEY ix_backuptargetspartial_target (target_id)
);

-- Media libraries as the media servers see them; one library seen by several servers has one preferred id.
CREATE TABLE IF NOT EXISTS medialibrary (
  medialibrary_id INT AUTO_INCREMENT PRIMARY KEY,
  medialibrarypreferred_id INT NULL,
  medialibraryname VARCHAR(255) NOT NULL,
  mediaserver_id INT NULL
);

CREATE OR REPLACE VIEW zonetype AS
  SELECT zonetype_id, zonetypename, zonetypedesc, maxdepth, cardinality, zonetypeimage FROM zonetypes;

-- The U1 to U6 bit (108 TBrBackupErrors.gc_nBackupErrorU1..U6) of the user category a product's error code is put in.
CREATE OR REPLACE VIEW v_errorcategorybits AS
  SELECT product_id, proprietaryerrorcode, 262144 << (errorcategory - 1) AS categorybit
  FROM errorcategories WHERE errorcategory BETWEEN 1 AND 6;

-- A message's error bits with its user category in place of the U bits it had (effectiveerrorset; bits are cleared
-- by subtraction, which keeps the sign of an errorset with the orange bit, 0x80000000).
CREATE OR REPLACE VIEW zv_error_categorized_jobmessagelog AS
  SELECT l.backup_id, l.messageordinal, l.messagedatetime, l.messagedatetimelocal, l.errorset, l.errorcount, l.proprietaryerrorcode,
         l.messagetext,
         l.errorset - (l.errorset & 16515072) + IFNULL((SELECT MAX(c.categorybit) FROM v_errorcategorybits c
                                            WHERE c.product_id = s.product_id AND c.proprietaryerrorcode = l.proprietaryerrorcode), 0) AS effectiveerrorset
  FROM jobmessagelog l
  LEFT JOIN backuplog b ON b.backup_id = l.backup_id
  LEFT JOIN servers s ON s.server_id = b.server_id;

DELIMITER //

-- The user categories applied again to the jobs that have messages: each job's U bits become those of its messages.
DROP PROCEDURE IF EXISTS RecategorizeErrorSets //
CREATE PROCEDURE RecategorizeErrorSets()
  UPDATE backuplog b
  JOIN (SELECT backup_id, BIT_OR(effectiveerrorset & 16515072) AS categories FROM zv_error_categorized_jobmessagelog GROUP BY backup_id) m
    ON m.backup_id = b.backup_id
  SET b.errorset = b.errorset - (b.errorset & 16515072) + m.categories //

DELIMITER ;
