-- The Backup Details report's criteria (the Backup Jobs view, 195_backup_jobs_report.sql): the criteria controls of
-- 022's XML/Common.xml CriteriaList in its CriteriaShema (022 BaseCriteriaHolder: each control's Criteria children bind
-- its properties to criteria; DefaultValue the criterion's value until one is chosen), and its procedure reading them
-- from #criteria: the date range (FromDatetime/ToDatetime, which 097 ReportDataProcessor works out from the range
-- chosen), a client name filter (ClientFilter), the clients watched (VisionBackupClients, by name) and target filters
-- (TargetFilter, ExcludeTargetFilter: text filters, 122 CriteriaMetadataDAL turning * into % and escaping % and _ with
-- &), the levels (BackupLevels), the attempts (Attempt: 1 every job, 2 a target's last job of each day), ignored jobs
-- (IncludeIgnoredItems: those in one of their client's ignore ranges), the bytes' unit (ByteUnit), the job's status
-- from its error set (ErrorSet_AlwaysGreen and ErrorSet_AlwaysRed: masks of the error bits that make a job successful
-- or failed), and from its zero bytes (ZeroBytes: the levels whose zero-byte jobs without errors are successful; the
-- others' are failed), the targets failed on as many backup days in a row (ConsecutiveCount: their last days with jobs
-- all failed), the failed jobs only (AnyFailures, a hidden criterion a saved report gives), and the rows grouped
-- (GroupBy: the columns, or zone types, in order; a row a group with its jobs counted). Re-runnable.

UPDATE zrfx_reportdataschema SET reportdataschema_xml =
 '<ReportDataSchema><DataSet><DataTable Name="BackupJobs"><Columns><Column Name="backup_id" Type="int"/><Column Name="jobdatetime" Type="datetime"/><Column Name="serverfqname" Type="string"/><Column Name="clientfqname" Type="string"/><Column Name="targetname" Type="string"/><Column Name="canonicallevelname" Type="string"/><Column Name="bytecount" Type="double"/><Column Name="errorcount" Type="int"/><Column Name="status" Type="string"/></Columns></DataTable></DataSet></ReportDataSchema>'
WHERE reportdataschema_guid = '4b6d8f0a-2c4e-4a6c-9e1b-3d5f7b9d1f82';

UPDATE zrfx_reportderivedtype SET shared_metadata_xml = '<root><ReportTitle Title="Backup Jobs" /><CriteriaShema>
  <CriteriaControl ControlName="DateTimePickerFromToDurationCriteriaControl" Title="Date Range">
    <Criteria ControlPropertyName="FromDatetime" CriteriaName="FromDatetime" /><Criteria ControlPropertyName="ToDatetime" CriteriaName="ToDatetime" />
    <Criteria ControlPropertyName="DurationDays" CriteriaName="DurationDays" DefaultValue="7" /><Criteria ControlPropertyName="DurationHours" CriteriaName="DurationHours" DefaultValue="24" />
    <Criteria ControlPropertyName="DateRangeType" CriteriaName="DateRangeType" DefaultValue="LastXDays" />
  </CriteriaControl>
  <CriteriaControl ControlName="TextCriteriaControl" Title="Backup Client Filter"><Criteria ControlPropertyName="Value" CriteriaName="ClientFilter" /></CriteriaControl>
  <CriteriaControl ControlName="ButterflyControl" Title="Watched Clients"><Criteria ControlPropertyName="Value" CriteriaName="VisionBackupClients" /></CriteriaControl>
  <CriteriaControl ControlName="EditBoxCriteriaControl" Title="Targets">
    <Criteria ControlPropertyName="Value" CriteriaName="TargetFilter" /><Criteria ControlPropertyName="ExcludeValue" CriteriaName="ExcludeTargetFilter" />
  </CriteriaControl>
  <CriteriaControl ControlName="MultiCheckboxCriteriaControl" Title="Backup Levels"><Criteria ControlPropertyName="Value" CriteriaName="BackupLevels" /></CriteriaControl>
  <CriteriaControl ControlName="RadioButtonSelectorCriteriaControl" Title="Backup Attempts"><Criteria ControlPropertyName="Value" CriteriaName="Attempt" DefaultValue="1" /></CriteriaControl>
  <CriteriaControl ControlName="CheckboxCriteriaControl" Title="Include Ignored Items"><Criteria ControlPropertyName="Value" CriteriaName="IncludeIgnoredItems" DefaultValue="False" /></CriteriaControl>
  <CriteriaControl ControlName="DropDownSelectorCriteriaControl" Title="Byte Unit"><Criteria ControlPropertyName="Value" CriteriaName="ByteUnit" DefaultValue="Bytes" /></CriteriaControl>
  <CriteriaControl ControlName="ErrorSetControl" Title="Error Sets">
    <Criteria ControlPropertyName="ErrorSet_AlwaysGreen" CriteriaName="ErrorSet_AlwaysGreen" DefaultValue="0" /><Criteria ControlPropertyName="ErrorSet_AlwaysRed" CriteriaName="ErrorSet_AlwaysRed" DefaultValue="0" />
  </CriteriaControl>
  <CriteriaControl ControlName="ZeroByteControl" Title="ZeroBytes" DisplayTitle="Zero bytes with zero errors is successful for">
    <Criteria ControlPropertyName="Value" CriteriaName="ZeroBytes" DefaultValue="Archival,Full,Synthetic Full,Copy,Differential,Incremental,Manual,Other,Partial,Unknown,Severed,Duplicate,Skip,Replication Read,Replication Write,Snapshot" />
  </CriteriaControl>
  <CriteriaControl ControlName="ConsecutiveCriteriaControl" Title="Consecutive Failures"><Criteria ControlPropertyName="Value" CriteriaName="ConsecutiveCount" DefaultValue="0" /></CriteriaControl>
  <CriteriaControl ControlName="GroupByCriteriaControl" Title="Group By">
    <Criteria ControlPropertyName="Value" CriteriaName="GroupBy" DefaultValue="None" />
    <Criteria ControlPropertyName="ReportGuid" CriteriaName="ReportGuid" DefaultValue="900149b2-d52a-48b3-a648-9a7010109999" />
    <Criteria ControlPropertyName="AllowUngrouped" CriteriaName="AllowUngrouped" DefaultValue="true" />
  </CriteriaControl>
  <CriteriaControl ControlName="HiddenCriteriaControl" Title="Failures" IsHidden="true"><Criteria ControlPropertyName="Value" CriteriaName="AnyFailures" /></CriteriaControl>
</CriteriaShema><AdditionalSettings><ColumnsSettings sortname="jobdatetime" sortorder="desc">
  <Column name="jobdatetime" label="Job Time" /><Column name="serverfqname" label="Backup Server" /><Column name="clientfqname" label="Client" />
  <Column name="targetname" label="Target" /><Column name="canonicallevelname" label="Level" /><Column name="bytecount" label="Bytes" />
  <Column name="errorcount" label="Errors" /><Column name="status" label="Status" /><Column name="jobs" label="Jobs" group="false" />
  <Column name="backup_id" hidden="true" />
</ColumnsSettings></AdditionalSettings></root>'
WHERE reportderivedtype_guid = '900149b2-d52a-48b3-a648-9a7010109999';

-- Backup Details' failed jobs: its template's criteria with AnyFailures set (the hidden criterion above).
DELETE c FROM zcommandobject c JOIN zrfx_savedreport r ON r.commandobject_id = c.commandobject_id
WHERE r.savedreport_guid = '5a7c9e1b-3d5f-4b7d-9f1a-2c4e6a8b0d13';
DELETE FROM zrfx_savedreport WHERE savedreport_guid = '5a7c9e1b-3d5f-4b7d-9f1a-2c4e6a8b0d13';
INSERT INTO zcommandobject (commandobjecttype_id) VALUES (2);
INSERT INTO zrfx_savedreport (commandobject_id, reportderivedtype_id, savedreport_name, savedreport_guid, savedreport_xml, is_template, is_global_default)
SELECT LAST_INSERT_ID(), reportderivedtype_id, 'Failed Backup Jobs', '5a7c9e1b-3d5f-4b7d-9f1a-2c4e6a8b0d13',
  '<SavedReportData><CriteriaSet><Criteria Type="String" Name="AnyFailures" Qualifier="" Value="True" isNegated="false" /></CriteriaSet><Annotation /><Email_addresses /></SavedReportData>', 1, 0
FROM zrfx_reportderivedtype WHERE reportderivedtype_guid = '900149b2-d52a-48b3-a648-9a7010109999';

DELIMITER //

DROP PROCEDURE IF EXISTS UmpGetReportDataForBackupJobs //
CREATE PROCEDURE UmpGetReportDataForBackupJobs()
BEGIN
  DECLARE v_from, v_to DATETIME(3);
  DECLARE v_green, v_red, v_consecutive, v_attempt INT DEFAULT 0;
  DECLARE v_unit, v_count INT DEFAULT 0;
  DECLARE v_ignored BOOLEAN DEFAULT TRUE;
  DECLARE v_groups LONGTEXT;
  SELECT MAX(value_datetime) INTO v_from FROM `#criteria` WHERE criterianame = 'FromDatetime';
  SELECT MAX(value_datetime) INTO v_to FROM `#criteria` WHERE criterianame = 'ToDatetime';
  SELECT IFNULL(MAX(value_bigint), 0) INTO v_green FROM `#criteria` WHERE criterianame = 'ErrorSet_AlwaysGreen';
  SELECT IFNULL(MAX(value_bigint), 0) INTO v_red FROM `#criteria` WHERE criterianame = 'ErrorSet_AlwaysRed';
  SELECT IFNULL(MAX(value_bigint), 0) INTO v_consecutive FROM `#criteria` WHERE criterianame = 'ConsecutiveCount';
  SELECT IFNULL(MAX(value_bigint), 1) INTO v_attempt FROM `#criteria` WHERE criterianame = 'Attempt';
  SELECT IFNULL(MAX(value_bool), 1) INTO v_ignored FROM `#criteria` WHERE criterianame = 'IncludeIgnoredItems';
  SELECT IFNULL(MAX(FIND_IN_SET(value_string, 'Bytes,KB,MB,GB,TB')) - 1, 0) INTO v_unit FROM `#criteria` WHERE criterianame = 'ByteUnit';

  DROP TEMPORARY TABLE IF EXISTS backupjobs_shown;
  CREATE TEMPORARY TABLE backupjobs_shown AS
  SELECT v.backup_id, v.jobdatetime, v.serverfqname, v.clientfqname, v.targetname, v.canonicallevelname, v.bytecount / POW(1024, v_unit) AS bytecount,
         v.errorcount,
         CASE WHEN v.errorset & v_red <> 0 THEN 'Failed'
              WHEN v.errorset & v_green <> 0 THEN 'Successful'
              WHEN IFNULL(v.bytecount, 0) = 0 AND v.errorcount = 0 AND EXISTS (SELECT 1 FROM `#criteria` WHERE criterianame = 'ZeroBytes')
                THEN IF(EXISTS (SELECT 1 FROM `#criteria` WHERE criterianame = 'ZeroBytes' AND value_string = v.canonicallevelname), 'Successful', 'Failed')
              WHEN b.jobstatus >= 1 THEN 'Successful' WHEN b.jobstatus > 0 THEN 'Partial' ELSE 'Failed' END AS status,
         v.client_id, v.target_id
  FROM v_backuplogall v JOIN backuplog b ON b.backup_id = v.backup_id
  WHERE (v_from IS NULL OR v.jobdatetime >= v_from) AND (v_to IS NULL OR v.jobdatetime < v_to)
    AND (v_ignored OR v.clientignore_id IS NULL)
    AND (NOT EXISTS (SELECT 1 FROM `#criteria` WHERE criterianame = 'ClientFilter' AND value_string <> '')
         OR EXISTS (SELECT 1 FROM `#criteria` WHERE criterianame = 'ClientFilter' AND v.clientfqname LIKE value_string ESCAPE '&'))
    AND (NOT EXISTS (SELECT 1 FROM `#criteria` WHERE criterianame = 'VisionBackupClients' AND value_string <> '')
         OR v.clientfqname IN (SELECT value_string FROM `#criteria` WHERE criterianame = 'VisionBackupClients'))
    AND (NOT EXISTS (SELECT 1 FROM `#criteria` WHERE criterianame = 'TargetFilter' AND value_string <> '')
         OR EXISTS (SELECT 1 FROM `#criteria` WHERE criterianame = 'TargetFilter' AND v.targetname LIKE value_string ESCAPE '&'))
    AND NOT EXISTS (SELECT 1 FROM `#criteria` WHERE criterianame = 'ExcludeTargetFilter' AND v.targetname LIKE value_string ESCAPE '&')
    AND (NOT EXISTS (SELECT 1 FROM `#criteria` WHERE criterianame = 'BackupLevels' AND value_string <> '')
         OR v.canonicallevelname IN (SELECT l.canonicallevelname FROM levels l JOIN `#criteria` c ON c.criterianame = 'BackupLevels' AND c.value_string = l.level_id));

  -- The last attempt only: the latest job of each client's target and day.
  IF v_attempt = 2 THEN
    DELETE t FROM backupjobs_shown t JOIN (SELECT client_id, target_id, DATE(jobdatetime) AS day, MAX(jobdatetime) AS lastjob
      FROM backupjobs_shown GROUP BY client_id, target_id, DATE(jobdatetime)) l
      ON l.client_id = t.client_id AND l.target_id = t.target_id AND l.day = DATE(t.jobdatetime) AND t.jobdatetime < l.lastjob;
  END IF;

  -- Targets failed on their last v_consecutive backup days (days with jobs) in a row.
  IF v_consecutive > 0 THEN
    DROP TEMPORARY TABLE IF EXISTS backupjobs_days;
    CREATE TEMPORARY TABLE backupjobs_days AS
      SELECT client_id, target_id, DATE(jobdatetime) AS day, MIN(status = 'Failed') AS failed FROM backupjobs_shown GROUP BY client_id, target_id, DATE(jobdatetime);
    DROP TEMPORARY TABLE IF EXISTS backupjobs_streaks;
    CREATE TEMPORARY TABLE backupjobs_streaks AS
      SELECT d.client_id, d.target_id FROM backupjobs_days d
      LEFT JOIN (SELECT client_id, target_id, MAX(day) AS lastgood FROM backupjobs_days WHERE failed = 0 GROUP BY client_id, target_id) g
        ON g.client_id = d.client_id AND g.target_id = d.target_id
      WHERE d.failed = 1 AND (g.lastgood IS NULL OR d.day > g.lastgood)
      GROUP BY d.client_id, d.target_id HAVING COUNT(*) >= v_consecutive;
    DELETE t FROM backupjobs_shown t LEFT JOIN backupjobs_streaks s ON s.client_id = t.client_id AND s.target_id = t.target_id WHERE s.client_id IS NULL;
  END IF;

  IF EXISTS (SELECT 1 FROM `#criteria` WHERE criterianame = 'AnyFailures' AND value_string = 'True') THEN
    DELETE FROM backupjobs_shown WHERE status <> 'Failed';
  END IF;

  -- Grouped: each group column in order, a known column or a zone type (the client's zone in it).
  SELECT GROUP_CONCAT(IF(c.value_string IN ('jobdatetime', 'serverfqname', 'clientfqname', 'targetname', 'canonicallevelname', 'status'),
           CONCAT('t.', c.value_string, ' AS ', c.value_string),
           CONCAT('(SELECT MIN(z.zonename) FROM clientzones cz JOIN zones z ON z.zone_id = cz.zone_id WHERE cz.client_id = t.client_id AND z.zonetype_id = ',
                  zt.zonetype_id, ') AS `', REPLACE(zt.zonetypename, '`', '``'), '`'))
           ORDER BY c.value_bigint SEPARATOR ', ')
  , COUNT(*) INTO v_groups, v_count
  FROM `#criteria` c LEFT JOIN zonetypes zt ON zt.zonetypename = c.value_string
  WHERE c.criterianame = 'GroupBy' AND (zt.zonetype_id IS NOT NULL
    OR c.value_string IN ('jobdatetime', 'serverfqname', 'clientfqname', 'targetname', 'canonicallevelname', 'status'));

  IF v_groups IS NULL THEN
    SELECT backup_id, jobdatetime, serverfqname, clientfqname, targetname, canonicallevelname, bytecount, errorcount, status
    FROM backupjobs_shown ORDER BY jobdatetime DESC, backup_id DESC;
  ELSE
    SET @backupjobs_sql = CONCAT('SELECT ', v_groups, ', COUNT(*) AS jobs, SUM(t.bytecount) AS bytecount, SUM(t.errorcount) AS errorcount',
      ' FROM backupjobs_shown t GROUP BY ', LEFT('1, 2, 3, 4', v_count * 3 - 2), ' ORDER BY ', LEFT('1, 2, 3, 4', v_count * 3 - 2));
    PREPARE backupjobs_stmt FROM @backupjobs_sql;
    EXECUTE backupjobs_stmt;
    DEALLOCATE PREPARE backupjobs_stmt;
  END IF;
END //

DELIMITER ;

-- The criteria Backup Details' lookups read: the backup levels (each canonical level once, by its first level's id),
-- the attempts, the byte units (by name: Id 0 makes the list's value the name) and the zone types (group-by columns).
DELIMITER //
DROP PROCEDURE IF EXISTS UmpGetBackupLevelLookupItems //
CREATE PROCEDURE UmpGetBackupLevelLookupItems(IN qualifier VARCHAR(255), IN filter VARCHAR(255))
  SELECT MIN(level_id) AS Id, canonicallevelname AS Name FROM levels
  WHERE LOWER(canonicallevelname) LIKE IFNULL(NULLIF(filter, ''), '%')
  GROUP BY canonicallevelname ORDER BY canonicallevelname //

DROP PROCEDURE IF EXISTS UmpGetZoneTypeLookupItems //
CREATE PROCEDURE UmpGetZoneTypeLookupItems(IN qualifier VARCHAR(255), IN filter VARCHAR(255))
  SELECT zonetype_id AS Id, zonetypename AS Name FROM zonetypes
  WHERE LOWER(zonetypename) LIKE IFNULL(NULLIF(filter, ''), '%')
  ORDER BY zonetypename //
DELIMITER ;

DELETE FROM zrfx_criteria WHERE criteria_name IN ('BackupLevels', 'Attempt', 'ByteUnit', 'ZoneTypes', 'VisionBackupClients');
INSERT INTO zrfx_criteria (criteria_name, criteria_type, criteria_xml) VALUES
('BackupLevels', 'string', '<Criteria Name="BackupLevels"><Reference><DataInterface StoredProcName="UmpGetBackupLevelLookupItems" /></Reference></Criteria>'),
('Attempt', 'int', '<Criteria Name="Attempt"><Values><Value Id="1" Name="All attempts" /><Value Id="2" Name="Last attempt of the day" /></Values></Criteria>'),
('ByteUnit', 'string', '<Criteria Name="ByteUnit"><Values><Value Id="0" Name="Bytes" /><Value Id="0" Name="KB" /><Value Id="0" Name="MB" /><Value Id="0" Name="GB" /><Value Id="0" Name="TB" /></Values></Criteria>'),
('ZoneTypes', 'int', '<Criteria Name="ZoneTypes"><Reference><DataInterface StoredProcName="UmpGetZoneTypeLookupItems" /></Reference></Criteria>'),
('VisionBackupClients', 'string', '<Criteria Name="VisionBackupClients"><Reference><DataInterface StoredProcName="UmpGetBackupClientLookupItems" /></Reference></Criteria>');
