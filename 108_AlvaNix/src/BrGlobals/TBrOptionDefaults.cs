/*
 * Builds the program's full option set with a default value for each option, then lets stored
 * sources fill it in at startup. A caller first hands the process arguments to
 * SetCommandLineArguments, which keeps them in one static field. CreateStartupOptions later takes
 * a fresh default set from CreateFactoryDefaultOptionsData and passes that field to
 * LoadStorageOptions on it. Each item is registered with a repository, an option code, a key
 * string and a default value. Most calls then chain a marker such as SetBooleanOnly,
 * SetIntegerOnly with bounds, SetMenuOnly with its allowed values, SetEncrypted or SetTagged. The
 * repository is the first argument of each call, and the section headings inside the method do not
 * always match it.
 */
using AlvaNix.BrData;
using System;
using System.Collections.Generic;

namespace AlvaNix.BrGlobals
{
  /// <summary>
  /// Static, so there is one holder per process, and the stored arguments are shared by every
  /// caller that builds startup options.
  /// </summary>
  public static class TBrOptionDefaults
  {
    /// <summary>
    /// Holds the array from the most recent SetCommandLineArguments call. It stays null until that
    /// call runs, and CreateStartupOptions reads it exactly as it is.
    /// </summary>
    private static string[] _args;

    /// <summary>
    /// Stores the array reference itself, not a copy, so later changes to the caller's array are
    /// seen when options are built. Because of params, it accepts separate strings or one array,
    /// and calling it with no arguments stores an empty array rather than null. It has to run
    /// before CreateStartupOptions for the arguments to reach LoadStorageOptions.
    /// </summary>
    public static void SetCommandLineArguments ( params string[] args )
    {
      _args = args;
    }

    /// <summary>
    /// Returns a new option set on each call: factory defaults first, then LoadStorageOptions
    /// applied with the stored arguments. The result is typed as the IBrOptionsData interface,
    /// while the defaults method below returns the concrete TBrOptionsData.
    /// </summary>
    public static IBrOptionsData CreateStartupOptions ( bool bUpgrade = false )
    {
      // Defaults are built first so that every item, with its marker and bounds, already exists
      // before LoadStorageOptions runs on the set.
      TBrOptionsData opts = CreateFactoryDefaultOptionsData();
      // Passes _args on unchanged. If SetCommandLineArguments was never called, this argument is
      // null, and the outcome then depends on LoadStorageOptions itself.
      opts.LoadStorageOptions(_args);
      return opts;
    }

    /// <summary>
    /// Registers every option in a new TBrOptionsData and returns it. The only outside lookup is
    /// the host name. Each call rebuilds everything, including fresh list and table objects, so two
    /// results never share a mutable default and editing one leaves the other untouched.
    /// </summary>
    public static TBrOptionsData CreateFactoryDefaultOptionsData ()
    {
      // Items are added in the order written below. Each AddOptionsItem call returns an object
      // that accepts the marker calls, which is why markers can be chained onto the same
      // statement.
      TBrOptionsData data = new TBrOptionsData();

      // BR registry values
      data.AddOptionsItem(TBrOptionRepository.BR_REGISTRY_REPOSITORY, TBrOptionCode.InstallationGUID, "InstallationGUID", Guid.Empty);
      // The database name, server and user name defaults are plain strings marked string-only.
      // Changing any of these literals changes what a fresh default set starts with.
      data.AddOptionsItem(TBrOptionRepository.BR_REGISTRY_REPOSITORY, TBrOptionCode.DatabaseName, "DatabaseName", "Selrifen").SetStringOnly();
      // The instance defaults to an empty string, not null, so code reading it gets a string even
      // when nothing else sets it.
      data.AddOptionsItem(TBrOptionRepository.BR_REGISTRY_REPOSITORY, TBrOptionCode.DbInstance, "Instance", "").SetStringOnly();
      data.AddOptionsItem(TBrOptionRepository.BR_REGISTRY_REPOSITORY, TBrOptionCode.DbServerName, "ServerName", "localhost").SetStringOnly();
      data.AddOptionsItem(TBrOptionRepository.BR_REGISTRY_REPOSITORY, TBrOptionCode.DbUserName, "UserName", "sa").SetStringOnly();
      // The password default is an empty string marked SetEncrypted instead of SetStringOnly. The
      // directory and mail passwords further down follow the same pattern.
      data.AddOptionsItem(TBrOptionRepository.BR_REGISTRY_REPOSITORY, TBrOptionCode.DbPassword, "UserPassword", "").SetEncrypted();
      // Defaults to 120 with bounds 1..9999, so the default sits well inside the range. Zero falls
      // below the lower bound.
      data.AddOptionsItem(TBrOptionRepository.BR_REGISTRY_REPOSITORY, TBrOptionCode.DbTimeoutSeconds, "DbTimeoutSec", 120).SetIntegerOnly(minVal: 1, maxVal: 9999);
      data.AddOptionsItem(TBrOptionRepository.BR_REGISTRY_REPOSITORY, TBrOptionCode.DbUseWindowsAuthentication, "DbWindowsAuthentication", false).SetBooleanOnly();
      // InstallPath is keyed "Location" and has an empty default with no marker at all, unlike the
      // string-only items around it.
      data.AddOptionsItem(TBrOptionRepository.BR_REGISTRY_REPOSITORY, TBrOptionCode.InstallPath, "Location", "");
      // Admin is keyed "Administrator". Like most boolean items here, it pairs a bool default with
      // SetBooleanOnly.
      data.AddOptionsItem(TBrOptionRepository.BR_REGISTRY_REPOSITORY, TBrOptionCode.Admin, "Administrator", false).SetBooleanOnly();

      // BR hardcoded values
      data.AddOptionsItem(TBrOptionRepository.BR_HARDCODED_REPOSITORY, TBrOptionCode.ClusterMaster, "ClusterMaster", "");
      // The host name comes from Dns.GetHostName at the moment the defaults are built. Each call
      // to this method asks the system again, so the default reflects the machine doing the build.
      data.AddOptionsItem(TBrOptionRepository.BR_HARDCODED_REPOSITORY, TBrOptionCode.LocalHostName, "LocalHostName", System.Net.Dns.GetHostName()).SetStringOnly();
      // RegisteredInstallation starts false and belongs to the hardcoded repository, so it is
      // grouped apart from the registry-stored Admin flag above.
      data.AddOptionsItem(TBrOptionRepository.BR_HARDCODED_REPOSITORY, TBrOptionCode.RegisteredInstallation, "RegisteredInstallation", false).SetBooleanOnly();
      // ReportDayIntervals sits under the hardcoded heading but is passed the registry repository.
      // The argument, not the heading, is what the item receives.
      data.AddOptionsItem(TBrOptionRepository.BR_REGISTRY_REPOSITORY, TBrOptionCode.ReportDayIntervals, "ReportDayIntervals", "").SetStringOnly();
      // The help switch uses the key "?" rather than a word, with a false default.
      data.AddOptionsItem(TBrOptionRepository.BR_COMMAND_LINE_REPOSITORY, TBrOptionCode.CommandLineHelp, "?", false).SetBooleanOnly();
      // Unrecognized gets a new empty List<string> each time defaults are built, so entries added
      // to one option set never appear in another.
      data.AddOptionsItem(TBrOptionRepository.BR_COMMAND_LINE_REPOSITORY, TBrOptionCode.Unrecognized, "UnrecognizedOptions", new List<string>());
      // The command-line flags from here on default to false. Each is registered with the
      // command-line repository rather than the registry or database.
      data.AddOptionsItem(TBrOptionRepository.BR_COMMAND_LINE_REPOSITORY, TBrOptionCode.InteractiveMode, "InteractiveMode", false).SetBooleanOnly();
      data.AddOptionsItem(TBrOptionRepository.BR_COMMAND_LINE_REPOSITORY, TBrOptionCode.ShowOrphansReport, "ShowOrphansReport", false).SetBooleanOnly();
      // ReportName has an empty string default and no marker, so its value type is set only by the
      // string default.
      data.AddOptionsItem(TBrOptionRepository.BR_COMMAND_LINE_REPOSITORY, TBrOptionCode.ReportName, "ReportName", "");
      data.AddOptionsItem(TBrOptionRepository.BR_HARDCODED_REPOSITORY, TBrOptionCode.ReportNeedTimeZone, "ReportNeedTimeZone", false).SetBooleanOnly();
      // The notify address default is a literal angle-bracketed string. EmailFrom later starts
      // with the same text, but the two are separate items.
      data.AddOptionsItem(TBrOptionRepository.BR_COMMAND_LINE_REPOSITORY, TBrOptionCode.ReportNotifyAddress, "ReportNotifyAddress", "<administrator>");
      data.AddOptionsItem(TBrOptionRepository.BR_COMMAND_LINE_REPOSITORY, TBrOptionCode.ReportNotifyMessage, "ReportNotifyMessage", "");
      data.AddOptionsItem(TBrOptionRepository.BR_COMMAND_LINE_REPOSITORY, TBrOptionCode.SendMail, "SendMail", false).SetBooleanOnly();
      data.AddOptionsItem(TBrOptionRepository.BR_COMMAND_LINE_REPOSITORY, TBrOptionCode.ReportIndex, "ReportIndex", false).SetBooleanOnly();
      // SharedReportId, DetailPage, PrerequisiteId and RequestId all default to -1 with -1 as
      // their lower bound. The default is therefore the only negative value the bounds allow: 42
      // passes, while -2 falls outside.
      data.AddOptionsItem(TBrOptionRepository.BR_COMMAND_LINE_REPOSITORY, TBrOptionCode.SharedReportId, "SharedReportId", -1).SetIntegerOnly(minVal: -1, maxVal: int.MaxValue);
      data.AddOptionsItem(TBrOptionRepository.BR_COMMAND_LINE_REPOSITORY, TBrOptionCode.ReportDetailPage, "DetailPage", -1).SetIntegerOnly(minVal: -1, maxVal: int.MaxValue);
      // ReportDetailParams is keyed "DetailData" with an empty string default and no marker. Its
      // partner ReportDetailPage above is keyed "DetailPage".
      data.AddOptionsItem(TBrOptionRepository.BR_COMMAND_LINE_REPOSITORY, TBrOptionCode.ReportDetailParams, "DetailData", "");
      data.AddOptionsItem(TBrOptionRepository.BR_COMMAND_LINE_REPOSITORY, TBrOptionCode.PrerequisiteFailed, "PrerequisiteFailed", false).SetBooleanOnly();
      data.AddOptionsItem(TBrOptionRepository.BR_COMMAND_LINE_REPOSITORY, TBrOptionCode.PrerequisiteId, "PrerequisiteId", -1).SetIntegerOnly(minVal: -1, maxVal: int.MaxValue);
      // MaxConsecutiveFailures is the one database-repository item in this run of command-line
      // items. Its default 0 equals its lower bound, within 0..99.
      data.AddOptionsItem(TBrOptionRepository.BR_DATABASE_REPOSITORY, TBrOptionCode.MaxConsecutiveFailures, "MaxConsecutiveFailures", 0).SetIntegerOnly(minVal: 0, maxVal: 99);
      // DbMaintenance is keyed "DbMaint"; lookups by key must use that shortened text.
      data.AddOptionsItem(TBrOptionRepository.BR_COMMAND_LINE_REPOSITORY, TBrOptionCode.DbMaintenance, "DbMaint", false).SetBooleanOnly();
      data.AddOptionsItem(TBrOptionRepository.BR_COMMAND_LINE_REPOSITORY, TBrOptionCode.ServerDeletionPostCleanup, "ServerDeletionPostCleanup", false).SetBooleanOnly();
      data.AddOptionsItem(TBrOptionRepository.BR_COMMAND_LINE_REPOSITORY, TBrOptionCode.DoAssetNaming, "DoAssetNaming", false).SetBooleanOnly();
      // BackupServer starts as "localhost", the same text as the database server default. It is a
      // separate command-line item, so changing one leaves the other as it is.
      data.AddOptionsItem(TBrOptionRepository.BR_COMMAND_LINE_REPOSITORY, TBrOptionCode.BackupServer, "BackupServer", "localhost").SetStringOnly();
      // ContextId is keyed "RequestId", so the option code and the key do not share a name.
      data.AddOptionsItem(TBrOptionRepository.BR_COMMAND_LINE_REPOSITORY, TBrOptionCode.ContextId, "RequestId", -1).SetIntegerOnly(minVal: -1, maxVal: int.MaxValue);
      // EngineName defaults to the literal text "None", not to null or an empty string.
      data.AddOptionsItem(TBrOptionRepository.BR_COMMAND_LINE_REPOSITORY, TBrOptionCode.EngineName, "EngineName", "None").SetStringOnly();
      // MaxUpdateDays starts at 7 within 1..365. Zero is not allowed.
      data.AddOptionsItem(TBrOptionRepository.BR_COMMAND_LINE_REPOSITORY, TBrOptionCode.MaxUpdateDays, "MaxUpdateDays", 7).SetIntegerOnly(minVal: 1, maxVal: 365);
      // AllowDbChangeOnMaster has a bool default but no SetBooleanOnly, unlike the other booleans.
      // Its key has a plural "Changes" that the code name lacks.
      data.AddOptionsItem(TBrOptionRepository.BR_REGISTRY_REPOSITORY, TBrOptionCode.AllowDbChangeOnMaster, "AllowDbChangesOnMaster", false);
      // ComplianceNotify defaults to DateTime.MaxValue, the largest value a DateTime can hold, and
      // is marked with SetDateTimeOnly.
      data.AddOptionsItem(TBrOptionRepository.BR_REGISTRY_REPOSITORY, TBrOptionCode.ComplianceNotify, "ComplianceNotify", DateTime.MaxValue).SetDateTimeOnly();

      // BR database values
      data.AddOptionsItem(TBrOptionRepository.BR_DATABASE_REPOSITORY, TBrOptionCode.ComputeExactRequirements, "ComputeExactRequirements", false).SetBooleanOnly();
      // The three Modify...Enabled switches in this group all default to true, unlike most boolean
      // items, which start false.
      data.AddOptionsItem(TBrOptionRepository.BR_DATABASE_REPOSITORY, TBrOptionCode.ModifyChargeBackEnabled, "ModifyChargeBackEnabled", true).SetBooleanOnly();
      data.AddOptionsItem(TBrOptionRepository.BR_DATABASE_REPOSITORY, TBrOptionCode.ModifyOptionsEnabled, "ModifyOptionsEnabled", true).SetBooleanOnly();
      data.AddOptionsItem(TBrOptionRepository.BR_DATABASE_REPOSITORY, TBrOptionCode.ModifyProductKeysEnabled, "ModifyProductKeysEnabled", true).SetBooleanOnly();
      // The default role id is 1 within 1..99999, so zero and negative ids fall outside the
      // bounds.
      data.AddOptionsItem(TBrOptionRepository.BR_DATABASE_REPOSITORY, TBrOptionCode.NewUserDefaultRoleId, "NewUserDefaultRoleId", 1).SetIntegerOnly(minVal: 1, maxVal: 99999);
      // Menu items pass their default plus the full list of allowed values. Here the default is
      // the first of two entries, and the later menu items follow the same pattern.
      data.AddOptionsItem(TBrOptionRepository.BR_DATABASE_REPOSITORY, TBrOptionCode.NewUserDefaultAccess, "NewUserDefaultAccess", TBrOptionValue.NewUserFullAccess).SetMenuOnly(new TBrOptionValue[] { TBrOptionValue.NewUserFullAccess, TBrOptionValue.NewUserRestrictedAccess });
      data.AddOptionsItem(TBrOptionRepository.BR_DATABASE_REPOSITORY, TBrOptionCode.LDAPDomain, "LDAPDomain", "").SetStringOnly();
      // The directory password is another empty SetEncrypted default, placed among string-only
      // directory settings.
      data.AddOptionsItem(TBrOptionRepository.BR_DATABASE_REPOSITORY, TBrOptionCode.LDAPPassword, "LDAPPassword", "").SetEncrypted();
      data.AddOptionsItem(TBrOptionRepository.BR_DATABASE_REPOSITORY, TBrOptionCode.LDAPServer, "LDAPServer", "").SetStringOnly();
      data.AddOptionsItem(TBrOptionRepository.BR_DATABASE_REPOSITORY, TBrOptionCode.LDAPUseGuest, "LDAPUseGuest", true).SetBooleanOnly();
      data.AddOptionsItem(TBrOptionRepository.BR_DATABASE_REPOSITORY, TBrOptionCode.LDAPUsername, "LDAPUsername", "").SetStringOnly();
      // DomDays passes its bounds positionally, giving 1 and 100 around a default of 30.
      data.AddOptionsItem(TBrOptionRepository.BR_DATABASE_REPOSITORY, TBrOptionCode.DomDays, "DomDays", 30).SetIntegerOnly(1, 100);
      // CustomUpdate is keyed "XdmUpdateEnabled"; the code name and key share no word.
      data.AddOptionsItem(TBrOptionRepository.BR_DATABASE_REPOSITORY, TBrOptionCode.CustomUpdate, "XdmUpdateEnabled", false).SetBooleanOnly();
      // ShowQuickStart is a registry item keyed "ShowStartupScreen" inside a run of database
      // items, and it defaults to true.
      data.AddOptionsItem(TBrOptionRepository.BR_REGISTRY_REPOSITORY, TBrOptionCode.ShowQuickStart, "ShowStartupScreen", true).SetBooleanOnly();
      // StartupReportId defaults to 0, which is also its lower bound, with an upper bound of
      // 9999999.
      data.AddOptionsItem(TBrOptionRepository.BR_DATABASE_REPOSITORY, TBrOptionCode.StartupReportId, "StartupReportId", 0).SetIntegerOnly(0, 9999999);
      // DateBoundaryHour allows 0 through 23, twenty-four values, and starts at 0.
      data.AddOptionsItem(TBrOptionRepository.BR_DATABASE_REPOSITORY, TBrOptionCode.DateBoundaryHour, "DateBoundaryHour", 0).SetIntegerOnly(minVal: 0, maxVal: 23);
      // FlexMaxRows starts at 80000. Its bounds allow zero and reach int.MaxValue, so any
      // non-negative int passes.
      data.AddOptionsItem(TBrOptionRepository.BR_DATABASE_REPOSITORY, TBrOptionCode.FlexMaxRows, "FlexMaxRows", 80000).SetIntegerOnly(minVal: 0, maxVal: int.MaxValue);
      data.AddOptionsItem(TBrOptionRepository.BR_DATABASE_REPOSITORY, TBrOptionCode.ChargeBackCompanyName, "ChargeBackCompanyName", "Selrifen, LLC").SetStringOnly();
      // ChargeBackErrorSensitivity and ChargeBackCriteria are plain ints without SetIntegerOnly,
      // so no bounds are attached to them here.
      data.AddOptionsItem(TBrOptionRepository.BR_DATABASE_REPOSITORY, TBrOptionCode.ChargeBackErrorSensitivity, "ChargeBackErrorSensitivity", 0);
      data.AddOptionsItem(TBrOptionRepository.BR_DATABASE_REPOSITORY, TBrOptionCode.ChargeBackCriteria, "ChargeBackCriteria", 1);
      data.AddOptionsItem(TBrOptionRepository.BR_REGISTRY_REPOSITORY, TBrOptionCode.ClientPropertiesFilterAssets, "ClientPropertiesFilterAssets", false).SetBooleanOnly();
      data.AddOptionsItem(TBrOptionRepository.BR_REGISTRY_REPOSITORY, TBrOptionCode.IncludeUncertainBytes, "IncludeUncertainBytesInReports", false).SetBooleanOnly();
      // SummaryLevel offers four menu values, and its default is the first of them.
      data.AddOptionsItem(TBrOptionRepository.BR_REGISTRY_REPOSITORY, TBrOptionCode.SummaryLevel, "SummaryLevel", TBrOptionValue.SystemServer).SetMenuOnly(new TBrOptionValue[] { TBrOptionValue.SystemServer, TBrOptionValue.SystemJobgroup, TBrOptionValue.SystemClient, TBrOptionValue.SystemTarget });
      // ServerSpeedOption is a two-entry menu defaulting to its first value.
      data.AddOptionsItem(TBrOptionRepository.BR_REGISTRY_REPOSITORY, TBrOptionCode.ServerSpeedOption, "ServerSpeedOption", TBrOptionValue.SystemUseDbMax).SetMenuOnly(new TBrOptionValue[] { TBrOptionValue.SystemUseDbMax, TBrOptionValue.SystemUseDefMax });
      // IgnoreSeconds starts at 30 within 1..999.
      data.AddOptionsItem(TBrOptionRepository.BR_REGISTRY_REPOSITORY, TBrOptionCode.IgnoreSeconds, "IgnoreSeconds", 30).SetIntegerOnly(minVal: 1, maxVal: 999);
      // MaxTargetNameLen defaults to 40, which is also its maximum. Values may range from 2 to 40.
      data.AddOptionsItem(TBrOptionRepository.BR_REGISTRY_REPOSITORY, TBrOptionCode.MaxTargetNameLen, "MaxTargetNameLen", 40).SetIntegerOnly(minVal: 2, maxVal: 40);
      // OmitInactiveItemAge starts at 7 within 0..366, so zero is accepted.
      data.AddOptionsItem(TBrOptionRepository.BR_DATABASE_REPOSITORY, TBrOptionCode.OmitInactiveItemAge, "OmitInactiveItemAge", 7).SetIntegerOnly(minVal: 0, maxVal: 366);
      // The lower and higher speed items are bounded separately to 1..99, with defaults 40 and 75.
      // Any relation between the two is not expressed in these calls.
      data.AddOptionsItem(TBrOptionRepository.BR_DATABASE_REPOSITORY, TBrOptionCode.ThroughputLowerEndSpeed, "ThroughputLowerEndSpeed", 40).SetIntegerOnly(minVal: 1, maxVal: 99);
      data.AddOptionsItem(TBrOptionRepository.BR_DATABASE_REPOSITORY, TBrOptionCode.ThroughputHigherEndSpeed, "ThroughputHigherEndSpeed", 75).SetIntegerOnly(minVal: 1, maxVal: 99);
      data.AddOptionsItem(TBrOptionRepository.BR_REGISTRY_REPOSITORY, TBrOptionCode.OnlyShowServers, "OnlyShowServers", false).SetBooleanOnly();
      // The key spelling here is the text attached to the item, and it differs from the code name.
      // The three allowed values are 0, 1 and 2, and the default is 0.
      data.AddOptionsItem(TBrOptionRepository.BR_REGISTRY_REPOSITORY, TBrOptionCode.ReportPublisherTabSelection, "ActiveTabOnReportPuiblisherDialog", 0).SetIntegerOnly(minVal: 0, maxVal: 2);
      // Both mask items are plain ints with no SetIntegerOnly, so no bounds are attached. The red
      // mask starts at 0.
      data.AddOptionsItem(TBrOptionRepository.BR_DATABASE_REPOSITORY, TBrOptionCode.SfAlwaysGreenDefaultMask, "SfAlwaysGreenDefaultMask", 196608);
      data.AddOptionsItem(TBrOptionRepository.BR_DATABASE_REPOSITORY, TBrOptionCode.SfAlwaysRedDefaultMask, "SfAlwaysRedDefaultMask", 0);
      data.AddOptionsItem(TBrOptionRepository.BR_DATABASE_REPOSITORY, TBrOptionCode.SfAllowDetailDrilldown, "SfAllowDetailDrilldown", true).SetBooleanOnly();
      // The backup start time menu has two values and defaults to the first.
      data.AddOptionsItem(TBrOptionRepository.BR_DATABASE_REPOSITORY, TBrOptionCode.SfBackupStartTime, "SfBackupStartTime", TBrOptionValue.SFReportJobDateTime).SetMenuOnly(new TBrOptionValue[] { TBrOptionValue.SFReportJobDateTime, TBrOptionValue.SFReportBackupDateTime });
      data.AddOptionsItem(TBrOptionRepository.BR_DATABASE_REPOSITORY, TBrOptionCode.SfCompressed, "SfCompressed", true).SetBooleanOnly();
      data.AddOptionsItem(TBrOptionRepository.BR_DATABASE_REPOSITORY, TBrOptionCode.SfDetailShowIgnored, "SfDetailShowIgnored", true).SetBooleanOnly();
      // ISODateFormat gets a bool default and only SetTagged(false), with no SetBooleanOnly,
      // unlike the boolean items near it.
      data.AddOptionsItem(TBrOptionRepository.BR_DATABASE_REPOSITORY, TBrOptionCode.ISODateFormat, "ISODateFormat", false).SetTagged(false);
      // SfDetailShowInfo goes to the registry while its neighbours go to the database.
      data.AddOptionsItem(TBrOptionRepository.BR_REGISTRY_REPOSITORY, TBrOptionCode.SfDetailShowInfo, "SfDetailShowInfo", true).SetBooleanOnly();
      // The last-retry and best-retry items default to true and false. Their keys order the words
      // as "SfShowOnly..." rather than following the code names.
      data.AddOptionsItem(TBrOptionRepository.BR_DATABASE_REPOSITORY, TBrOptionCode.SfOnlyShowLastRetry, "SfShowOnlyLastRetry", true).SetBooleanOnly();
      data.AddOptionsItem(TBrOptionRepository.BR_DATABASE_REPOSITORY, TBrOptionCode.SfOnlyShowBestRetry, "SfShowOnlyBestRetry", false).SetBooleanOnly();
      data.AddOptionsItem(TBrOptionRepository.BR_DATABASE_REPOSITORY, TBrOptionCode.SfDetailShowServerMsgs, "SfDetailShowServerMsgs", true).SetBooleanOnly();
      // SfFailuresOnlyDays starts at 1 within 0..5.
      data.AddOptionsItem(TBrOptionRepository.BR_DATABASE_REPOSITORY, TBrOptionCode.SfFailuresOnlyDays, "SfFailuresOnlyDays", 1).SetIntegerOnly(minVal: 0, maxVal: 5);
      data.AddOptionsItem(TBrOptionRepository.BR_DATABASE_REPOSITORY, TBrOptionCode.SfHtmlTree, "SfHtmlTree", false).SetBooleanOnly();
      // The manual-backup menu lists five values and defaults to the first.
      data.AddOptionsItem(TBrOptionRepository.BR_DATABASE_REPOSITORY, TBrOptionCode.SfTreatManualBackupAs, "SfTreatManualBackupAs", TBrOptionValue.SfTreatManualAsManual).SetMenuOnly(new TBrOptionValue[] { TBrOptionValue.SfTreatManualAsManual, TBrOptionValue.SfTreatManualAsFull, TBrOptionValue.SfTreatManualAsSyntheticFull, TBrOptionValue.SfTreatManualAsIncremental, TBrOptionValue.SfTreatManualAsDifferential });
      data.AddOptionsItem(TBrOptionRepository.BR_DATABASE_REPOSITORY, TBrOptionCode.SfHighlightVisited, "SfHighlightVisited", false).SetBooleanOnly();
      // The three visit colours are plain colour-name strings such as "silver", each marked
      // string-only.
      data.AddOptionsItem(TBrOptionRepository.BR_DATABASE_REPOSITORY, TBrOptionCode.SfVisitColorBorder, "SfVisitColorBorder", "silver").SetStringOnly();
      data.AddOptionsItem(TBrOptionRepository.BR_DATABASE_REPOSITORY, TBrOptionCode.SfVisitColorHover, "SfVisitColorHover", "red").SetStringOnly();
      data.AddOptionsItem(TBrOptionRepository.BR_DATABASE_REPOSITORY, TBrOptionCode.SfVisitColorVisited, "SfVisitColorVisited", "yellow").SetStringOnly();
      // SfVolFinderDays starts at 10 within 1..90.
      data.AddOptionsItem(TBrOptionRepository.BR_DATABASE_REPOSITORY, TBrOptionCode.SfVolFinderDays, "SfVolFinderDays", 10).SetIntegerOnly(minVal: 1, maxVal: 90);
      data.AddOptionsItem(TBrOptionRepository.BR_DATABASE_REPOSITORY, TBrOptionCode.SfRepeatDateHeading, "SfRepeatDateHeading", false).SetBooleanOnly();
      // The repeat-date line count starts at 30 within 10..128000. HtmlMaxLinesPerPage further
      // down shares these bounds but starts at 1000.
      data.AddOptionsItem(TBrOptionRepository.BR_DATABASE_REPOSITORY, TBrOptionCode.SfRepeatDateLineCount, "SfRepeatDateLineCount", 30).SetIntegerOnly(minVal: 10, maxVal: 128000);
      data.AddOptionsItem(TBrOptionRepository.BR_DATABASE_REPOSITORY, TBrOptionCode.SfIndicateOrangeStatus, "SfIndicateOrangeStatus", false).SetBooleanOnly();
      // The orange status label defaults to display text rather than an empty string.
      data.AddOptionsItem(TBrOptionRepository.BR_DATABASE_REPOSITORY, TBrOptionCode.SfOrangeStatusName, "SfOrangeStatusName", "Orange Icon Status").SetStringOnly();
      data.AddOptionsItem(TBrOptionRepository.BR_DATABASE_REPOSITORY, TBrOptionCode.SfOnlyShowErrors, "SfShowOnlyErrors", false).SetBooleanOnly();

      // ReportHiddenReports starts as an empty string in the database repository.
      data.AddOptionsItem(TBrOptionRepository.BR_DATABASE_REPOSITORY, TBrOptionCode.ReportHiddenReports, "ReportHiddenReports", "").SetStringOnly();
      // ReportShowIgnoredItems is kept in the registry and starts false.
      data.AddOptionsItem(TBrOptionRepository.BR_REGISTRY_REPOSITORY, TBrOptionCode.ReportShowIgnoredItems, "ReportShowIgnoredItems", false).SetBooleanOnly();

      data.AddOptionsItem(TBrOptionRepository.BR_DATABASE_REPOSITORY, TBrOptionCode.SfShowFlyovers, "SfShowFlyovers", false).SetBooleanOnly();
      data.AddOptionsItem(TBrOptionRepository.BR_DATABASE_REPOSITORY, TBrOptionCode.SfShowInactiveItems, "SfShowInactiveItems", false).SetBooleanOnly();
      // SfConsiderServerErrors is keyed "SfShowServerErrors", so the code name and the key use
      // different verbs.
      data.AddOptionsItem(TBrOptionRepository.BR_DATABASE_REPOSITORY, TBrOptionCode.SfConsiderServerErrors, "SfShowServerErrors", false).SetBooleanOnly();
      data.AddOptionsItem(TBrOptionRepository.BR_DATABASE_REPOSITORY, TBrOptionCode.SfDateOrderDesc, "SfDateOrderDesc", false).SetBooleanOnly();
      data.AddOptionsItem(TBrOptionRepository.BR_DATABASE_REPOSITORY, TBrOptionCode.SfShowServerUpdAge, "SfShowServerUpdateAge", false).SetBooleanOnly();
      // SfZeroBytesGreen is keyed "SfZeroBytesAllowed". Its default is one comma-separated string
      // of six names, not a list, so whatever reads it has to split the text itself.
      data.AddOptionsItem(TBrOptionRepository.BR_DATABASE_REPOSITORY, TBrOptionCode.SfZeroBytesGreen, "SfZeroBytesAllowed", "Archival, Differential, Incremental, Manual, Other, Partial").SetStringOnly();

      // TargetRenameEscape defaults to the one-character string "^", stored as a string rather
      // than a char.
      data.AddOptionsItem(TBrOptionRepository.BR_DATABASE_REPOSITORY, TBrOptionCode.TargetRenameEscape, "TargetRenameEscape", "^").SetStringOnly();
      // The two column-list items start as empty strings in the registry repository.
      data.AddOptionsItem(TBrOptionRepository.BR_REGISTRY_REPOSITORY, TBrOptionCode.MasterServerColumns, "MasterServerColumns", "").SetStringOnly();
      data.AddOptionsItem(TBrOptionRepository.BR_REGISTRY_REPOSITORY, TBrOptionCode.MediaLibraryColumns, "MediaLibraryColumns", "").SetStringOnly();

      // SfNameColumnWidth starts at 60 within 0..100.
      data.AddOptionsItem(TBrOptionRepository.BR_DATABASE_REPOSITORY, TBrOptionCode.SfNameColumnWidth, "SfNameColumnWidth", 60).SetIntegerOnly(minVal: 0, maxVal: 100);
      data.AddOptionsItem(TBrOptionRepository.BR_DATABASE_REPOSITORY, TBrOptionCode.SlaAnalysisEnabled, "SlaAnalysisEnabled", true).SetBooleanOnly();
      // The SLA calendar-unit menu offers days, weeks and months, and defaults to days.
      data.AddOptionsItem(TBrOptionRepository.BR_REGISTRY_REPOSITORY, TBrOptionCode.SlaTrendsCalendarUnits, "SlaTrendsReportCalUnits", TBrOptionValue.ReportUnitsDays).SetMenuOnly(new TBrOptionValue[] { TBrOptionValue.ReportUnitsDays, TBrOptionValue.ReportUnitsWeeks, TBrOptionValue.ReportUnitsMonths });
      data.AddOptionsItem(TBrOptionRepository.BR_REGISTRY_REPOSITORY, TBrOptionCode.SlaComplianceGoalEnabled, "SlaComplianceGoalEnabled", true).SetBooleanOnly();
      data.AddOptionsItem(TBrOptionRepository.BR_REGISTRY_REPOSITORY, TBrOptionCode.SlaComplianceIdealEnabled, "SlaComplianceIdealEnabled", false).SetBooleanOnly();
      data.AddOptionsItem(TBrOptionRepository.BR_REGISTRY_REPOSITORY, TBrOptionCode.SlaComplianceGoalLabel, "SlaComplianceGoalLabel", "Goal").SetStringOnly();
      // The goal percentage starts at 95 within 1..100, so 0 is rejected by the bounds while 100
      // is accepted.
      data.AddOptionsItem(TBrOptionRepository.BR_REGISTRY_REPOSITORY, TBrOptionCode.SlaComplianceGoalPercentage, "SlaComplianceGoalPercentage", 95).SetIntegerOnly(1, 100);
      data.AddOptionsItem(TBrOptionRepository.BR_REGISTRY_REPOSITORY, TBrOptionCode.SlaShowFinalCompliance, "SlaShowFinalCompliance", true).SetBooleanOnly();

      // TsErrorSensitivityMask is a plain int with no marker, so no bounds come with it.
      data.AddOptionsItem(TBrOptionRepository.BR_DATABASE_REPOSITORY, TBrOptionCode.TsErrorSensitivityMask, "TsErrorSensitivityMask", -1);
      data.AddOptionsItem(TBrOptionRepository.BR_DATABASE_REPOSITORY, TBrOptionCode.TsOnlyConsiderLastAttempt, "TsOnlyConsiderLastAttempt", true).SetBooleanOnly();

      // BR database values - email
      data.AddOptionsItem(TBrOptionRepository.BR_DATABASE_REPOSITORY, TBrOptionCode.EmailServer, "EmailServer", "<smtp mail server>").SetStringOnly();
      // The mail account, domain, CC and BCC defaults are empty strings marked string-only.
      data.AddOptionsItem(TBrOptionRepository.BR_DATABASE_REPOSITORY, TBrOptionCode.EmailAccountName, "EmailAccountName", "").SetStringOnly();
      // The mail password follows the same empty SetEncrypted pattern as the other passwords.
      data.AddOptionsItem(TBrOptionRepository.BR_DATABASE_REPOSITORY, TBrOptionCode.EmailPassword, "EmailPassword", "").SetEncrypted();
      data.AddOptionsItem(TBrOptionRepository.BR_DATABASE_REPOSITORY, TBrOptionCode.EmailDomain, "EmailDomain", "").SetStringOnly();
      data.AddOptionsItem(TBrOptionRepository.BR_DATABASE_REPOSITORY, TBrOptionCode.EmailFrom, "EmailFrom", "<administrator>").SetStringOnly();
      data.AddOptionsItem(TBrOptionRepository.BR_DATABASE_REPOSITORY, TBrOptionCode.EmailCC, "EmailCC", "").SetStringOnly();
      data.AddOptionsItem(TBrOptionRepository.BR_DATABASE_REPOSITORY, TBrOptionCode.EmailBCC, "EmailBCC", "").SetStringOnly();
      data.AddOptionsItem(TBrOptionRepository.BR_DATABASE_REPOSITORY, TBrOptionCode.ReportFailureSubject, "ReportFailureSubject", "Could not generate report").SetStringOnly();
      // The failure subject and message defaults are full sentences of display text.
      // ReportFailureIncludeError then starts true.
      data.AddOptionsItem(TBrOptionRepository.BR_DATABASE_REPOSITORY, TBrOptionCode.ReportFailureMessage, "ReportFailureMessage", "Generation of the report you requested failed. Please contact your system administrator for more information").SetStringOnly();
      data.AddOptionsItem(TBrOptionRepository.BR_DATABASE_REPOSITORY, TBrOptionCode.ReportFailureIncludeError, "ReportFailureIncludeError", true).SetBooleanOnly();
      // The subject default contains the token "$report_name" as literal text. No substitution
      // happens here.
      data.AddOptionsItem(TBrOptionRepository.BR_DATABASE_REPOSITORY, TBrOptionCode.EmailSubj, "EmailSubj", "Generated Report: $report_name").SetStringOnly();
      data.AddOptionsItem(TBrOptionRepository.BR_DATABASE_REPOSITORY, TBrOptionCode.EmailBody, "EmailBody", "").SetStringOnly();
      // EmailZipAttachment starts true.
      data.AddOptionsItem(TBrOptionRepository.BR_DATABASE_REPOSITORY, TBrOptionCode.EmailZipAttachment, "EmailZipAttachment", true).SetBooleanOnly();

      // BR database values - flex reports
      data.AddOptionsItem(TBrOptionRepository.BR_BIGDB_REPOSITORY, TBrOptionCode.FlexCustomCssTxt, "FlexCustomCssTxt",
@"
<style type=""text/css"">
  #exported p {
    font-size: 9pt;
    font-weight: normal;
    text-align: left;
  }
  body#exported {
    margin: 0;
    font-family: Tahoma, Arial, Helvetica, sans-serif;
  }
  #exported div.generationtext {
    font-size: 9pt;
  }
  #exported h2.reporttitle {
    padding-left: 0;
    font-size: 14pt;
    font-weight: normal;
  }
  #exported h3 {
    font-size:10pt;
    font-weight: bold;
  }
  table.sql-table {
    /*margin: 8px;*/
    border-collapse: collapse;
    width: 95%;
    font-family: sans-serif;
    border: 1px solid gray;
    /*clear: both;*/
  }
  table.sql-table col {
    text-align: left;
  }
  table.sql-table col.numeric {
    text-align: right;
  }
  table.sql-table td {
    background-color: #e5e5e5;
    /*padding: 2px 5px 2px 10px;*/
    font-weight: normal;
    font-size: 9pt;
    border-top: 1px solid #d7d7d7;
    border-left: 1px solid #d7d7d7;
  }
  table.sql-table td.first {
    border-left: 1px solid gray;
  }
  table.sql-table td.ditto {
    font-weight: normal;
  }
  table.sql-table tr.caption td {
    background-color: #5387b7;
    color: white;
    cursor: pointer;
    font-weight: bold;
    font-size: 9pt;
    text-align: center;
    padding-top: 2px;
    padding-bottom: 2px;
  }
  table.sql-table tr.warning td {
    text-align: left;
    background-color: white;
    border: solid red 2px;
    color: red;
    font-weight: bold;
  }
  table.sql-table tr.totals td {
    background-color: lightgrey;
    font-weight:bold;
  }
  table.sql-table tr.caption td.ditto {
    font-weight: normal;
  }
  table.sql-table tr.even-row td {
    background-color: white;
  }
</style>
").SetStringOnly();
      // FlexUseCustomCss starts false. The CSS text item above is placed in BR_BIGDB_REPOSITORY
      // and is a verbatim string: its doubled quotes become single quotes, and it begins and ends
      // with a newline.
      data.AddOptionsItem(TBrOptionRepository.BR_DATABASE_REPOSITORY, TBrOptionCode.FlexUseCustomCss, "FlexUseCustomCss", false).SetBooleanOnly();

      // BR database values - HTML
      data.AddOptionsItem(TBrOptionRepository.BR_DATABASE_REPOSITORY, TBrOptionCode.CgiUrl, "CgiUrl", "http://www.hostname.com/cgi-bin");
      // HtmlHeaderFooterEnabled starts false in the ordinary database repository.
      data.AddOptionsItem(TBrOptionRepository.BR_DATABASE_REPOSITORY, TBrOptionCode.HtmlHeaderFooterEnabled, "HtmlHeaderFooterEnabled", false).SetBooleanOnly();
      // The HTML header and footer defaults go to BR_BIGDB_REPOSITORY like the CSS text, while the
      // neighbouring HTML settings go to the database repository. Neither has a type marker.
      data.AddOptionsItem(TBrOptionRepository.BR_BIGDB_REPOSITORY, TBrOptionCode.HtmlExportHeader, "HtmlExportHeader", "<html>");
      data.AddOptionsItem(TBrOptionRepository.BR_BIGDB_REPOSITORY, TBrOptionCode.HtmlExportFooter, "HtmlExportFooter", "</html>");
      // The escaped backslashes make this path \reports\default.html, starting with a backslash
      // and with no drive letter.
      data.AddOptionsItem(TBrOptionRepository.BR_DATABASE_REPOSITORY, TBrOptionCode.HtmlExportPath, "HtmlExportPath", "\\reports\\default.html");
      // HtmlImageUrl is a plain string with no marker, like the CGI URL above.
      data.AddOptionsItem(TBrOptionRepository.BR_DATABASE_REPOSITORY, TBrOptionCode.HtmlImageUrl, "HtmlImageUrl", "http://www.hostname.com/images");
      // HtmlMaxLinesPerPage starts at 1000 within 10..128000.
      data.AddOptionsItem(TBrOptionRepository.BR_DATABASE_REPOSITORY, TBrOptionCode.HtmlMaxLinesPerPage, "HtmlMaxLinesPerPage", 1000).SetIntegerOnly(minVal: 10, maxVal: 128000);
      // HtmlReportTimeZone defaults to the string "0", not the integer 0, and has no marker.
      data.AddOptionsItem(TBrOptionRepository.BR_DATABASE_REPOSITORY, TBrOptionCode.HtmlReportTimeZone, "HtmlReportTimeZone", "0");
      // LastExportPath is a registry item keyed "LastExportLoc" with an empty default.
      data.AddOptionsItem(TBrOptionRepository.BR_REGISTRY_REPOSITORY, TBrOptionCode.LastExportPath, "LastExportLoc", "");

      // BR database values - PHP
      data.AddOptionsItem(TBrOptionRepository.BR_REGISTRY_REPOSITORY, TBrOptionCode.PhpConfigured, "IisConfigured", false).SetBooleanOnly();
      // PhpEnableEmail starts true.
      data.AddOptionsItem(TBrOptionRepository.BR_DATABASE_REPOSITORY, TBrOptionCode.PhpEnableEmail, "PhpEnableEmail", true).SetBooleanOnly();
      // This menu passes a string array rather than TBrOptionValue members. Its default "All
      // Users" is the last of the four entries.
      data.AddOptionsItem(TBrOptionRepository.BR_DATABASE_REPOSITORY, TBrOptionCode.PhpRegistration, "PhpRegistration", "All Users").SetMenuOnly(new string[] { "No Users", "LDAP Users", "Non-LDAP Users", "All Users" });
      // The URL is built with string.Format from two constants, so every build yields the same
      // text. It carries no marker.
      data.AddOptionsItem(TBrOptionRepository.BR_DATABASE_REPOSITORY, TBrOptionCode.PhpUrl, "PhpUrl", string.Format("http://www.hostname.com/{0}", "Selrifen"));
      // The virtual directory and website items are keyed with an "Iis" prefix while their code
      // names use "Php", and both live in the registry.
      data.AddOptionsItem(TBrOptionRepository.BR_REGISTRY_REPOSITORY, TBrOptionCode.PhpVDir, "IisConfiguredVDir", "Selrifen");
      data.AddOptionsItem(TBrOptionRepository.BR_REGISTRY_REPOSITORY, TBrOptionCode.PhpWebsite, "IisConfiguredWebsite", "Default Web Site");

      // BR hardcoded values
      data.AddOptionsItem(TBrOptionRepository.BR_HARDCODED_REPOSITORY, TBrOptionCode.WebMap, "WebMap", new table_zwebpathmap());

      // BR database values - scheduled tasks
      data.AddOptionsItem(TBrOptionRepository.BR_DATABASE_REPOSITORY, TBrOptionCode.PruneQualifiedIterationsDays, "PruneQualifiedIterationsDays", 7).SetIntegerOnly(minVal: 1, maxVal: 366);
      // Pruning starts disabled, with the days item above starting at 7 within 1..366.
      data.AddOptionsItem(TBrOptionRepository.BR_DATABASE_REPOSITORY, TBrOptionCode.PruneQualifiedIterationsEnabled, "PruneQualifiedIterationsEnabled", false).SetBooleanOnly();

      // Both activity-log retention periods start at 7 within 3..90. The second key drops the word
      // "Log" that its code name has.
      data.AddOptionsItem(TBrOptionRepository.BR_DATABASE_REPOSITORY, TBrOptionCode.ActivityLogRetentionDays, "ActivityLogRetentionDays", 7).SetIntegerOnly(3, 90);
      data.AddOptionsItem(TBrOptionRepository.BR_DATABASE_REPOSITORY, TBrOptionCode.ReportActivityLogRetentionDays, "ReportActivityRetentionDays", 7).SetIntegerOnly(3, 90);

      data.AddOptionsItem(TBrOptionRepository.BR_DATABASE_REPOSITORY, TBrOptionCode.ServerMessagesRetentionEnabled, "ServerMessagesRetentionEnabled", false).SetBooleanOnly();
      // ServerMessagesRetentionDays starts at 90 within 3..73000, and its enabled switch above
      // starts false.
      data.AddOptionsItem(TBrOptionRepository.BR_DATABASE_REPOSITORY, TBrOptionCode.ServerMessagesRetentionDays, "ServerMessagesRetentionDays", 90).SetIntegerOnly(minVal: 3, maxVal: 73000);

      // PurgeOutdatedClients starts false.
      data.AddOptionsItem(TBrOptionRepository.BR_DATABASE_REPOSITORY, TBrOptionCode.PurgeOutdatedClients, "PurgeOutdatedClients", false).SetBooleanOnly();

      data.AddOptionsItem(TBrOptionRepository.BR_DATABASE_REPOSITORY, TBrOptionCode.DailyLogRetentionEnabled, "DailyLogRetentionEnabled", false).SetBooleanOnly();
      // The daily log, inventory and media retention periods each start at 366 within 31..1000,
      // and their enabled switches each start false.
      data.AddOptionsItem(TBrOptionRepository.BR_DATABASE_REPOSITORY, TBrOptionCode.DailyLogRetentionDays, "DailyLogRetentionDays", 366).SetIntegerOnly(minVal: 31, maxVal: 1000);

      data.AddOptionsItem(TBrOptionRepository.BR_DATABASE_REPOSITORY, TBrOptionCode.RetentionInventoryDays, "RetentionInventoryDays", 366).SetIntegerOnly(minVal: 31, maxVal: 1000);
      data.AddOptionsItem(TBrOptionRepository.BR_DATABASE_REPOSITORY, TBrOptionCode.RetentionInventoryEnabled, "RetentionInventoryEnabled", false).SetBooleanOnly();
      data.AddOptionsItem(TBrOptionRepository.BR_DATABASE_REPOSITORY, TBrOptionCode.RetentionMediaDays, "RetentionMediaDays", 366).SetIntegerOnly(minVal: 31, maxVal: 1000);
      data.AddOptionsItem(TBrOptionRepository.BR_DATABASE_REPOSITORY, TBrOptionCode.RetentionMediaEnabled, "RetentionMediaEnabled", false).SetBooleanOnly();

      // WeeklyLogRetentionWeeks starts at 52 within 1..143.
      data.AddOptionsItem(TBrOptionRepository.BR_DATABASE_REPOSITORY, TBrOptionCode.WeeklyLogRetentionWeeks, "WeeklyLogRetentionWeeks", 52).SetIntegerOnly(minVal: 1, maxVal: 143);
      data.AddOptionsItem(TBrOptionRepository.BR_DATABASE_REPOSITORY, TBrOptionCode.WeeklyLogRetentionEnabled, "WeeklyLogRetentionEnabled", false).SetBooleanOnly();

      // MonthlyLogRetentionMonths starts at 12 within 1..34.
      data.AddOptionsItem(TBrOptionRepository.BR_DATABASE_REPOSITORY, TBrOptionCode.MonthlyLogRetentionMonths, "MonthlyLogRetentionMonths", 12).SetIntegerOnly(minVal: 1, maxVal: 34);
      data.AddOptionsItem(TBrOptionRepository.BR_DATABASE_REPOSITORY, TBrOptionCode.MonthlyLogRetentionEnabled, "MonthlyLogRetentionEnabled", false).SetBooleanOnly();

      // This two-entry menu defaults to its days choice. RetentionQualifiedIterationDays below
      // then starts at 45 within 0..366.
      data.AddOptionsItem(TBrOptionRepository.BR_DATABASE_REPOSITORY, TBrOptionCode.RetentionQualifiedIteration, "RetentionQualifiedIteration", TBrOptionValue.RetentionQualifiedIterationDays).SetMenuOnly(new TBrOptionValue[] { TBrOptionValue.RetentionQualifiedIterationDays, TBrOptionValue.RetentionQualifiedIterationInfinite });
      // RetainPartialTargets starts false.
      data.AddOptionsItem(TBrOptionRepository.BR_DATABASE_REPOSITORY, TBrOptionCode.RetainPartialTargets, "RetainPartialTargets", false).SetBooleanOnly();
      data.AddOptionsItem(TBrOptionRepository.BR_DATABASE_REPOSITORY, TBrOptionCode.RetentionQualifiedIterationDays, "RetentionQualifiedIterationDays", 45).SetIntegerOnly(minVal: 0, maxVal: 366);

      // BR database values - computer names
      data.AddOptionsItem(TBrOptionRepository.BR_DATABASE_REPOSITORY, TBrOptionCode.AutocompleteServerNames, "AutocompleteServerNames", false).SetBooleanOnly();
      // Both computer-name switches start false, as does the autocomplete switch above them.
      data.AddOptionsItem(TBrOptionRepository.BR_DATABASE_REPOSITORY, TBrOptionCode.UseCanonicalComputerNames, "UseCanonicalComputerNames", false).SetBooleanOnly();
      data.AddOptionsItem(TBrOptionRepository.BR_DATABASE_REPOSITORY, TBrOptionCode.UseComputerNickNames, "UseComputerNickNames", false).SetBooleanOnly();

      // BR hardcoded values
      data.AddOptionsItem(TBrOptionRepository.BR_HARDCODED_REPOSITORY, TBrOptionCode.DbUpdateServers, "DbUpdateServers", new table_zinstallations());

      // BR database values - threading
      data.AddOptionsItem(TBrOptionRepository.BR_DATABASE_REPOSITORY, TBrOptionCode.MaxUpdateThreads, "MaxUpdateThreads", 4).SetIntegerOnly(1, 32).SetTagged(true);
      // SetTagged chains after SetIntegerOnly, so markers return an object that accepts further
      // markers. Scheduled and ad hoc threads start at 4 and 10, and both allow 0, while the
      // update thread count above has 1 as its lower bound.
      data.AddOptionsItem(TBrOptionRepository.BR_DATABASE_REPOSITORY, TBrOptionCode.MaxSchedReportThreads, "MaxSchedReportThreads", 4).SetIntegerOnly(0, 16).SetTagged(true);
      data.AddOptionsItem(TBrOptionRepository.BR_DATABASE_REPOSITORY, TBrOptionCode.MaxAdHocReportThreads, "MaxAdHocReportThreads", 10).SetIntegerOnly(0, 100).SetTagged(true);

      // The info and error trace levels start true and the extended level starts false. Each is
      // marked boolean and tagged.
      data.AddOptionsItem(TBrOptionRepository.BR_DATABASE_REPOSITORY, TBrOptionCode.TraceLevelInfo, "TraceLevelInfo", true).SetBooleanOnly().SetTagged(true);
      data.AddOptionsItem(TBrOptionRepository.BR_DATABASE_REPOSITORY, TBrOptionCode.TraceLevelError, "TraceLevelError", true).SetBooleanOnly().SetTagged(true);
      data.AddOptionsItem(TBrOptionRepository.BR_DATABASE_REPOSITORY, TBrOptionCode.TraceLevelExtInfo, "TraceLevelExtInfo", false).SetBooleanOnly().SetTagged(true);

      // BR database values - perf report generation
      data.AddOptionsItem(TBrOptionRepository.BR_DATABASE_REPOSITORY, TBrOptionCode.ReportGenConcurIterationCount, "ReportGenConcurIterationCount", 1).SetIntegerOnly(1, 64).SetTagged(true);
      // ReportGenEnableOptimization starts true and is not tagged, unlike the iteration count
      // above, which starts at 1 within 1..64 and is tagged.
      data.AddOptionsItem(TBrOptionRepository.BR_DATABASE_REPOSITORY, TBrOptionCode.ReportGenEnableOptimization, "ReportGenEnableOptimization", true).SetBooleanOnly();

      // BR hardcoded values
      data.AddOptionsItem(TBrOptionRepository.BR_HARDCODED_REPOSITORY, TBrOptionCode.ErrorCategories, "ErrorCategories", new table_errorcategorynames());
      // UserDefErrors gets a new table object on each build, as ErrorCategories does above.
      // ApplyCategorization starts false.
      data.AddOptionsItem(TBrOptionRepository.BR_HARDCODED_REPOSITORY, TBrOptionCode.UserDefErrors, "UserDefErrors", new table_errorcategories());
      data.AddOptionsItem(TBrOptionRepository.BR_HARDCODED_REPOSITORY, TBrOptionCode.ApplyCategorization, "ApplyCategorization", false).SetBooleanOnly();

      // Timeouts
      data.AddOptionsItem(TBrOptionRepository.BR_REGISTRY_REPOSITORY, TBrOptionCode.ProcessShutdownTimeoutSeconds, "ProcessShutdownTimeoutSeconds", 5).SetIntegerOnly(minVal: 0, maxVal: 60);
      // The update timeout starts at 120 and the maintenance timeout at 300, both within 1..3000.
      // Together with the process shutdown timeout above, which starts at 5 within 0..60 in the
      // registry, these make up the timeout group.
      data.AddOptionsItem(TBrOptionRepository.BR_DATABASE_REPOSITORY, TBrOptionCode.UpdateMinutesBeforeTimeout, "UpdateMinutesBeforeTimeout", 120).SetIntegerOnly(minVal: 1, maxVal: 3000);
      data.AddOptionsItem(TBrOptionRepository.BR_DATABASE_REPOSITORY, TBrOptionCode.MaintenanceMinutesBeforeTimeout, "MaintenanceMinutesBeforeTimeout", 300).SetIntegerOnly(minVal: 1, maxVal: 3000);
      // The key here differs from the code name, since this value is stored as
      // "PriveTecTimeoutSeconds". Its value is in seconds, whereas the two timeouts above it
      // are in minutes.
      data.AddOptionsItem(TBrOptionRepository.BR_DATABASE_REPOSITORY, TBrOptionCode.ReportGenSecsBeforeTimeout, "PriveTecTimeoutSeconds", 120).SetIntegerOnly(minVal: 10, maxVal: 32000);
      // The exported-row cap starts at 80000 within 10..1000000. It has the same default as
      // FlexMaxRows but is a separate item with its own bounds.
      data.AddOptionsItem(TBrOptionRepository.BR_DATABASE_REPOSITORY, TBrOptionCode.ReportMaxNumberOfAltaVexExportedRows, "MaxNumberOfAltaVexExportedRows", 80000).SetIntegerOnly(minVal: 10, maxVal: 1000000);
      // This request timeout starts at 600 and shares the 10..32000 bounds of the seconds-based
      // timeout above it.
      data.AddOptionsItem(TBrOptionRepository.BR_DATABASE_REPOSITORY, TBrOptionCode.ReportTimeoutForAltaVexRequests, "TimeoutForAltaVexRequests", 600).SetIntegerOnly(minVal: 10, maxVal: 32000);

      // Snapshot directory
      data.AddOptionsItem(TBrOptionRepository.BR_DATABASE_REPOSITORY, TBrOptionCode.SnapshotDirectory, "SnapshotDirectory", "disabled").SetTagged(true);

      // BR database values - network scanning
      data.AddOptionsItem(TBrOptionRepository.BR_DATABASE_REPOSITORY, TBrOptionCode.NetworkScannerEnabled, "NetworkScannerEnabled", "false").SetTagged(true);

      // BE command line values
      data.AddOptionsItem(TBrOptionRepository.BR_COMMAND_LINE_REPOSITORY, TBrOptionCode.CmdLnOperation, "Operation", "default");

      // BR registry values
      data.AddOptionsItem(TBrOptionRepository.BR_REGISTRY_REPOSITORY, TBrOptionCode.AutoRegisterInstallation, "AutoRegisterInstallation", false).SetBooleanOnly();

      // BR tracing
      data.AddOptionsItem(TBrOptionRepository.BR_DATABASE_REPOSITORY, TBrOptionCode.CustomTracePath, "CustomTracePath", "\\log").SetTagged(true);
      // DebugLevel is a plain int starting at 0 in the registry, with no marker or bounds.
      data.AddOptionsItem(TBrOptionRepository.BR_REGISTRY_REPOSITORY, TBrOptionCode.DebugLevel, "DebugLevel", 0);
      // DebugFlags has a bool default of true but no SetBooleanOnly, and it is tagged.
      data.AddOptionsItem(TBrOptionRepository.BR_DATABASE_REPOSITORY, TBrOptionCode.DebugFlags, "DebugFlags", true).SetTagged(true);
      // default(string) makes DebugFolder start as null rather than the empty string the other
      // empty text items use.
      data.AddOptionsItem(TBrOptionRepository.BR_REGISTRY_REPOSITORY, TBrOptionCode.DebugFolder, "DebugFolder", default(string));
      // ShowHiddenPluginProps starts false and PerfTimerList starts empty, both in the registry.
      data.AddOptionsItem(TBrOptionRepository.BR_REGISTRY_REPOSITORY, TBrOptionCode.ShowHiddenPluginProps, "ShowHiddenPluginProps", false).SetBooleanOnly();
      data.AddOptionsItem(TBrOptionRepository.BR_REGISTRY_REPOSITORY, TBrOptionCode.PerfTimerList, "PerfTimerList", "").SetStringOnly();
      data.AddOptionsItem(TBrOptionRepository.BR_DATABASE_REPOSITORY, TBrOptionCode.TraceAdminGuiEnabled, "TraceAdminGuiEnabled", false).SetBooleanOnly();
      // The log file size starts at 1 within 1..1024, and the file count starts at 10 within
      // 1..99999.
      data.AddOptionsItem(TBrOptionRepository.BR_DATABASE_REPOSITORY, TBrOptionCode.MaximumSizeOfLogFile, "MaximumSizeOfLogFile", 1).SetIntegerOnly(minVal: 1, maxVal: 1024);
      data.AddOptionsItem(TBrOptionRepository.BR_DATABASE_REPOSITORY, TBrOptionCode.CountOfLogFiles, "CountOfLogFiles", 10).SetIntegerOnly(minVal: 1, maxVal: 99999);
      // CallStackLogging starts true, while UnlimitedSizeOfLogFiles starts false.
      data.AddOptionsItem(TBrOptionRepository.BR_DATABASE_REPOSITORY, TBrOptionCode.CallStackLogging, "CallStackLogging", true).SetBooleanOnly();
      data.AddOptionsItem(TBrOptionRepository.BR_DATABASE_REPOSITORY, TBrOptionCode.UnlimitedSizeOfLogFiles, "UnlimitedSizeOfLogFiles", false).SetBooleanOnly();
      // Each of the per-component trace switches from here down starts false and is both boolean
      // and tagged.
      data.AddOptionsItem(TBrOptionRepository.BR_DATABASE_REPOSITORY, TBrOptionCode.TraceBrDusEnabled, "TraceBrDusEnabled", false).SetBooleanOnly().SetTagged(true);
      data.AddOptionsItem(TBrOptionRepository.BR_DATABASE_REPOSITORY, TBrOptionCode.TraceBrHtmGenEnabled, "TraceBrHtmGenEnabled", false).SetBooleanOnly().SetTagged(true);
      data.AddOptionsItem(TBrOptionRepository.BR_DATABASE_REPOSITORY, TBrOptionCode.TraceBrMnsEnabled, "TraceBrMnsEnabled", false).SetBooleanOnly().SetTagged(true);
      data.AddOptionsItem(TBrOptionRepository.BR_DATABASE_REPOSITORY, TBrOptionCode.TraceBrPruneEnabled, "TraceBrPruneEnabled", false).SetBooleanOnly().SetTagged(true);
      data.AddOptionsItem(TBrOptionRepository.BR_DATABASE_REPOSITORY, TBrOptionCode.TraceBrRuleEnabled, "TraceBrRuleEnabled", false).SetBooleanOnly().SetTagged(true);
      data.AddOptionsItem(TBrOptionRepository.BR_DATABASE_REPOSITORY, TBrOptionCode.TraceBrSlaccEnabled, "TraceBrSlaccEnabled", false).SetBooleanOnly().SetTagged(true);
      data.AddOptionsItem(TBrOptionRepository.BR_DATABASE_REPOSITORY, TBrOptionCode.TraceBrUpdateEnabled, "TraceBrUpdateEnabled", false).SetBooleanOnly().SetTagged(true);
      data.AddOptionsItem(TBrOptionRepository.BR_DATABASE_REPOSITORY, TBrOptionCode.TraceBrCiuEnabled, "TraceBrCiuEnabled", false).SetBooleanOnly().SetTagged(true);

      // BR database values - notifications
      data.AddOptionsItem(TBrOptionRepository.BR_DATABASE_REPOSITORY, TBrOptionCode.NotificationInterval, "NotificationInterval", 60).SetIntegerOnly(minVal: 30, maxVal: 720);
      // NotifyEmail and NotifyEventLog are keyed "EmailNotification" and "EventLogNotification",
      // with the words swapped from the code names. NotificationInterval above starts at 60 within
      // 30..720.
      data.AddOptionsItem(TBrOptionRepository.BR_DATABASE_REPOSITORY, TBrOptionCode.NotifyEmail, "EmailNotification", false).SetBooleanOnly();
      data.AddOptionsItem(TBrOptionRepository.BR_DATABASE_REPOSITORY, TBrOptionCode.NotifyEventLog, "EventLogNotification", false).SetBooleanOnly();
      data.AddOptionsItem(TBrOptionRepository.BR_DATABASE_REPOSITORY, TBrOptionCode.NotifyFailedServerUpdates, "NotifyFailedServerUpdates", false).SetBooleanOnly();
      data.AddOptionsItem(TBrOptionRepository.BR_DATABASE_REPOSITORY, TBrOptionCode.NotifyFailedReportUpdates, "NotifyFailedReportUpdates", false).SetBooleanOnly();
      // The failure and unresponsive notifications all start false.
      data.AddOptionsItem(TBrOptionRepository.BR_DATABASE_REPOSITORY, TBrOptionCode.NotifyDusUnresponsive, "NotifyDusUnresponsive", false).SetBooleanOnly();

      data.AddOptionsItem(TBrOptionRepository.BR_DATABASE_REPOSITORY, TBrOptionCode.NotifyStuckInPendingActivities, "NotifyStuckInPendingActivities", false).SetBooleanOnly();
      // The stuck-in-pending interval starts at 4 within 1..6.
      data.AddOptionsItem(TBrOptionRepository.BR_DATABASE_REPOSITORY, TBrOptionCode.NotifyStuckInPendingInterval, "NotifyStuckInPendingInterval", 4).SetIntegerOnly(1, 6);

      // NotifyStuckInProgressActivities starts false and has no interval item of its own in this
      // method.
      data.AddOptionsItem(TBrOptionRepository.BR_DATABASE_REPOSITORY, TBrOptionCode.NotifyStuckInProgressActivities, "NotifyStuckInProgressActivities", false).SetBooleanOnly();

      // BrSysTrayNotificationEmail starts as an empty string.
      data.AddOptionsItem(TBrOptionRepository.BR_DATABASE_REPOSITORY, TBrOptionCode.BrSysTrayNotificationEmail, "BrSysTrayNotificationEmail", "").SetStringOnly();

      // ZonesDialogSelection is keyed "ActivePageOnZonesDialog" and holds a page name as a string,
      // while the report publisher tab selection is an integer.
      data.AddOptionsItem(TBrOptionRepository.BR_REGISTRY_REPOSITORY, TBrOptionCode.ZonesDialogSelection, "ActivePageOnZonesDialog", "Legacy Zone").SetStringOnly();

      // BR registry values - domain dialog
      data.AddOptionsItem(TBrOptionRepository.BR_REGISTRY_REPOSITORY, TBrOptionCode.DomAutoRefreshOn, "DomAutoRefreshOn", true).SetBooleanOnly();
      // DomRefreshInterval starts at 20 within 10..3600, and the auto-refresh switch above starts
      // true.
      data.AddOptionsItem(TBrOptionRepository.BR_REGISTRY_REPOSITORY, TBrOptionCode.DomRefreshInterval, "DomRefreshInterval", 20).SetIntegerOnly(10, 3600);

      // Returns the fully populated default set. CreateStartupOptions then applies
      // LoadStorageOptions to it, while direct callers of this method get only the defaults.
      return data;
    }
  }
}
