/*
 * Produces PowerShell script text as C# strings for a read-only media inventory. Each section
 * builder returns a self-contained fragment that calls helpers defined in BuildHelperFunctions.
 * Those helpers must be loaded into the session before any section runs, either all at once or as
 * the BuildHelperFunctionPhases chunks. BuildRuntimeDebugFlagScript writes the script-scoped flag
 * that every debug emitter reads on each call. Every section checks its cmdlet with Get-Command,
 * reports a count or not_available on MIDIAG lines, and turns exceptions into MIERR lines, so one
 * failing source does not stop the later ones.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Veeam.PowerShell
{
    /// <summary>
    /// Builds the PowerShell scripts of the media inventory: backup repositories
    /// (disk, scale-out, object storage, cloud), tape libraries, tape pools, tape
    /// media, backups, restore points and scale-out object storage tiers. All
    /// cmdlets used are read-only Get-* queries. Each script writes pipe-delimited
    /// lines with a record prefix; the shared helper functions (MFirstPath,
    /// MEmitRepo, ...) come from BuildHelperFunctions.
    /// </summary>
    internal static class PowerShellMediaInventoryScriptBuilder
    {
        // ─────────────────────────────────────────────────────────────────
        // Media inventory: version probe and backup repositories
        //
        // Every repository source emits one MR* line per repository through
        // MEmitRepo, plus MIDIAG lines that report the cmdlet and count.
        // ─────────────────────────────────────────────────────────────────

        /// <summary>
        /// Builds the version probe with the MVER prefix, shared with the
        /// general script builder.
        /// </summary>
        internal static string BuildVersionScript()
        {
            // Only the record prefix is chosen here. The probe's commands and output format come
            // entirely from the general builder's BuildVersionScript.
            return PowerShellScriptBuilder.BuildVersionScript("MVER");
        }

        /// <summary>
        /// Enumerates disk, scale-out, object storage and cloud repositories.
        /// Emits: prefix|id|name|type_code|type_string|path|media_server|repo_host|total|free|used|status|created|device_type|description|membership|is_object|gateway_auto|source_kind|gateway_host|licensed_dns.
        /// </summary>
        internal static string BuildRepositoriesScript()
        {
            // The four fragments are joined with no separator. This stays line-safe because every
            // fragment built through BuildRepoCommand begins with an empty line and ends with a
            // line break. Records come out in this order: disk (MRDISK), scale-out (MRSOBR, from
            // two commands), object and archive storage (both MROBJ), then cloud (MRCLOUD). Each
            // block has its own try/catch, so a failure in one source writes an MIERR for its
            // source kind and the later fragments still run.
            return BuildDiskRepositoriesScript() +
                   BuildScaleOutRepositoriesScript() +
                   BuildObjectRepositoriesScript() +
                   BuildCloudRepositoriesScript();
        }

        /// <summary>
        /// The source kind disk serves three roles: the MIDIAG context, the MIERR context, and the
        /// source_kind field of each MRDISK record. A parser can therefore tie diagnostics and
        /// records to the same source by that one word.
        /// </summary>
        internal static string BuildDiskRepositoriesScript()
        {
            return BuildRepoCmdlet("Get-VBRBackupRepository", "MRDISK", "disk", false);
        }

        /// <summary>
        /// Scale-out repositories are read by two separate commands. The dedicated scale-out cmdlet
        /// goes through the shared builder. Get-VBRBackupRepository -ScaleOut is written out by
        /// hand below. Both write MRSOBR records with source kind scaleout, and the record line
        /// itself carries no field naming the command. A repository returned by both commands
        /// therefore appears as two MRSOBR lines. The command names show up only in the MIDIAG
        /// lines and in the debug payload.
        /// </summary>
        internal static string BuildScaleOutRepositoriesScript()
        {
            var sb = new StringBuilder();
            // The command name and the invocation are passed separately. The name is what
            // Get-Command probes and what the MIDIAG and not_available lines report. The
            // invocation is the text actually executed inside the try.
            sb.Append(BuildRepoCommand("Get-VBRScaleOutBackupRepository",
                "Get-VBRScaleOutBackupRepository -ErrorAction Stop",
                "MRSOBR", "scaleout", false));
            // This adds spacing only. The shared builder's output already ends with a line break,
            // so the hand-written block would start on its own line even without it.
            sb.AppendLine();
            // Scale-out repositories via the -ScaleOut switch.
            sb.AppendLine("if (Get-Command 'Get-VBRBackupRepository' -ErrorAction SilentlyContinue) {");
            // A separate try keeps a failure of the -ScaleOut call apart from the block above.
            // That block has already run and written its own records or its own MIERR.
            sb.AppendLine("    try {");
            // Wrapping the call in @( ) always yields an array. Count is then 0 for no result and
            // 1 for a single object, rather than reading some Count property of that object.
            sb.AppendLine("        $_repos = @(Get-VBRBackupRepository -ScaleOut -ErrorAction Stop)");
            // The count line is written before any record. If MEmitRepo throws partway through,
            // the catch writes an MIERR and fewer MRSOBR lines follow than the count announced.
            sb.AppendLine("        Write-Output ('MIDIAG|scaleout|cmdlet=Get-VBRBackupRepository -ScaleOut|count=' + $_repos.Count)");
            // The last argument is only a label for MEmitRepo's debug payload. The $false flag
            // makes field 17 of each record (is_object) read 0.
            sb.AppendLine("        foreach ($_repo in $_repos) { MEmitRepo 'MRSOBR' $_repo 'scaleout' $false 'Get-VBRBackupRepository -ScaleOut' }");
            // The error context scaleout.alt separates failures of the -ScaleOut call from those
            // of the block above, which report under plain scaleout.
            sb.AppendLine("    } catch { MEmitError 'scaleout.alt' $_.Exception.Message }");
            sb.AppendLine("} else {");
            // A missing base cmdlet is reported rather than thrown. The rest of the concatenated
            // repository script still runs.
            sb.AppendLine("    Write-Output 'MIDIAG|scaleout|cmdlet=Get-VBRBackupRepository -ScaleOut|not_available'");
            sb.AppendLine("}");
            return sb.ToString();
        }

        /// <summary>
        /// Object storage and archive object storage repositories both use prefix MROBJ with the
        /// object flag on, so every record from this fragment has is_object 1. Only the source_kind
        /// field (object or archive) tells the two apart. Each kind also appears as its own MIDIAG
        /// and MIERR context.
        /// </summary>
        internal static string BuildObjectRepositoriesScript()
        {
            var sb = new StringBuilder();
            sb.Append(BuildRepoCommand("Get-VBRObjectStorageRepository",
                "Get-VBRObjectStorageRepository -ErrorAction Stop",
                "MROBJ", "object", true));
            sb.AppendLine();
            // This is a second independent block with its own Get-Command check and try/catch. An
            // absent or failing archive cmdlet therefore does not suppress the object storage
            // records written by the first block.
            sb.Append(BuildRepoCommand("Get-VBRArchiveObjectStorageRepository",
                "Get-VBRArchiveObjectStorageRepository -ErrorAction Stop",
                "MROBJ", "archive", true));
            return sb.ToString();
        }

        /// <summary>
        /// Cloud repositories use prefix MRCLOUD, source kind cloud and the object flag off,
        /// through the same shared builder as disk repositories.
        /// </summary>
        internal static string BuildCloudRepositoriesScript()
        {
            return BuildRepoCmdlet("Get-VBRCloudRepository", "MRCLOUD", "cloud", false);
        }

        /// <summary>
        /// Enumerates VBR tape libraries.
        /// Emits: MTLIB|id|name|server_id|server_name|status|type.
        /// </summary>
        internal static string BuildTapeLibrariesScript()
        {
            // The cmdlet call and the record loop share one try. Any exception ends the section
            // with a single MIERR under context tape_libraries, while records already written stay
            // in the output. Each field comes from MFirstPath, which tries its paths in order,
            // skips null or blank values, and returns an empty string when nothing matches. A
            // library without a tape server still writes all seven fields, with the server ones
            // empty. Dotted paths such as TapeServer.Name are resolved one property at a time by
            // MGetRaw, and a null link anywhere along the path counts as a miss.
            return @"
if (Get-Command 'Get-VBRTapeLibrary' -ErrorAction SilentlyContinue) {
    try {
        $_libs = @(Get-VBRTapeLibrary -ErrorAction Stop)
        Write-Output ('MIDIAG|tape_libraries|count=' + $_libs.Count)
        foreach ($_lib in $_libs) {
            $id = MFirstPath $_lib @('Id','LibraryId','Uid')
            $name = MFirstPath $_lib @('Name','DisplayName')
            $serverId = MFirstPath $_lib @('TapeServer.Id','Server.Id','Host.Id','TapeServerId')
            $serverName = MFirstPath $_lib @('TapeServer.Name','Server.Name','Host.Name','TapeServerName')
            $status = MFirstPath $_lib @('Status','State')
            $type = MFirstPath $_lib @('Type','MediaType')
            Write-Output ('MTLIB|' + $id + '|' + $name + '|' + $serverId + '|' + $serverName + '|' + $status + '|' + $type)
        }
    } catch { MEmitError 'tape_libraries' $_.Exception.Message }
} else {
    Write-Output 'MIDIAG|tape_libraries|cmdlet=not_available'
}";
        }

        /// <summary>
        /// Enumerates VBR tape pools.
        /// Emits: MTPOOL|id|name|type.
        /// </summary>
        internal static string BuildTapePoolsScript()
        {
            // This follows the tape library pattern with three fields. A missing
            // Get-VBRTapeMediaPool writes cmdlet=not_available instead of a count. A count=0 line
            // therefore means the cmdlet existed, ran and returned no pools.
            return @"
if (Get-Command 'Get-VBRTapeMediaPool' -ErrorAction SilentlyContinue) {
    try {
        $_pools = @(Get-VBRTapeMediaPool -ErrorAction Stop)
        Write-Output ('MIDIAG|tape_pools|count=' + $_pools.Count)
        foreach ($_pool in $_pools) {
            $id = MFirstPath $_pool @('Id','MediaPoolId','Uid')
            $name = MFirstPath $_pool @('Name','DisplayName')
            $type = MFirstPath $_pool @('Type','MediaType')
            Write-Output ('MTPOOL|' + $id + '|' + $name + '|' + $type)
        }
    } catch { MEmitError 'tape_pools' $_.Exception.Message }
} else {
    Write-Output 'MIDIAG|tape_pools|cmdlet=not_available'
}";
        }

        /// <summary>
        /// Enumerates VBR tape media.
        /// Emits: MTMED|id|name|pool_id|pool_name|library_id|library_name|server_id|server_name|capacity|free|media_time|slot|retired|location_type|status|type.
        /// </summary>
        internal static string BuildTapeMediaScript()
        {
            // Capacity uses MFirstLongPath, which treats 0 as missing and moves on to the next
            // path. Remaining, slot, location type and status use MFirstAnyLongPath, which keeps
            // 0: a tape with Remaining 0 reports 0 rather than falling through to Free. Status and
            // location type are cast to long, so enum values are written as their numbers, and a
            // value that cannot be cast is skipped for the next path. media_time is Unix seconds
            // in UTC, and retired is 1 or 0. The name falls back to the barcode when Name is
            // blank.
            return @"
if (Get-Command 'Get-VBRTapeMedium' -ErrorAction SilentlyContinue) {
    try {
        $_media = @(Get-VBRTapeMedium -ErrorAction Stop)
        Write-Output ('MIDIAG|tape_media|count=' + $_media.Count)
        foreach ($_medium in $_media) {
            $id = MFirstPath $_medium @('Id','MediumId','Uid')
            $name = MFirstPath $_medium @('Name','Barcode','DisplayName')
            $poolId = MFirstPath $_medium @('MediaPool.Id','Pool.Id','MediaPoolId','PoolId')
            $poolName = MFirstPath $_medium @('MediaPool.Name','Pool.Name','MediaPoolName','PoolName')
            $libId = MFirstPath $_medium @('Library.Id','TapeLibrary.Id','LibraryId')
            $libName = MFirstPath $_medium @('Library.Name','TapeLibrary.Name','LibraryName')
            $serverId = MFirstPath $_medium @('TapeServer.Id','Server.Id','Host.Id','TapeServerId')
            $serverName = MFirstPath $_medium @('TapeServer.Name','Server.Name','Host.Name','TapeServerName')
            $capacity = MFirstLongPath $_medium @('Capacity','CapacityBytes','MediaSet.Capacity')
            $remaining = MFirstAnyLongPath $_medium @('Remaining','RemainingBytes','Free','FreeBytes')
            $mediaTime = MFirstEpochPath $_medium @('MediaTime','CreationTime','Created')
            $slot = MFirstAnyLongPath $_medium @('OriginalSlot','Slot','SlotNumber')
            $retired = MBoolPath $_medium @('IsRetired','Retired')
            $locType = MFirstAnyLongPath $_medium @('LocationType','Location.Type')
            $status = MFirstAnyLongPath $_medium @('Status','State')
            $type = MFirstPath $_medium @('Type','MediaType')
            Write-Output ('MTMED|' + $id + '|' + $name + '|' + $poolId + '|' + $poolName + '|' + $libId + '|' + $libName + '|' + $serverId + '|' + $serverName + '|' + $capacity + '|' + $remaining + '|' + $mediaTime + '|' + $slot + '|' + $retired + '|' + $locType + '|' + $status + '|' + $type)
        }
    } catch { MEmitError 'tape_media' $_.Exception.Message }
} else {
    Write-Output 'MIDIAG|tape_media|cmdlet=not_available'
}";
        }

        /// <summary>
        /// Emit one line per backup.
        /// Format: MBKP|backup_id|job_id|job_name|client_name|repo_id|repo_name|
        ///         media_server_name.
        /// </summary>
        internal static string BuildBackupsScript()
        {
            // MResolveBackupRepo tries four routes in a fixed order: GetRepository(),
            // GetStorage().Repository, Repository, then Info.Repository. Each route sits in its
            // own try, so a throwing route falls through to the next, and $null leaves the three
            // repository fields empty. MResolveBackupRepoSource repeats that order only to name
            // the winning route for the debug payload. The debug emitter returns at once unless
            // the flag is true. It treats a repository exposing FindExtentRepo as scale-out, so
            // storage samples can name their extent. There is no Get-Command check here: a missing
            // Get-VBRBackup surfaces as MIERR backups.
            return @"
function MResolveBackupRepo([object]$backup) {
    $repo = $null
    try { $repo = $backup.GetRepository() } catch {}
    if ($null -eq $repo) { try { $repo = $backup.GetStorage().Repository } catch {} }
    if ($null -eq $repo) { try { $repo = $backup.Repository } catch {} }
    if ($null -eq $repo) { try { $repo = $backup.Info.Repository } catch {} }
    return $repo
}
function MResolveBackupRepoSource([object]$backup) {
    try { if ($null -ne $backup.GetRepository()) { return 'GetRepository' } } catch {}
    try {
        $s = $backup.GetStorage()
        if ($null -ne $s -and $null -ne $s.Repository) { return 'GetStorage.Repository' }
    } catch {}
    try { if ($null -ne $backup.Repository) { return 'Repository' } } catch {}
    try { if ($null -ne $backup.Info.Repository) { return 'Info.Repository' } } catch {}
    return 'unresolved'
}
function MEmitBackupDebug([object]$backup, [object]$repo) {
    if (-not $script:MExtendedDebugLogging) { return }
    if ($null -eq $backup) { return }
    try {
        $backupId = MFirstPath $backup @('Id','BackupId','Uid')
        $childBackups = @()
        try { $childBackups = @($backup.FindChildBackups()) } catch {}
        $directStorages = @()
        try { $directStorages = @($backup.GetAllStorages()) } catch {}
        $childStats = $null
        $directStats = $null
        try { $childStats = MCollectBackupStats $childBackups } catch {}
        try { $directStats = MCollectBackupStats @($backup) } catch {}
        $sobr = $null
        try {
            if ($null -ne $repo -and ($repo.PSObject.Methods.Name -contains 'FindExtentRepo')) { $sobr = $repo }
        } catch {}
        $storageSamples = @()
        try { $storageSamples = MCollectStorageSamples $directStorages $sobr } catch {}
        $childBackupSamples = @()
        try {
            $childBackupSamples = @($childBackups | Select-Object -First 10 | ForEach-Object {
                [ordered]@{
                    Id = MFirstPath $_ @('Id','BackupId','Uid')
                    Name = MFirstPath $_ @('Name','BackupName')
                    RepositoryId = MFirstPath $_ @('RepositoryId','Repository.Id')
                    RepositoryName = MFirstPath $_ @('RepositoryName','Repository.Name')
                }
            })
        } catch {}
        $payload = [ordered]@{
            Kind = 'backup'
            BackupType = $(try { $backup.GetType().FullName } catch { '' })
            BackupId = $backupId
            JobId = MFirstPath $backup @('JobId','Info.JobId')
            JobName = MFirstPath $backup @('JobName','Name')
            Name = MFirstPath $backup @('Name','BackupName')
            RepositoryId = MFirstPath $repo @('Id','RepositoryId','Uid')
            RepositoryName = MFirstPath $repo @('Name','DisplayName')
            RepositoryType = $(try { $repo.GetType().FullName } catch { '' })
            RepositoryResolution = MResolveBackupRepoSource $backup
            Selected = MProbeValues $backup @(
                'Id','BackupId','Uid','JobId','JobName','Name','BackupName','RepositoryId','RepositoryName',
                'Info.JobId','Info.RepositoryId','Info.RepositoryName'
            )
            DirectStorageStats = $directStats
            ChildBackupStats = $childStats
            ChildBackupCount = $childBackups.Count
            DirectStorageCount = $directStorages.Count
            ChildBackupSamples = $childBackupSamples
            StorageSamples = $storageSamples
        }
        MEmitFootprintDebug 'MBKPDBG' 'backup' $backupId $payload
    } catch {
        MEmitDiag 'backup_debug.emit' $_.Exception.Message
    }
}
try {
    $_backups = @(Get-VBRBackup -ErrorAction Stop)
    Write-Output ('MIDIAG|backups|count=' + $_backups.Count)
    foreach ($_backup in $_backups) {
        $_repo = MResolveBackupRepo $_backup
        $id = MFirstPath $_backup @('Id','BackupId','Uid')
        $jobId = MFirstPath $_backup @('JobId','Info.JobId')
        $jobName = MFirstPath $_backup @('JobName','Name')
        $client = MFirstPath $_backup @('VmName','ObjectName','Name')
        $repoId = MFirstPath $_repo @('Id','RepositoryId','Uid')
        $repoName = MFirstPath $_repo @('Name','DisplayName')
        $mediaServer = MFirstPath $_repo @('Host.Name','Server.Name','MediaServerName','DataDomainServerName','DDServerName')
        Write-Output ('MBKP|' + $id + '|' + $jobId + '|' + $jobName + '|' + $client + '|' + $repoId + '|' + $repoName + '|' + $mediaServer)
        MEmitBackupDebug $_backup $_repo
    }
} catch { MEmitError 'backups' $_.Exception.Message }";
        }

        /// <summary>
        /// Emit one restore point. Format:
        /// MRP|backup_id|job_id|object_id|object_name|final_bytes|pre_bytes|storage_stored_bytes|dedup_ratio|compress_ratio|repo_id|repo_name.
        /// </summary>
        internal static string BuildRestorePointsScript()
        {
            // Restore points are fetched per backup, each backup in its own try. A failing backup
            // writes a backup_fail progress line and an error, and the loop then continues with
            // the next backup. The MIPROG lines carry a 1-based index and the total, for example
            // 3|10 for the third of ten backups. A failure whose message matches both the plug-in
            // text and the encrypted pattern is written as an MIDIAG skipped line instead of
            // MIERR. In MEmitRestorePoint, final and pre sizes read the point first and then fall
            // back to storage stats. Stored, dedup and compress come only from stats and stay
            // empty without storage. The repository is the storage's, otherwise the backup's.
            return @"
function MEmitRestorePointDebug([object]$backup, [object]$rp, [object]$storage, [object]$repo, [object]$stats) {
    if (-not $script:MExtendedDebugLogging) { return }
    if ($null -eq $rp) { return }
    try {
        $backupRepo = $null
        try { $backupRepo = $backup.GetRepository() } catch {}
        $extentRepo = $null
        try {
            if ($null -ne $backupRepo -and ($backupRepo.PSObject.Methods.Name -contains 'FindExtentRepo') -and $null -ne $storage) {
                $extentRepo = $backupRepo.FindExtentRepo($storage.Id)
            }
        } catch {}
        $payload = [ordered]@{
            Kind = 'restore_point'
            BackupId = MFirstPath $backup @('Id','BackupId','Uid')
            BackupJobId = MFirstPath $backup @('JobId','Info.JobId')
            RestorePointType = $(try { $rp.GetType().FullName } catch { '' })
            RestorePointId = MFirstPath $rp @('Id','ObjectId','OibId')
            ObjectId = MFirstPath $rp @('ObjectId','VmId','Id')
            ObjectName = MFirstPath $rp @('Name','VmName','ObjectName')
            Selected = MProbeValues $rp @(
                'Id','ObjectId','VmId','Name','VmName','ObjectName','StorageId',
                'RepositoryId','RepositoryName','BackupSize','ApproxSize','DataSize','StoredSize',
                'Stats.BackupSize','Stats.StoredSize','Stats.DataSize'
            )
            Storage = $(if ($null -eq $storage) { $null } else { [ordered]@{
                Type = $(try { $storage.GetType().FullName } catch { '' })
                Selected = MProbeValues $storage @(
                    'Id','StorageId','FilePath','Path','RepositoryId','RepositoryName',
                    'Repository.Id','Repository.Name','Stats.BackupSize','Stats.DataSize','Stats.StoredSize'
                )
            }})
            StorageStats = $(if ($null -eq $stats) { $null } else { MProbeValues $stats @('BackupSize','DataSize','StoredSize','DedupRatio','CompressRatio') })
            BackupRepository = $(if ($null -eq $backupRepo) { $null } else { [ordered]@{
                Id = MFirstPath $backupRepo @('Id','RepositoryId','Uid')
                Name = MFirstPath $backupRepo @('Name','DisplayName')
                Type = $(try { $backupRepo.GetType().FullName } catch { '' })
            }})
            ResolvedRepository = $(if ($null -eq $repo) { $null } else { [ordered]@{
                Id = MFirstPath $repo @('Id','RepositoryId','Uid')
                Name = MFirstPath $repo @('Name','DisplayName')
                Type = $(try { $repo.GetType().FullName } catch { '' })
            }})
            ExtentRepository = $(if ($null -eq $extentRepo) { $null } else { [ordered]@{
                Id = MFirstPath $extentRepo @('Id','RepositoryId','Uid')
                Name = MFirstPath $extentRepo @('Name','DisplayName')
                Type = $(try { $extentRepo.GetType().FullName } catch { '' })
            }})
        }
        MEmitFootprintDebug 'MRPDBG' 'restore_point' (MFirstPath $rp @('ObjectId','VmId','Id')) $payload
    } catch {
        MEmitDiag 'restore_point_debug.emit' $_.Exception.Message
    }
}
function MEmitRestorePoint([object]$backup, [object]$rp) {
    $backupId = MFirstPath $backup @('Id','BackupId','Uid')
    $jobId = MFirstPath $backup @('JobId','Info.JobId')
    $objectId = MFirstPath $rp @('ObjectId','VmId','Id')
    $objectName = MFirstPath $rp @('Name','VmName','ObjectName')
    $storage = $null
    try { $storage = $rp.GetStorage() } catch {}
    $stats = $null
    try { $stats = $storage.Stats } catch {}
    $repo = $null
    try { $repo = $storage.Repository } catch {}
    if ($null -eq $repo) { try { $repo = $backup.GetRepository() } catch {} }
    $final = MFirstLongPath $rp @('BackupSize','ApproxSize','Stats.BackupSize','Stats.StoredSize')
    if ([string]::IsNullOrEmpty($final) -and $null -ne $stats) { $final = MFirstLongPath $stats @('BackupSize','StoredSize') }
    $pre = MFirstLongPath $rp @('DataSize','OriginalSize','Stats.DataSize')
    if ([string]::IsNullOrEmpty($pre) -and $null -ne $stats) { $pre = MFirstLongPath $stats @('DataSize','OriginalSize') }
    $stored = ''
    if ($null -ne $stats) { $stored = MFirstLongPath $stats @('StoredSize','BackupSize') }
    $dedup = ''
    if ($null -ne $stats) { $dedup = MFirstAnyLongPath $stats @('DedupRatio') }
    $compress = ''
    if ($null -ne $stats) { $compress = MFirstAnyLongPath $stats @('CompressRatio') }
    $repoId = MFirstPath $repo @('Id','RepositoryId','Uid')
    $repoName = MFirstPath $repo @('Name','DisplayName')
    Write-Output ('MRP|' + $backupId + '|' + $jobId + '|' + $objectId + '|' + $objectName + '|' + $final + '|' + $pre + '|' + $stored + '|' + $dedup + '|' + $compress + '|' + $repoId + '|' + $repoName)
    MEmitRestorePointDebug $backup $rp $storage $repo $stats
}
try {
    $_backups = @(Get-VBRBackup -ErrorAction Stop)
    $_rpCount = 0
    $_backupTotal = $_backups.Count
    $_backupIndex = 0
    foreach ($_backup in $_backups) {
        $_backupIndex++
        $_backupId = MFirstPath $_backup @('Id','BackupId','Uid')
        $_backupName = MFirstPath $_backup @('Name','JobName','BackupName')
        Write-Output ('MIPROG|restore_points|backup_start|' + $_backupIndex + '|' + $_backupTotal + '|' + $_backupId + '|' + $_backupName)
        try {
            $_rps = @(Get-VBRRestorePoint -Backup $_backup -ErrorAction Stop)
            foreach ($_rp in $_rps) {
                $_rpCount++
                MEmitRestorePoint $_backup $_rp
            }
            Write-Output ('MIPROG|restore_points|backup_done|' + $_backupIndex + '|' + $_backupTotal + '|' + $_backupId + '|' + $_backupName + '|' + $_rps.Count)
        } catch {
            $_msg = [string]$_.Exception.Message
            Write-Output ('MIPROG|restore_points|backup_fail|' + $_backupIndex + '|' + $_backupTotal + '|' + $_backupId + '|' + $_backupName + '|' + (PSafe $_msg))
            if (($_msg -match 'created by an enterprise application plug-in') -and
                ($_msg -match 'encrypted|enctrypted')) {
                Write-Output ('MIDIAG|restore_points.backup.skipped|' + (PSafe $_msg))
            } else {
                MEmitError 'restore_points.backup' $_msg
            }
        }
    }
    Write-Output ('MIDIAG|restore_points|count=' + $_rpCount)
} catch { MEmitError 'restore_points' $_.Exception.Message }";
        }

        /// <summary>
        /// Returns a single PowerShell assignment of $true or $false to the script-scoped flag.
        /// Every debug emitter reads that flag at call time. The BuildHelperFunctions text assigns
        /// the same variable when it runs, so this line decides the value only if it is executed
        /// after the helpers. It can also switch debug output between sections, because the
        /// emitters never cache the flag.
        /// </summary>
        internal static string BuildRuntimeDebugFlagScript(bool extendedDebugLogging)
        {
            // The C# bool becomes PowerShell's $true or $false automatic variable, so the flag
            // holds a real boolean and -not tests work as expected.
            return "$script:MExtendedDebugLogging = " + (extendedDebugLogging ? "$true" : "$false");
        }

        /// <summary>
        /// Scale-out repository object storage inventory: capacity and archive
        /// extents of each scale-out repository, plus the backups and restore
        /// points held in object storage:
        ///
        ///   MSOBREXT|sobrId|sobrName|kind(capacity|archive)|extentId|extentName
        ///   MSOBRBKP|tierKind|sobrId|sobrName|backupId|backupName|repoId|repoName
        ///   MOSRP|tierKind|sobrId|sobrName|extentId|extentName|backupId|backupName|objectId|objectName|sizeBytes
        ///
        /// Every command is checked with Get-Command and wrapped in try/catch,
        /// so a missing cmdlet only yields a diagnostic line.
        /// </summary>
        internal static string BuildSobrObjectStorageScript()
        {
            // MEmitCommandInfo first records the sorted parameter names and each syntax line of
            // the two object storage cmdlets. Then, for each scale-out repository, it lists
            // capacity and archive extents. It probes backups for all tiers, the capacity tier,
            // the archive tier and each capacity extent. The probe script blocks are not closures,
            // so $_extent and $_backup are read when the block runs inside the current loop pass.
            // Backups from all probes are pooled in a script-scoped list that is reset for each
            // repository. Each distinct non-blank backup id then gets one restore point probe: a
            // backup returned by three probes is queried once.
            return @"
function MEmitCommandInfo([string]$commandName) {
    try {
        $_cmd = Get-Command $commandName -ErrorAction SilentlyContinue
        if ($null -eq $_cmd) {
            Write-Output ('MIDIAG|sobr_object_storage|cmdlet=' + $commandName + '|not_available')
            return
        }
        $_params = @($_cmd.Parameters.Keys | Sort-Object)
        Write-Output ('MIDIAG|sobr_object_storage|cmdlet=' + $commandName + '|parameters=' + (PSafe ([string]::Join(',', $_params))))
        try {
            $_syntax = @(Get-Command $commandName -Syntax -ErrorAction SilentlyContinue)
            foreach ($_line in $_syntax) {
                Write-Output ('MIDIAG|sobr_object_storage|cmdlet=' + $commandName + '|syntax=' + (PSafe ([string]$_line)))
            }
        } catch {}
    } catch { MEmitError ('sobr.command_info.' + $commandName) $_.Exception.Message }
}
function MEmitSobrExtent([string]$kind, [object]$sobr, [object]$extent) {
    if ($null -eq $sobr -or $null -eq $extent) { return }
    $sobrId = MFirstPath $sobr @('Id','RepositoryId','Uid')
    $sobrName = MFirstPath $sobr @('Name','DisplayName')
    $extentId = MFirstPath $extent @('Id','RepositoryId','Uid')
    $extentName = MFirstPath $extent @('Name','DisplayName')
    Write-Output ('MSOBREXT|' + $sobrId + '|' + $sobrName + '|' + $kind + '|' + $extentId + '|' + $extentName)
}
function MEmitObjectStorageBackup([string]$tierKind, [object]$sobr, [object]$backup) {
    if ($null -eq $backup) { return }
    $sobrId = MFirstPath $sobr @('Id','RepositoryId','Uid')
    $sobrName = MFirstPath $sobr @('Name','DisplayName')
    $backupId = MFirstPath $backup @('Id','BackupId','Uid')
    $backupName = MFirstPath $backup @('Name','BackupName','JobName')
    $repoId = MFirstPath $backup @('RepositoryId','Repository.Id','Info.RepositoryId')
    $repoName = MFirstPath $backup @('RepositoryName','Repository.Name','Info.RepositoryName')
    Write-Output ('MSOBRBKP|' + $tierKind + '|' + $sobrId + '|' + $sobrName + '|' + $backupId + '|' + $backupName + '|' + $repoId + '|' + $repoName)
    MEmitObjectStorageDebug 'backup' $tierKind $backupId $backup
}
function MEmitObjectStorageRp([string]$tierKind, [object]$sobr, [object]$extent, [object]$rp) {
    if ($null -eq $rp) { return }
    $sobrId = MFirstPath $sobr @('Id','RepositoryId','Uid')
    $sobrName = MFirstPath $sobr @('Name','DisplayName')
    $extentId = MFirstPath $extent @('Id','RepositoryId','Uid')
    $extentName = MFirstPath $extent @('Name','DisplayName')
    $backupId = MFirstPath $rp @('BackupId','Backup.Id','Id')
    $backupName = MFirstPath $rp @('BackupName','Backup.Name','Name')
    $objectId = MFirstPath $rp @('ObjectId','OibId','Id')
    $objectName = MFirstPath $rp @('Name','ObjectName','VmName')
    $sizeBytes = MFirstLongPath $rp @(
        'Size','SizeBytes','BackupSize','ApproxSize','DataSize','StoredSize',
        'Stats.BackupSize','Stats.StoredSize','Stats.DataSize',
        'StorageStats.BackupSize','StorageStats.StoredSize','StorageStats.DataSize',
        'Meta.Size','Info.Size'
    )
    Write-Output ('MOSRP|' + $tierKind + '|' + $sobrId + '|' + $sobrName + '|' + $extentId + '|' + $extentName + '|' + $backupId + '|' + $backupName + '|' + $objectId + '|' + $objectName + '|' + $sizeBytes)
    MEmitObjectStorageDebug 'restore_point' $tierKind $objectId $rp
}
function MEmitObjectStorageDebug([string]$kind, [string]$tierKind, [string]$itemId, [object]$item) {
    if (-not $script:MExtendedDebugLogging) { return }
    if ($null -eq $item) { return }
    $payload = [ordered]@{
        Kind = $kind
        TierKind = $tierKind
        ObjectType = $(try { $item.GetType().FullName } catch { '' })
        PropertyNames = @($item.PSObject.Properties.Name)
        Selected = MProbeValues $item @(
            'Id','Uid','OibId','BackupId','Backup.Id','BackupName','Backup.Name','Name','ObjectName','VmName',
            'Size','SizeBytes','ApproxSize','BackupSize','DataSize','StoredSize',
            'Stats.BackupSize','Stats.StoredSize','Stats.DataSize','Stats.Size',
            'StorageStats.BackupSize','StorageStats.StoredSize','StorageStats.DataSize','StorageStats.Size',
            'Meta.Size','Meta.BackupSize','Meta.StoredSize','Meta.DataSize',
            'Info.Size','Info.BackupSize','Info.StoredSize','Info.DataSize',
            'RepositoryId','RepositoryName','Repository.Id','Repository.Name',
            'StorageId','Storage.Name','ExtentId','ExtentName','ArchiveExtentId','CapacityExtentId',
            'CreationTime','CreationDateUtc','CreationDate','CompletionTime','IsArchived','IsOffloaded'
        )
    }
    try {
        $json = $payload | ConvertTo-Json -Depth 8 -Compress -WarningAction SilentlyContinue -ErrorAction SilentlyContinue
        if (-not [string]::IsNullOrWhiteSpace($json)) {
            $dbgB = [Convert]::ToBase64String([Text.Encoding]::UTF8.GetBytes($json))
            Write-Output ('MSOBRDBG|' + (PSafe $kind) + '|' + (PSafe $tierKind) + '|' + (PSafe $itemId) + '|' + $dbgB)
        }
    } catch {}
}
function MRunSobrObjectStorageBackupProbe([string]$tierKind, [object]$sobr, [scriptblock]$getter) {
    $_backups = @()
    try {
        $_backups = @(& $getter)
        Write-Output ('MIDIAG|sobr_object_storage|backup_probe=' + $tierKind + '|count=' + $_backups.Count)
        foreach ($_backup in $_backups) {
            MEmitObjectStorageBackup $tierKind $sobr $_backup
            if ($null -ne $script:_sobrObjectStorageBackups) { [void]$script:_sobrObjectStorageBackups.Add($_backup) }
        }
    } catch {
        MEmitError ('sobr.object_storage_backups.' + $tierKind) $_.Exception.Message
    }
}
function MRunSobrObjectStorageRestorePointProbe([string]$tierKind, [object]$sobr, [object]$extent, [scriptblock]$getter) {
    try {
        $_rps = @(& $getter)
        Write-Output ('MIDIAG|sobr_object_storage|restore_point_probe=' + $tierKind + '|count=' + $_rps.Count)
        foreach ($_rp in $_rps) { MEmitObjectStorageRp $tierKind $sobr $extent $_rp }
    } catch {
        MEmitError ('sobr.object_storage_restore_points.' + $tierKind) $_.Exception.Message
    }
}
MEmitCommandInfo 'Get-VBRSOBRObjectStorageBackup'
MEmitCommandInfo 'Get-VBRSOBRObjectStorageRestorePoint'
if (Get-Command 'Get-VBRBackupRepository' -ErrorAction SilentlyContinue) {
    try {
        $_sobrs = @(Get-VBRBackupRepository -ScaleOut -ErrorAction Stop)
        Write-Output ('MIDIAG|sobr_object_storage|sobr_count=' + $_sobrs.Count)
        foreach ($_sobr in $_sobrs) {
            $_capExts = @()
            $_archExts = @()
            if (Get-Command 'Get-VBRCapacityExtent' -ErrorAction SilentlyContinue) {
                try { $_capExts = @(Get-VBRCapacityExtent -Repository $_sobr -ErrorAction Stop) } catch { MEmitError 'sobr.capacity_extents' $_.Exception.Message }
            } else {
                Write-Output 'MIDIAG|sobr_object_storage|cmdlet=Get-VBRCapacityExtent|not_available'
            }
            if (Get-Command 'Get-VBRArchiveExtent' -ErrorAction SilentlyContinue) {
                try { $_archExts = @(Get-VBRArchiveExtent -Repository $_sobr -ErrorAction Stop) } catch { MEmitError 'sobr.archive_extents' $_.Exception.Message }
            } else {
                Write-Output 'MIDIAG|sobr_object_storage|cmdlet=Get-VBRArchiveExtent|not_available'
            }
            Write-Output ('MIDIAG|sobr_object_storage|sobr=' + (PSafe (MFirstPath $_sobr @('Name','DisplayName'))) + '|capacity_extents=' + $_capExts.Count + '|archive_extents=' + $_archExts.Count)
            foreach ($_extent in $_capExts) { MEmitSobrExtent 'capacity' $_sobr $_extent }
            foreach ($_extent in $_archExts) { MEmitSobrExtent 'archive' $_sobr $_extent }

            $script:_sobrObjectStorageBackups = [System.Collections.Generic.List[object]]::new()
            if (Get-Command 'Get-VBRSOBRObjectStorageBackup' -ErrorAction SilentlyContinue) {
                MRunSobrObjectStorageBackupProbe 'all' $_sobr { Get-VBRSOBRObjectStorageBackup -ErrorAction Stop }
                MRunSobrObjectStorageBackupProbe 'capacity' $_sobr { Get-VBRSOBRObjectStorageBackup -CapacityTier -ErrorAction Stop }
                MRunSobrObjectStorageBackupProbe 'archive' $_sobr { Get-VBRSOBRObjectStorageBackup -ArchiveTier -ErrorAction Stop }
                foreach ($_extent in $_capExts) {
                    MRunSobrObjectStorageBackupProbe 'capacity_extent' $_sobr { Get-VBRSOBRObjectStorageBackup -CapacityExtent $_extent -ErrorAction Stop }
                }
            } else {
                Write-Output 'MIDIAG|sobr_object_storage|cmdlet=Get-VBRSOBRObjectStorageBackup|not_available'
            }

            if (Get-Command 'Get-VBRSOBRObjectStorageRestorePoint' -ErrorAction SilentlyContinue) {
                MRunSobrObjectStorageRestorePointProbe 'all' $_sobr $null { Get-VBRSOBRObjectStorageRestorePoint -ErrorAction Stop }
                MRunSobrObjectStorageRestorePointProbe 'capacity' $_sobr $null { Get-VBRSOBRObjectStorageRestorePoint -CapacityTier -ErrorAction Stop }
                MRunSobrObjectStorageRestorePointProbe 'archive' $_sobr $null { Get-VBRSOBRObjectStorageRestorePoint -ArchiveTier -ErrorAction Stop }
                $_seenBackupIds = @{}
                foreach ($_backup in $script:_sobrObjectStorageBackups) {
                    $_bid = MFirstPath $_backup @('Id','BackupId','Uid')
                    if ([string]::IsNullOrWhiteSpace($_bid) -or $_seenBackupIds.ContainsKey($_bid)) { continue }
                    $_seenBackupIds[$_bid] = $true
                    MRunSobrObjectStorageRestorePointProbe 'backup' $_sobr $null { Get-VBRSOBRObjectStorageRestorePoint -Backup $_backup -ErrorAction Stop }
                }
            } else {
                Write-Output 'MIDIAG|sobr_object_storage|cmdlet=Get-VBRSOBRObjectStorageRestorePoint|not_available'
            }
        }
    } catch { MEmitError 'sobr_object_storage' $_.Exception.Message }
} else {
    Write-Output 'MIDIAG|sobr_object_storage|cmdlet=Get-VBRBackupRepository -ScaleOut|not_available'
}";
        }

        // =============================================================
        // Repository command and helper script builders
        // =============================================================

        /// <summary>
        /// Runs one repository cmdlet and emits each repository through MEmitRepo
        /// with the given prefix, plus an MIDIAG line with the cmdlet name and
        /// the count, or not_available when the cmdlet is missing.
        /// </summary>
        private static string BuildRepoCmdlet(string cmdlet, string prefix, string sourceKind, bool isObject)
        {
            // This shorthand covers sources whose invocation is just the command name plus
            // -ErrorAction Stop. That switch turns the cmdlet's non-terminating errors into
            // exceptions, which the generated catch reports as MIERR.
            return BuildRepoCommand(cmdlet, cmdlet + " -ErrorAction Stop", prefix, sourceKind, isObject);
        }

        /// <summary>
        /// Produces one if/else block. Get-Command checks commandName, the try runs the invocation
        /// verbatim, and each returned item goes to MEmitRepo. The else branch writes
        /// not_available. The output begins with an empty line and ends with a line break, so
        /// fragments can be joined with plain concatenation.
        /// </summary>
        private static string BuildRepoCommand(string commandName, string invocation, string prefix, string sourceKind, bool isObject)
        {
            var sb = new StringBuilder();
            // This leading empty line guarantees the block starts on its own line, even if the
            // preceding text did not end with a line break.
            sb.AppendLine();
            // Get-Command with SilentlyContinue returns nothing for an unknown command instead of
            // raising an error. The if test is then false and the not_available branch runs.
            sb.AppendLine("if (Get-Command '" + commandName + "' -ErrorAction SilentlyContinue) {");
            sb.AppendLine("    try {");
            // The invocation text is inserted as-is, so it must be a complete PowerShell
            // expression. The @( ) wrapper gives a reliable Count of 0 or 1 for empty or single
            // results.
            sb.AppendLine("        $_repos = @(" + invocation + ")");
            // commandName sits inside single-quoted PowerShell literals, where a quote is written
            // as two quotes. For example, a'b becomes a''b, which keeps the literal from closing
            // early.
            sb.AppendLine("        Write-Output ('MIDIAG|" + sourceKind + "|cmdlet=" + commandName.Replace("'", "''") + "|count=' + $_repos.Count)");
            // The generated argument is $true or $false, so MEmitRepo receives a real boolean and
            // writes 1 or 0 in is_object. prefix and sourceKind are placed inside quotes without
            // doubling, so they must not contain a single quote.
            sb.AppendLine("        foreach ($_repo in $_repos) { MEmitRepo '" + prefix + "' $_repo '" + sourceKind + "' $" + (isObject ? "true" : "false") + " '" + commandName.Replace("'", "''") + "' }");
            // sourceKind doubles as the MIERR context. Any failure in this block, whether from the
            // cmdlet or from MEmitRepo, is reported under that single context.
            sb.AppendLine("    } catch { MEmitError '" + sourceKind + "' $_.Exception.Message }");
            sb.AppendLine("} else {");
            // A missing cmdlet yields an MIDIAG line carrying the command name, not an error. This
            // lets the output tell apart "not installed" from "ran and failed".
            sb.AppendLine("    Write-Output 'MIDIAG|" + sourceKind + "|cmdlet=" + commandName.Replace("'", "''") + "|not_available'");
            sb.AppendLine("}");
            return sb.ToString();
        }

        /// <summary>
        /// Splits the helper script into named, progress-wrapped chunks so it can be loaded in
        /// steps. Each pair holds the phase name and the chunk's script text. All chunks must be
        /// loaded before any section script runs, because functions in later chunks call ones from
        /// earlier chunks: MEmitRepo calls MCollectRepoSpace, and MEmitRepoDebug calls
        /// MProbeLogicalUsage.
        /// </summary>
        internal static IReadOnlyList<KeyValuePair<string, string>> BuildHelperFunctionPhases(bool extendedDebugLogging)
        {
            // The split input is the full helper text. Apart from the added marker lines, running
            // all phases in order executes the same code as BuildHelperFunctions in one piece.
            string helper = BuildHelperFunctions(extendedDebugLogging);
            // Names are given to chunks by position, not by content. With both anchors found, the
            // three names match the three parts. If one anchor is missing, two parts merge and the
            // later names land on different code.
            string[] ranges = new[] { "core_foundations", "repository_probes", "repository_emitters" };
            // Split points are exact, ordinal matches of two function headers in the helper text.
            // Changing either header's spelling or parameter list makes that anchor miss, and its
            // code then stays inside the preceding chunk.
            string[] anchors = new[]
            {
                "function MCollectBackupStats([object]$items) {",
                "function MEmitFootprintDebug([string]$tag, [string]$kind, [string]$id, [object]$payload) {"
            };
            string[] chunks = SplitHelperScript(helper, anchors);
            var phases = new List<KeyValuePair<string, string>>(chunks.Length);
            // Each chunk is wrapped in text order, so the returned list keeps the load order that
            // the functions' dependencies require.
            for (int i = 0; i < chunks.Length; i++)
            {
                // Fallback names chunk_N use a 1-based N. With two anchors there are at most three
                // chunks, so this branch is reached only if anchors are added without matching
                // names.
                string name = i < ranges.Length ? ranges[i] : "chunk_" + (i + 1);
                // Each chunk receives its 1-based index and the total chunk count for the marker
                // lines. For example, repository_probes is marked 2|3 when both anchors are found.
                phases.Add(new KeyValuePair<string, string>(name, WrapHelperChunk(chunks[i], name, i + 1, chunks.Length)));
            }
            return phases;
        }

        /// <summary>
        /// MProbeMethods invokes only methods that have an overload definition containing "()"; any
        /// other method is recorded as __nonzeroargs__. MProbeLogicalUsage looks up types by name
        /// and skips variants whose type is not loaded or whose arguments are all null. It calls
        /// static methods through reflection with public and non-public binding, recording each
        /// result as a long string or $null. Debug emitters write compressed JSON as Base64 of its
        /// UTF-8 bytes, and Base64 contains no pipe, so the record's separators stay intact.
        /// MEmitRepo finds a container by property or by GetContainer/GetRepositoryContainer before
        /// reading space.
        /// </summary>
        internal static string BuildHelperFunctions(bool extendedDebugLogging)
        {
            // MFirstLongPath treats 0 as missing, while MFirstAnyLongPath keeps it.
            // MFirstEpochPath returns Unix seconds in UTC (1970-01-02 00:00 UTC gives 86400) and
            // skips DateTime.MinValue. MCollectRepoSpace tries the repository's paths, then the
            // container's, for each of total, free and used. It derives used only when used is
            // still empty: total 1000 and free 400 give 600, and a stored used of 0 counts as
            // empty, so it is derived too. MTypeCode casts Type to int. A missing Type converts
            // $null to 0, so RepositoryType is read only when that cast throws.
            return PowerShellScriptBuilder.BuildHelperFunctions() + @"
$script:MExtendedDebugLogging = $true

function MGetRaw([object]$o, [string]$path) {
    if ($null -eq $o -or [string]::IsNullOrWhiteSpace($path)) { return $null }
    $cur = $o
    foreach ($part in $path.Split('.')) {
        if ($null -eq $cur) { return $null }
        try { $cur = $cur.$part } catch { return $null }
    }
    return $cur
}
function MInvoke0([object]$o, [string]$methodName) {
    if ($null -eq $o -or [string]::IsNullOrWhiteSpace($methodName)) { return $null }
    try {
        $m = $o.PSObject.Methods[$methodName]
        if ($null -ne $m) { return $m.Invoke() }
    } catch {}
    try { return $o.$methodName() } catch {}
    return $null
}
function MFirstObjectPath([object]$o, [string[]]$paths) {
    foreach ($path in $paths) {
        try {
            $v = MGetRaw $o $path
            if ($null -ne $v) { return $v }
        } catch {}
    }
    return $null
}
function MFirstPath([object]$o, [string[]]$paths) {
    foreach ($path in $paths) {
        try {
            $v = MGetRaw $o $path
            if ($null -ne $v -and -not [string]::IsNullOrWhiteSpace([string]$v)) { return (PSafe ([string]$v)) }
        } catch {}
    }
    return ''
}
function MFirstLongPath([object]$o, [string[]]$paths) {
    foreach ($path in $paths) {
        try {
            $v = MGetRaw $o $path
            if ($null -ne $v) {
                $r = [long]$v
                if ($r -ne 0) { return [string]$r }
            }
        } catch {}
    }
    return ''
}
function MFirstAnyLongPath([object]$o, [string[]]$paths) {
    foreach ($path in $paths) {
        try {
            $v = MGetRaw $o $path
            if ($null -ne $v) { return [string][long]$v }
        } catch {}
    }
    return ''
}
function MFirstEpochPath([object]$o, [string[]]$paths) {
    foreach ($path in $paths) {
        try {
            $v = MGetRaw $o $path
            if ($null -ne $v) {
                $d = [datetime]$v
                if ($d -gt [datetime]::MinValue) {
                    return [string][long]((($d.ToUniversalTime()) - [datetime]::new(1970, 1, 1, 0, 0, 0, [System.DateTimeKind]::Utc)).TotalSeconds)
                }
            }
        } catch {}
    }
    return ''
}
function MBoolPath([object]$o, [string[]]$paths) {
    foreach ($path in $paths) {
        try {
            $v = MGetRaw $o $path
            if ($null -ne $v -and [bool]$v) { return '1' }
        } catch {}
    }
    return '0'
}
function MTypeCode([object]$o) {
    try { return [string][int](MGetRaw $o 'Type') } catch {}
    try { return [string][int](MGetRaw $o 'RepositoryType') } catch {}
    return ''
}
function MEmitError([string]$ctx, [string]$msg) {
    Write-Output ('MIERR|' + (PSafe $ctx) + '|' + (PSafe $msg))
}
function MEmitDiag([string]$ctx, [string]$msg) {
    Write-Output ('MIDIAG|' + (PSafe $ctx) + '|' + (PSafe $msg))
}
function MCollectRepoSpace([object]$repo, [object]$container) {
    $space = [ordered]@{
        Total = ''
        Free = ''
        Used = ''
    }

    $space.Total = MFirstLongPath $repo @(
        'TotalSpace','CachedTotalSpace','Info.CachedTotalSpace','Info.TotalSpace','Info.TotalBytes',
        'Stats.TotalSpace','Stats.TotalBytes','Capacity.TotalSpace','Capacity.TotalBytes',
        'Options.TotalSpace','RepositoryContainer.TotalSpace','RepositoryContainer.CachedTotalSpace',
        'Container.TotalSpace','Container.CachedTotalSpace'
    )
    if ([string]::IsNullOrEmpty($space.Total) -and $null -ne $container) {
        $space.Total = MFirstLongPath $container @(
            'TotalSpace','CachedTotalSpace','Info.TotalSpace','Info.CachedTotalSpace',
            'Stats.TotalSpace','Stats.TotalBytes','Capacity.TotalSpace','Capacity.TotalBytes'
        )
    }

    $space.Free = MFirstAnyLongPath $repo @(
        'FreeSpace','CachedFreeSpace','Info.CachedFreeSpace','Info.FreeSpace','Info.FreeBytes',
        'Stats.FreeSpace','Stats.FreeBytes','Capacity.FreeSpace','Capacity.FreeBytes',
        'Options.FreeSpace','RepositoryContainer.FreeSpace','RepositoryContainer.CachedFreeSpace',
        'Container.FreeSpace','Container.CachedFreeSpace'
    )
    if ([string]::IsNullOrEmpty($space.Free) -and $null -ne $container) {
        $space.Free = MFirstAnyLongPath $container @(
            'FreeSpace','CachedFreeSpace','Info.FreeSpace','Info.CachedFreeSpace',
            'Stats.FreeSpace','Stats.FreeBytes','Capacity.FreeSpace','Capacity.FreeBytes'
        )
    }

    $space.Used = MFirstLongPath $repo @(
        'UsedSpace','CachedUsedSpace','Info.CachedUsedSpace','Info.UsedSpace','Info.UsedBytes',
        'Stats.UsedSpace','Stats.UsedBytes','Capacity.UsedSpace','Capacity.UsedBytes',
        'Options.UsedSpace','RepositoryContainer.UsedSpace','RepositoryContainer.CachedUsedSpace',
        'Container.UsedSpace','Container.CachedUsedSpace'
    )
    if ([string]::IsNullOrEmpty($space.Used) -and $null -ne $container) {
        $space.Used = MFirstLongPath $container @(
            'UsedSpace','CachedUsedSpace','Info.UsedSpace','Info.CachedUsedSpace',
            'Stats.UsedSpace','Stats.UsedBytes','Capacity.UsedSpace','Capacity.UsedBytes'
        )
    }

    if ([string]::IsNullOrEmpty($space.Used) -and -not [string]::IsNullOrEmpty($space.Total) -and -not [string]::IsNullOrEmpty($space.Free)) {
        try { $space.Used = [string]([long]$space.Total - [long]$space.Free) } catch {}
    }

    return $space
}
function MProbeValues([object]$o, [string[]]$paths) {
    $probe = [ordered]@{}
    foreach ($path in $paths) {
        try {
            $v = MGetRaw $o $path
            if ($null -eq $v) {
                $probe[$path] = $null
            } elseif ($v -is [string] -or $v -is [ValueType]) {
                $probe[$path] = [string]$v
            } elseif ($v -is [System.Collections.IEnumerable]) {
                $probe[$path] = @($v | ForEach-Object { try { [string]$_ } catch { $_.GetType().FullName } })
            } else {
                $probe[$path] = $v.GetType().FullName
            }
        } catch {
            $probe[$path] = $null
        }
    }
    return $probe
}
function MProbeMethods([object]$o, [string[]]$methodNames) {
    $probe = [ordered]@{}
    if ($null -eq $o) { return $probe }
    foreach ($methodName in $methodNames) {
        try {
            $m = $o.PSObject.Methods[$methodName]
            if ($null -eq $m) {
                $probe[$methodName] = $null
                continue
            }
            if ($m.OverloadDefinitions -match '\(\)') {
                $v = MInvoke0 $o $methodName
                if ($null -eq $v) {
                    $probe[$methodName] = $null
                } elseif ($v -is [string] -or $v -is [ValueType]) {
                    $probe[$methodName] = [string]$v
                } else {
                    try {
                        $probe[$methodName] = [ordered]@{
                            Type = $v.GetType().FullName
                            Value = [string]$v
                        }
                    } catch {
                        $probe[$methodName] = $v.GetType().FullName
                    }
                }
            } else {
                $probe[$methodName] = '__nonzeroargs__'
            }
        } catch {
            $probe[$methodName] = $null
        }
    }
    return $probe
}
function MGuidString([object]$value) {
    if ($null -eq $value) { return '' }
    try {
        if ($value -is [guid]) { return $value.ToString() }
        if ($value.PSObject.Properties['Guid']) {
            $g = $value.Guid
            if ($null -ne $g) { return [string]$g }
        }
        return [string]$value
    } catch {
        return ''
    }
}
function MTryInvokeStatic([type]$type, [string]$methodName, [object[]]$args) {
    if ($null -eq $type -or [string]::IsNullOrWhiteSpace($methodName)) { return $null }
    try {
        return $type.InvokeMember($methodName, [System.Reflection.BindingFlags]'Public,NonPublic,Static,InvokeMethod', $null, $null, $args)
    } catch {
        return $null
    }
}
function MProbeLogicalUsage([object]$repo) {
    $probe = [ordered]@{}
    if ($null -eq $repo) { return $probe }

    $repoIdObj = $null
    try { $repoIdObj = MGetRaw $repo 'Id' } catch {}
    $repoGuid = ''
    try { $repoGuid = MGuidString $repoIdObj } catch {}
    $repoType = $null
    $archiveType = $null
    $usageType = $null
    try { $repoType = [type]'Veeam.Backup.Core.CBackupRepository' } catch {}
    try { $archiveType = [type]'Veeam.Backup.Core.CArchiveRepository' } catch {}
    try { $usageType = [type]'Veeam.Backup.Core.CBackupRepositoryUsage' } catch {}

    foreach ($variant in @(
        [ordered]@{ Name = 'GetRepositoryBackupsSize(Id)'; Type = $repoType; Method = 'GetRepositoryBackupsSize'; Args = @($repoIdObj) },
        [ordered]@{ Name = 'GetRepositoryBackupsSize(Guid)'; Type = $repoType; Method = 'GetRepositoryBackupsSize'; Args = @($(try { [guid]$repoGuid } catch { $null })) },
        [ordered]@{ Name = 'GetRepositoryStoragesSize(Id)'; Type = $repoType; Method = 'GetRepositoryStoragesSize'; Args = @($repoIdObj) },
        [ordered]@{ Name = 'GetRepositoryStoragesSize(Guid)'; Type = $repoType; Method = 'GetRepositoryStoragesSize'; Args = @($(try { [guid]$repoGuid } catch { $null })) },
        [ordered]@{ Name = 'CalcArchiveRepositoryUsedSizeByIndices(Id)'; Type = $repoType; Method = 'CalcArchiveRepositoryUsedSizeByIndices'; Args = @($repoIdObj) },
        [ordered]@{ Name = 'CalcArchiveRepositoryUsedSizeByIndices(Guid)'; Type = $repoType; Method = 'CalcArchiveRepositoryUsedSizeByIndices'; Args = @($(try { [guid]$repoGuid } catch { $null })) },
        [ordered]@{ Name = 'CArchiveRepository.GetTotalUsedSize(Id)'; Type = $archiveType; Method = 'GetTotalUsedSize'; Args = @($repoIdObj) },
        [ordered]@{ Name = 'CArchiveRepository.GetTotalUsedSize(Guid)'; Type = $archiveType; Method = 'GetTotalUsedSize'; Args = @($(try { [guid]$repoGuid } catch { $null })) }
    )) {
        try {
            if ($null -eq $variant.Type) {
                $probe[$variant.Name] = $null
                continue
            }
            $args = @($variant.Args | Where-Object { $null -ne $_ })
            if ($args.Count -eq 0) {
                $probe[$variant.Name] = $null
                continue
            }
            $value = MTryInvokeStatic $variant.Type $variant.Method $args
            if ($null -eq $value) {
                $probe[$variant.Name] = $null
            } else {
                try { $probe[$variant.Name] = [string][long]$value } catch { $probe[$variant.Name] = [string]$value }
            }
        } catch {
            $probe[$variant.Name] = $null
        }
    }

    if ($null -ne $usageType) {
        try {
            $usage = $null
            foreach ($usageArg in @($repoIdObj, $(try { [guid]$repoGuid } catch { $null }))) {
                if ($null -eq $usageArg) { continue }
                $usage = MTryInvokeStatic $usageType 'GetByRepository' @($usageArg)
                if ($null -ne $usage) { break }
            }
            if ($null -ne $usage) {
                $probe['CBackupRepositoryUsage'] = [ordered]@{
                    Type = $(try { $usage.GetType().FullName } catch { '' })
                    Selected = MProbeValues $usage @(
                        'UsedSpace','UsedBytes','FreeSpace','FreeBytes','TotalSpace','TotalBytes',
                        'SourceUsedSpace','RepositoryUsedSpace','DisplayUsedSpace'
                    )
                }
            }
        } catch {}
    }

    return $probe
}
function MCollectBackupStats([object]$items) {
    $result = [ordered]@{
        Count = 0
        StorageCount = 0
        BackupSizeSum = ''
        DataSizeSum = ''
        StoredSizeSum = ''
    }
    if ($null -eq $items) { return $result }

    $allStorages = New-Object System.Collections.Generic.List[object]
    foreach ($item in @($items)) {
        if ($null -eq $item) { continue }
        $result.Count++
        try {
            $_storages = @()
            try { $_storages = @($item.GetAllStorages()) } catch {}
            foreach ($_storage in $_storages) { [void]$allStorages.Add($_storage) }
        } catch {}
    }

    $result.StorageCount = $allStorages.Count
    if ($allStorages.Count -gt 0) {
        $backupSum = 0L
        $dataSum = 0L
        $storedSum = 0L
        foreach ($_storage in $allStorages) {
            $stats = $null
            try { $stats = $_storage.Stats } catch {}
            try { if ($null -ne $stats) { $backupSum += [long](MGetRaw $stats 'BackupSize') } } catch {}
            try { if ($null -ne $stats) { $dataSum += [long](MGetRaw $stats 'DataSize') } } catch {}
            try {
                if ($null -ne $stats) {
                    $stored = MFirstObjectPath $stats @('StoredSize','BackupSize')
                    if ($null -ne $stored) { $storedSum += [long]$stored }
                }
            } catch {}
        }
        $result.BackupSizeSum = [string]$backupSum
        $result.DataSizeSum = [string]$dataSum
        $result.StoredSizeSum = [string]$storedSum
    }
    return $result
}
function MCollectStorageSamples([object[]]$storages, [object]$sobr) {
    $samples = New-Object System.Collections.Generic.List[object]
    if ($null -eq $storages) { return @($samples) }
    $limit = 10
    foreach ($_storage in @($storages)) {
        if ($null -eq $_storage) { continue }
        if ($samples.Count -ge $limit) { break }
        $stats = $null
        try { $stats = $_storage.Stats } catch {}
        $extentRepo = $null
        if ($null -ne $sobr) {
            try { $extentRepo = $sobr.FindExtentRepo($_storage.Id) } catch {}
        }
        $samples.Add([ordered]@{
            Id = MFirstPath $_storage @('Id','StorageId','Uid')
            FilePath = MFirstPath $_storage @('FilePath','Path','Name')
            RepositoryId = MFirstPath $_storage @('RepositoryId','Repository.Id')
            RepositoryName = MFirstPath $_storage @('RepositoryName','Repository.Name')
            BackupSize = MFirstLongPath $stats @('BackupSize')
            DataSize = MFirstLongPath $stats @('DataSize')
            StoredSize = MFirstLongPath $stats @('StoredSize','BackupSize')
            ExtentRepositoryId = MFirstPath $extentRepo @('Id','RepositoryId','Uid')
            ExtentRepositoryName = MFirstPath $extentRepo @('Name','DisplayName')
        }) | Out-Null
    }
    return @($samples)
}
function MProbeRepositoryBackups([object]$repo) {
    $probe = [ordered]@{
        BackupCount = 0
        DirectStorageStats = $null
        ChildBackupStats = $null
        StorageSamples = @()
        ChildBackupSamples = @()
    }
    if ($null -eq $repo) { return $probe }

    $repoBackups = @()
    try { $repoBackups = @($repo.GetBackups()) } catch {
        $probe.GetBackupsError = $_.Exception.Message
    }
    $probe.BackupCount = $repoBackups.Count
    try { $probe.DirectStorageStats = MCollectBackupStats $repoBackups } catch { $probe.DirectStorageStats = $null }

    $childBackups = New-Object System.Collections.Generic.List[object]
    foreach ($_backup in $repoBackups) {
        try {
            foreach ($_child in @($_backup.FindChildBackups())) {
                if ($null -ne $_child) { [void]$childBackups.Add($_child) }
            }
        } catch {
            if (-not $probe.Contains('FindChildBackupsError')) { $probe.FindChildBackupsError = $_.Exception.Message }
        }
    }
    try { $probe.ChildBackupStats = MCollectBackupStats @($childBackups) } catch { $probe.ChildBackupStats = $null }
    try {
        $probe.ChildBackupSamples = @($childBackups | Select-Object -First 10 | ForEach-Object {
            [ordered]@{
                Id = MFirstPath $_ @('Id','BackupId','Uid')
                Name = MFirstPath $_ @('Name','BackupName')
                RepositoryId = MFirstPath $_ @('RepositoryId','Repository.Id')
                RepositoryName = MFirstPath $_ @('RepositoryName','Repository.Name')
            }
        })
    } catch {
        $probe.ChildBackupSamples = @()
    }

    $storageSampleList = New-Object System.Collections.Generic.List[object]
    foreach ($_backup in $repoBackups) {
        try {
            $_repoStorages = @()
            try { $_repoStorages = @($_backup.GetAllStorages()) } catch {}
            $_samples = @(MCollectStorageSamples $_repoStorages $repo)
            foreach ($_sample in $_samples) {
                if ($null -ne $_sample -and $storageSampleList.Count -lt 10) { [void]$storageSampleList.Add($_sample) }
            }
        } catch {
            if (-not $probe.Contains('GetAllStoragesError')) { $probe.GetAllStoragesError = $_.Exception.Message }
        }
        if ($storageSampleList.Count -ge 10) { break }
    }
    $probe.StorageSamples = @($storageSampleList)
    return $probe
}
function MEmitFootprintDebug([string]$tag, [string]$kind, [string]$id, [object]$payload) {
    if (-not $script:MExtendedDebugLogging) { return }
    if ([string]::IsNullOrWhiteSpace($tag) -or [string]::IsNullOrWhiteSpace($kind) -or [string]::IsNullOrWhiteSpace($id) -or $null -eq $payload) { return }
    try {
        $json = $payload | ConvertTo-Json -Depth 10 -Compress -WarningAction SilentlyContinue -ErrorAction SilentlyContinue
        if (-not [string]::IsNullOrWhiteSpace($json)) {
            $dbgB = [Convert]::ToBase64String([Text.Encoding]::UTF8.GetBytes($json))
            Write-Output ($tag + '|' + (PSafe $kind) + '|' + (PSafe $id) + '|' + $dbgB)
        }
    } catch {}
}
function MEmitRepoDebug([object]$repo, [string]$sourceKind, [string]$cmdletName, [object]$container, [object]$space) {
    if (-not $script:MExtendedDebugLogging) { return }
    if ($null -eq $repo) { return }
    try {
        $id = MFirstPath $repo @('Id','RepositoryId','Uid')
        $extents = MFirstObjectPath $repo @('Extents','Extent','RepositoryExtents')
        if ($null -eq $extents) { $extents = MInvoke0 $repo 'GetRepositoryExtents' }
        $repoType = ''
        try { $repoType = $repo.GetType().FullName } catch {}
        $info = MFirstObjectPath $repo @('Info')
        $containerType = ''
        $containerPropertyNames = @()
        $containerSelected = $null
        $containerMethodNames = @()
        $containerMethodProbe = $null
        if ($null -ne $container) {
            try { $containerType = $container.GetType().FullName } catch {}
            try { $containerPropertyNames = @($container.PSObject.Properties.Name) } catch { $containerPropertyNames = @() }
            try { $containerMethodNames = @($container.PSObject.Methods.Name | Sort-Object -Unique) } catch { $containerMethodNames = @() }
            try {
                $containerSelected = MProbeValues $container @(
                    'Id','Name','DisplayName','TotalSpace','CachedTotalSpace','FreeSpace','CachedFreeSpace',
                    'UsedSpace','CachedUsedSpace','Info.TotalSpace','Info.CachedTotalSpace','Info.FreeSpace',
                    'Info.CachedFreeSpace','Info.UsedSpace','Info.CachedUsedSpace'
                )
            } catch {}
            try {
                $containerMethodProbe = MProbeMethods $container @(
                    'GetSpaceInfo','GetInfo','GetStats','GetStorage','ToString'
                )
            } catch {}
        }
        $infoType = ''
        $infoPropertyNames = @()
        $infoSelected = $null
        $infoMethodNames = @()
        $infoMethodProbe = $null
        if ($null -ne $info) {
            try { $infoType = $info.GetType().FullName } catch {}
            try { $infoPropertyNames = @($info.PSObject.Properties.Name) } catch { $infoPropertyNames = @() }
            try { $infoMethodNames = @($info.PSObject.Methods.Name | Sort-Object -Unique) } catch { $infoMethodNames = @() }
            try {
                $infoSelected = MProbeValues $info @(
                    'Path','HostName','TotalSpace','CachedTotalSpace','TotalBytes','FreeSpace','CachedFreeSpace',
                    'FreeBytes','UsedSpace','CachedUsedSpace','UsedBytes'
                )
            } catch {}
            try {
                $infoMethodProbe = MProbeMethods $info @(
                    'GetSpaceInfo','GetStats','ToString'
                )
            } catch {}
        }
        $extentNames = @()
        if ($null -ne $extents) {
            try { $extentNames = @($extents | ForEach-Object { MFirstPath $_ @('Name','Repository.Name','Extent.Name','DisplayName') }) } catch { $extentNames = @() }
        }
        $logicalUsageProbe = $null
        $repositoryBackupsProbe = $null
        try { $logicalUsageProbe = MProbeLogicalUsage $repo } catch { MEmitDiag 'repo_debug.logical_usage' ($cmdletName + ':' + $_.Exception.Message) }

        $payload = [ordered]@{
            SourceKind = $sourceKind
            Cmdlet = $cmdletName
            RepoType = $repoType
            PropertyNames = @($repo.PSObject.Properties.Name)
            MethodNames = @($repo.PSObject.Methods.Name | Sort-Object -Unique)
            Selected = MProbeValues $repo @(
                'Id','RepositoryId','Uid','Name','DisplayName','Type','RepositoryType','Kind','Path','FriendlyPath',
                'Folder','SharePath','Options.Path','Info.Path','RepositoryFolder','MediaServerName','DataDomainServerName',
                'DDServerName','ServerName','Host.Name','Host.DnsName','Host.Info.Name','Info.HostName',
                'TotalSpace','CachedTotalSpace','Info.CachedTotalSpace','Info.TotalSpace','Info.TotalBytes',
                'FreeSpace','CachedFreeSpace','Info.CachedFreeSpace','Info.FreeSpace','Info.FreeBytes',
                'UsedSpace','CachedUsedSpace','Info.CachedUsedSpace','Info.UsedSpace','Info.UsedBytes',
                'RepositoryContainer.Id','RepositoryContainer.Name','RepositoryContainer.TotalSpace','RepositoryContainer.FreeSpace','RepositoryContainer.UsedSpace',
                'Container.TotalSpace','Container.FreeSpace','Container.UsedSpace',
                'GatewayHost.Name','GatewayServer.Name','Options.GatewayServer.Name','MountServer.Name',
                'LicensedHost.DnsName','Server.DnsName','CapacityTierRepository.Id','CapacityTierRepository.Name',
                'ArchiveRepository.Id','ArchiveRepository.Name','ArchiveTierRepository.Id','ArchiveTierRepository.Name',
                'ScaleOutRepository.Id','ScaleOutRepository.Name','ParentRepository.Id','ParentRepository.Name',
                'Membership','ExtentNames','Extents'
            )
            MethodProbe = MProbeMethods $repo @(
                'GetContainer','GetRepositoryContainer','GetRepositoryExtents','GetInfo','GetStats',
                'GetStorage','GetBackupRepository','GetRepository','ToString'
            )
            SpaceResolved = $space
            InfoType = $infoType
            InfoPropertyNames = $infoPropertyNames
            InfoSelected = $infoSelected
            InfoMethodNames = $infoMethodNames
            InfoMethodProbe = $infoMethodProbe
            ContainerType = $containerType
            ContainerPropertyNames = $containerPropertyNames
            ContainerSelected = $containerSelected
            ContainerMethodNames = $containerMethodNames
            ContainerMethodProbe = $containerMethodProbe
            ExtentNames = $extentNames
            LogicalUsageProbe = $logicalUsageProbe
            RepositoryBackupsProbe = $repositoryBackupsProbe
        }
        $json = $payload | ConvertTo-Json -Depth 8 -Compress -WarningAction SilentlyContinue -ErrorAction SilentlyContinue
        if (-not [string]::IsNullOrWhiteSpace($json)) {
            $dbgB = [Convert]::ToBase64String([Text.Encoding]::UTF8.GetBytes($json))
            Write-Output ('DBREPO|' + (PSafe $id) + '|' + $dbgB)
        }
    } catch {
        MEmitDiag 'repo_debug.emit' ($cmdletName + ':' + $_.Exception.Message)
    }
}
function MEmitRepo([string]$prefix, [object]$repo, [string]$sourceKind, [bool]$isObject, [string]$cmdletName) {
    if ($null -eq $repo) { return }
    $container = MFirstObjectPath $repo @('Container','RepositoryContainer')
    if ($null -eq $container) { $container = MInvoke0 $repo 'GetContainer' }
    if ($null -eq $container) { $container = MInvoke0 $repo 'GetRepositoryContainer' }
    $id = MFirstPath $repo @('Id','RepositoryId','Uid')
    $name = MFirstPath $repo @('Name','DisplayName')
    $typeCode = MTypeCode $repo
    $typeName = MFirstPath $repo @('Type','RepositoryType','Kind')
    $path = MFirstPath $repo @('Path','FriendlyPath','Folder','SharePath','Options.Path','Info.Path','RepositoryFolder')
    $mediaServer = MFirstPath $repo @('MediaServerName','DataDomainServerName','DDServerName','ServerName','Host.Name','Host.DnsName','Host.Info.Name','Info.HostName')
    $repoHost = MFirstPath $repo @('Host.Name','Host.DnsName','Server.Name','Server.DnsName','MountServer.Name','GatewayServer.Name','Info.HostName')
    $space = MCollectRepoSpace $repo $container
    $total = $space.Total
    $free = $space.Free
    $used = $space.Used
    $status = MFirstAnyLongPath $repo @('Status','State')
    $created = MFirstEpochPath $repo @('CreationDate','Created','Info.CreationTime','Info.CreationDate')
    $deviceType = MFirstPath $repo @('DeviceType','RepositoryType','Type')
    $description = MFirstPath $repo @('Description','Info.Description')
    $membership = MFirstPath $repo @('Membership','ExtentNames','Extents')
    if ([string]::IsNullOrWhiteSpace($membership) -and $null -ne $container) {
        $membership = MFirstPath $container @('Membership','ExtentNames','Extents','Name')
    }
    $gatewayAuto = MBoolPath $repo @('GatewayAutoDetect','IsAutoDetectGateway','Options.GatewayAutoDetect')
    $gatewayHost = MFirstPath $repo @('GatewayHost.Name','GatewayServer.Name','Options.GatewayServer.Name','MountServer.Name')
    $licensedDns = MFirstPath $repo @('LicensedHost.DnsName','Host.DnsName','Server.DnsName')
    Write-Output ($prefix + '|' + $id + '|' + $name + '|' + $typeCode + '|' + $typeName + '|' + $path + '|' + $mediaServer + '|' + $repoHost + '|' + $total + '|' + $free + '|' + $used + '|' + $status + '|' + $created + '|' + $deviceType + '|' + $description + '|' + $membership + '|' + ($(if ($isObject) { '1' } else { '0' })) + '|' + $gatewayAuto + '|' + $sourceKind + '|' + $gatewayHost + '|' + $licensedDns)
    MEmitRepoDebug $repo $sourceKind $cmdletName $container $space
}"; }

        /// <summary>
        /// Cuts helperScript at the first occurrence of each anchor and returns the pieces in text
        /// order. For non-blank input, joining the pieces gives back the input exactly. For
        /// example, anchors found at 5000 and 9000 in a 12000-character script give [0,5000),
        /// [5000,9000) and [9000,12000). Each later piece starts with its anchor text.
        /// </summary>
        private static string[] SplitHelperScript(string helperScript, string[] anchors)
        {
            // Blank or whitespace-only input returns a single empty chunk instead of the
            // whitespace. Callers therefore always get at least one element.
            if (string.IsNullOrWhiteSpace(helperScript))
            {
                return new[] { string.Empty };
            }
            // With no anchors there is nothing to cut, so the script comes back as one chunk and
            // the caller names it with the first phase name.
            if (anchors == null || anchors.Length == 0)
            {
                return new[] { helperScript };
            }
            var splits = new List<int>();
            foreach (string anchor in anchors)
            {
                // A blank anchor is skipped. An empty string would match at index 0, and a
                // whitespace anchor could match at an arbitrary place in the script.
                if (string.IsNullOrWhiteSpace(anchor)) { continue; }
                // Only the first occurrence counts. An anchor that appears twice cuts only before
                // its first appearance, and its second appearance stays inside that chunk.
                int idx = helperScript.IndexOf(anchor, StringComparison.Ordinal);
                // idx > 0 drops both a miss (-1) and a match at the very start, which would
                // produce an empty first chunk. The Contains check keeps two anchors that match
                // the same position from adding the same cut twice.
                if (idx > 0 && !splits.Contains(idx))
                {
                    splits.Add(idx);
                }
            }
            // None of the anchors was found, so the whole script is returned as one chunk and the
            // caller's list has one phase.
            if (splits.Count == 0)
            {
                return new[] { helperScript };
            }
            // Anchors may be given in any order. Sorting puts the cut points in text order, so
            // every Substring length computed below is positive.
            splits.Sort();
            var chunks = new List<string>(splits.Count + 1);
            int start = 0;
            foreach (int idx in splits)
            {
                // This guard skips zero-length pieces. After de-duplication and the idx > 0
                // filter, every sorted split lies above start, so each split closes exactly one
                // chunk.
                if (idx > start)
                {
                    chunks.Add(helperScript.Substring(start, idx - start));
                    start = idx;
                }
            }
            // Adds the tail from the last cut to the end of the script. Each cut is a match
            // position inside the string, so the tail always holds at least the anchor text.
            if (start < helperScript.Length)
            {
                chunks.Add(helperScript.Substring(start));
            }
            return chunks.ToArray();
        }

        /// <summary>
        /// Brackets one chunk between two MIPROG marker lines carrying the 1-based index, the total
        /// and the phase name. For example:
        /// MIPROG|init_helpers|chunk_start|1|3|core_foundations|begin before the chunk, and the
        /// matching chunk_done ...|loaded line after it.
        /// </summary>
        private static string WrapHelperChunk(string scriptBody, string phaseName, int phaseIndex, int phaseCount)
        {
            var sb = new StringBuilder();
            sb.Append("Write-Output 'MIPROG|init_helpers|chunk_start|");
            sb.Append(phaseIndex);
            sb.Append('|');
            sb.Append(phaseCount);
            sb.Append('|');
            // The phase name sits inside a single-quoted PowerShell literal, so each quote in it
            // is doubled, as with the command names in BuildRepoCommand.
            sb.Append(phaseName.Replace("'", "''"));
            // Line ends here are a bare \n regardless of Environment.NewLine, so the marker lines
            // end the same way on every platform.
            sb.Append("|begin'\n");
            sb.Append(scriptBody);
            // Without this line break, the closing marker would be glued onto the chunk's last
            // line. A final } would then be followed directly by Write-Output on the same line
            // instead of starting a new statement.
            if (!scriptBody.EndsWith("\n", StringComparison.Ordinal))
            {
                sb.Append('\n');
            }
            // The done marker is written only after the chunk's text has run, so it signals that
            // every function definition in that chunk was reached.
            sb.Append("Write-Output 'MIPROG|init_helpers|chunk_done|");
            sb.Append(phaseIndex);
            sb.Append('|');
            sb.Append(phaseCount);
            sb.Append('|');
            sb.Append(phaseName.Replace("'", "''"));
            sb.Append("|loaded'\n");
            return sb.ToString();
        }
    } // class PowerShellMediaInventoryScriptBuilder
} // namespace Veeam.PowerShell
