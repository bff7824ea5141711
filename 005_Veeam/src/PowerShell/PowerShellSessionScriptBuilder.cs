/*
 * Builds one string holding a PowerShell script. The script finds backup session objects in a time
 * window, or optionally only running ones, and writes each one as pipe-delimited text lines.
 * BuildSessionsScript joins fixed sections in a required order: type discovery by reflection,
 * optional debug functions, the EmitSession function, the time bounds, shared state, and then
 * either the reflection-based primary path or the cmdlet-based fallback path. Both paths pass
 * every matching session to EmitSession, which prints S, L and T lines and records job ids and
 * names in script-scope sets, while $seen stops a session from printing twice. The boolean flags
 * choose which fragments are spliced in, and the string arrays become quoted PowerShell array
 * literals.
 */
using System;
using System.Linq;

namespace Veeam.PowerShell {
    /// <summary>
    /// Holds no state: every helper returns a script fragment built only from its arguments, so the
    /// same inputs always give the same script text.
    /// </summary>
    internal static class PowerShellSessionScriptBuilder {
        /// <summary>
        /// The script calls PSafe, TryInt, TryLong, ToIso, FirstNonZeroLong, FirstNonEmptyString,
        /// FirstIsoDateString and LogErr, and reads $allJobObjects, but defines none of them, so
        /// whatever runs it must define them first. It also reads the start, end, console-path and
        /// last-sessions environment variables. Its only output is Write-Output lines whose first
        /// field names the record kind: DIAG, ERR, S, L and T, plus DBSESS and DBTASK when debug
        /// logging is on. inProgressOnly changes both the end bound and the filters.
        /// scanAllSessionTypes changes only how the primary path picks job types.
        /// </summary>
        internal static string BuildSessionsScript(
            bool inProgressOnly,
            bool scanAllSessionTypes,
            bool extendedDebugLogging,
            string[] allJobTypeNames,
            string[] alwaysScanSessionTypes,
            string[] replicaJobTypeNames,
            string[] copyJobTypeNames)
        {
            // This is a plain verbatim string with no interpolation, so every $ and brace reaches
            // PowerShell unchanged, and any double quote added inside must be doubled. It finds
            // CBackupSession and the EDbJobType enum by scanning the loaded assemblies, trying
            // three namespaces for the enum. Only if one is still missing and the console-path
            // variable names an existing directory does it LoadFrom six DLLs there and scan again.
            // It then takes the enum from the first parameter of the found three-argument method
            // if needed. It collects GetByTimeInterval pairs keyed by the last name segment, e.g.
            // 'CTapeBackupSession', and finds the replica and copy overloads.
            const string prelude = @"$getByTypeMethod    = $null
$cBackupSessionType = $null
$eDbJobTypeType     = $null
foreach ($asm in [AppDomain]::CurrentDomain.GetAssemblies()) {
    try {
        if ($null -eq $cBackupSessionType) {
            $t = $asm.GetType('Veeam.Backup.Core.CBackupSession', $false, $false)
            if ($null -ne $t) { $cBackupSessionType = $t }
        }
        if ($null -eq $eDbJobTypeType) {
            foreach ($tn in @('Veeam.Backup.Model.EDbJobType','Veeam.Backup.Common.EDbJobType','Veeam.Backup.Core.EDbJobType')) {
                $t = $asm.GetType($tn, $false, $false)
                if ($null -ne $t -and $t.IsEnum) { $eDbJobTypeType = $t; break }
            }
        }
        if ($null -ne $cBackupSessionType -and $null -ne $eDbJobTypeType) { break }
    } catch {}
}
if (($null -eq $cBackupSessionType -or $null -eq $eDbJobTypeType) -and
    $env:VEEAM_CONSOLE_PATH -and [IO.Directory]::Exists($env:VEEAM_CONSOLE_PATH)) {
    foreach ($dll in @('Veeam.Backup.Common.dll','Veeam.Backup.Model.dll',
                       'Veeam.Backup.Core.dll','Veeam.Backup.Core.Common.dll',
                       'Veeam.Backup.Abstractions.dll','Veeam.Backup.PowerShell.dll')) {
        $p = [IO.Path]::Combine($env:VEEAM_CONSOLE_PATH, $dll)
        if ([IO.File]::Exists($p)) { try { [Reflection.Assembly]::LoadFrom($p) | Out-Null } catch {} }
    }
    foreach ($asm in [AppDomain]::CurrentDomain.GetAssemblies()) {
        try {
            if ($null -eq $cBackupSessionType) {
                $t = $asm.GetType('Veeam.Backup.Core.CBackupSession', $false, $false)
                if ($null -ne $t) { $cBackupSessionType = $t }
            }
            if ($null -eq $eDbJobTypeType) {
                foreach ($tn in @('Veeam.Backup.Model.EDbJobType','Veeam.Backup.Common.EDbJobType','Veeam.Backup.Core.EDbJobType')) {
                    $t = $asm.GetType($tn, $false, $false)
                    if ($null -ne $t -and $t.IsEnum) { $eDbJobTypeType = $t; break }
                }
            }
        } catch {}
    }
}
if ($null -ne $cBackupSessionType) {
    foreach ($m in $cBackupSessionType.GetMethods([Reflection.BindingFlags]::Public -bor [Reflection.BindingFlags]::Static)) {
        if ($m.Name -eq 'GetByTypeAndTimeInterval' -and $m.GetParameters().Count -eq 3) {
            $getByTypeMethod = $m; break
        }
    }
}
if ($null -ne $getByTypeMethod -and $null -eq $eDbJobTypeType) {
    $pt = $getByTypeMethod.GetParameters()[0].ParameterType
    if ($pt.IsEnum) { $eDbJobTypeType = $pt }
}
Write-Output ('DIAG|resolve_types|cBackupSession=' + ($null -ne $cBackupSessionType) +
    '|eDbJobType=' + ($null -ne $eDbJobTypeType) + '|method=' + ($null -ne $getByTypeMethod))
$intervalSessionTypes = @{}
$intervalTypeNames = @(
    'Veeam.Backup.Core.CComputerBackupSession',
    'Veeam.Backup.Core.CTapeBackupSession',
    'Veeam.Backup.Core.CNasBackupSession',
    'Veeam.Backup.Core.CPluginBackupSession'
)
foreach ($asm in [AppDomain]::CurrentDomain.GetAssemblies()) {
    if ($intervalSessionTypes.Count -ge $intervalTypeNames.Count) { break }
    try {
        foreach ($tn in $intervalTypeNames) {
            $sn = $tn.Split('.')[-1]
            if ($intervalSessionTypes.ContainsKey($sn)) { continue }
            $t = $asm.GetType($tn, $false, $false)
            if ($null -eq $t) { continue }
            $m = ($t.GetMethods([Reflection.BindingFlags]::Public -bor [Reflection.BindingFlags]::Static) |
                  Where-Object { $_.Name -eq 'GetByTimeInterval' -and $_.GetParameters().Count -eq 2 } |
                  Select-Object -First 1)
            if ($null -ne $m) { $intervalSessionTypes[$sn] = @($t, $m) }
        }
    } catch {}
}
Write-Output ('DIAG|interval_types|found=' + $intervalSessionTypes.Count + '/' + $intervalTypeNames.Count)
$getReplicaMethod = $null
$getCopyMethod    = $null
foreach ($asm in [AppDomain]::CurrentDomain.GetAssemblies()) {
    if ($null -ne $getReplicaMethod -and $null -ne $getCopyMethod) { break }
    try {
        if ($null -eq $getReplicaMethod) {
            $t = $asm.GetType('Veeam.Backup.Core.CReplicaSession', $false, $false)
            if ($null -ne $t) {
                $m = ($t.GetMethods([Reflection.BindingFlags]::Public -bor [Reflection.BindingFlags]::Static) |
                      Where-Object { $_.Name -eq 'GetByTypeAndTimeInterval' -and $_.GetParameters().Count -eq 3 } |
                      Select-Object -First 1)
                if ($null -ne $m) { $getReplicaMethod = $m }
            }
        }
        if ($null -eq $getCopyMethod) {
            $t = $asm.GetType('Veeam.Backup.Core.CBackupCopySession', $false, $false)
            if ($null -ne $t) {
                $m = ($t.GetMethods([Reflection.BindingFlags]::Public -bor [Reflection.BindingFlags]::Static) |
                      Where-Object { $_.Name -eq 'GetByTypeAndTimeInterval' -and $_.GetParameters().Count -eq 3 } |
                      Select-Object -First 1)
                if ($null -ne $m) { $getCopyMethod = $m }
            }
        }
    } catch {}
}
Write-Output ('DIAG|specialized_methods|replica=' + ($null -ne $getReplicaMethod) + '|copy=' + ($null -ne $getCopyMethod))
";

            // Both fragments take the same flag. When the flag is false, the debug functions are
            // not defined and EmitSession contains no calls to them, so the script never names a
            // function it lacks.
            string debugEmitters = BuildDebugEmittersSection(extendedDebugLogging);
            // EmitSession is built as different text for each flag value, not switched at run
            // time, so a script built without logging contains no debug calls at all.
            string emitSession = BuildEmitSessionSection(extendedDebugLogging);

            // The order is required. The functions must be defined before either path calls
            // EmitSession. $startDt, $endDt, $seen and $emitted must exist before the loops read
            // them. The prelude must have run before the if can test $getByTypeMethod. A null
            // method sends control to the fallback path. When only the enum is missing, the
            // primary path still runs, but it queries no job types, only the interval types.
            string script =
                prelude
                + debugEmitters
                + emitSession
                + BuildTimeSetupSection(inProgressOnly)
                + BuildSessionStateInitSection()
                + "if ($null -ne $getByTypeMethod) {\n"
                + BuildPrimaryPath(scanAllSessionTypes, allJobTypeNames, alwaysScanSessionTypes, replicaJobTypeNames, copyJobTypeNames, BuildPrimaryRangePredicate(inProgressOnly), BuildPrimaryRangeVariables(inProgressOnly))
                + "} else {\n"
                + BuildFallbackPath(BuildFallbackRangePredicate(inProgressOnly), BuildFallbackRangeVariables(inProgressOnly))
                + "}\n"
                + "Write-Output ('DIAG|sessions_done|total=' + $emitted + '|' + [datetime]::UtcNow.ToString('o'))\n";

            return script;
        }

        /// <summary>
        /// Returns two PowerShell functions, EmitSessionDebug and EmitTaskDebug, which dump one
        /// session or one task as encoded JSON next to the normal records. Returns an empty string
        /// when the flag is off.
        /// </summary>
        private static string BuildDebugEmittersSection(bool extendedDebugLogging) {
            // Returning '' leaves both functions undefined. This works only because
            // BuildEmitSessionSection leaves out its calls for the same flag value, so callers
            // must pass both builders the same flag.
            if (!extendedDebugLogging) {
                return string.Empty;
            }

            // Each payload field is read in its own try, so a missing or throwing property gives
            // '' ($false for flags) instead of losing the record. The outer try swallows anything
            // else, so a failed dump never stops the S and T output. The Chosen sections hold the
            // values EmitSession already picked, and the candidate sections list the alternatives
            // it picked from. The JSON is capped at depth 6 and Base64-encoded from UTF-8, so the
            // payload holds no '|' or newline and the line splits as KIND|sessionId|base64. Raw
            // embeds the whole object up to that depth.
            return "function EmitSessionDebug($s, $jid, $jname, $sessRepoId, $infoPr, $infoTo, $infoTr, $infoRead, $sStartIso, $sStopIso) {\n"
                + "    try {\n"
                + "        $resolvedRepoId = FirstNonEmptyString @(\n"
                + "            { $sessRepoId },\n"
                + "            { $s.WorkDetails.RepositoryId.ToString() },\n"
                + "            { $s.RepositoryId.ToString() },\n"
                + "            { $s.Info.RepositoryId.ToString() },\n"
                + "            { $s.Info.TargetRepositoryId.ToString() },\n"
                + "            { $s.TargetRepository.Id.ToString() },\n"
                + "            { $s.GetRepository().Id.ToString() }\n"
                + "        )\n"
                + "        $resolvedRepoName = FirstNonEmptyString @(\n"
                + "            { $s.WorkDetails.RepositoryName },\n"
                + "            { $s.RepositoryName },\n"
                + "            { $s.Info.RepositoryName },\n"
                + "            { $s.Info.TargetRepositoryName },\n"
                + "            { $s.TargetRepository.Name },\n"
                + "            { $s.GetRepository().Name }\n"
                + "        )\n"
                + "        $storage = $null\n"
                + "        try { $storage = $s.GetStorage() } catch {}\n"
                + "        if ($null -eq $storage) { try { $storage = $s.Storage } catch {} }\n"
                + "        $payload = [ordered]@{\n"
                + "            Session = [ordered]@{\n"
                + "                Id = $(try { $s.Id.ToString() } catch { '' })\n"
                + "                JobId = $jid\n"
                + "                Name = $jname\n"
                + "                OriginalJobName = $(try { $s.OriginalJobName } catch { '' })\n"
                + "                BackupJobName = $(try { $s.BackupJobName } catch { '' })\n"
                + "                JobType = $(try { $s.JobType.ToString() } catch { '' })\n"
                + "                State = $(try { $s.State.ToString() } catch { '' })\n"
                + "                Result = $(try { $s.Result.ToString() } catch { '' })\n"
                + "                Algorithm = $(try { $s.Algorithm.ToString() } catch { '' })\n"
                + "                IsActiveFullMode = $(try { [bool]$s.Info.IsActiveFullMode } catch { $false })\n"
                + "            }\n"
                + "            Timing = [ordered]@{\n"
                + "                StartChosen = $sStartIso\n"
                + "                StopChosen = $sStopIso\n"
                + "                CreationTime = $(try { ToIso $s.CreationTime } catch { '' })\n"
                + "                EndTime = $(try { ToIso $s.EndTime } catch { '' })\n"
                + "                ProgressStartUtc = $(try { ToIso $s.Progress.StartTimeUtc } catch { '' })\n"
                + "                ProgressStartLocal = $(try { ToIso $s.Progress.StartTimeLocal } catch { '' })\n"
                + "                ProgressStopUtc = $(try { ToIso $s.Progress.StopTimeUtc } catch { '' })\n"
                + "                ProgressStopLocal = $(try { ToIso $s.Progress.StopTimeLocal } catch { '' })\n"
                + "                InfoProgressStartUtc = $(try { ToIso $s.Info.Progress.StartTimeUtc } catch { '' })\n"
                + "                InfoProgressStartLocal = $(try { ToIso $s.Info.Progress.StartTimeLocal } catch { '' })\n"
                + "                InfoProgressStopUtc = $(try { ToIso $s.Info.Progress.StopTimeUtc } catch { '' })\n"
                + "                InfoProgressStopLocal = $(try { ToIso $s.Info.Progress.StopTimeLocal } catch { '' })\n"
                + "            }\n"
                + "            BytesChosen = [ordered]@{\n"
                + "                Processed = $infoPr\n"
                + "                Total = $infoTo\n"
                + "                Transferred = $infoTr\n"
                + "                Read = $infoRead\n"
                + "            }\n"
                + "            BytesCandidates = [ordered]@{\n"
                + "                ProcessedSize = $(try { TryLong $s.ProcessedSize } catch { '' })\n"
                + "                TotalSize = $(try { TryLong $s.TotalSize } catch { '' })\n"
                + "                ReadSize = $(try { TryLong $s.ReadSize } catch { '' })\n"
                + "                TransferedSize = $(try { TryLong $s.TransferedSize } catch { '' })\n"
                + "                ProgressProcessedSize = $(try { TryLong $s.Progress.ProcessedSize } catch { '' })\n"
                + "                ProgressTotalSize = $(try { TryLong $s.Progress.TotalSize } catch { '' })\n"
                + "                ProgressReadSize = $(try { TryLong $s.Progress.ReadSize } catch { '' })\n"
                + "                ProgressTransferedSize = $(try { TryLong $s.Progress.TransferedSize } catch { '' })\n"
                + "                InfoProgressProcessedSize = $(try { TryLong $s.Info.Progress.ProcessedSize } catch { '' })\n"
                + "                InfoProgressTotalSize = $(try { TryLong $s.Info.Progress.TotalSize } catch { '' })\n"
                + "                InfoProgressReadSize = $(try { TryLong $s.Info.Progress.ReadSize } catch { '' })\n"
                + "                InfoProgressTransferedSize = $(try { TryLong $s.Info.Progress.TransferedSize } catch { '' })\n"
                + "                InfoBackedUpSize = $(try { TryLong $s.Info.BackedUpSize } catch { '' })\n"
                + "                InfoBackupTotalSize = $(try { TryLong $s.Info.BackupTotalSize } catch { '' })\n"
                + "                BackupStatsBackupSize = $(try { TryLong $s.BackupStats.BackupSize } catch { '' })\n"
                + "                BackupStatsDataSize = $(try { TryLong $s.BackupStats.DataSize } catch { '' })\n"
                + "                BackupStatsDedupRatio = $(try { TryInt $s.BackupStats.DedupRatio } catch { '' })\n"
                + "                BackupStatsCompressRatio = $(try { TryInt $s.BackupStats.CompressRatio } catch { '' })\n"
                + "                ProgressAvgSpeed = $(try { TryLong $s.Progress.AvgSpeed } catch { '' })\n"
                + "                ProgressTotalObjects = $(try { TryInt $s.Progress.TotalObjects } catch { '' })\n"
                + "            }\n"
                + "            Target = [ordered]@{\n"
                + "                SessionRepoId = $sessRepoId\n"
                + "                ResolvedRepositoryId = $resolvedRepoId\n"
                + "                ResolvedRepositoryName = $resolvedRepoName\n"
                + "                WorkDetailsRepositoryId = $(try { $s.WorkDetails.RepositoryId.ToString() } catch { '' })\n"
                + "                RepositoryId = $(try { $s.RepositoryId.ToString() } catch { '' })\n"
                + "                InfoRepositoryId = $(try { $s.Info.RepositoryId.ToString() } catch { '' })\n"
                + "                InfoTargetRepositoryId = $(try { $s.Info.TargetRepositoryId.ToString() } catch { '' })\n"
                + "                TargetRepositoryId = $(try { $s.TargetRepository.Id.ToString() } catch { '' })\n"
                + "                TargetRepositoryName = $(try { $s.TargetRepository.Name } catch { '' })\n"
                + "                GetRepositoryId = $(try { $s.GetRepository().Id.ToString() } catch { '' })\n"
                + "                GetRepositoryName = $(try { $s.GetRepository().Name } catch { '' })\n"
                + "            }\n"
                + "            Storage = [ordered]@{\n"
                + "                Type = $(try { $storage.GetType().FullName } catch { '' })\n"
                + "                Id = $(try { $storage.Id.ToString() } catch { '' })\n"
                + "                RepositoryId = FirstNonEmptyString @(\n"
                + "                    { $storage.RepositoryId.ToString() },\n"
                + "                    { $storage.BackupRepositoryId.ToString() }\n"
                + "                )\n"
                + "                RepositoryName = FirstNonEmptyString @(\n"
                + "                    { $storage.Repository.Name },\n"
                + "                    { $storage.BackupRepository.Name }\n"
                + "                )\n"
                + "                BackupSize = $(try { TryLong $storage.Stats.BackupSize } catch { '' })\n"
                + "                DataSize = $(try { TryLong $storage.Stats.DataSize } catch { '' })\n"
                + "                StoredSize = $(try { TryLong $storage.Stats.StoredSize } catch { '' })\n"
                + "                DedupRatio = $(try { TryInt $storage.Stats.DedupRatio } catch { '' })\n"
                + "                CompressRatio = $(try { TryInt $storage.Stats.CompressRatio } catch { '' })\n"
                + "            }\n"
                + "            Raw = $s\n"
                + "        }\n"
                + "        $dbgJ = $payload | ConvertTo-Json -Depth 6 -WarningAction SilentlyContinue -ErrorAction SilentlyContinue\n"
                + "        $dbgB = [Convert]::ToBase64String([Text.Encoding]::UTF8.GetBytes($dbgJ))\n"
                + "        Write-Output ('DBSESS|' + $s.Id + '|' + $dbgB)\n"
                + "    } catch {}\n"
                + "}\n"
                + "function EmitTaskDebug($s, $t, $jid, $jname, $sessRepoId, $tObj, $tHost, $tStart, $tStop, $tPr, $tTotal) {\n"
                + "    try {\n"
                + "        $storage = $null\n"
                + "        try { $storage = $t.GetStorage() } catch {}\n"
                + "        if ($null -eq $storage) { try { $storage = $t.Storage } catch {} }\n"
                + "        $resolvedRepoId = FirstNonEmptyString @(\n"
                + "            { $t.RepositoryId.ToString() },\n"
                + "            { $t.Info.RepositoryId.ToString() },\n"
                + "            { $t.Info.TargetRepositoryId.ToString() },\n"
                + "            { $storage.RepositoryId.ToString() },\n"
                + "            { $storage.BackupRepositoryId.ToString() },\n"
                + "            { $sessRepoId }\n"
                + "        )\n"
                + "        $resolvedRepoName = FirstNonEmptyString @(\n"
                + "            { $t.RepositoryName },\n"
                + "            { $t.Info.RepositoryName },\n"
                + "            { $t.Info.TargetRepositoryName },\n"
                + "            { $storage.Repository.Name },\n"
                + "            { $storage.BackupRepository.Name }\n"
                + "        )\n"
                + "        $payload = [ordered]@{\n"
                + "            Session = [ordered]@{\n"
                + "                SessionId = $(try { $s.Id.ToString() } catch { '' })\n"
                + "                JobId = $jid\n"
                + "                JobName = $jname\n"
                + "                SessionRepositoryId = $sessRepoId\n"
                + "            }\n"
                + "            Task = [ordered]@{\n"
                + "                Id = $(try { $t.Id.ToString() } catch { '' })\n"
                + "                Name = $(try { $t.Name } catch { '' })\n"
                + "                VmDisplayName = $(try { $t.VmDisplayName } catch { '' })\n"
                + "                ObjectName = $tObj\n"
                + "                HostNameCandidate = $tHost\n"
                + "                VmUuid = FirstNonEmptyString @(\n"
                + "                    { $t.VmInfo.VmUuid.ToString() },\n"
                + "                    { $t.VmInfo.Uuid.ToString() }\n"
                + "                )\n"
                + "                Status = $(try { $t.Status.ToString() } catch { '' })\n"
                + "                Reason = $(try { $t.Reason } catch { '' })\n"
                + "                IsFullMode = $(try { [bool]$t.IsFullMode } catch { $false })\n"
                + "            }\n"
                + "            Timing = [ordered]@{\n"
                + "                StartChosen = $tStart\n"
                + "                StopChosen = $tStop\n"
                + "                StartTime = $(try { ToIso $t.StartTime } catch { '' })\n"
                + "                StopTime = $(try { ToIso $t.StopTime } catch { '' })\n"
                + "                ProgressStartUtc = $(try { ToIso $t.Progress.StartTimeUtc } catch { '' })\n"
                + "                ProgressStartLocal = $(try { ToIso $t.Progress.StartTimeLocal } catch { '' })\n"
                + "                ProgressStopUtc = $(try { ToIso $t.Progress.StopTimeUtc } catch { '' })\n"
                + "                ProgressStopLocal = $(try { ToIso $t.Progress.StopTimeLocal } catch { '' })\n"
                + "                InfoProgressStartUtc = $(try { ToIso $t.Info.Progress.StartTimeUtc } catch { '' })\n"
                + "                InfoProgressStartLocal = $(try { ToIso $t.Info.Progress.StartTimeLocal } catch { '' })\n"
                + "                InfoProgressStopUtc = $(try { ToIso $t.Info.Progress.StopTimeUtc } catch { '' })\n"
                + "                InfoProgressStopLocal = $(try { ToIso $t.Info.Progress.StopTimeLocal } catch { '' })\n"
                + "            }\n"
                + "            BytesChosen = [ordered]@{\n"
                + "                Processed = $tPr\n"
                + "                Total = $tTotal\n"
                + "                Transferred = $(try { TryLong $t.TransferredSize } catch { '' })\n"
                + "            }\n"
                + "            BytesCandidates = [ordered]@{\n"
                + "                ProcessedSize = $(try { TryLong $t.ProcessedSize } catch { '' })\n"
                + "                TotalSize = $(try { TryLong $t.TotalSize } catch { '' })\n"
                + "                TransferredSize = $(try { TryLong $t.TransferredSize } catch { '' })\n"
                + "                ProgressProcessedSize = $(try { TryLong $t.Progress.ProcessedSize } catch { '' })\n"
                + "                ProgressTotalSize = $(try { TryLong $t.Progress.TotalSize } catch { '' })\n"
                + "                ProgressReadSize = $(try { TryLong $t.Progress.ReadSize } catch { '' })\n"
                + "                ProgressTransferedSize = $(try { TryLong $t.Progress.TransferedSize } catch { '' })\n"
                + "                InfoProgressProcessedSize = $(try { TryLong $t.Info.Progress.ProcessedSize } catch { '' })\n"
                + "                InfoProgressTotalSize = $(try { TryLong $t.Info.Progress.TotalSize } catch { '' })\n"
                + "                InfoProgressReadSize = $(try { TryLong $t.Info.Progress.ReadSize } catch { '' })\n"
                + "                InfoProgressTransferedSize = $(try { TryLong $t.Info.Progress.TransferedSize } catch { '' })\n"
                + "            }\n"
                + "            Target = [ordered]@{\n"
                + "                ResolvedRepositoryId = $resolvedRepoId\n"
                + "                ResolvedRepositoryName = $resolvedRepoName\n"
                + "                RepositoryId = $(try { $t.RepositoryId.ToString() } catch { '' })\n"
                + "                InfoRepositoryId = $(try { $t.Info.RepositoryId.ToString() } catch { '' })\n"
                + "                InfoTargetRepositoryId = $(try { $t.Info.TargetRepositoryId.ToString() } catch { '' })\n"
                + "                SessionRepositoryId = $sessRepoId\n"
                + "            }\n"
                + "            Storage = [ordered]@{\n"
                + "                Type = $(try { $storage.GetType().FullName } catch { '' })\n"
                + "                Id = $(try { $storage.Id.ToString() } catch { '' })\n"
                + "                RepositoryId = FirstNonEmptyString @(\n"
                + "                    { $storage.RepositoryId.ToString() },\n"
                + "                    { $storage.BackupRepositoryId.ToString() }\n"
                + "                )\n"
                + "                RepositoryName = FirstNonEmptyString @(\n"
                + "                    { $storage.Repository.Name },\n"
                + "                    { $storage.BackupRepository.Name }\n"
                + "                )\n"
                + "                BackupSize = $(try { TryLong $storage.Stats.BackupSize } catch { '' })\n"
                + "                DataSize = $(try { TryLong $storage.Stats.DataSize } catch { '' })\n"
                + "                StoredSize = $(try { TryLong $storage.Stats.StoredSize } catch { '' })\n"
                + "                DedupRatio = $(try { TryInt $storage.Stats.DedupRatio } catch { '' })\n"
                + "                CompressRatio = $(try { TryInt $storage.Stats.CompressRatio } catch { '' })\n"
                + "            }\n"
                + "            Raw = $t\n"
                + "        }\n"
                + "        $dbgJ = $payload | ConvertTo-Json -Depth 6 -WarningAction SilentlyContinue -ErrorAction SilentlyContinue\n"
                + "        $dbgB = [Convert]::ToBase64String([Text.Encoding]::UTF8.GetBytes($dbgJ))\n"
                + "        Write-Output ('DBTASK|' + $s.Id + '|' + $dbgB)\n"
                + "    } catch {}\n"
                + "}\n";
        }

        /// <summary>
        /// Returns EmitSession. For one session it prints an S line, then an L line for each log
        /// record that has a title or description, then a T line for each task, and it records the
        /// job in the script-scope sets. Tasks come from Get-VBRTaskSession. If that pipeline
        /// throws at any point, $s.GetTaskSessions() runs with the same body, and only a second
        /// failure goes to LogErr. Fields are positional after the kind: S has 19, T has 15 and L
        /// has 5, so inserting a field shifts every later index. The flag splices a debug call
        /// after the S line and after each T line, each on its own line.
        /// </summary>
        private static string BuildEmitSessionSection(bool extendedDebugLogging) {
            // Size candidates are script blocks passed to FirstNonZeroLong in order of preference,
            // so none is read here. If the chosen processed or transferred size is empty or '0',
            // or a task's processed, total or transferred size is, the job id goes into
            // _needsRpLookup and the job name into a candidate set. That set is the unstructured
            // one when JobType is in the fixed list of seven values and the structured one
            // otherwise. Progress times come first only for JobType 12000 to 12010, 12100 or
            // 12101: 12005 tries Info.Progress.StartTimeUtc first, while 12011 uses CreationTime.
            // Host candidates skip 'C:\Data' and '\\srv\share' but keep 'web01'.
            return @"function EmitSession($s) {
    $jid = try { $s.JobId.ToString() } catch { '' }
    if ($jid -and $jid -ne '00000000-0000-0000-0000-000000000000') {
        $script:_emittedJobIds[$jid] = $true
    }
    $infoPr = FirstNonZeroLong @(
        { $s.ProcessedSize },
        { $s.Progress.ProcessedSize },
        { $s.Info.Progress.ProcessedSize },
        { $s.BackupStats.BackupSize },
        { $s.Info.BackedUpSize }
    )
    $infoTo = FirstNonZeroLong @(
        { $s.TotalSize },
        { $s.Progress.TotalSize },
        { $s.Info.Progress.TotalSize },
        { $s.Info.BackupTotalSize },
        { $s.BackupStats.DataSize }
    )
    $infoTr = FirstNonZeroLong @(
        { $s.TransferedSize },
        { $s.Progress.TransferedSize },
        { $s.Info.Progress.TransferedSize }
    )
    $infoRead = FirstNonZeroLong @(
        { $s.ReadSize },
        { $s.Progress.ReadSize },
        { $s.Info.Progress.ReadSize }
    )
    if ($jid -and ([string]::IsNullOrEmpty($infoPr) -or $infoPr -eq '0' -or [string]::IsNullOrEmpty($infoTr) -or $infoTr -eq '0')) {
        $script:_needsRpLookup[$jid] = $true
    }
    $dedupR   = try { TryInt  $s.BackupStats.DedupRatio }    catch { '' }
    $cmpR     = try { TryInt  $s.BackupStats.CompressRatio } catch { '' }
    $avgSpd   = try { TryLong $s.Progress.AvgSpeed }         catch { '' }
    $totalObj = try { TryInt  $s.Progress.TotalObjects }     catch { '' }
    $algo         = try { TryInt $s.Algorithm } catch { 0 }
    $progress     = try { TryInt $s.Progress.Percents } catch { '' }
    $isActiveFull = try { if ($s.Info.IsActiveFullMode) { '1' } else { '0' } } catch { '0' }
    $sessRepoId = try { $r = $s.WorkDetails.RepositoryId.ToString(); if ($r -and $r -ne '00000000-0000-0000-0000-000000000000') { $r } else { '' } } catch { '' }
    $jname    = try { $s.JobName } catch { '' }
    if ([string]::IsNullOrEmpty($jname)) { $jname = try { $s.OriginalJobName } catch { '' } }
    if ([string]::IsNullOrEmpty($jname)) { $jname = try { $s.BackupJobName }  catch { '' } }
    if ([string]::IsNullOrEmpty($jname)) { $jname = try { $s.Name }           catch { '' } }
    $jname = PSafe $jname
    try {
        if ($jname) {
            $script:_emittedJobNames[$jname] = $true
            $jt = TryInt $s.JobType
            if ($jt -in @(13000,13001,13003,13004,13005,13006,13007)) {
                $script:_emittedUnstructuredJobNames[$jname] = $true
                if ($jid -and $script:_needsRpLookup.ContainsKey($jid)) { $script:_candidateUnstructuredJobNames[$jname] = $true }
            } else {
                $script:_emittedStructuredJobNames[$jname] = $true
                if ($jid -and $script:_needsRpLookup.ContainsKey($jid)) { $script:_candidateStructuredJobNames[$jname] = $true }
            }
        }
    } catch { LogErr 'EmitSession.JobNameTracking' ([string]$s.Id + ':' + $_.Exception.Message) }
    $jtNum = TryInt $s.JobType
    $isEpAgentTiming = (($jtNum -ge 12000 -and $jtNum -le 12010) -or $jtNum -eq 12100 -or $jtNum -eq 12101)
    $sStartIso = if ($isEpAgentTiming) {
        FirstIsoDateString @(
            { $s.Info.Progress.StartTimeUtc },
            { $s.Info.Progress.StartTimeLocal },
            { $s.Progress.StartTimeUtc },
            { $s.Progress.StartTimeLocal },
            { $s.CreationTime }
        )
    } else {
        ToIso $s.CreationTime
    }
    $sStopIso = if ($isEpAgentTiming) {
        FirstIsoDateString @(
            { $s.Info.Progress.StopTimeUtc },
            { $s.Info.Progress.StopTimeLocal },
            { $s.Progress.StopTimeUtc },
            { $s.Progress.StopTimeLocal },
            { $s.EndTime }
        )
    } else {
        ToIso $s.EndTime
    }
    Write-Output ('S|' + $s.Id + '|' + (PSafe $jname) + '|' + $sStartIso + '|' +
        $sStopIso + '|' + (PSafe $s.State) + '|' + (PSafe $s.Result) + '|' +
        (TryInt $s.JobType) + '|' + $algo + '|' + $infoPr + '|' + $infoTo + '|' + $infoTr + '|' + $progress + '|' + $dedupR + '|' + $cmpR + '|' + $avgSpd + '|' + $totalObj + '|' + $isActiveFull + '|' + $sessRepoId + '|' + $infoRead)
"
+ (extendedDebugLogging ? "    EmitSessionDebug $s $jid $jname $sessRepoId $infoPr $infoTo $infoTr $infoRead $sStartIso $sStopIso\n" : string.Empty)
+ @"    try {
        $logResult = $s.Logger.GetLog()
        if ($null -ne $logResult) {
            foreach ($r in @($logResult.UpdatedRecords)) {
                $lTitle = try { PSafe $r.Title }             catch { '' }
                $lDesc  = try { PSafe $r.Description }       catch { '' }
                $lStat  = try { PSafe $r.Status.ToString() } catch { '' }
                $lTime  = try { ToIso $r.Time }              catch { '' }
                if ($lTitle -or $lDesc) {
                    Write-Output ('L|' + $s.Id + '|' + $lTime + '|' + $lStat + '|' + $lTitle + '|' + $lDesc)
                }
            }
        }
    } catch { LogErr 'EmitSession.Logs' ([string]$s.Id + ':' + $_.Exception.Message) }
    try {
        @(Get-VBRTaskSession -Session $s) | ForEach-Object {
            $t = $_
            $fm    = if ($t.IsFullMode) { 'True' } else { 'False' }
            $tUuid = try { $t.VmInfo.VmUuid.ToString() } catch { try { $t.VmInfo.Uuid.ToString() } catch { '' } }
            $tObj  = try { PSafe $t.Info.ObjectName } catch { try { PSafe $t.ObjectName } catch { '' } }
            $tHost = FirstNonEmptyString @(
                { $v = try { PSafe $t.Info.ObjectName } catch { '' }; if ($v -and $v -notmatch '^[A-Za-z]:\\' -and -not $v.StartsWith('\\')) { $v } },
                { $v = try { PSafe $t.Info.SourceObjectName } catch { '' }; if ($v -and $v -notmatch '^[A-Za-z]:\\' -and -not $v.StartsWith('\\')) { $v } },
                { $v = try { PSafe $t.ObjectName } catch { '' }; if ($v -and $v -notmatch '^[A-Za-z]:\\' -and -not $v.StartsWith('\\')) { $v } },
                { $v = try { PSafe $t.SourceObjectName } catch { '' }; if ($v -and $v -notmatch '^[A-Za-z]:\\' -and -not $v.StartsWith('\\')) { $v } },
                { $v = try { PSafe $t.VmDisplayName } catch { '' }; if ($v -and $v -notmatch '^[A-Za-z]:\\' -and -not $v.StartsWith('\\')) { $v } }
            )
            $tStart = FirstIsoDateString @(
                { $t.StartTime },
                { $t.Progress.StartTimeUtc },
                { $t.Progress.StartTimeLocal },
                { $t.Info.Progress.StartTimeUtc },
                { $t.Info.Progress.StartTimeLocal }
            )
            $tStop = FirstIsoDateString @(
                { $t.StopTime },
                { $t.Progress.StopTimeUtc },
                { $t.Progress.StopTimeLocal },
                { $t.Info.Progress.StopTimeUtc },
                { $t.Info.Progress.StopTimeLocal }
            )
            $tPr   = TryLong $t.ProcessedSize
            $tTotal = FirstNonZeroLong @(
                { $t.TotalSize },
                { $t.Progress.TotalSize },
                { $t.Info.Progress.TotalSize }
            )
            if ($jid -and (($tPr -eq '' -or $tPr -eq '0') -or ($tTotal -eq '' -or $tTotal -eq '0') -or ((TryLong $t.TransferredSize) -eq '' -or (TryLong $t.TransferredSize) -eq '0'))) { $script:_needsRpLookup[$jid] = $true; if ($jname) { if ($jt -in @(13000,13001,13003,13004,13005,13006,13007)) { $script:_candidateUnstructuredJobNames[$jname] = $true } else { $script:_candidateStructuredJobNames[$jname] = $true } } }
            Write-Output ('T|' + $s.Id + '|' + $t.Id + '|' + (PSafe $t.Name) + '|' +
                (PSafe $t.VmDisplayName) + '|' + $tObj + '|' + $tHost + '|' + $tStart + '|' + $tStop + '|' +
                (PSafe $t.Status) + '|' + $fm + '|' + $tPr + '|' +
                $tTotal + '|' + (TryLong $t.TransferredSize) + '|' + (PSafe $t.Reason) + '|' + $tUuid)
"
+ (extendedDebugLogging ? "            EmitTaskDebug $s $t $jid $jname $sessRepoId $tObj $tHost $tStart $tStop $tPr $tTotal\n" : string.Empty)
+ @"        }
    } catch {
        try {
            @($s.GetTaskSessions()) | ForEach-Object {
                $t = $_
                $fm    = if ($t.IsFullMode) { 'True' } else { 'False' }
                $tUuid = try { $t.VmInfo.VmUuid.ToString() } catch { try { $t.VmInfo.Uuid.ToString() } catch { '' } }
                $tObj  = try { PSafe $t.Info.ObjectName } catch { try { PSafe $t.ObjectName } catch { '' } }
                $tHost = FirstNonEmptyString @(
                    { $v = try { PSafe $t.Info.ObjectName } catch { '' }; if ($v -and $v -notmatch '^[A-Za-z]:\\' -and -not $v.StartsWith('\\')) { $v } },
                    { $v = try { PSafe $t.Info.SourceObjectName } catch { '' }; if ($v -and $v -notmatch '^[A-Za-z]:\\' -and -not $v.StartsWith('\\')) { $v } },
                    { $v = try { PSafe $t.ObjectName } catch { '' }; if ($v -and $v -notmatch '^[A-Za-z]:\\' -and -not $v.StartsWith('\\')) { $v } },
                    { $v = try { PSafe $t.SourceObjectName } catch { '' }; if ($v -and $v -notmatch '^[A-Za-z]:\\' -and -not $v.StartsWith('\\')) { $v } },
                    { $v = try { PSafe $t.VmDisplayName } catch { '' }; if ($v -and $v -notmatch '^[A-Za-z]:\\' -and -not $v.StartsWith('\\')) { $v } }
                )
                $tStart = FirstIsoDateString @(
                    { $t.StartTime },
                    { $t.Progress.StartTimeUtc },
                    { $t.Progress.StartTimeLocal },
                    { $t.Info.Progress.StartTimeUtc },
                    { $t.Info.Progress.StartTimeLocal }
                )
                $tStop = FirstIsoDateString @(
                    { $t.StopTime },
                    { $t.Progress.StopTimeUtc },
                    { $t.Progress.StopTimeLocal },
                    { $t.Info.Progress.StopTimeUtc },
                    { $t.Info.Progress.StopTimeLocal }
                )
                $tPr   = TryLong $t.ProcessedSize
                $tTotal = FirstNonZeroLong @(
                    { $t.TotalSize },
                    { $t.Progress.TotalSize },
                    { $t.Info.Progress.TotalSize }
                )
                if ($jid -and (($tPr -eq '' -or $tPr -eq '0') -or ($tTotal -eq '' -or $tTotal -eq '0') -or ((TryLong $t.TransferredSize) -eq '' -or (TryLong $t.TransferredSize) -eq '0'))) { $script:_needsRpLookup[$jid] = $true; if ($jname) { if ($jt -in @(13000,13001,13003,13004,13005,13006,13007)) { $script:_candidateUnstructuredJobNames[$jname] = $true } else { $script:_candidateStructuredJobNames[$jname] = $true } } }
                Write-Output ('T|' + $s.Id + '|' + $t.Id + '|' + (PSafe $t.Name) + '|' +
                    (PSafe $t.VmDisplayName) + '|' + $tObj + '|' + $tHost + '|' + $tStart + '|' + $tStop + '|' +
                    (PSafe $t.Status) + '|' + $fm + '|' + $tPr + '|' +
                    $tTotal + '|' + (TryLong $t.TransferredSize) + '|' + (PSafe $t.Reason) + '|' + $tUuid)
"
+ (extendedDebugLogging ? "                EmitTaskDebug $s $t $jid $jname $sessRepoId $tObj $tHost $tStart $tStop $tPr $tTotal\n" : string.Empty)
+ @"            }
        } catch { LogErr 'EmitSession.Tasks' ([string]$s.Id + ':' + $_.Exception.Message) }
    }
}
";
        }

        /// <summary>
        /// Sets $startDt and $endDt for both paths. The start string is parsed with RoundtripKind
        /// and then converted to local time. A value ending in 'Z' or carrying an offset is
        /// converted from that zone. A value with no zone information gets Unspecified kind, which
        /// ToLocalTime treats as UTC. An unset or unparseable variable makes Parse throw.
        /// </summary>
        private static string BuildTimeSetupSection(bool inProgressOnly) {
            if (!inProgressOnly) {
                // Both bounds are parsed the same way, so a start and an end written in the same
                // format give a comparable local-time window. In the fallback filter the end bound
                // is inclusive (-le), like the start (-ge).
                return @"$startDt = [datetime]::Parse($env:VEEAM_START, $null, [Globalization.DateTimeStyles]::RoundtripKind).ToLocalTime()
$endDt   = [datetime]::Parse($env:VEEAM_END, $null, [Globalization.DateTimeStyles]::RoundtripKind).ToLocalTime()
";
            }

            // In in-progress mode the window ends at the current local time. The queries can
            // therefore return any session created since the start bound, and the state test then
            // keeps only those in a running state.
            return @"$startDt = [datetime]::Parse($env:VEEAM_START, $null, [Globalization.DateTimeStyles]::RoundtripKind).ToLocalTime()
$endDt   = [datetime]::Now
";
        }

        /// <summary>
        /// Returns the condition text that is spliced into if (...) in the primary loops. The
        /// primary queries already receive $startDt and $endDt as arguments, so without in-progress
        /// mode every returned session is kept.
        /// </summary>
        private static string BuildPrimaryRangePredicate(bool inProgressOnly) {
            if (!inProgressOnly) {
                // Spliced as if ($true) { ... }. It reads no per-session variable, which is why
                // BuildPrimaryRangeVariables returns '' in this mode.
                return "$true";
            }

            // This condition reads $st, which exists only because BuildPrimaryRangeVariables emits
            // its assignment just before the if, so the two must change together. PowerShell's -eq
            // on strings ignores case, so 'running' also matches.
            return "$st -eq 'Running' -or $st -eq 'Starting' -or $st -eq 'Working'";
        }

        /// <summary>
        /// Emits the $st assignment only in in-progress mode. A State getter that throws yields '',
        /// which matches none of the three names, so that session is skipped without an error. The
        /// leading spaces are cosmetic.
        /// </summary>
        private static string BuildPrimaryRangeVariables(bool inProgressOnly) {
            return inProgressOnly
                ? "                $st = try { $s.State.ToString() } catch { '' }\n"
                : string.Empty;
        }

        /// <summary>
        /// The fallback filters by time itself because its per-job queries pass no time bounds.
        /// With a window from 10:00 to 12:00, a session created at 09:30 and ended at 10:15 passes
        /// on its end time. One created at 09:30 whose EndTime is null or DateTime.MinValue fails
        /// both tests. One created at 11:00 passes on its creation time.
        /// </summary>
        private static string BuildFallbackRangePredicate(bool inProgressOnly) {
            return inProgressOnly
                ? "$st -eq 'Running' -or $st -eq 'Starting' -or $st -eq 'Working'"
                : "($ct -ge $startDt -and $ct -le $endDt) -or ($et -and $et -gt [datetime]::MinValue -and $et -ge $startDt -and $et -le $endDt)";
        }

        /// <summary>
        /// Pairs with BuildFallbackRangePredicate: it sets $ct and $et for the window test, or $st
        /// for the state test. The same text is inserted into two loops at different nesting
        /// depths, and PowerShell ignores the indentation.
        /// </summary>
        private static string BuildFallbackRangeVariables(bool inProgressOnly) {
            return inProgressOnly
                ? "        $st = try { $s.State.ToString() } catch { '' }\n"
                : "        $ct = $s.CreationTime; $et = $s.EndTime\n";
        }

        /// <summary>
        /// Generates the body of the branch taken when GetByTypeAndTimeInterval was found. It fills
        /// $jobTypesToQuery, a table from enum name to enum value, then invokes the method once per
        /// type with the value, $startDt and $endDt. Replica and copy type names go to the
        /// CReplicaSession and CBackupCopySession overloads when those were found. Next, each
        /// collected GetByTimeInterval method runs with the window alone. Every session is checked
        /// against $seen by Id before the predicate, so a session returned by several queries is
        /// emitted once, by the first query that returns it.
        /// </summary>
        private static string BuildPrimaryPath(
            bool scanAllSessionTypes,
            string[] allJobTypeNames,
            string[] alwaysScanSessionTypes,
            string[] replicaJobTypeNames,
            string[] copyJobTypeNames,
            string inRangePrimary,
            string rangeVarsPrimary) {
            // Each name becomes a single-quoted PowerShell literal with any embedded quote
            // doubled, e.g. a'b becomes 'a''b', so a name cannot close the string early. Entries
            // here must be non-null because Replace is called on each one, while the three lists
            // below turn null into ''.
            string allTypeNamesBlock =
                "$_allTypeNames = @(\n    "
                + string.Join(
                    ",\n    ",
                    allJobTypeNames.Select(n => "'" + n.Replace("'", "''") + "'")
                )
                + "\n)\n";

            // An empty input array yields @(), so the loop that reads it runs zero times.
            string alwaysScanTypeNamesBlock =
                "$_alwaysScanNames = @(" + string.Join(",", alwaysScanSessionTypes.Select(n => "'" + (n ?? string.Empty).Replace("'", "''") + "'")) + ")\n";
            // Matched later with -contains against the canonical enum name, a test that ignores
            // case, so a name here must equal the member name apart from case to route to the
            // replica overload.
            string replicaTypeNamesBlock =
                "$_replicaTypeNames = @(" + string.Join(",", replicaJobTypeNames.Select(n => "'" + (n ?? string.Empty).Replace("'", "''") + "'")) + ")\n";
            // Matched the same way as the replica list. A name in both lists goes to the replica
            // method because that branch is tested first.
            string copyTypeNamesBlock =
                "$_copyTypeNames = @(" + string.Join(",", copyJobTypeNames.Select(n => "'" + (n ?? string.Empty).Replace("'", "''") + "'")) + ")\n";

            // Job types are gathered only when the enum was resolved; otherwise $jobTypesToQuery
            // stays empty. In scan-all mode each name goes through Enum.Parse with case ignored,
            // and non-members throw and are skipped. Keys use the canonical ToString, so if X is a
            // member, listing 'X' and 'x' gives one entry and parsed=1/2. Otherwise the
            // always-scan names plus each $allJobObjects JobType are used. A per-type DIAG line is
            // written only when that type emitted a session, but a failure always writes a DIAG
            // and an ERR line.
            return
                "    $jobTypesToQuery = @{}\n"
                + "    if ($null -ne $eDbJobTypeType) {\n"
                + (scanAllSessionTypes
                    ? allTypeNamesBlock
                        + "        $parsedCount = 0\n"
                        + "        foreach ($n in $_allTypeNames) {\n"
                        + "            try {\n"
                        + "                $ev = [System.Enum]::Parse($eDbJobTypeType, $n, $true)\n"
                        + "                $k  = $ev.ToString()\n"
                        + "                if (-not $jobTypesToQuery.ContainsKey($k)) { $jobTypesToQuery[$k] = $ev; $parsedCount++ }\n"
                        + "            } catch {}\n"
                        + "        }\n"
                        + "        Write-Output ('DIAG|type_names_all|parsed=' + $parsedCount + '/' + $_allTypeNames.Count)\n"
                    : alwaysScanTypeNamesBlock
                        + "        foreach ($n in $_alwaysScanNames) {\n"
                        + "            try {\n"
                        + "                $ev = [System.Enum]::Parse($eDbJobTypeType, $n, $true)\n"
                        + "                $k  = $ev.ToString()\n"
                        + "                if (-not $jobTypesToQuery.ContainsKey($k)) { $jobTypesToQuery[$k] = $ev }\n"
                        + "            } catch {}\n"
                        + "        }\n"
                        + "        foreach ($jb in $allJobObjects) {\n"
                        + "            try {\n"
                        + "                $jt = $jb.JobType\n"
                        + "                $k  = $jt.ToString()\n"
                        + "                if (-not $jobTypesToQuery.ContainsKey($k)) { $jobTypesToQuery[$k] = $jt }\n"
                        + "            } catch {}\n"
                        + "        }\n"
                        + "        Write-Output ('DIAG|type_names_smart|types=' + $jobTypesToQuery.Count)\n")
                + "    }\n"
                + replicaTypeNamesBlock
                + copyTypeNamesBlock
                + "    Write-Output ('DIAG|sessions_start|method=GetByTypeAndTimeInterval|types=' + $jobTypesToQuery.Count + '|' + [datetime]::UtcNow.ToString('o'))\n"
                + "    foreach ($typeName in $jobTypesToQuery.Keys) {\n"
                + "        $jt = $jobTypesToQuery[$typeName]\n"
                + "        $methodToUse = if ($_replicaTypeNames -contains $typeName) {\n"
                + "            if ($null -ne $getReplicaMethod) { $getReplicaMethod } else { $getByTypeMethod }\n"
                + "        } elseif ($_copyTypeNames -contains $typeName) {\n"
                + "            if ($null -ne $getCopyMethod) { $getCopyMethod } else { $getByTypeMethod }\n"
                + "        } else { $getByTypeMethod }\n"
                + "        try {\n"
                + "            [object[]]$invokeArgs = @([object]$jt, [datetime]$startDt, [datetime]$endDt)\n"
                + "            $sessArr = @($methodToUse.Invoke($null, $invokeArgs))\n"
                + "            $typeEmit = 0\n"
                + "            foreach ($s in $sessArr) {\n"
                + "                $k = try { $s.Id.ToString() } catch { $null }\n"
                + "                if (-not $k -or $seen.ContainsKey($k)) { continue }\n"
                + rangeVarsPrimary
                + "                if (" + inRangePrimary + ") {\n"
                + "                    $seen[$k] = $true; $typeEmit++; $emitted++\n"
                + "                    EmitSession $s\n"
                + "                }\n"
                + "            }\n"
                + "            if ($typeEmit -gt 0) {\n"
                + "                Write-Output ('DIAG|type_sessions|type=' + $typeName + '|class=' + $methodToUse.DeclaringType.Name + '|fetched=' + $sessArr.Count + '|emitted=' + $typeEmit)\n"
                + "            }\n"
                + "        } catch {\n"
                + "            $errMsg = PSafe $_.Exception.Message\n"
                + "            Write-Output ('DIAG|type_error|type=' + $typeName + '|class=' + $methodToUse.DeclaringType.Name + '|error=' + $errMsg)\n"
                + "            Write-Output ('ERR|GetByTypeAndTimeInterval.' + $typeName + '|' + $errMsg)\n"
                + "        }\n"
                + "    }\n"
                + "    foreach ($stName in $intervalSessionTypes.Keys) {\n"
                + "        $stPair = $intervalSessionTypes[$stName]; $stMethod = $stPair[1]\n"
                + "        try {\n"
                + "            [object[]]$ivArgs = @([datetime]$startDt, [datetime]$endDt)\n"
                + "            $ivArr = @($stMethod.Invoke($null, $ivArgs))\n"
                + "            $ivEmit = 0\n"
                + "            foreach ($s in $ivArr) {\n"
                + "                $k = try { $s.Id.ToString() } catch { $null }\n"
                + "                if (-not $k -or $seen.ContainsKey($k)) { continue }\n"
                + rangeVarsPrimary
                + "                if (" + inRangePrimary + ") {\n"
                + "                    $seen[$k] = $true; $ivEmit++; $emitted++\n"
                + "                    EmitSession $s\n"
                + "                }\n"
                + "            }\n"
                + "            Write-Output ('DIAG|interval_type_sessions|type=' + $stName + '|fetched=' + $ivArr.Count + '|emitted=' + $ivEmit)\n"
                + "        } catch {\n"
                + "            $errMsg = PSafe $_.Exception.Message\n"
                + "            Write-Output ('DIAG|interval_type_error|type=' + $stName + '|error=' + $errMsg)\n"
                + "            Write-Output ('ERR|GetByTimeInterval.' + $stName + '|' + $errMsg)\n"
                + "        }\n"
                + "    }\n";
        }

        /// <summary>
        /// Used when GetByTypeAndTimeInterval was not found. For each object in $allJobObjects it
        /// asks Get-VBRSession for the last N sessions, where N is the integer in the last-sessions
        /// variable; [int] of an unset variable is 0. If that throws, it retries without -Last, and
        /// a second failure gives that job an empty list. Next it runs each interval cmdlet that
        /// Get-Command finds, first with CreationTimeAfter and CreationTimeBefore and, if that
        /// throws, with no filter, leaving the trimming to the local predicate. It uses the same
        /// $seen, $emitted and EmitSession as the primary path.
        /// </summary>
        private static string BuildFallbackPath(string inRangeFallback, string rangeVarsFallback) {
            return
                "    Write-Output ('DIAG|sessions_start|method=GetVBRSession_fallback|' + [datetime]::UtcNow.ToString('o'))\n"
                + "    $lpj = [int]$env:VEEAM_SESSION_LAST_PJB\n"
                + "    for ($ji = 0; $ji -lt $allJobObjects.Count; $ji++) {\n"
                + "        $jb = $allJobObjects[$ji]\n"
                + "        $js = try { @(Get-VBRSession -Job $jb -Last $lpj) } catch { try { @(Get-VBRSession -Job $jb) } catch { @() } }\n"
                + "        $jobEmit = 0\n"
                + "        foreach ($s in $js) {\n"
                + "            $k = try { $s.Id.ToString() } catch { $null }\n"
                + "            if (-not $k -or $seen.ContainsKey($k)) { continue }\n"
                + rangeVarsFallback
                + "            if (" + inRangeFallback + ") {\n"
                + "                $seen[$k] = $true; $jobEmit++; $emitted++\n"
                + "                EmitSession $s\n"
                + "            }\n"
                + "        }\n"
                + "        Write-Output ('DIAG|fallback_job|idx=' + ($ji+1) + '/' + $allJobObjects.Count + '|job=' + (PSafe $jb.Name) + '|emitted=' + $jobEmit)\n"
                + "    }\n"
                + BuildIntervalCmdletFallbackMapSection()
                + "    foreach ($cName in $intervalCmdlets.Keys) {\n"
                + "        $cmdlet = $intervalCmdlets[$cName]\n"
                + "        if (-not (Get-Command $cmdlet -ErrorAction SilentlyContinue)) { continue }\n"
                + "        try {\n"
                + "            $ivArr = try {\n"
                + "                @(& $cmdlet -CreationTimeAfter $startDt -CreationTimeBefore $endDt -ErrorAction Stop)\n"
                + "            } catch {\n"
                + "                @(& $cmdlet -ErrorAction SilentlyContinue)\n"
                + "            }\n"
                + "            $ivEmit = 0\n"
                + "            foreach ($s in $ivArr) {\n"
                + "                $k = try { $s.Id.ToString() } catch { $null }\n"
                + "                if (-not $k -or $seen.ContainsKey($k)) { continue }\n"
                + rangeVarsFallback
                + "                if (" + inRangeFallback + ") {\n"
                + "                    $seen[$k] = $true; $ivEmit++; $emitted++\n"
                + "                    EmitSession $s\n"
                + "                }\n"
                + "            }\n"
                + "            Write-Output ('DIAG|interval_cmdlet|cmdlet=' + $cmdlet + '|fetched=' + $ivArr.Count + '|emitted=' + $ivEmit)\n"
                + "        } catch {\n"
                + "            $errMsg = PSafe $_.Exception.Message\n"
                + "            Write-Output ('DIAG|interval_cmdlet_error|cmdlet=' + $cmdlet + '|error=' + $errMsg)\n"
                + "        }\n"
                + "    }\n";
        }

        /// <summary>
        /// Holds the state shared by all paths. $seen maps session Id to $true and is the only
        /// guard against duplicates. $emitted counts S records for the final DIAG line. The
        /// $script: tables are written from inside EmitSession, and the prefix names these same
        /// tables there. Every table works as a set: only the keys matter, and the values are
        /// always $true. This section must run before either path, or the first $seen.ContainsKey
        /// call would be made on $null.
        /// </summary>
        private static string BuildSessionStateInitSection() {
            return
                "$seen    = @{}\n"
                + "$emitted = 0\n"
                + "$script:_emittedJobIds  = @{}\n"
                + "$script:_emittedJobNames = @{}\n"
                + "$script:_emittedStructuredJobNames = @{}\n"
                + "$script:_emittedUnstructuredJobNames = @{}\n"
                + "$script:_candidateStructuredJobNames = @{}\n"
                + "$script:_candidateUnstructuredJobNames = @{}\n"
                + "$script:_needsRpLookup = @{}\n";
        }

        /// <summary>
        /// Maps the short class names found by the prelude to the cmdlets the fallback calls
        /// instead, but only the values are used. A PowerShell hashtable has no defined order, so
        /// the cmdlets may run in any order, and a session that two of them return is emitted by
        /// whichever runs first. A cmdlet that is not loaded is skipped through Get-Command.
        /// </summary>
        private static string BuildIntervalCmdletFallbackMapSection() {
            return
                "    $intervalCmdlets = @{\n"
                + "        'CComputerBackupSession' = 'Get-VBRComputerBackupJobSession'\n"
                + "        'CTapeBackupSession'     = 'Get-VBRTapeBackupSession'\n"
                + "        'CNasBackupSession'      = 'Get-VBRNASBackupSession'\n"
                + "        'CPluginBackupSession'   = 'Get-VBRPluginBackupSession'\n"
                + "    }\n";
        }
    }
}
