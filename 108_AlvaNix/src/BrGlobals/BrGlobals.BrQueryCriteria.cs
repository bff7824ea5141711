using System;

using AlvaNix.BrData;
using AlvaNix.Common;

namespace AlvaNix.BrGlobals
{
    //***********************************************************
    // Report criteria support
    //***********************************************************

    public enum TBrQueryCriteriaCode
    {
        /// <summary>
        /// Members carry no explicit values, so each code's number is its position; inserting or
        /// reordering members shifts every later code, so new codes belong at the end.
        /// </summary>
        AssignedZoneTypes,
        BCReportColumns,
        BCReportSortedColumn,
        BXCall,
        BackupClientName,
        BackupLevelNames,
        BackupLevels,
        BackupProductName,
        BackupServerId,
        BackupServerName,
        BillingCriteria,
        BillingErrorMask,
        BillingReportType,
        BillingUnexpiredReport,
        Buckets,
        CFOPercentChange,
        ChartLayoutStyle,
        ChartProperties,
        ChartWidthHeight,
        ClientNames,
        ClientPriorities,
        ClientPriorityNames,
        Clients,
        DatabaseName,
        DbInstance,
        DbRequiredVersion,
        DbServerName,
        DbTimeoutSeconds,
        DbUseWindowsAuthentication,
        DbUserName,
        DbUserPassword,
        DetailBackupId,
        DetailPartialIdList,
        DetailTargetIds,
        DeviceNames,
        DisableSchedule,
        DrillDownClient,
        DrillDownDevice,
        DrillDownLibrary,
        DrillDownMedia,
        DrillDownMediaServer,
        DrillDownServer,
        DrillDownTarget,
        DusRequestCpuUsed,
        DusRequestId,
        DusRequestMemoryUsed,
        DusRequestStatus,
        DusRequestTimeStamp,
        DusScheduleDateTime,
        ElementsToInclude,
        EngineName,
        ErrorCount,
        FlexAutoTotal,
        FlexIgnoreFromToDates,
        FlexMaxRows,
        FlexNullLabel,
        FlexShiftTimeZone,
        GroupBy,
        HigherEndSpeed,
        HostName,
        HostNodeId,
        IgnoreSeconds,
        IncludeUncertainBytes,
        JobGroupNames,
        JobGroups,
        LevelNames,
        Levels,
        LibraryResidencyFirstWrite,
        LibraryResidencyFullBackup,
        LibraryResidencyMarkedAsFull,
        Libraries,
        LibraryNames,
        Limit,
        LimitType,
        LinesPerPage,
        LoadReportType,
        LogPath,
        LongestBackupTime,
        LowerEndSpeed,
        MasterDusId,
        MaxTargetnameLength,
        MediaDrives,
        MediaDriveGroups,
        MediaError,
        MediaGroup,
        MediaLibOperation,
        MediaLibraryName,
        MediaMetric,
        MediaNames,
        MediaOnlineOffline,
        MediaPools,
        MediaServerNames,
        MediaServers,
        MediaVolumeStatus,
        MetricMeasured,
        NegatedZoneNames,
        NegatedZoneTypes,
        NegatedZones,
        /// <summary>
        /// None sits mid-list and therefore has a nonzero underlying value; a default-initialised
        /// variable of this type holds AssignedZoneTypes, not None.
        /// </summary>
        None,
        Normalized,
        NumberOfIntervals,
        OmitIgnoredItems,
        OmitInactiveItemAge,
        OnlyRegistryOptions,
        OriginalTimeZoneConvert,
        OrphanDisplayMode,
        OrphanDisplayModeNames,
        OwnerNames,
        Owners,
        PluginProperties,
        PriceListNames,
        PriceLists,
        ProductNames,
        Products,
        PruneDateTimeDaily,
        PruneDateTimeMonthly,
        PruneDateTimeWeekly,
        PruneQualifiedIterationsDays,
        PruneReportActivityLogRetentionDays,
        PruneServerMessagesRetentionDays,
        QCCode,
        QCFromReport,
        QCQualifier,
        ReadOnlySetupOptions,
        ReportCalUnits,
        ReportCriteriaDesc,
        ReportDivisor,
        ReportFromDate,
        ReportFromDateLocal,
        ReportFromDateOnly,
        ReportId,
        ReportIgnoreUntilDate,
        ReportImageFileName,
        ReportNumDays,
        ReportOutputFileName,
        ReportOutputFilePath,
        ReportOutputOverwrite,
        ReportOutputTitle,
        ReportSnapshotStagingTable,
        ReportToDate,
        ReportToDateLocal,
        ReportToDateOnly,
        ReportUserSQL,
        ReportWarningMessages,
        RereadStartupOptions,
        RsHiddenReports,
        RunFromBRDUS,
        SelectedItem,
        SelectedType,
        SLAProfileNames,
        SLAProfiles,
        ScanSubnetResetHosts,
        ScheduleIds,
        ScheduleType,
        Search,
        SearchMask,
        SearchPattern,
        SearchScope,
        SecondsPerInterval,
        SelectTreeParent1,
        SelectTreeParent2,
        ServerNames,
        ServerOperation,
        ServerTimeOutMinutes,
        Servers,
        SfAlwaysGreenMask,
        SfAlwaysRedMask,
        SfCopyImages,
        SfDateOrderDesc,
        SfDetailAllServerMessages,
        SfDetailAppUrl,
        SfDetailDateBoundary,
        SfDetailExtra,
        SfDetailJobCount,
        SfDetailLevel,
        SfDetailNeedServerMsgs,
        SfDetailOmitServerMsgs,
        SfDetailPageCount,
        SfDetailPageIndex,
        SfDetailPageType,
        SfFailuresOnlyDays,
        SfGroupBy,
        SfGroupBy1Caption,
        SfGroupBy2,
        SfGroupBy2Caption,
        SfGroupBy3Caption,
        SfGroupBy3a,
        SfGroupBy3b,
        SfGroupBy3c,
        SfHighlightVisited,
        SfShowFlyovers,
        SfHtmlTree,
        SfIncludeInactiveItems,
        SfIndicateOrangeStatus,
        SfNoDrillDown,
        SfOmitServerErrors,
        SfOnlyNotifyOnError,
        SfOnlyShowErrors,
        SfOnlyUseLastAttempt,
        SfOnlyUseBestAttempt,
        SfRepeatDateHeading,
        SfSelectByGroupDate,
        SfShowServerUpdateAge,
        SfTreatManualBackupAs,
        SfVolFinderDays,
        SfZeroBytesGreen,
        SharedReportId,
        ShowUnusedDrives,
        SlaDetailGetJobs,
        SlaDetailIssues,
        SlaShowFinalCompliance,
        SlaTrendsShowFinal,
        SlaTrendsShowGoal,
        SlaTrendsShowIdeal,
        SlaTrendsShowInitial,
        SnapshotPath,
        SpeedOption,
        StackBy,
        SubnetsSearch,
        SummaryLevel,
        TimeZone,
        TopFailing,
        TotalDusFailure,
        TrendsGroupByType,
        TsErrorSensitivityMask,
        TsOnlyConsiderLastAttempt,
        TsReportHours,
        UnassignedZoneTypes,
        UserName,
        UserPassword,
        UtcOffset,
        VolUtilGroupBy,
        ZoneNames,
        ZoneTypes,
        Zones,
        /// <summary>
        /// Codes from here on are out of alphabetical order, consistent with being appended to keep
        /// the earlier numbering unchanged.
        /// </summary>
        UpdateType,
        DateRangeType,
        FlexSuppressBlankLines,
        TsmPolicyDomains,
        TsmPolicyDomainNames,
        TsmPolicyClientSchedules,
        TsmPolicyAdminSchedules,
        TsmPolicyNodes,
        TsmPolicyMgmtClasses,
        TsmPolicyOptionSets,
        TsmOnlyDisplayDefaultMC,
        NbuPolicies,
        NbuPolicyNames,
        NbuPolicyTypes,
        NbuPolicySchedules,
        NbuPolicyClients,
        NbuPolicyStorageUnits,
        NbuPolicyStorageGroups,
        NbuPolicySLPs,
        NbuPolicyState,
        NbuPolicyClientsInASingleRow,
    };

    /// <summary>
    /// Values are explicit and not in member order; new reports must take an unused number, since
    /// duplicate values would make two names compare equal.
    /// </summary>
    public enum TBrReportCode
    {
        /// <summary>
        /// Zero is the default of an uninitialised field of this type, so it marks no report
        /// chosen.
        /// </summary>
        Undefined                       =  0,

        SlaTrendsReport                 = 25,
        SlaSummaryReport                = 24,
        SlaDetailReport                 = 23,
        SFReport                        =  1,
        OrphansReport                   =  2,
        TroubleshootingReport           = 26,
        ClientFallOffReport             = 34,
        BackupTrendsReport              =  3,
        ContinuousLoadReport            = 19,
        SystemThroughputReport          = 10,
        OccupancyTrendReport            = 37,
        MediaTrends                     = 39,
        CurrentCapacity                 = 48,
        LibraryResidency                = 50,
        DriveUtilizationDetailReport    = 46,
        DriveUtilizationTrendReport     = 51,
        BillingBackupReport             = 11,
        CustomTabularReport             = 20,
        BackupClientsReport             = 33,
        SFDetailPages                   = 21,
        TsmPolicyConfiguration          = 60,
        TsmClientConfiguration          = 62,
        NbuPolicyConfiguration          = 65,
        NbuClientConfiguration          = 67,
    }

    /// <summary>
    /// Selects how the server properties dialog reads its server list: several servers for add and
    /// delete, a single one for update.
    /// </summary>
    public enum TBrServerPropsOperation
    {
        AddServers,		//the properties dialog was invoked in add mode; get the list of servers to add
        DeleteServers,	//the properties dialog was invoked from a delete request; get the list of servers to delete
        UpdateServers,	//the properties dialog was invoked from an edit request; get the server to update
    }

    /// <summary>
    /// Lower-case member names, so ToString yields lower-case text.
    /// </summary>
    public enum TSavedReportType
    {
        saved,
        exported,
        published,
    }

    /// <summary>
    /// Member names are lower-case words with no separators, so ToString gives that exact text.
    /// </summary>
    public enum TReportingModule
    {
        backupsuccessesfailures,
        chargeback,
        configuration,
        mediacapacityhealth,
        medialibraryutilization,
        policies,
        resourceoptimization,
        riskareas,
        sla,
        tabularreporting
    }

    /// <summary>
    /// Underlying values follow declaration order, starting at zero with BrSlaFailInitError.
    /// </summary>
    public enum TBrSlaIssues
    {
        BrSlaFailInitError,
        BrSlaFailFinalError,
        BrSlaFailJobSize,
        BrSlaFailMissingFull,
        BrSlaFailTooFewTries,
        BrSlaFailWindowError,
        BrSlaFailRetention,
        BrSlaFailArchive
    }
}
