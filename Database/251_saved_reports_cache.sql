-- Saved reports renamed, made defaults and looked up by type, name and base type; the report types and base types
-- around them; the cache of saved reports' exports (the Java report viewer's, Obladex: zparams ObladexCachePath holds
-- the files, ObladexCacheRetentionDays, default 32, how long they count); what a report's cache procedure
-- (reportcacheinterface) leaves for a run (groups, annotations, SLA impacts); the criteria report runs were made with;
-- paged reports over a view. Re-runnable. Callers: 122_DAL SavedReportDAL, ReportDAL, CachedReportDAL,
-- SavedReportCriteriaDAL, TimeZoneDAL (097 SavedReportBLL, ReportBLL, ReportExecutionDataBLL, MaxBiasDAL).

-- A saved report's cached export (cache_filename, under ObladexCachePath), as the export that made it added it.
CREATE TABLE IF NOT EXISTS zrfx_savedreportcache (
  savedreportcache_id INT AUTO_INCREMENT PRIMARY KEY,
  savedreport_id INT NOT NULL,
  cache_filename VARCHAR(1024) NOT NULL,
  cache_dateutc DATETIME(3) NOT NULL DEFAULT UTC_TIMESTAMP(3),
  KEY ix_zrfx_savedreportcache_report (savedreport_id)
);

-- What a report's cache procedure (reportcacheinterface) keeps of a run, under the run's CacheGuid criterion: a row a
-- group of its rows, an annotation on them or an SLA profile they fall under.
CREATE TABLE IF NOT EXISTS zrfx_reportcache (
  cache_guid CHAR(36) NOT NULL,
  groupname VARCHAR(255) NULL,
  annotation_id INT NULL,
  slaimpact VARCHAR(255) NULL,
  KEY ix_zrfx_reportcache_guid (cache_guid)
);

DELIMITER //

-- ---- saved reports ----

-- errorcode: 0 renamed, 7 no such report, 3 not the caller's (only its owner renames it), 5 the owner has a report of
-- that name for that report type.
DROP PROCEDURE IF EXISTS UmpRenameReport //
CREATE PROCEDURE UmpRenameReport(IN p_savedreport_id INT, IN p_savedreport_name VARCHAR(255), IN p_savedreport_description VARCHAR(4000),
                                 IN p_user_sid_save VARCHAR(255), OUT errorcode INT)
BEGIN
  DECLARE v_user_id INT DEFAULT (SELECT user_id FROM zrfx_savedreport WHERE savedreport_id = p_savedreport_id);
  DECLARE v_type INT DEFAULT (SELECT reportderivedtype_id FROM zrfx_savedreport WHERE savedreport_id = p_savedreport_id);
  IF v_type IS NULL THEN
    SET errorcode = 7;
  ELSEIF NOT EXISTS (SELECT 1 FROM zwebusers WHERE user_id = v_user_id AND sid = p_user_sid_save) THEN
    SET errorcode = 3;
  ELSEIF EXISTS (SELECT 1 FROM zrfx_savedreport WHERE reportderivedtype_id = v_type AND user_id <=> v_user_id
                 AND savedreport_name = p_savedreport_name AND savedreport_id <> p_savedreport_id) THEN
    SET errorcode = 5;
  ELSE
    UPDATE zrfx_savedreport SET savedreport_name = p_savedreport_name, savedreport_description = p_savedreport_description,
           datereportupdated = CURRENT_TIMESTAMP(3)
    WHERE savedreport_id = p_savedreport_id;
    SET errorcode = 0;
  END IF;
END //

-- The report becomes the default of its report type: for everyone (global_default), or for the caller among the
-- caller's own reports (UmpGetDefaultSavedReportByTypeGUID reads them back, the caller's own first).
DROP PROCEDURE IF EXISTS UmpSetSavedReportAsDefault //
CREATE PROCEDURE UmpSetSavedReportAsDefault(IN p_savedreport_id INT, IN p_user_sid VARCHAR(255), IN p_global_default BOOLEAN)
BEGIN
  DECLARE v_type INT DEFAULT (SELECT reportderivedtype_id FROM zrfx_savedreport WHERE savedreport_id = p_savedreport_id);
  IF p_global_default THEN
    UPDATE zrfx_savedreport SET is_global_default = (savedreport_id = p_savedreport_id)
    WHERE reportderivedtype_id = v_type AND is_template = 0;
  ELSE
    UPDATE zrfx_savedreport SET is_private_default = (savedreport_id = p_savedreport_id)
    WHERE reportderivedtype_id = v_type AND is_template = 0 AND user_id <=> (SELECT user_id FROM zwebusers WHERE sid = p_user_sid);
  END IF;
END //

-- Saves a report template (is_template 1) as UmpSaveReport (110) saves a report: added, or updated by its id.
DROP PROCEDURE IF EXISTS UmpSaveTemplate //
CREATE PROCEDURE UmpSaveTemplate(IN p_reportderivedtype_id INT, IN p_savedreport_name VARCHAR(255), IN p_savedreport_xml LONGTEXT,
                                 IN p_savedreport_guid CHAR(36), IN p_is_hidden BOOLEAN, IN p_access_settings INT, IN p_role VARCHAR(255),
                                 IN p_user_sid VARCHAR(255), IN p_is_newtemplate BOOLEAN, INOUT p_savedreport_id INT,
                                 OUT p_commandobject_id INT, OUT errorcode INT)
  CALL UmpSaveReport(p_reportderivedtype_id, p_savedreport_name, p_savedreport_xml, p_savedreport_guid, p_is_hidden, p_access_settings, p_role,
                     p_user_sid, IFNULL(p_is_newtemplate, 1), NULL, 0, 0, p_savedreport_id, p_commandobject_id, errorcode) //

DROP PROCEDURE IF EXISTS UmpGetSavedReportsByType //
CREATE PROCEDURE UmpGetSavedReportsByType(IN p_reportderivedtype_id INT, IN p_role VARCHAR(255), IN p_user_sid VARCHAR(255))
  SELECT * FROM v_zrfx_savedreport
  WHERE reportderivedtype_id = p_reportderivedtype_id AND is_template = 0 AND SavedReportVisible(owner_sid, access_settings, p_user_sid, p_role)
  ORDER BY savedreport_name //

-- The saved report of a report type the caller sees that was saved last.
DROP PROCEDURE IF EXISTS UmpGetLastSavedReportByTypeGUID //
CREATE PROCEDURE UmpGetLastSavedReportByTypeGUID(IN p_reportderivedtype_guid CHAR(36), IN p_role VARCHAR(255), IN p_user_sid VARCHAR(255))
  SELECT * FROM v_zrfx_savedreport
  WHERE reportderivedtype_guid = p_reportderivedtype_guid AND is_template = 0 AND SavedReportVisible(owner_sid, access_settings, p_user_sid, p_role)
  ORDER BY datereportupdated DESC, savedreport_id DESC LIMIT 1 //

-- The saved reports of custom report types (their base type is the custom one, whose reports are tables of rows).
DROP PROCEDURE IF EXISTS UmpGetAllCustomTabularSavedReports //
CREATE PROCEDURE UmpGetAllCustomTabularSavedReports(IN p_role VARCHAR(255), IN p_user_sid VARCHAR(255), IN p_is_admin BOOLEAN)
  SELECT r.* FROM v_zrfx_savedreport r
  JOIN zrfx_reportderivedtype d ON d.reportderivedtype_id = r.reportderivedtype_id
  JOIN zrfx_reportbasetype b ON b.reportbasetype_id = d.reportbasetype_id AND b.reportbasetype_guid = '70990690-3b50-478e-af4c-dd7e5e390e3b'
  WHERE r.is_template = 0 AND (p_is_admin OR SavedReportVisible(r.owner_sid, r.access_settings, p_user_sid, p_role))
  ORDER BY r.savedreport_name //

-- A saved report of a report type by its name, the caller's own first.
DROP PROCEDURE IF EXISTS UmpGetSavedReportByName //
CREATE PROCEDURE UmpGetSavedReportByName(IN p_savedreport_name VARCHAR(255), IN p_derivedreport_id INT, IN p_role VARCHAR(255), IN p_user_sid VARCHAR(255))
  SELECT * FROM v_zrfx_savedreport
  WHERE savedreport_name = p_savedreport_name AND reportderivedtype_id = p_derivedreport_id
    AND SavedReportVisible(owner_sid, access_settings, p_user_sid, p_role)
  ORDER BY owner_sid <=> p_user_sid DESC, savedreport_id LIMIT 1 //

-- The first and last time a saved report was updated (none saved: both stay as sent).
DROP PROCEDURE IF EXISTS UmpGetReportUpdatedDateRangeForSavedReports //
CREATE PROCEDURE UmpGetReportUpdatedDateRangeForSavedReports(INOUT p_fromDate DATETIME(3), INOUT p_toDate DATETIME(3))
  SELECT IFNULL(MIN(datereportupdated), p_fromDate), IFNULL(MAX(datereportupdated), p_toDate) INTO p_fromDate, p_toDate FROM zrfx_savedreport //

-- ---- report types ----

-- A row when the report's rows are a table: its base type is a tabular one or the custom one.
DROP PROCEDURE IF EXISTS CheckIfReportIsTabularType //
CREATE PROCEDURE CheckIfReportIsTabularType(IN p_reportGuid CHAR(36))
  SELECT d.reportderivedtype_id FROM zrfx_reportderivedtype d JOIN zrfx_reportbasetype b ON b.reportbasetype_id = d.reportbasetype_id
  WHERE d.reportderivedtype_guid = p_reportGuid
    AND (b.reportbasetype_name LIKE '%Tabular%' OR b.reportbasetype_guid = '70990690-3b50-478e-af4c-dd7e5e390e3b') //

DROP PROCEDURE IF EXISTS UmpGetBaseTypeIdByDerivedType //
CREATE PROCEDURE UmpGetBaseTypeIdByDerivedType(IN p_reportderivedtype_id INT, OUT p_reportbasetype_id INT)
  SET p_reportbasetype_id = IFNULL((SELECT reportbasetype_id FROM zrfx_reportderivedtype WHERE reportderivedtype_id = p_reportderivedtype_id), 0) //

DROP PROCEDURE IF EXISTS UmpSelectReportDerivedTypesByReportBaseTypeId //
CREATE PROCEDURE UmpSelectReportDerivedTypesByReportBaseTypeId(IN p_reportbasetype_id INT)
  SELECT reportderivedtype_id, reportderivedtype_guid, reportdisplaytype, reportbasetype_id, reportinterface, reportinterface_metadata_xml,
         shared_metadata_xml, fullview_metadata_xml, dashview_metadata_xml, relations_metadata_xml, reportcacheinterface
  FROM zrfx_reportderivedtype WHERE reportbasetype_id = p_reportbasetype_id ORDER BY reportdisplaytype //

-- ---- the cache of saved reports' exports ----

DROP FUNCTION IF EXISTS ObladexCacheRetentionDays //
CREATE FUNCTION ObladexCacheRetentionDays() RETURNS INT READS SQL DATA
RETURN IFNULL((SELECT CAST(paramvalue AS SIGNED) FROM zparams WHERE paramname = 'ObladexCacheRetentionDays' AND hostnode_id IS NULL
               AND paramvalue REGEXP '^[0-9]+$' ORDER BY zparam_id LIMIT 1), 32) //

DROP PROCEDURE IF EXISTS UmpAddSavedReportCacheEntry //
CREATE PROCEDURE UmpAddSavedReportCacheEntry(IN p_savedreport_id INT, IN p_cachelocation VARCHAR(1024))
  INSERT INTO zrfx_savedreportcache (savedreport_id, cache_filename) VALUES (p_savedreport_id, p_cachelocation) //

-- Drops the entries older than the retention and those of saved reports no longer there.
DROP PROCEDURE IF EXISTS UmpPruneSavedReportCacheEntries //
CREATE PROCEDURE UmpPruneSavedReportCacheEntries()
  DELETE FROM zrfx_savedreportcache
  WHERE cache_dateutc < UTC_TIMESTAMP(3) - INTERVAL ObladexCacheRetentionDays() DAY
     OR savedreport_id NOT IN (SELECT savedreport_id FROM zrfx_savedreport) //

-- A saved report's cached exports still within the retention, newest first, with their place under ObladexCachePath.
DROP PROCEDURE IF EXISTS UmpGetCachedReportInstances //
CREATE PROCEDURE UmpGetCachedReportInstances(IN p_savedreport_id INT)
  SELECT c.savedreport_id, d.reportderivedtype_guid, c.cache_dateutc, c.cache_filename,
         CONCAT(IFNULL((SELECT paramvalue FROM zparams WHERE paramname = 'ObladexCachePath' AND hostnode_id IS NULL ORDER BY zparam_id LIMIT 1), ''),
                '\\', c.cache_filename) AS cache_fullpath
  FROM zrfx_savedreportcache c JOIN zrfx_savedreport r ON r.savedreport_id = c.savedreport_id
  JOIN zrfx_reportderivedtype d ON d.reportderivedtype_id = r.reportderivedtype_id
  WHERE c.savedreport_id = p_savedreport_id AND c.cache_dateutc >= UTC_TIMESTAMP(3) - INTERVAL ObladexCacheRetentionDays() DAY
  ORDER BY c.cache_dateutc DESC, c.savedreportcache_id DESC //

-- ---- what a report's cache procedure left for a run ----

DROP PROCEDURE IF EXISTS UmpGetCachedReportGroups //
CREATE PROCEDURE UmpGetCachedReportGroups()
  SELECT DISTINCT groupname FROM zrfx_reportcache
  WHERE groupname IS NOT NULL AND cache_guid IN (SELECT value_string FROM `#criteria` WHERE criterianame = 'CacheGuid')
  ORDER BY groupname //

DROP PROCEDURE IF EXISTS UmpGetCachedReportAnnotations //
CREATE PROCEDURE UmpGetCachedReportAnnotations(IN p_cache_guid CHAR(36))
  SELECT DISTINCT annotation_id FROM zrfx_reportcache WHERE cache_guid = p_cache_guid AND annotation_id IS NOT NULL ORDER BY annotation_id //

DROP PROCEDURE IF EXISTS UmpGetCachedReportSlaImpacts //
CREATE PROCEDURE UmpGetCachedReportSlaImpacts(IN p_cache_guid CHAR(36))
  SELECT DISTINCT slaimpact FROM zrfx_reportcache WHERE cache_guid = p_cache_guid AND slaimpact IS NOT NULL ORDER BY slaimpact //

-- ---- reports over views, paged ----
-- A report whose reportinterface is PagedCriteria.<view>: the view's rows, a page of them when the run's criteria
-- name PageNumber and PageSize (from 1).
DROP PROCEDURE IF EXISTS RunPagedCriteriaReport //
CREATE PROCEDURE RunPagedCriteriaReport(IN p_view VARCHAR(255))
BEGIN
  DECLARE v_size BIGINT DEFAULT (SELECT MAX(value_bigint) FROM `#criteria` WHERE criterianame = 'PageSize');
  DECLARE v_page BIGINT DEFAULT IFNULL((SELECT MAX(value_bigint) FROM `#criteria` WHERE criterianame = 'PageNumber'), 1);
  SET @paged_sql = CONCAT('SELECT * FROM `', REPLACE(p_view, '`', ''), '`',
                          IF(v_size > 0, CONCAT(' LIMIT ', v_size, ' OFFSET ', (GREATEST(v_page, 1) - 1) * v_size), ''));
  PREPARE paged FROM @paged_sql;
  EXECUTE paged;
  DEALLOCATE PREPARE paged;
END //

-- ---- report runs' criteria (product metrics) ----

DROP PROCEDURE IF EXISTS UmpGetSavedReportCriteriaById //
CREATE PROCEDURE UmpGetSavedReportCriteriaById(IN p_criteria_id INT)
  SELECT criteria_id, criteria_hash, criteria, clean_criteria, savedreport_name FROM zrfx_savedreportcriteria WHERE criteria_id = p_criteria_id //

-- The criteria a report run (zreportdata, by its operation) was made with.
DROP PROCEDURE IF EXISTS UmpGetSavedReportCriteriaByOperationGuid //
CREATE PROCEDURE UmpGetSavedReportCriteriaByOperationGuid(IN p_operationguid CHAR(36))
  SELECT c.criteria_id, c.criteria_hash, c.criteria, c.clean_criteria, c.savedreport_name
  FROM zreportdata d JOIN zrfx_savedreportcriteria c ON c.criteria_id = d.criteria_id
  WHERE d.operation_guid = p_operationguid ORDER BY d.reportdata_id DESC LIMIT 1 //

-- A run's criteria as those of a saved report: the set under the new hash (the report's id and name with the
-- criteria), which the run then points at. errorcode 0, 7 no run of that operation.
DROP PROCEDURE IF EXISTS UmpUpdateSavedReportCriteria //
CREATE PROCEDURE UmpUpdateSavedReportCriteria(OUT errorcode INT, IN p_savedreport_name VARCHAR(255), IN p_criteria_hash VARCHAR(64),
                                              IN p_operation_guid CHAR(36))
proc: BEGIN
  DECLARE v_criteria_id INT DEFAULT (SELECT criteria_id FROM zreportdata WHERE operation_guid = p_operation_guid ORDER BY reportdata_id DESC LIMIT 1);
  IF v_criteria_id IS NULL THEN
    SET errorcode = 7;
    LEAVE proc;
  END IF;
  INSERT INTO zrfx_savedreportcriteria (criteria_hash, criteria, clean_criteria, savedreport_name, operation_guid)
  SELECT p_criteria_hash, criteria, clean_criteria, p_savedreport_name, p_operation_guid FROM zrfx_savedreportcriteria WHERE criteria_id = v_criteria_id
  ON DUPLICATE KEY UPDATE savedreport_name = p_savedreport_name, operation_guid = p_operation_guid;
  UPDATE zreportdata SET criteria_id = (SELECT criteria_id FROM zrfx_savedreportcriteria WHERE criteria_hash = p_criteria_hash)
  WHERE operation_guid = p_operation_guid;
  SET errorcode = 0;
END //

-- ---- time zones and clients of a report's criteria ----

-- The time zones of the backup servers a report's criteria name (BackupServers; none named: every server).
DROP PROCEDURE IF EXISTS UmpGetReportServerTimezones //
CREATE PROCEDURE UmpGetReportServerTimezones()
  SELECT DISTINCT t.timezone_id, t.timezonename, t.zoneinfoname, t.timezonedotnetname, t.standardbias, t.daylightbias
  FROM servers s JOIN ztimezone t ON t.timezone_id = s.timezone_id
  WHERE NOT EXISTS (SELECT 1 FROM `#criteria` WHERE criterianame = 'BackupServers')
     OR s.server_id IN (SELECT value_bigint FROM `#criteria` WHERE criterianame = 'BackupServers') //

-- The assets (a client's targets) of the clients #criteria_clients names (negated: of all other clients).
DROP PROCEDURE IF EXISTS UmpGetReportDataForAssetsByClientIdTabular //
CREATE PROCEDURE UmpGetReportDataForAssetsByClientIdTabular()
  SELECT a.asset_id, a.client_id, c.clientfqname, a.target_id, t.targetname, IFNULL(a.preferredassetname, t.targetname) AS preferredassetname,
         p.pricelistname, sp.slaprofilename, a.ignoreuntildatetime
  FROM asset a JOIN clients c ON c.client_id = a.client_id JOIN backuptargets t ON t.target_id = a.target_id
  LEFT JOIN pricelist p ON p.pricelist_id = a.pricelist_id LEFT JOIN slaprofile sp ON sp.slaprofile_id = a.slaprofile_id
  WHERE (a.client_id IN (SELECT client_id FROM `#criteria_clients`)) <> IFNULL((SELECT MAX(isnegated) FROM `#client_isnegated`), 0)
  ORDER BY c.clientfqname, t.targetname //

-- The days without a job after which a client counts as inactive (zparams OmitInactiveItemAge), for rules' SQL.
DROP FUNCTION IF EXISTS UmpGetInactiveClientDays //
CREATE FUNCTION UmpGetInactiveClientDays() RETURNS INT READS SQL DATA
RETURN (SELECT CAST(paramvalue AS SIGNED) FROM zparams WHERE paramname = 'OmitInactiveItemAge' AND hostnode_id IS NULL
        AND paramvalue REGEXP '^[0-9]+$' ORDER BY zparam_id LIMIT 1) //

DELIMITER ;
