/*
 * Generates the PowerShell text that a host process runs against a backup server, and every record
 * the scripts print is one line of pipe-separated fields that begins with a tag such as R, J, BZ,
 * RPE, DIAG or ERR. A complete script is BuildScriptHeader, then body sections, then
 * BuildScriptFooter: the header opens a try block that only the footer closes. The body sections
 * share state through script-scope variables. BuildRpLookupSeedScript fills the lookup tables that
 * BuildRpBytesScript reads, and the restore-point scripts read their time window from the
 * VEEAM_START and VEEAM_END environment variables. Each builder returns a fixed string; only the
 * version prefix, the module path, the seed values and the debug flags are spliced in.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Veeam.PowerShell
{
    /// <summary>
    /// Stateless builders that return PowerShell source. Each piece that is spliced into a
    /// PowerShell literal is escaped first, by doubling quotes in a single-quoted string or by
    /// going through PsQuote.
    /// </summary>
    static class PowerShellScriptBuilder
    {
        /// <summary>
        /// Both bounds are parsed with RoundtripKind, so an ISO string that ends in Z or carries an
        /// offset keeps its meaning, and then they are converted to local time. The window is then
        /// widened by one day on each side. A window from start S to end E becomes S minus 24 hours
        /// through E plus 24 hours, for the Get-VBRRestorePoint range query and for the check done
        /// in the loop.
        /// </summary>
        private static string BuildRestorePointWindowSection()
        {
            return @"$_rpStart = [datetime]::Parse($env:VEEAM_START, $null, [Globalization.DateTimeStyles]::RoundtripKind).ToLocalTime()
$_rpEnd   = [datetime]::Parse($env:VEEAM_END,   $null, [Globalization.DateTimeStyles]::RoundtripKind).ToLocalTime()
$_rpLo    = $_rpStart.AddDays(-1)
$_rpHi    = $_rpEnd.AddDays(1)
";
        }

        /// <summary>
        /// The generated function counts skips in $script:_rpSkipReasons, so that hashtable must
        /// exist before the function is called; BuildRestorePointEntitiesScript sets it up before
        /// its loop. A null backup is rejected without being counted. If reading IsImported or
        /// IsExported throws, the error is swallowed and the backup is still collected.
        /// </summary>
        private static string BuildRestorePointBackupFilterSection()
        {
            return @"function ShouldCollectRestorePointBackup($_bk) {
    if ($null -eq $_bk) { return $false }
    try { if ($_bk.IsImported) { $script:_rpSkipReasons['imported']++; return $false } } catch {}
    try { if ($_bk.IsExported) { $script:_rpSkipReasons['exported']++; return $false } } catch {}
    return $true
}
";
        }

        /// <summary>
        /// Creates only the shared job list. Unlike BuildJobsInit, it defines no EmitJob function.
        /// </summary>
        internal static string BuildJobsInitForCache()
        {
            return @"$allJobObjects = [System.Collections.Generic.List[object]]::new()";
        }

        /// <summary>
        /// The shared helper set for the body sections. Setting $ErrorActionPreference to Stop
        /// turns non-terminating cmdlet errors into exceptions, so the many try/catch blocks
        /// actually catch them. PSafe replaces '|' with ':' and folds CR and LF into spaces, which
        /// keeps each value inside one field of one output line. ToIso always returns UTC in
        /// round-trip form, and a value of Unspecified kind is treated as local time before
        /// conversion. The First* helpers run their getter scriptblocks in order and return the
        /// first usable result, or an empty string. A getter that throws counts the same as an
        /// empty result.
        /// </summary>
        internal static string BuildHelperFunctions()
        {
            return @"$ErrorActionPreference = 'Stop'
function PSafe([string]$s) {
    if ([string]::IsNullOrEmpty($s)) { return '' }
    $s.Replace('|',':').Replace(""`r`n"",' ').Replace(""`r"",' ').Replace(""`n"",' ')
}
function ToIso([object]$dt) {
    if ($null -eq $dt) { return '' }
    try {
        $d = [datetime]$dt
        if ($d -le [datetime]::MinValue) { return '' }
        if ($d.Kind -eq [System.DateTimeKind]::Utc) {
            return $d.ToString('o')
        } elseif ($d.Kind -eq [System.DateTimeKind]::Local) {
            return $d.ToUniversalTime().ToString('o')
        } else {
            return [datetime]::SpecifyKind($d, [System.DateTimeKind]::Local).ToUniversalTime().ToString('o')
        }
    } catch {}
    return ''
}
function TryInt([object]$v, [int]$def = 0) { try { return [int]$v } catch { return $def } }
function TryLong([object]$v) {
    if ($null -eq $v) { return '' }
    try { return [string][long]$v } catch { return '' }
}
function FirstNonZeroLong {
    param([scriptblock[]]$getters)
    foreach ($g in $getters) {
        try {
            $v = & $g
            if ($null -ne $v) { $r = [long]$v; if ($r -ne 0) { return [string]$r } }
        } catch {}
    }
    return ''
}
function FirstNonEmptyString {
    param([scriptblock[]]$getters)
    foreach ($g in $getters) {
        try {
            $v = PSafe (& $g)
            if (-not [string]::IsNullOrWhiteSpace($v)) { return $v }
        } catch {}
    }
    return ''
}
function FirstIsoDateString {
    param([scriptblock[]]$getters)
    foreach ($g in $getters) {
        try {
            $v = ToIso (& $g)
            if (-not [string]::IsNullOrWhiteSpace($v)) { return $v }
        } catch {}
    }
    return ''
}
function LogErr([string]$ctx, [string]$msg) {
    Write-Output ('ERR|' + (PSafe $ctx) + '|' + (PSafe $msg))
}";
        }

        /// <summary>
        /// Resolves the product version through three fallbacks. It tries the loaded
        /// Veeam.Backup.PowerShell module's version first. Next it tries the ProductVersion, then
        /// the FileVersion, of the first of three files under VEEAM_CONSOLE_PATH that exists and
        /// yields a value. Last it tries the version of a loaded assembly. It relies on PSafe
        /// already being defined. It prints prefix|version, which is empty when every source fails.
        /// </summary>
        internal static string BuildVersionScript(string outputPrefix)
        {
            // outputPrefix is placed inside a single-quoted PowerShell literal, so each apostrophe
            // in it is doubled. A prefix of a'b becomes 'a''b|' in the script and prints as a'b|.
            return @"$ver = ''
try {
    $_mod = Get-Module Veeam.Backup.PowerShell -ErrorAction SilentlyContinue | Select-Object -First 1
    if ($null -ne $_mod -and $null -ne $_mod.Version) { $ver = [string]$_mod.Version }
} catch {}
if ([string]::IsNullOrWhiteSpace($ver)) {
    $_versionFiles = @()
    if ($env:VEEAM_CONSOLE_PATH -and (Test-Path $env:VEEAM_CONSOLE_PATH)) {
        $_versionFiles += (Join-Path $env:VEEAM_CONSOLE_PATH 'Veeam.Backup.Shell.exe')
        $_versionFiles += (Join-Path $env:VEEAM_CONSOLE_PATH 'Veeam.Backup.Core.dll')
        $_versionFiles += (Join-Path $env:VEEAM_CONSOLE_PATH 'Veeam.Backup.Common.dll')
    }
    foreach ($_path in $_versionFiles) {
        if ([string]::IsNullOrWhiteSpace($ver) -and (Test-Path $_path)) {
            try {
                $_vi = (Get-Item $_path).VersionInfo
                if ($null -ne $_vi) {
                    if (-not [string]::IsNullOrWhiteSpace($_vi.ProductVersion)) { $ver = [string]$_vi.ProductVersion }
                    elseif (-not [string]::IsNullOrWhiteSpace($_vi.FileVersion)) { $ver = [string]$_vi.FileVersion }
                }
            } catch {}
        }
    }
}
if ([string]::IsNullOrWhiteSpace($ver)) {
    try {
        $_asm = [AppDomain]::CurrentDomain.GetAssemblies() | Where-Object { $_.GetName().Name -eq 'Veeam.Backup.PowerShell' } | Select-Object -First 1
        if ($null -eq $_asm) {
            $_asm = [AppDomain]::CurrentDomain.GetAssemblies() | Where-Object { $_.GetName().Name -eq 'Veeam.Backup.Core' } | Select-Object -First 1
        }
        if ($null -ne $_asm) { $ver = [string]$_asm.GetName().Version }
    } catch {}
}
Write-Output ('" + outputPrefix.Replace("'", "''") + @"|' + (PSafe $ver))";
        }

        /// <summary>
        /// Chooses explicit credentials only when VEEAM_USER is non-blank after trimming; otherwise
        /// it connects with the process identity. The server, user and password come from
        /// environment variables at run time rather than being written into the script text. With
        /// -ErrorAction Stop, a failed connect throws into the header's try block.
        /// </summary>
        internal static string BuildConnectScript()
        {
            return @"if ($env:VEEAM_USER -and $env:VEEAM_USER.Trim() -ne '') {
    Connect-VBRServer -Server $env:VEEAM_SERVER -User $env:VEEAM_USER -Password $env:VEEAM_PASS -ErrorAction Stop
} else {
    Connect-VBRServer -Server $env:VEEAM_SERVER -ErrorAction Stop
}";
        }

        /// <summary>
        /// Defines the job list and EmitJob, which prints an R line for the job's resolved
        /// repository, when one is found, and then a J line with 28 fields after the tag. The
        /// caller's $rid is replaced by the resolved repository id. The caller's value is kept when
        /// GetBackupTargetRepository and TargetRepository both yield nothing, or when the resolved
        /// id is blank or the placeholder value the script checks for. When extendedDebugLogging is
        /// true, the generated function also prints DBREPO and DBJOB lines that hold Base64-encoded
        /// JSON.
        /// </summary>
        internal static string BuildJobsInit(bool extendedDebugLogging)
        {
            // Each J field is read in its own try with an empty fallback, so one missing property
            // never drops the record. Retention type falls back to StorageOptions when it is
            // empty. Retain days falls back when it is empty or '0'. Encryption becomes True if
            // either of the two checked options reports it. Only one schedule kind is chosen, in
            // the order daily, monthly, periodic, continuous. The field order in the final
            // Write-Output is the record layout, so any added field must go at the end or the
            // reader must change to match.
            return @"$allJobObjects = [System.Collections.Generic.List[object]]::new()
function EmitJob($jb, $rid) {
    $sched    = try { PSafe $jb.ScheduleOptions.ScheduleType.ToString() } catch { '' }
    $enc      = 'False'
    try { if ($jb.BackupStorageOptions.StorageEncryptionEnabled) { $enc = 'True' } } catch {}
    try { if ($enc -ne 'True' -and $jb.StorageOptions.IsEncryptionEnabled) { $enc = 'True' } } catch {}
    $jobId    = try { $jb.Id.ToString() } catch { '' }
    $jtype    = try { [string][int]$jb.JobType } catch { '' }
    $retType      = try { PSafe $jb.Options.BackupStorageOptions.RetentionType.ToString() }  catch { '' }
    if ([string]::IsNullOrEmpty($retType)) { $retType = try { PSafe $jb.StorageOptions.RetentionType.ToString() } catch { '' } }
    $retCyc       = try { [string]$jb.Options.BackupStorageOptions.RetainCycles }             catch { '' }
    $retDays      = try { [string]$jb.Options.BackupStorageOptions.RetainDays }               catch { '' }
    if ([string]::IsNullOrEmpty($retDays) -or $retDays -eq '0') { $retDays = try { [string]$jb.StorageOptions.RetentionPeriodDays } catch { '' } }
    $retDaysToKeep= try { [string]$jb.Options.BackupStorageOptions.RetainDaysToKeep }         catch { '' }
    $gfsObj   = $null
    try { $gfsObj = $jb.Options.GfsPolicy }        catch {}
    if ($null -eq $gfsObj) { try { $gfsObj = $jb.GfsPolicy } catch {} }
    $gfsW     = if ($null -ne $gfsObj) { try { [string]$gfsObj.Weekly.IsEnabled  } catch { '' } } else { '' }
    $gfsM     = if ($null -ne $gfsObj) { try { [string]$gfsObj.Monthly.IsEnabled } catch { '' } } else { '' }
    $gfsY     = if ($null -ne $gfsObj) { try { [string]$gfsObj.Yearly.IsEnabled  } catch { '' } } else { '' }
    $schedKind = ''
    $schedEn  = try { [string]$jb.IsScheduleEnabled }                                     catch { '' }
    $schedSt = ''
    try {
        $schedOptions = $jb.ScheduleOptions
        if ($null -ne $schedOptions) {
            $dailyEnabled = try { [bool]$schedOptions.OptionsDaily.Enabled } catch { $false }
            $monthlyEnabled = try { [bool]$schedOptions.OptionsMonthly.Enabled } catch { $false }
            $periodicEnabled = try { [bool]$schedOptions.OptionsPeriodically.Enabled } catch { $false }
            $continuousEnabled = try { [bool]$schedOptions.OptionsContinuous.Enabled } catch { $false }
            if ($dailyEnabled) {
                $schedKind = try { PSafe $schedOptions.OptionsDaily.Kind.ToString() } catch { '' }
                if ([string]::IsNullOrWhiteSpace($schedKind)) { $schedKind = 'Everyday' }
                $schedSt = FirstNonEmptyString @(
                    { $schedOptions.OptionsDaily.TimeLocal.ToString() },
                    { $schedOptions.OptionsDaily.Time.ToString() }
                )
            } elseif ($monthlyEnabled) {
                $schedKind = 'Monthly'
                $schedSt = FirstNonEmptyString @(
                    { $schedOptions.OptionsMonthly.TimeLocal.ToString() },
                    { $schedOptions.OptionsMonthly.Time.ToString() }
                )
            } elseif ($periodicEnabled) {
                $schedKind = 'Periodically'
            } elseif ($continuousEnabled) {
                $schedKind = 'Continuous'
            }
        }
    } catch {}
    $desc     = try { PSafe $jb.Description } catch { '' }
    $compress = try { PSafe $jb.Options.BackupStorageOptions.CompressionLevel.ToString() } catch { '' }
    $dedup    = try { [string]$jb.Options.BackupStorageOptions.EnableDeduplication }        catch { '' }
    $jobAlgo  = try { PSafe $jb.BackupTargetOptions.Algorithm.ToString() }                  catch { '' }
    $copyRetDays = ''
    try {
        $rp = Get-VBRRetentionPolicy -Job $jb -ErrorAction SilentlyContinue
        if ($null -ne $rp) {
            $copyRetDays = try { [string]$rp.RetainDaysToKeep } catch { '' }
            if ([string]::IsNullOrEmpty($copyRetDays)) { $copyRetDays = try { [string]$rp.RetainCycles } catch { '' } }
        }
    } catch {}
    $jJobType      = try { PSafe $jb.JobType.ToString() }       catch { '' }
    $jSrcType      = try { PSafe $jb.JobSourceType.ToString() }  catch { '' }
    $jPlatform     = try { PSafe $jb.BackupPlatform.ToString() } catch { '' }
    $jTargetType   = try { PSafe $jb.JobTargetType.ToString() }  catch { '' }
    $jTypeStr      = try { PSafe $jb.TypeToString }              catch { '' }
    $jMetaFile     = try { PSafe $jb.MetaFileName }              catch { '' }
    $jRepoType     = try { PSafe $jb.RepositoryType.ToString() } catch { '' }
    $resolvedRepo = $null
    try { $resolvedRepo = $jb.GetBackupTargetRepository() } catch {}
    if ($null -eq $resolvedRepo) { try { $resolvedRepo = $jb.TargetRepository } catch {} }
    if ($null -ne $resolvedRepo) {
        $resolvedId = try { $resolvedRepo.Id.ToString() } catch { '' }
        if (-not [string]::IsNullOrEmpty($resolvedId) -and $resolvedId -ne '00000000-0000-0000-0000-000000000000') {
            $rid = $resolvedId
            try {
                $rtypeName = try { $resolvedRepo.Type.ToString() } catch { '' }
                $resolvedImmut = try { if ($resolvedRepo.ImmutabilityOptions -ne $null -and $resolvedRepo.ImmutabilityOptions.IsEnabled) { '1' } elseif ($resolvedRepo.Options -ne $null -and ($resolvedRepo.Options.StoreImmutabilityEnabled -or $resolvedRepo.Options.EnableObjectLock)) { '1' } else { '0' } } catch { '0' }
                Write-Output ('R|' + $resolvedId + '|' + (PSafe $resolvedRepo.Name) + '|' + (TryInt $resolvedRepo.Type) + '|' + $rtypeName + '|' + $resolvedImmut)
" + (extendedDebugLogging ? "                try { $dbgJr=$resolvedRepo | ConvertTo-Json -Depth 4 -WarningAction SilentlyContinue -ErrorAction SilentlyContinue; $dbgBr=[Convert]::ToBase64String([Text.Encoding]::UTF8.GetBytes($dbgJr)); Write-Output ('DBREPO|' + $resolvedId + '|' + $dbgBr) } catch {}\n" : "") + @"            } catch {}
        }
    }
    Write-Output ('J|' + (PSafe $jb.Name) + '|' + $rid + '|' + $sched + '|' + $enc + '|' + $jobId + '|' + $jtype +
        '|' + $retType + '|' + $retCyc + '|' + $retDays +
        '|' + $gfsW + '|' + $gfsM + '|' + $gfsY +
        '|' + $schedKind + '|' + $schedEn + '|' + $schedSt +
        '|' + $desc +
        '|' + $retDaysToKeep + '|' + $compress + '|' + $dedup + '|' + $jobAlgo + '|' + $copyRetDays +
        '|' + $jJobType + '|' + $jSrcType + '|' + $jPlatform + '|' + $jTargetType +
        '|' + $jTypeStr + '|' + $jMetaFile + '|' + $jRepoType)
" + (extendedDebugLogging ? @"    try {
        $dbgJobSpec = $null
        try { $dbgJobSpec = $jb.JobSpec } catch {}
        if ($null -eq $dbgJobSpec) { try { $dbgJobSpec = $jb.Info.JobSpec } catch {} }
        $dbgPayload = [ordered]@{
            Name = $(try { $jb.Name } catch { '' })
            Id = $(try { $jb.Id.ToString() } catch { '' })
            Type = $(try { $jb.JobType.ToString() } catch { '' })
            SourceType = $(try { $jb.JobSourceType.ToString() } catch { '' })
            Platform = $(try { $jb.BackupPlatform.ToString() } catch { '' })
            TargetType = $(try { $jb.JobTargetType.ToString() } catch { '' })
            Repository = [ordered]@{
                ResolvedId = $(try { $resolvedRepo.Id.ToString() } catch { '' })
                ResolvedName = $(try { $resolvedRepo.Name } catch { '' })
                TargetRepositoryId = FirstNonEmptyString @(
                    { $jb.TargetRepository.Id.ToString() },
                    { $jb.Info.TargetRepository.Id.ToString() }
                )
                TargetRepositoryName = FirstNonEmptyString @(
                    { $jb.TargetRepository.Name },
                    { $jb.Info.TargetRepository.Name }
                )
                BackupTargetRepositoryId = FirstNonEmptyString @(
                    { $jb.GetBackupTargetRepository().Id.ToString() },
                    { $jb.BackupTargetRepository.Id.ToString() }
                )
                BackupTargetRepositoryName = FirstNonEmptyString @(
                    { $jb.GetBackupTargetRepository().Name },
                    { $jb.BackupTargetRepository.Name }
                )
            }
            ArchiveHints = [ordered]@{
                SOBRRepositoryId = FirstNonEmptyString @(
                    { $dbgJobSpec.SOBRRepositoryId.ToString() },
                    { $jb.SOBRRepositoryId.ToString() },
                    { $jb.Info.SOBRRepositoryId.ToString() }
                )
                ArchiveRepositoryId = FirstNonEmptyString @(
                    { $dbgJobSpec.ArchiveRepositoryId.ToString() },
                    { $jb.ArchiveRepositoryId.ToString() },
                    { $jb.Info.ArchiveRepositoryId.ToString() }
                )
                CapacityTierRepositoryId = FirstNonEmptyString @(
                    { $dbgJobSpec.CapacityTierRepositoryId.ToString() },
                    { $jb.CapacityTierRepositoryId.ToString() },
                    { $jb.Info.CapacityTierRepositoryId.ToString() }
                )
            }
            JobSpecText = $(try { if ($null -ne $dbgJobSpec) { [string]$dbgJobSpec } else { '' } } catch { '' })
            JobSpec = $dbgJobSpec
            Raw = $jb
        }
        $dbgJ = $dbgPayload | ConvertTo-Json -Depth 8 -WarningAction SilentlyContinue -ErrorAction SilentlyContinue
        $dbgB = [Convert]::ToBase64String([Text.Encoding]::UTF8.GetBytes($dbgJ))
        Write-Output ('DBJOB|' + (PSafe $jb.Name) + '|' + $dbgB)
    } catch {}
" : "") + @"}";
        }

        internal static string BuildSessionsScript(bool inProgressOnly, bool scanAllSessionTypes, bool extendedDebugLogging, string[] allJobTypeNames, string[] alwaysScanSessionTypes, string[] replicaJobTypeNames, string[] copyJobTypeNames)
        {
            // Forwards every argument unchanged to PowerShellSessionScriptBuilder, so callers can
            // build every section through this class.
            return PowerShellSessionScriptBuilder.BuildSessionsScript(
                inProgressOnly,
                scanAllSessionTypes,
                extendedDebugLogging,
                allJobTypeNames,
                alwaysScanSessionTypes,
                replicaJobTypeNames,
                copyJobTypeNames);
        }

        /// <summary>
        /// Prints BZ size records for restore points of jobs listed in $script:_needsRpLookup. It
        /// needs BuildRpLookupSeedScript to have run first in the same session. It also reads
        /// $script:_emittedJobIds and $script:_emittedJobNames for its first DIAG line. When no job
        /// needs a lookup, it prints a skip DIAG line and returns before defining anything.
        /// </summary>
        internal static string BuildRpBytesScript()
        {
            // This window is only five minutes wide on each side, much narrower than the one-day
            // margin used for restore-point entities. If the range query throws, the unfiltered
            // query is used instead, and the in-loop CreationTime check then applies the same
            // window. The script first looks up backups by job name, structured and then
            // unstructured, keeping count of the distinct backups it matches. If fewer backups
            // were matched than jobs need a lookup, it scans every backup. Example: 3 jobs need a
            // lookup and the names match 2 backups, so 2 < 3 and a full scan runs.
            // $_matchedBackupIds keeps a backup from being emitted twice across the passes.
            return @"$_rpStart = [datetime]::Parse($env:VEEAM_START, $null, [Globalization.DateTimeStyles]::RoundtripKind).ToLocalTime()
$_rpEnd   = [datetime]::Parse($env:VEEAM_END,   $null, [Globalization.DateTimeStyles]::RoundtripKind).ToLocalTime()
$_rpLo    = $_rpStart.AddMinutes(-5)
$_rpHi    = $_rpEnd.AddMinutes(5)
if ($null -eq $script:_needsRpLookup -or $script:_needsRpLookup.Count -eq 0) {
    Write-Output 'DIAG|rp_bytes|skipped=no_candidate_jobs'
    return
}
Write-Output ('DIAG|rp_bytes|emitted_jobs=' + $script:_emittedJobIds.Count + '|jobs_needing_lookup=' + $script:_needsRpLookup.Count + '|job_names=' + $script:_emittedJobNames.Count)
function EmitRpBytesForBackup($_bk) {
    if ($null -eq $_bk) { return }
    $_bkJobId = ''
    try { $_bkJobId = $_bk.JobId.ToString() } catch {}
    if ([string]::IsNullOrEmpty($_bkJobId)) { return }
    if (-not $script:_needsRpLookup.ContainsKey($_bkJobId)) { return }
    $_rps = @()
    try {
        $_rps = @(Get-VBRRestorePoint -Backup $_bk -CreationTimeAfter $_rpLo -CreationTimeBefore $_rpHi -ErrorAction Stop)
    } catch {
        try { $_rps = @(Get-VBRRestorePoint -Backup $_bk -ErrorAction SilentlyContinue) } catch { return }
    }
    foreach ($_rp in $_rps) {
        $_ct = [datetime]::MinValue
        try { $_ct = $_rp.CreationTime } catch { continue }
        if ($_ct -eq [datetime]::MinValue -or $_ct -lt $_rpLo -or $_ct -gt $_rpHi) { continue }
        $_rpName = try { $_rp.Name } catch { '' }
        $_rpType = try { $_rp.Type.ToString() } catch { '' }
        $_ctIso  = try { $_ct.ToUniversalTime().ToString('o') } catch { '' }
        if ([string]::IsNullOrEmpty($_ctIso)) { continue }
        $_bkSize = 0; $_dSize = 0; $_stSize = 0; $_cRatio = 0; $_dRatio = 0
        try {
            $_sto = $null
            try { $_sto = $_rp.GetStorage() } catch {}
            if ($null -ne $_sto) {
                $_stats = $null
                try { $_stats = $_sto.Stats } catch {}
                if ($null -ne $_stats) {
                    try { $_bkSize = [long]$_stats.BackupSize } catch {}
                    try { $_dSize  = [long]$_stats.DataSize } catch {}
                    try { $_stSize = [long]$_stats.StoredSize } catch {}
                    try { $_cRatio = [int]$_stats.CompressRatio } catch {}
                    try { $_dRatio = [int]$_stats.DedupRatio } catch {}
                }
            }
        } catch {}
        Write-Output ('BZ|' + $_bkJobId + '|' + (PSafe $_rpName) + '|' + $_ctIso + '|' + $_bkSize + '|' + $_dSize + '|' + $_stSize + '|' + $_cRatio + '|' + $_dRatio + '|' + $_rpType)
    }
}
$_matchedBackupIds = @{}
$_selectiveHits = 0
$_structuredNames = @($script:_candidateStructuredJobNames.Keys)
$_unstructuredNames = @($script:_candidateUnstructuredJobNames.Keys)
Write-Output ('DIAG|rp_bytes|structured_names=' + $_structuredNames.Count + '|unstructured_names=' + $_unstructuredNames.Count)
foreach ($_jobName in $_structuredNames) {
    try {
        $_bkArr = @(Get-VBRBackup -Name $_jobName -ErrorAction SilentlyContinue)
        foreach ($_bk in $_bkArr) {
            $_bid = try { $_bk.Id.ToString() } catch { '' }
            if ($_bid -and -not $_matchedBackupIds.ContainsKey($_bid)) {
                $_matchedBackupIds[$_bid] = $true
                $_selectiveHits++
                EmitRpBytesForBackup $_bk
            }
        }
    } catch {
        Write-Output ('ERR|rp_bytes.get_backup_by_name|' + (PSafe $_jobName) + ':' + (PSafe $_.Exception.Message))
    }
}
if ($_unstructuredNames.Count -gt 0) {
    $_unstructuredCmd = $null
    if (Get-Command 'Get-VBRUnstructuredBackup' -ErrorAction SilentlyContinue) { $_unstructuredCmd = 'Get-VBRUnstructuredBackup' }
    elseif (Get-Command 'Get-VBRNASBackup' -ErrorAction SilentlyContinue) { $_unstructuredCmd = 'Get-VBRNASBackup' }
    if ($null -ne $_unstructuredCmd) {
        foreach ($_jobName in $_unstructuredNames) {
            try {
                $_bkArr = @(& $_unstructuredCmd -Name $_jobName -ErrorAction SilentlyContinue)
                foreach ($_bk in $_bkArr) {
                    $_bid = try { $_bk.Id.ToString() } catch { '' }
                    if ($_bid -and -not $_matchedBackupIds.ContainsKey($_bid)) {
                        $_matchedBackupIds[$_bid] = $true
                        $_selectiveHits++
                        EmitRpBytesForBackup $_bk
                    }
                }
            } catch {
                Write-Output ('ERR|rp_bytes.get_unstructured_by_name|' + (PSafe $_jobName) + ':' + (PSafe $_.Exception.Message))
            }
        }
    } else {
        Write-Output 'DIAG|rp_bytes|unstructured_cmdlet=not_available'
    }
}
Write-Output ('DIAG|rp_bytes|selective_hits=' + $_selectiveHits)
$_fallbackUsed = $false
if ($_selectiveHits -lt $script:_needsRpLookup.Count) {
    $_fallbackUsed = $true
    $_allBkps = @()
    try { $_allBkps = @(Get-VBRBackup) } catch {
        Write-Output ('ERR|rp_bytes.get_backup|' + (PSafe $_.Exception.Message))
    }
    Write-Output ('DIAG|rp_bytes|fallback_backups_total=' + $_allBkps.Count)
    $_skipped = 0
    foreach ($_bk in $_allBkps) {
        $_bkJobId = ''
        try { $_bkJobId = $_bk.JobId.ToString() } catch {}
        if ([string]::IsNullOrEmpty($_bkJobId)) { continue }
        if (-not $script:_needsRpLookup.ContainsKey($_bkJobId)) { $_skipped++; continue }
        $_bid = try { $_bk.Id.ToString() } catch { '' }
        if ($_bid -and $_matchedBackupIds.ContainsKey($_bid)) { continue }
        if ($_bid) { $_matchedBackupIds[$_bid] = $true }
        EmitRpBytesForBackup $_bk
    }
    Write-Output ('DIAG|rp_bytes|fallback_skipped=' + $_skipped)
}
Write-Output ('DIAG|rp_bytes_done|fallback=' + $_fallbackUsed + '|matched_backups=' + $_matchedBackupIds.Count + '|' + [datetime]::UtcNow.ToString('o'))
";
        }

        /// <summary>
        /// Wraps a value as a single-quoted PowerShell literal by doubling each apostrophe and each
        /// typographic single quote, because PowerShell also treats those characters as quote marks
        /// in single-quoted strings. For example, it's becomes 'it''s'. A null value throws.
        /// </summary>
        private static string PsQuote(string v)
        {
            var sb = new StringBuilder("'");
            foreach (var c in v)
            {
                sb.Append(c);
                if (c == '\'' || c == '\u2018' || c == '\u2019' || c == '\u201A' || c == '\u201B') sb.Append(c);
            }
            return sb.Append('\'').ToString();
        }

        internal static string BuildRpLookupSeedScript(
            IEnumerable<string> jobIds,
            IEnumerable<string> structuredNames,
            IEnumerable<string> unstructuredNames)
        {
            // Each input sequence may be null, which is treated as empty. Blank entries are
            // dropped, and duplicates that differ only by case collapse to the first one. For
            // example, Job1, job1 and a blank entry reduce to just Job1.
            var normalizedJobIds = (jobIds ?? System.Array.Empty<string>())
                .Where(v => !string.IsNullOrWhiteSpace(v))
                .Distinct(System.StringComparer.OrdinalIgnoreCase)
                .ToArray();
            var normalizedStructuredNames = (structuredNames ?? System.Array.Empty<string>())
                .Where(v => !string.IsNullOrWhiteSpace(v))
                .Distinct(System.StringComparer.OrdinalIgnoreCase)
                .ToArray();
            var normalizedUnstructuredNames = (unstructuredNames ?? System.Array.Empty<string>())
                .Where(v => !string.IsNullOrWhiteSpace(v))
                .Distinct(System.StringComparer.OrdinalIgnoreCase)
                .ToArray();

            // Builds a comma-separated list of quoted items. An empty input gives @(), so the
            // matching foreach in the script does nothing and its table stays empty.
            var jobIdLiteral = string.Join(",", normalizedJobIds.Select(PsQuote));
            var structuredNamesLiteral = string.Join(",", normalizedStructuredNames.Select(PsQuote));
            var unstructuredNamesLiteral = string.Join(",", normalizedUnstructuredNames.Select(PsQuote));

            // The three tables are re-created on every run, so a new seed replaces the earlier
            // candidates instead of adding to them. Only the keys are read later: ContainsKey
            // checks job ids, and the name tables are enumerated through .Keys.
            return @"$script:_needsRpLookup = @{}
$script:_candidateStructuredJobNames = @{}
$script:_candidateUnstructuredJobNames = @{}
foreach ($_jobId in @(" + jobIdLiteral + @")) { $script:_needsRpLookup[$_jobId] = $true }
foreach ($_jobName in @(" + structuredNamesLiteral + @")) { $script:_candidateStructuredJobNames[$_jobName] = $true }
foreach ($_jobName in @(" + unstructuredNamesLiteral + @")) { $script:_candidateUnstructuredJobNames[$_jobName] = $true }
Write-Output ('DIAG|rp_seed|jobs=' + $script:_needsRpLookup.Count + '|structured=' + $script:_candidateStructuredJobNames.Count + '|unstructured=' + $script:_candidateUnstructuredJobNames.Count)
";
        }

        /// <summary>
        /// Combines the one-day window, the import/export filter and the entity emitter, then scans
        /// every backup and prints one RPE line of 11 fields for each restore point inside the
        /// window. It calls FirstNonEmptyString, FirstNonZeroLong, FirstIsoDateString and PSafe,
        /// which BuildHelperFunctions defines and BuildScriptHeader does not. Extended output here
        /// depends on the environment variable VEEAM_EXTENDED_DEBUG being '1', not on a C#
        /// parameter.
        /// </summary>
        internal static string BuildRestorePointEntitiesScript()
        {
            // The entity id is base id, client and repository name joined by underscores and cut
            // to 500 characters. The reported data size prefers the storage backup size and uses
            // the logical size only when every backup-size source is zero or missing. The
            // retention field is always empty. An exception message that matches both the plug-in
            // text and the encryption text becomes a DIAG skip line rather than ERR. Any other
            // per-backup failure prints ERR and the loop continues with the next backup.
            return BuildRestorePointWindowSection() + BuildRestorePointBackupFilterSection() + @"function EmitRestorePointEntity($_bk, $_rp) {
    if ($null -eq $_bk -or $null -eq $_rp) { return }
    $_baseId = FirstNonEmptyString @({ $_rp.Id.ToString() }, { $_rp.ObjectId.ToString() }, { $_rp.OibId.ToString() })
    if ([string]::IsNullOrWhiteSpace($_baseId)) { return }
    $_client = FirstNonEmptyString @({ $_rp.Name }, { $_rp.VmName }, { $_rp.ObjectName })
    $_group = FirstNonEmptyString @({ $_bk.JobName }, { $_bk.Name }, { $_rp.BackupName })
    $_storage = $null
    try { $_storage = $_rp.GetStorage() } catch {}
    $_stats = $null
    try { if ($null -ne $_storage) { $_stats = $_storage.Stats } } catch {}
    $_repo = $null
    try { if ($null -ne $_storage) { $_repo = $_storage.Repository } } catch {}
    if ($null -eq $_repo) { try { $_repo = $_bk.GetRepository() } catch {} }
    $_repoName = FirstNonEmptyString @({ $_repo.Name }, { $_repo.DisplayName })
    $_repoType = FirstNonEmptyString @({ $_repo.RepositoryType.ToString() }, { $_repo.Type.ToString() })
    $_repoPath = FirstNonEmptyString @({ $_repo.Path }, { $_repo.FriendlyPath }, { $_repo.SharePath })
    $_id = (PSafe $_baseId) + '_' + (PSafe $_client) + '_' + (PSafe $_repoName)
    if ($_id.Length -gt 500) { $_id = $_id.Substring(0, 500) }
    $_filePath = FirstNonEmptyString @({ $_storage.FilePath }, { $_storage.Path }, { $_rp.FilePath }, { $_rp.Path })
    $_logicalDataSize = FirstNonZeroLong @({ $_rp.DataSize }, { $_rp.OriginalSize }, { if ($null -ne $_stats) { $_stats.DataSize } })
    # Prefer storage-level backup bytes over chain-sized restore-point bytes.
    $_backupSize = FirstNonZeroLong @({ if ($null -ne $_stats) { $_stats.BackupSize } }, { if ($null -ne $_stats) { $_stats.StoredSize } }, { $_rp.BackupSize }, { $_rp.ApproxSize })
    # The report materializes the physical backup-file size into both byte columns.
    $_reportedDataSize = FirstNonZeroLong @({ $_backupSize }, { $_logicalDataSize })
    $_creation = FirstIsoDateString @({ $_rp.CreationTime }, { $_rp.CreationDateUtc }, { $_rp.CreationDate })
    $_retention = ''
    Write-Output ('RPE|' + $_id + '|' + (PSafe $_client) + '|' + (PSafe $_group) + '|' + (PSafe $_repoName) + '|' + (PSafe $_repoType) + '|' + (PSafe $_filePath) + '|' + $_reportedDataSize + '|' + $_backupSize + '|' + $_creation + '|' + (PSafe $_retention) + '|' + (PSafe $_repoPath))
}
try {
    $_backups = @(Get-VBRBackup -ErrorAction Stop)
    $script:_rpSkipReasons = @{
        imported = 0
        exported = 0
    }
    $_rpCount = 0
    $_scannedBackups = 0
    $_skippedFilter = 0
    $_rangeQueryBackups = 0
    $_rangeFallbackBackups = 0
    $_skippedOutOfRange = 0
    foreach ($_backup in $_backups) {
        $_scannedBackups++
        if (-not (ShouldCollectRestorePointBackup $_backup)) {
            $_skippedFilter++
            if ($env:VEEAM_EXTENDED_DEBUG -eq '1') {
                $_filteredName = FirstNonEmptyString @({ $_backup.JobName }, { $_backup.Name })
                $_filteredId = FirstNonEmptyString @({ $_backup.Id.ToString() }, { $_backup.JobId.ToString() })
                Write-Output ('DIAG|restore_point_entities.backup.filtered|name=' + (PSafe $_filteredName) + '|id=' + (PSafe $_filteredId))
            }
            continue
        }
        try {
            $_usedRangeFallback = $false
            $_rangeQueryBackups++
            try {
                $_rps = @(Get-VBRRestorePoint -Backup $_backup -CreationTimeAfter $_rpLo -CreationTimeBefore $_rpHi -ErrorAction Stop)
            } catch {
                $_usedRangeFallback = $true
                $_rangeFallbackBackups++
                $_rps = @(Get-VBRRestorePoint -Backup $_backup -ErrorAction SilentlyContinue)
            }
            foreach ($_rp in $_rps) {
                $_ct = [datetime]::MinValue
                try { $_ct = $_rp.CreationTime } catch { $_ct = [datetime]::MinValue }
                if ($_ct -eq [datetime]::MinValue -or $_ct -lt $_rpLo -or $_ct -gt $_rpHi) {
                    $_skippedOutOfRange++
                    continue
                }
                $_rpCount++
                EmitRestorePointEntity $_backup $_rp
            }
            if ($env:VEEAM_EXTENDED_DEBUG -eq '1') {
                $_backupName = FirstNonEmptyString @({ $_backup.JobName }, { $_backup.Name })
                Write-Output ('DIAG|restore_point_entities.backup|name=' + (PSafe $_backupName) + '|range_fallback=' + $_usedRangeFallback + '|window=' + $_rpLo.ToString('o') + '..' + $_rpHi.ToString('o'))
            }
        } catch {
            $_msg = [string]$_.Exception.Message
            if (($_msg -match 'created by an enterprise application plug-in') -and ($_msg -match 'encrypted|enctrypted')) {
                Write-Output ('DIAG|restore_point_entities.backup.skipped|' + (PSafe $_msg))
            } else {
                Write-Output ('ERR|restore_point_entities.backup|' + (PSafe $_msg))
            }
        }
    }
    Write-Output ('DIAG|restore_point_entities.backups|scanned=' + $_scannedBackups + '|skipped_filter=' + $_skippedFilter + '|skipped_imported=' + $script:_rpSkipReasons['imported'] + '|skipped_exported=' + $script:_rpSkipReasons['exported'] + '|range_queries=' + $_rangeQueryBackups + '|range_fallbacks=' + $_rangeFallbackBackups + '|skipped_out_of_range=' + $_skippedOutOfRange + '|window=' + $_rpLo.ToString('o') + '..' + $_rpHi.ToString('o'))
    Write-Output ('DIAG|restore_point_entities|count=' + $_rpCount)
} catch {
    Write-Output ('ERR|restore_point_entities|' + (PSafe $_.Exception.Message))
}
";
        }

        /// <summary>
        /// Starts a complete script: it sets Stop, defines its own helpers, imports the module from
        /// modulePath and connects inside a try block that it leaves open. Its ToIso does no UTC
        /// conversion and returns the value's own round-trip text, so dates differ from those
        /// BuildHelperFunctions produces. The apostrophes in modulePath are doubled because the
        /// path is placed in a single-quoted literal. The connect lines are re-indented into the
        /// try body.
        /// </summary>
        internal static string BuildScriptHeader(string modulePath)
        {
            return @"$ErrorActionPreference = 'Stop'
function PSafe([string]$s) {
    if ([string]::IsNullOrEmpty($s)) { return '' }
    $s.Replace('|',':').Replace(""`r`n"",' ').Replace(""`r"",' ').Replace(""`n"",' ')
}
function ToIso([object]$dt) {
    if ($null -eq $dt) { return '' }
    try { $d = [datetime]$dt; if ($d -gt [datetime]::MinValue) { return $d.ToString('o') } } catch {}
    return ''
}
function TryInt([object]$v, [int]$def = 0) { try { return [int]$v } catch { return $def } }
function TryLong([object]$v) {
    if ($null -eq $v) { return '' }
    try { return [string][long]$v } catch { return '' }
}
try {
    Import-Module '" + modulePath.Replace("'", "''") + @"' -ErrorAction Stop
    " + BuildConnectScript().Replace("\n", "\r\n    ") + @"
";
        }

        /// <summary>
        /// Closes the try block that BuildScriptHeader opened, so it is only valid after a header.
        /// Any uncaught error is written and the script exits with code 1. The finally block tries
        /// to disconnect whether the body succeeded or failed, and it ignores any error from that
        /// call.
        /// </summary>
        internal static string BuildScriptFooter()
        {
            return @"} catch {
    Write-Error ('Veeam PS error: ' + $_.Exception.Message)
    exit 1
} finally {
    try { Disconnect-VBRServer } catch {}
}
";
        }
    }
}
