/*
 * Supplies two PowerShell script texts as C# verbatim strings for a remote Veeam session: a block
 * of helper function definitions and a collection script that calls them. The collection script
 * uses GetRepositoryNameMap, ShouldSkipStandardJob, EmitPolicyRecords and
 * EmitPluginBackupArtifactPolicies from the helper block, so the helper text must run in the same
 * session first. The helpers read job objects by trying several property paths in turn. They turn
 * schedule and run-manually settings into compact XML and base64-encode it, then write
 * pipe-delimited lines: P| for each policy row and ERR| for each failure. The collection script
 * walks each job source in a fixed order and writes the plugin SQL backup records last.
 */
using System;

namespace Veeam.PowerShell
{
    /// <summary>
    /// Builds the PowerShell script that collects all Veeam backup policies from the remote backup server.
    ///
    /// Emits one P| line per client/target pair.
    /// </summary>
    internal static class PowerShellPolicyScriptBuilder
    {
        /// <summary>
        /// PowerShell helper function definitions loaded into the remote session.
        /// Includes schedule XML builders, client/target resolvers, and policy emitters.
        /// </summary>
        internal static string BuildHelperFunctions()
        {
            // Inside this verbatim string a doubled quote stands for one quote in PowerShell, so
            // edits must keep that escaping. EmitPolicyRecords writes P followed by twelve
            // pipe-separated fields: name, description, id, an always-empty root id, enabled text,
            // base64 schedule XML, base64 options XML, client, target, policy tag, source type and
            // type text. It writes one line per client and target pair, leaving the client or
            // target field empty when that list is empty; 2 clients and 3 targets give 6 lines.
            // Backup copy and unstructured jobs with no clients write nothing. ConvertTimeValue
            // renders a 02:30 TimeSpan as 01/01/2000 02:30:00.
            return @"function PBase64([string]$s) {
    if ([string]::IsNullOrEmpty($s)) { return '' }
    return [Convert]::ToBase64String([Text.Encoding]::UTF8.GetBytes($s))
}
function FirstDefinedValue {
    param([scriptblock[]]$getters)
    foreach ($g in $getters) {
        try {
            $v = & $g
            if ($null -ne $v) { return $v }
        } catch {}
    }
    return $null
}
function BoolText([object]$value) {
    if ($null -eq $value) { return 'false' }
    try { if ([bool]$value) { return 'true' } } catch {}
    $text = [string]$value
    if ($text -match '^(1|true|yes)$') { return 'true' }
    return 'false'
}
function TestTruthy([object]$value) {
    return (BoolText $value) -eq 'true'
}
function NewXmlElement([string]$name, [string]$value = $null) {
    $element = [System.Xml.Linq.XElement]::new([System.Xml.Linq.XName]$name)
    if ($null -ne $value) { $element.Value = [string]$value }
    return $element
}
function GetPropertyValue($inputObject, [string[]]$path) {
    $current = $inputObject
    foreach ($segment in $path) {
        if ($null -eq $current) { return $null }
        $prop = $current.PSObject.Properties[$segment]
        if ($null -eq $prop) { return $null }
        $current = $prop.Value
    }
    return $current
}
function GetDaySlots($scheduleValue, [string]$dayName) {
    if ($null -eq $scheduleValue) { return @() }
    if ($scheduleValue -is [string]) {
        $xmlText = $scheduleValue.Trim()
        if ([string]::IsNullOrWhiteSpace($xmlText)) { return @() }
        try {
            [xml]$xml = $xmlText
            $node = $xml.SelectSingleNode(""//$dayName"")
            if ($null -ne $node -and -not [string]::IsNullOrWhiteSpace($node.InnerText)) {
                return @($node.InnerText.Split(',') | ForEach-Object { $_.Trim() })
            }
        } catch {}
        return @()
    }
    $dayProperty = $scheduleValue.PSObject.Properties[$dayName]
    if ($null -eq $dayProperty) { return @() }
    $dayValue = $dayProperty.Value
    if ($dayValue -is [string]) {
        return @($dayValue.Split(',') | ForEach-Object { $_.Trim() })
    }
    if ($dayValue -is [System.Collections.IEnumerable]) {
        return @($dayValue | ForEach-Object { [string]$_ })
    }
    return @()
}
function ConvertDayOfWeekValue([object]$value) {
    if ($null -eq $value) { return '' }
    $text = [string]$value
    switch ($text) {
        '0' { return 'Sunday' }
        '1' { return 'Monday' }
        '2' { return 'Tuesday' }
        '3' { return 'Wednesday' }
        '4' { return 'Thursday' }
        '5' { return 'Friday' }
        '6' { return 'Saturday' }
        default { return $text }
    }
}
function ConvertComputerDailyKind([object]$value, [object[]]$dayOfWeekValues) {
    $text = [string]$value
    switch ($text) {
        '0' { return 'Everyday' }
        '1' { return 'WeekDays' }
        '2' { return 'SelectedDays' }
    }
    $days = @($dayOfWeekValues | ForEach-Object { ConvertDayOfWeekValue $_ } | Where-Object { -not [string]::IsNullOrWhiteSpace($_) })
    if ($days.Count -eq 5 -and @('Monday','Tuesday','Wednesday','Thursday','Friday') -join ',' -eq ($days -join ',')) { return 'WeekDays' }
    if ($days.Count -eq 7) { return 'Everyday' }
    if ($days.Count -gt 0) { return 'SelectedDays' }
    return 'Everyday'
}
function ConvertComputerScheduleMode([object]$value) {
    $text = [string]$value
    switch ($text) {
        '0' { return 'Daily' }
        '1' { return 'Monthly' }
        '2' { return 'Periodic' }
        '3' { return 'Continuous' }
        'Daily' { return 'Daily' }
        'Monthly' { return 'Monthly' }
        'Periodic' { return 'Periodic' }
        'Periodical' { return 'Periodic' }
        'Periodically' { return 'Periodic' }
        'Continuous' { return 'Continuous' }
        'Continiously' { return 'Continuous' }
        'Continuously' { return 'Continuous' }
        default { return $text }
    }
}
function ResolveScheduleModeEnabled($modeOptions, [string]$activeMode, [string[]]$candidateModes) {
    if ($null -ne $modeOptions -and $null -ne $modeOptions.PSObject.Properties['Enabled']) {
        return BoolText (GetPropertyValue $modeOptions @('Enabled'))
    }
    if ([string]::IsNullOrWhiteSpace($activeMode)) { return 'false' }
    foreach ($candidateMode in $candidateModes) {
        if ($activeMode.Equals($candidateMode, [System.StringComparison]::OrdinalIgnoreCase)) {
            return 'true'
        }
    }
    return 'false'
}
function ConvertTimeValue([object]$value) {
    if ($null -eq $value) { return '' }
    if ($value -is [TimeSpan]) { return ('01/01/2000 ' + $value.ToString('hh\:mm\:ss')) }
    $ticks = GetPropertyValue $value @('Ticks')
    if ($null -ne $ticks) {
        try {
            $span = [TimeSpan]::FromTicks([int64]$ticks)
            return ('01/01/2000 ' + $span.ToString('hh\:mm\:ss'))
        } catch {}
    }
    $dateTimeValue = $null
    if ([DateTime]::TryParse([string]$value, [ref]$dateTimeValue)) {
        return $dateTimeValue.ToString('MM/dd/yyyy HH:mm:ss')
    }
    return [string]$value
}
function ConvertScheduleGridToXml($scheduleValue) {
    if ($null -eq $scheduleValue) { return '' }
    if ($scheduleValue -is [string]) {
        $xmlText = $scheduleValue.Trim()
        if ($xmlText.StartsWith('<')) { return $xmlText }
    }
    $dayNames = @('Sunday','Monday','Tuesday','Wednesday','Thursday','Friday','Saturday')
    $scheduler = NewXmlElement 'scheduler'
    $hasData = $false
    foreach ($dayName in $dayNames) {
        $slots = @(GetDaySlots $scheduleValue $dayName)
        if ($slots.Count -gt 0) {
            $hasData = $true
            $scheduler.Add((NewXmlElement $dayName (($slots -join ','))))
        }
    }
    if (-not $hasData) { return '' }
    return $scheduler.ToString([System.Xml.Linq.SaveOptions]::DisableFormatting)
}
function BuildScheduleXml($scheduleOptions) {
    if ($null -eq $scheduleOptions) { return '' }
    $root = NewXmlElement 'SchedulerOptions'
    $hasContent = $false
    $activeMode = ConvertComputerScheduleMode (GetPropertyValue $scheduleOptions @('Type'))
    $daily = FirstDefinedValue @(
        { GetPropertyValue $scheduleOptions @('OptionsDaily') },
        { GetPropertyValue $scheduleOptions @('DailyOptions') }
    )
    if ($null -ne $daily) {
        $node = NewXmlElement 'OptionsDaily'
        $node.Add((NewXmlElement 'Enabled' (ResolveScheduleModeEnabled $daily $activeMode @('Daily'))))
        $dayOfWeekValues = @(
            @(GetPropertyValue $daily @('Days', 'DayOfWeek')) +
            @(GetPropertyValue $daily @('DayOfWeek'))
        ) | Where-Object { $null -ne $_ }
        $kind = FirstNonEmptyString @(
            { GetPropertyValue $daily @('Kind') },
            { ConvertComputerDailyKind (GetPropertyValue $daily @('Type')) $dayOfWeekValues },
            { 'Everyday' }
        )
        $node.Add((NewXmlElement 'Kind' $kind))
        $time = FirstNonEmptyString @(
            { ConvertTimeValue (GetPropertyValue $daily @('Time')) },
            { ConvertTimeValue (GetPropertyValue $daily @('TimeLocal')) },
            { ConvertTimeValue (GetPropertyValue $daily @('Period')) }
        )
        if (-not [string]::IsNullOrWhiteSpace($time)) { $node.Add((NewXmlElement 'Time' $time)) }
        $days = @($dayOfWeekValues | ForEach-Object { ConvertDayOfWeekValue $_ } | Where-Object { -not [string]::IsNullOrWhiteSpace($_) })
        if ($days.Count -gt 0) {
            $daysNode = NewXmlElement 'Days'
            foreach ($day in $days) {
                $dayText = [string]$day
                if (-not [string]::IsNullOrWhiteSpace($dayText)) {
                    $daysNode.Add((NewXmlElement 'DayOfWeek' $dayText))
                }
            }
            if ($daysNode.HasElements) { $node.Add($daysNode) }
        }
        $root.Add($node)
        $hasContent = $true
    }
    $monthly = FirstDefinedValue @(
        { GetPropertyValue $scheduleOptions @('OptionsMonthly') },
        { GetPropertyValue $scheduleOptions @('MonthlyOptions') }
    )
    if ($null -ne $monthly) {
        $node = NewXmlElement 'OptionsMonthly'
        $node.Add((NewXmlElement 'Enabled' (ResolveScheduleModeEnabled $monthly $activeMode @('Monthly'))))
        $time = FirstNonEmptyString @(
            { ConvertTimeValue (GetPropertyValue $monthly @('Time')) },
            { ConvertTimeValue (GetPropertyValue $monthly @('TimeLocal')) },
            { ConvertTimeValue (GetPropertyValue $monthly @('Period')) }
        )
        if (-not [string]::IsNullOrWhiteSpace($time)) { $node.Add((NewXmlElement 'Time' $time)) }
        foreach ($pair in @(@('DayNumberInMonth'), @('DayOfWeek'))) {
            $value = FirstNonEmptyString @({ ConvertDayOfWeekValue (GetPropertyValue $monthly @($pair[0])) }, { GetPropertyValue $monthly @($pair[0]) })
            if (-not [string]::IsNullOrWhiteSpace($value)) { $node.Add((NewXmlElement $pair[0] $value)) }
        }
        $dayOfMonth = FirstNonEmptyString @({ GetPropertyValue $monthly @('DayOfMonth', 'Day') })
        if (-not [string]::IsNullOrWhiteSpace($dayOfMonth)) {
            $dayNode = NewXmlElement 'DayOfMonth'
            $dayNode.Add((NewXmlElement 'Day' $dayOfMonth))
            $node.Add($dayNode)
        }
        $months = @(GetPropertyValue $monthly @('Months', 'EMonth'))
        if ($months.Count -gt 0) {
            $monthsNode = NewXmlElement 'Months'
            foreach ($month in $months) {
                $monthText = [string]$month
                if (-not [string]::IsNullOrWhiteSpace($monthText)) {
                    $monthsNode.Add((NewXmlElement 'EMonth' $monthText))
                }
            }
            if ($monthsNode.HasElements) { $node.Add($monthsNode) }
        }
        $root.Add($node)
        $hasContent = $true
    }
    $periodic = FirstDefinedValue @(
        { GetPropertyValue $scheduleOptions @('OptionsPeriodically') },
        { GetPropertyValue $scheduleOptions @('PeriodicallyOptions') }
    )
    if ($null -ne $periodic) {
        $node = NewXmlElement 'OptionsPeriodically'
        $node.Add((NewXmlElement 'Enabled' (ResolveScheduleModeEnabled $periodic $activeMode @('Periodic'))))
        foreach ($pair in @(@('Kind', 'PeriodicallyKind'), @('FullPeriod'))) {
            $value = FirstNonEmptyString @({ GetPropertyValue $periodic @($pair[0]) }, { if ($pair.Length -gt 1) { GetPropertyValue $periodic @($pair[1]) } })
            if (-not [string]::IsNullOrWhiteSpace($value)) { $node.Add((NewXmlElement $pair[0] $value)) }
        }
        $gridXml = FirstNonEmptyString @(
            { ConvertScheduleGridToXml (GetPropertyValue $periodic @('Schedule')) },
            { ConvertScheduleGridToXml (GetPropertyValue $periodic @('PeriodicallySchedule')) }
        )
        if (-not [string]::IsNullOrWhiteSpace($gridXml)) { $node.Add((NewXmlElement 'Schedule' $gridXml)) }
        $root.Add($node)
        $hasContent = $true
    }
    $continuous = GetPropertyValue $scheduleOptions @('OptionsContinuous')
    if ($null -ne $continuous) {
        $node = NewXmlElement 'OptionsContinuous'
        $node.Add((NewXmlElement 'Enabled' (ResolveScheduleModeEnabled $continuous $activeMode @('Continuous'))))
        $gridXml = ConvertScheduleGridToXml (GetPropertyValue $continuous @('Schedule'))
        if (-not [string]::IsNullOrWhiteSpace($gridXml)) { $node.Add((NewXmlElement 'Schedule' $gridXml)) }
        $root.Add($node)
        $hasContent = $true
    }
    if (-not $hasContent) { return '' }
    return $root.ToString([System.Xml.Linq.SaveOptions]::DisableFormatting)
}
function BuildOptionsXml($job, $scheduleOptions) {
    $runManually = FirstDefinedValue @(
        { GetPropertyValue $job @('Options', 'JobOptions', 'RunManually') },
        { GetPropertyValue $scheduleOptions @('RunManually') },
        { GetPropertyValue $scheduleOptions @('Options', 'RunManually') }
    )
    $root = NewXmlElement 'Options'
    $root.Add((NewXmlElement 'RunManually' (BoolText $runManually)))
    return $root.ToString([System.Xml.Linq.SaveOptions]::DisableFormatting)
}
function GetRepositoryNameMap {
    $map = @{}
    $fetchers = @(
        { Get-VBRBackupRepository },
        { Get-VBRScaleOutBackupRepository },
        { Get-VBRObjectStorageRepository },
        { Get-VBRCloudRepository },
        { Get-VBRTapeMediaPool }
    )
    foreach ($fetcher in $fetchers) {
        try {
            foreach ($item in @(& $fetcher)) {
                $id = PSafe (GetPropertyValue $item @('Id'))
                $name = PSafe (GetPropertyValue $item @('Name'))
                if (-not [string]::IsNullOrWhiteSpace($id) -and -not [string]::IsNullOrWhiteSpace($name) -and -not $map.ContainsKey($id)) {
                    $map[$id] = $name
                }
            }
        } catch {}
    }
    return $map
}
function ResolveTargetNames($job, $repositoryNameMap) {
    $targets = New-Object System.Collections.Generic.List[string]
    $typeToString = PSafe (GetPropertyValue $job @('TypeToString'))
    if ($typeToString -eq 'File Copy') {
        $targetHost = $null
        try { $targetHost = $job.GetTargetHost() } catch {}
        $targetHostName = FirstNonEmptyString @(
            { GetPropertyValue $targetHost @('Name') },
            { GetPropertyValue $targetHost @('Info', 'DisplayName') },
            { GetPropertyValue $targetHost @('DisplayName') }
        )
        $targetDir = FirstNonEmptyString @(
            { GetPropertyValue $job @('TargetDir') },
            { GetPropertyValue $job @('Info', 'TargetDir') },
            { GetPropertyValue $job @('TargetPath') }
        )
        if (-not [string]::IsNullOrWhiteSpace($targetHostName) -and -not [string]::IsNullOrWhiteSpace($targetDir)) {
            $targets.Add($targetHostName + ':' + $targetDir)
        }
        elseif (-not [string]::IsNullOrWhiteSpace($targetHostName)) {
            $targets.Add($targetHostName)
        }
        elseif (-not [string]::IsNullOrWhiteSpace($targetDir)) {
            $targets.Add($targetDir)
        }
        if ($targets.Count -gt 0) {
            return @($targets | Where-Object { -not [string]::IsNullOrWhiteSpace($_) } | Select-Object -Unique)
        }
    }
    $directTargets = @(
        FirstDefinedValue @(
            { $job.GetTargetRepository() },
            { $job.GetBackupTargetRepository() },
            { GetPropertyValue $job @('DestinationOptions', 'BackupRepository') },
            { GetPropertyValue $job @('TargetRepository') },
            { GetPropertyValue $job @('BackupRepository') },
            { GetPropertyValue $job @('ShortTermBackupRepository') },
            { GetPropertyValue $job @('LongTermBackupRepository') },
            { GetPropertyValue $job @('SecondaryTargetBackupRepository') },
            { GetPropertyValue $job @('MediaPool') },
            { GetPropertyValue $job @('FullBackupMediaPool') },
            { GetPropertyValue $job @('IncrementalBackupMediaPool') }
        )
    )
    foreach ($target in $directTargets) {
        if ($null -eq $target) { continue }
        $name = PSafe (GetPropertyValue $target @('Name'))
        if (-not [string]::IsNullOrWhiteSpace($name)) { $targets.Add($name) }
    }
    $candidateIds = @(
        (GetPropertyValue $job @('BackupTargetOptions', 'RepositoryId')),
        (GetPropertyValue $job @('DestinationOptions', 'BackupRepository', 'Id')),
        (GetPropertyValue $job @('StorageOptions', 'BackupRepositoryId')),
        (GetPropertyValue $job @('BackupRepositoryId')),
        (GetPropertyValue $job @('TargetRepositoryId')),
        (GetPropertyValue $job @('MediaPoolId')),
        (GetPropertyValue $job @('FullBackupMediaPoolId')),
        (GetPropertyValue $job @('IncrementalBackupMediaPoolId'))
    )
    foreach ($candidateId in $candidateIds) {
        $id = PSafe $candidateId
        if (-not [string]::IsNullOrWhiteSpace($id) -and $repositoryNameMap.ContainsKey($id)) {
            $targets.Add($repositoryNameMap[$id])
        }
    }
    $stringFallbacks = @(
        (GetPropertyValue $job @('TargetDir')),
        (GetPropertyValue $job @('DestinationOptions', 'BackupRepository', 'FriendlyPath')),
        (GetPropertyValue $job @('DestinationOptions', 'BackupRepository', 'Name')),
        (GetPropertyValue $job @('DestinationOptions', 'LocalPath')),
        (GetPropertyValue $job @('DestinationOptions', 'NetworkFolderPath')),
        (GetPropertyValue $job @('Path')),
        (GetPropertyValue $job @('DirPath')),
        (GetPropertyValue $job @('Directory')),
        (GetPropertyValue $job @('ShareName')),
        (GetPropertyValue $job @('TargetFolder')),
        (GetPropertyValue $job @('TargetPath'))
    )
    foreach ($value in $stringFallbacks) {
        $text = PSafe $value
        if (-not [string]::IsNullOrWhiteSpace($text)) { $targets.Add($text) }
    }
    return @($targets | Where-Object { -not [string]::IsNullOrWhiteSpace($_) } | Select-Object -Unique)
}
function ResolveClientNames([string]$sourceType, $job) {
    $names = New-Object System.Collections.Generic.List[string]
    function AddClientName([System.Collections.Generic.List[string]]$list, [string]$value) {
        $nameText = PSafe $value
        if (-not [string]::IsNullOrWhiteSpace($nameText)) { $list.Add($nameText) }
    }
    switch ($sourceType) {
        'StandardJob' {
            try {
                foreach ($obj in @(Get-VBRJobObject -Job $job -WarningAction SilentlyContinue)) {
                    $name = PSafe (GetPropertyValue $obj @('Name'))
                    if (-not [string]::IsNullOrWhiteSpace($name)) { $names.Add($name) }
                }
            } catch {}
        }
        'BackupCopyJob' {
            try {
                foreach ($item in @(Get-VBRBackupCopyJobItem -Job $job -WarningAction SilentlyContinue)) {
                    $name = FirstNonEmptyString @(
                        { GetPropertyValue $item @('Name') },
                        { GetPropertyValue $item @('ObjectName') },
                        { GetPropertyValue $item @('DisplayName') },
                        { GetPropertyValue $item @('SourceWorkload') }
                    )
                    if (-not [string]::IsNullOrWhiteSpace($name)) { $names.Add($name) }
                }
            } catch {}
        }
        'ComputerBackupJob' {
            foreach ($obj in @(GetPropertyValue $job @('BackupObject'))) {
                $name = PSafe (GetPropertyValue $obj @('Name'))
                if (-not [string]::IsNullOrWhiteSpace($name)) { $names.Add($name) }
            }
        }
        'UnstructuredBackupJob' {
            foreach ($obj in @(GetPropertyValue $job @('BackupObject'))) {
                $name = PSafe (GetPropertyValue $obj @('Name'))
                if (-not [string]::IsNullOrWhiteSpace($name)) { $names.Add($name) }
            }
        }
        'TapeJob' {
            $objects = @(GetPropertyValue $job @('Object'))
            if ($objects.Count -eq 0) { $objects = @(GetPropertyValue $job @('Objects')) }
            foreach ($obj in $objects) {
                $name = PSafe (GetPropertyValue $obj @('Name'))
                if (-not [string]::IsNullOrWhiteSpace($name)) { $names.Add($name) }
            }
        }
        'FileCopyJob' {
            try {
                foreach ($sourceHost in @($job.GetSourceHosts())) {
                    if ($null -eq $sourceHost) { continue }
                    try {
                        $hostInfoText = FirstNonEmptyString @(
                            { [string]$sourceHost.Info },
                            { GetPropertyValue $sourceHost @('Info', 'Info') }
                        )
                        $hostDescription = FirstNonEmptyString @(
                            { GetPropertyValue $sourceHost @('Description') },
                            { GetPropertyValue $sourceHost @('Info', 'Description') }
                        )
                        $name = FirstNonEmptyString @(
                            { $sourceHost.Name },
                            { GetPropertyValue $sourceHost @('Info', 'Name') },
                            { GetPropertyValue $sourceHost @('Info', 'DnsName') },
                            { GetPropertyValue $sourceHost @('Info', 'Path') },
                            { GetPropertyValue $sourceHost @('Path') },
                            { GetPropertyValue $sourceHost @('Info', 'HostInstanceId') },
                            { GetPropertyValue $sourceHost @('HostInstanceId') },
                            { GetPropertyValue $sourceHost @('DisplayName') }
                        )
                        if ($hostInfoText -like 'This server (*' -or $hostDescription -eq 'Backup server') { continue }
                        AddClientName $names $name
                    } catch {}
                }
            } catch {}
            if ($names.Count -eq 0) {
                $description = FirstNonEmptyString @(
                    { GetPropertyValue $job @('Description') },
                    { GetPropertyValue $job @('Info', 'Description') },
                    { GetPropertyValue $job @('NameWithDescription') }
                )
                if (-not [string]::IsNullOrWhiteSpace($description)) {
                    $match = [System.Text.RegularExpressions.Regex]::Match($description, '(?i)\bfrom\s+([^\s]+)\s+to\s+([^\s]+)')
                    if ($match.Success -and $match.Groups.Count -ge 2) {
                        $sourceName = PSafe $match.Groups[1].Value
                        if (-not [string]::IsNullOrWhiteSpace($sourceName)) { $names.Add($sourceName) }
                    }
                }
            }
            if ($names.Count -eq 0) {
                $jobName = FirstNonEmptyString @(
                    { GetPropertyValue $job @('Name') },
                    { GetPropertyValue $job @('Info', 'Name') },
                    { GetPropertyValue $job @('Path') }
                )
                if (-not [string]::IsNullOrWhiteSpace($jobName)) {
                    $nameMatch = [System.Text.RegularExpressions.Regex]::Match($jobName, '(?i)(?:^|[-_])((?:wc|uc)\d+)(?:[-_])2(?:[-_])')
                    if ($nameMatch.Success -and $nameMatch.Groups.Count -ge 2) {
                        AddClientName $names ($nameMatch.Groups[1].Value.ToLowerInvariant())
                    }
                }
            }
        }
    }
    return @($names | Where-Object { -not [string]::IsNullOrWhiteSpace($_) } | Select-Object -Unique)
}
function ShouldSkipStandardJob($job) {
    $typeToString = PSafe (GetPropertyValue $job @('TypeToString'))
    if ([string]::IsNullOrWhiteSpace($typeToString)) { return $false }
    $excluded = @(
        'File Copy',
        'Backup Copy',
        'Windows Agent Backup',
        'Windows Agent Policy',
        'Linux Agent Backup',
        'Linux Agent Policy',
        'Mac Agent Backup',
        'Mac Agent Policy'
    )
    return $excluded -contains $typeToString
}
function ResolveScheduleEnabled($sourceType, $job, $scheduleOptions) {
    if ($sourceType -eq 'ComputerBackupJob') {
        $jobEnabled = TestTruthy (GetPropertyValue $job @('JobEnabled'))
        $scheduleEnabled = TestTruthy (GetPropertyValue $job @('ScheduleEnabled'))
        if ($jobEnabled -or $scheduleEnabled) {
            return BoolText ($jobEnabled -and $scheduleEnabled)
        }
    }
    return BoolText (FirstDefinedValue @(
        { GetPropertyValue $job @('IsScheduleEnabled') },
        { GetPropertyValue $job @('ScheduleEnabled') },
        { GetPropertyValue $scheduleOptions @('Enabled') }
    ))
}
function EmitPluginBackupArtifactPolicies($repositoryNameMap) {
    $backups = @()
    try { $backups = @(Get-VBRBackup -ErrorAction SilentlyContinue) } catch { $backups = @() }
    foreach ($backup in $backups) {
        if ($null -eq $backup) { continue }
        $policyName = FirstNonEmptyString @(
            { GetPropertyValue $backup @('JobName') },
            { GetPropertyValue $backup @('Name') }
        )
        if ([string]::IsNullOrWhiteSpace($policyName)) { continue }
        $match = [System.Text.RegularExpressions.Regex]::Match($policyName, '^(?<client>.+?)\s+(?<kind>Microsoft SQL backup)(?:\s+\((?<target>.+?)\))?$', [System.Text.RegularExpressions.RegexOptions]::IgnoreCase)
        if (-not $match.Success) { continue }
        $policyId = FirstNonEmptyString @(
            { GetPropertyValue $backup @('JobId') },
            { GetPropertyValue $backup @('Info', 'JobId') }
        )
        $parsedPolicyId = [guid]::Empty
        if ([string]::IsNullOrWhiteSpace($policyId) -or -not [guid]::TryParse($policyId, [ref]$parsedPolicyId) -or $parsedPolicyId -eq [guid]::Empty) { continue }
        $clientName = PSafe $match.Groups['client'].Value
        if (-not [string]::IsNullOrWhiteSpace($clientName)) {
            $clientName = $clientName.ToLowerInvariant()
        }
        $repoId = PSafe (FirstDefinedValue @(
            { GetPropertyValue $backup @('RepositoryId') },
            { GetPropertyValue $backup @('Info', 'RepositoryId') }
        ))
        $targetName = FirstNonEmptyString @(
            { $backup.GetRepository().Name },
            { GetPropertyValue $backup @('RepositoryName') },
            { GetPropertyValue $backup @('Info', 'RepositoryName') },
            { if (-not [string]::IsNullOrWhiteSpace($repoId) -and $repositoryNameMap.ContainsKey($repoId)) { $repositoryNameMap[$repoId] } },
            { $match.Groups['target'].Value }
        )
        Write-Output ('P|' + (PSafe $policyName) + '||' + $parsedPolicyId.ToString() + '||false||' + (PBase64 '<Options><RunManually>true</RunManually></Options>') + '|' + (PSafe $clientName) + '|' + (PSafe $targetName) + '|MSSQLPluginBackup|PluginBackupArtifact|Microsoft SQL backup')
    }
}
function EmitPolicyRecords([string]$sourceType, $job, $repositoryNameMap) {
    $policyId = FirstNonEmptyString @({ GetPropertyValue $job @('Id') }, { GetPropertyValue $job @('Info', 'Id') })
    if ([string]::IsNullOrWhiteSpace($policyId)) { return }
    $rootPolicyId = ''
    $policyName = FirstNonEmptyString @({ GetPropertyValue $job @('Name') }, { $policyId })
    $policyDescription = FirstNonEmptyString @({ GetPropertyValue $job @('Description') })
    $scheduleOptions = GetPropertyValue $job @('ScheduleOptions')
    $scheduleXml = BuildScheduleXml $scheduleOptions
    $optionsXml = BuildOptionsXml $job $scheduleOptions
    $scheduleEnabled = ResolveScheduleEnabled $sourceType $job $scheduleOptions
    $typeToString = PSafe (GetPropertyValue $job @('TypeToString'))
    $backupPolicyTag = FirstNonEmptyString @({ GetPropertyValue $job @('JobType') }, { GetPropertyValue $job @('TypeToString') }, { $sourceType })
    $targets = @(ResolveTargetNames $job $repositoryNameMap)
    $clients = @(ResolveClientNames $sourceType $job)
    if ($sourceType -eq 'BackupCopyJob' -and $clients.Count -eq 0) { return }
    if ($sourceType -eq 'UnstructuredBackupJob' -and $clients.Count -eq 0) { return }
    if ($clients.Count -eq 0) {
        if ($targets.Count -eq 0) {
            Write-Output ('P|' + (PSafe $policyName) + '|' + (PSafe $policyDescription) + '|' + $policyId + '|' + $rootPolicyId + '|' + $scheduleEnabled + '|' + (PBase64 $scheduleXml) + '|' + (PBase64 $optionsXml) + '|||' + (PSafe $backupPolicyTag) + '|' + $sourceType + '|' + (PSafe $typeToString))
            return
        }
        foreach ($target in $targets) {
            Write-Output ('P|' + (PSafe $policyName) + '|' + (PSafe $policyDescription) + '|' + $policyId + '|' + $rootPolicyId + '|' + $scheduleEnabled + '|' + (PBase64 $scheduleXml) + '|' + (PBase64 $optionsXml) + '||' + (PSafe $target) + '|' + (PSafe $backupPolicyTag) + '|' + $sourceType + '|' + (PSafe $typeToString))
        }
        return
    }
    if ($targets.Count -eq 0) {
        foreach ($client in $clients) {
            Write-Output ('P|' + (PSafe $policyName) + '|' + (PSafe $policyDescription) + '|' + $policyId + '|' + $rootPolicyId + '|' + $scheduleEnabled + '|' + (PBase64 $scheduleXml) + '|' + (PBase64 $optionsXml) + '|' + (PSafe $client) + '||' + (PSafe $backupPolicyTag) + '|' + $sourceType + '|' + (PSafe $typeToString))
        }
        return
    }
    foreach ($client in $clients) {
        foreach ($target in $targets) {
            Write-Output ('P|' + (PSafe $policyName) + '|' + (PSafe $policyDescription) + '|' + $policyId + '|' + $rootPolicyId + '|' + $scheduleEnabled + '|' + (PBase64 $scheduleXml) + '|' + (PBase64 $optionsXml) + '|' + (PSafe $client) + '|' + (PSafe $target) + '|' + (PSafe $backupPolicyTag) + '|' + $sourceType + '|' + (PSafe $typeToString))
        }
    }
}
";
        }

        /// <summary>
        /// Main collection script: iterates every job source, emits one P| line per client x target.
        /// </summary>
        internal static string BuildCollectScript()
        {
            // Builds the repository id-to-name map once and passes it to every job, so each id
            // lookup returns the first name seen for that id. Sources run in list order. A fetch
            // that throws writes ERR|source|message and skips only that source, while a job that
            // throws writes ERR|source:job|message and the loop goes on. The StandardJob source
            // reads every Get-VBRJob result, so ShouldSkipStandardJob drops file copy, backup copy
            // and agent job types to keep them out of that source's rows. Plugin SQL backup
            // records are written after all job sources, with their own ERR line on failure.
            return @"$repositoryNameMap = GetRepositoryNameMap
$jobSources = @(
    @{ Name = 'ComputerBackupJob'; Fetch = { Get-VBRComputerBackupJob -WarningAction SilentlyContinue } },
    @{ Name = 'UnstructuredBackupJob'; Fetch = {
        if (Get-Command 'Get-VBRUnstructuredBackupJob' -ErrorAction SilentlyContinue) {
            Get-VBRUnstructuredBackupJob -WarningAction SilentlyContinue
        } elseif (Get-Command 'Get-VBRNASBackupJob' -ErrorAction SilentlyContinue) {
            Get-VBRNASBackupJob -WarningAction SilentlyContinue
        }
    } },
    @{ Name = 'BackupCopyJob'; Fetch = { Get-VBRBackupCopyJob -WarningAction SilentlyContinue } },
    @{ Name = 'TapeJob'; Fetch = { Get-VBRTapeJob -WarningAction SilentlyContinue } },
    @{ Name = 'FileCopyJob'; Fetch = { Get-VBRJob -WarningAction SilentlyContinue | Where-Object { $_.TypeToString -eq 'File Copy' } } },
    @{ Name = 'StandardJob'; Fetch = { Get-VBRJob -WarningAction SilentlyContinue } }
)
foreach ($source in $jobSources) {
    $jobs = @()
    try { $jobs = @(& $source.Fetch) } catch {
        Write-Output ('ERR|' + (PSafe $source.Name) + '|' + (PSafe $_.Exception.Message))
        continue
    }
    foreach ($job in $jobs) {
        if ($null -eq $job) { continue }
        if ($source.Name -eq 'StandardJob' -and (ShouldSkipStandardJob $job)) { continue }
        try {
            EmitPolicyRecords $source.Name $job $repositoryNameMap
        } catch {
            $jobName = FirstNonEmptyString @({ GetPropertyValue $job @('Name') }, { 'unknown-job' })
            Write-Output ('ERR|' + (PSafe ($source.Name + ':' + $jobName)) + '|' + (PSafe $_.Exception.Message))
        }
    }
}
try {
    EmitPluginBackupArtifactPolicies $repositoryNameMap
} catch {
    Write-Output ('ERR|PluginBackupArtifact|' + (PSafe $_.Exception.Message))
}
";
        }
    }
}
