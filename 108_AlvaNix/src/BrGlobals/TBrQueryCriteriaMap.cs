/*
 * Translates between the parameter names used for report query criteria and TBrQueryCriteriaCode
 * values, in both directions. A single shared instance is built on the first call to either public
 * static lookup. Its constructor fills two dictionaries in step through AddCriteria, one keyed by
 * name and one by code. Name-to-code lookup falls back from the registered names to the enum's own
 * member names, with or without a gc_qc prefix, and throws when nothing matches. Code-to-name
 * lookup falls back to the enum member name, so an unregistered code such as TsmPolicyDomains
 * yields "TsmPolicyDomains", which the enum fallback accepts on the way back.
 */
using AlvaNix.Common;
using System;
using System.Collections.Generic;

namespace AlvaNix.BrGlobals
{
    public class TBrQueryCriteriaMap
    {
        /// <summary>
        /// Parameter names as they appear in criteria. Matching is exact and case-sensitive,
        /// because the dictionaries use the default string comparer. Mixed-case entries such as
        /// "CFOPercentChange", "orphanDisplayMode" and "slatrendsshowInitial" must be supplied
        /// exactly as written. The string value, not the constant's name, is what a caller must
        /// pass.
        /// </summary>
        private const string gc_ParamAlwaysGreenMask = "alwaysgreenmask";
        private const string gc_ParamAlwaysRedMask = "alwaysredmask";
        private const string gc_ParamBCColumns = "backupclientcolumns";
        private const string gc_ParamBCReportSortedColumn = "backupclientsortedcolumn";
        private const string gc_ParamBillingReportType = "billingreporttype";
        private const string gc_ParamBillingMask = "billingmask";
        private const string gc_ParamBillingCriteria = "billingzerobytes";
        private const string gc_ParamBillingUnexpiredReport = "calchargesfor";
        private const string gc_ParamCalUnits = "reportcalunits";
        private const string gc_ParamCFOPercentChange = "CFOPercentChange";
        private const string gc_ParamChartLayoutStyle = "chartlayoutstyle";
        private const string gc_ParamChartProps = "chartproperties";
        private const string gc_ParamChartWidthHeight = "chartwidthheight";
        private const string gc_ParamClients = "client_id";
        private const string gc_ParamDivisor = "divisor";
        private const string gc_ParamElementsToInclude = "ElementsToInclude";
        private const string gc_ParamFlexAutoTotal = "flexautototal";
        private const string gc_ParamReportOutputFileType = "reportoutputfiletype";
        private const string gc_ParamGroupBy = "groupby";
        private const string gc_ParamGroups = "backupgroup_id";
        private const string gc_ParamHigherEndSpeed = "higherendspeed";
        private const string gc_ParamIgnoreSeconds = "ignoreseconds";
        private const string gc_ParamIgnoreUntil = "ignoreuntil";
        private const string gc_ParamIncludeUncertainBytes = "includeuncertainbytes";
        private const string gc_ParamIntervalCount = "numberofintervals";
        private const string gc_ParamBackupLevels = "backuplevel_id";
        private const string gc_ParamLevels = "level_id";
        private const string gc_ParamBackupLevelNames = "canonicalbackuplevelname";
        private const string gc_ParamLevelNames = "canonicallevelname";
        private const string gc_ParamLibraries = "library_id";
        private const string gc_ParamLinesPerPage = "linesperpage";
        private const string gc_ParamLoadReportType = "loadreporttype";
        private const string gc_ParamLowerEndSpeed = "lowerendspeed";
        private const string gc_ParamMaxTargetnameLength = "maxtargetlength";
        private const string gc_ParamMedia = "media_id";
        private const string gc_ParamMediaServers = "mediaserver_id";
        private const string gc_ParamMediaUtilGroupBy = "mediautilgroupby";
        private const string gc_ParamsMetricMeasured = "MetricMeasured";
        private const string gc_ParamNormalized = "normalized";
        private const string gc_ParamNumDays = "numberofdays";
        private const string gc_ParamOmitIgnoredItems = "omitignoreditems";
        private const string gc_ParamOmitInactiveItemAge = "OmitInactiveItemAge";
        private const string gc_ParamOmitServerErrors = "omitservererrors";
        private const string gc_ParamOrphanDisplayMode = "orphanDisplayMode";
        private const string gc_ParamOwners = "owner_id";
        private const string gc_ParamPriorities = "priority";
        private const string gc_ParamProducts = "product_id";
        private const string gc_ParamRsHiddenReports = "rshiddenreports";
        private const string gc_ParamSearch = "search";
        private const string gc_ParamSearchScope = "searchscope";

        /// <summary>
        /// Interval sizing and group-date selection; "selectbygroupdate" is registered for
        /// SfSelectByGroupDate, so the name carries no sf prefix although the code does.
        /// </summary>
        private const string gc_ParamSecondsPerInterval = "secondsperinterval";
        private const string gc_ParamSelectByGroupDate = "selectbygroupdate";
        private const string gc_ParamServers = "server_id";

        /// <summary>
        /// Names for options whose codes start with Sf. The strings, not the constant names, define
        /// the accepted spelling; for example, gc_ParamSfOnlyUseLastAttempt holds
        /// "sfonlyuselastattmpt".
        /// </summary>
        private const string gc_ParamSfDateOrderDesc = "sfdateorderdesc";
        private const string gc_ParamSfDetailLevel = "sfdetaillevel";
        private const string gc_ParamSfFailuresOnlyDays = "sffailuresonlydays";
        private const string gc_ParamSfGroupBy = "sfgroupby";
        private const string gc_ParamSfGroupBy2 = "sfgroupby2";
        private const string gc_ParamSfGroupBy3a = "sfgroupby3a";
        private const string gc_ParamSfGroupBy3b = "sfgroupby3b";
        private const string gc_ParamSfGroupBy3c = "sfgroupby3c";
        private const string gc_ParamSfGroupBy1Caption = "sfgroupby1caption";
        private const string gc_ParamSfGroupBy2Caption = "sfgroupby2caption";
        private const string gc_ParamSfGroupBy3Caption = "sfgroupby3caption";
        private const string gc_ParamSfHtmlTree = "sfhtmltree";
        private const string gc_ParamSfIncludeInactiveItems = "sfincludeinactiveitems";
        private const string gc_ParamSfIndicateOrangeStatus = "sfindicateorangestatus";
        private const string gc_ParamSfNoDrillDown = "sfnodrilldown";
        private const string gc_ParamSfOnlyNotifyOnError = "sfonlynotifyonerror";
        private const string gc_ParamSfOnlyShowErrors = "sfonlyshowerrors";
        private const string gc_ParamSfOnlyUseLastAttempt = "sfonlyuselastattmpt";
        private const string gc_ParamSfOnlyUseBestAttempt = "sfonlyusebestattmpt";
        private const string gc_ParamSfSfHighlightVisited = "sfhighlightvisited";
        private const string gc_ParamSfDetailOmitServerMsgs = "sfdetailomitservermsgs";
        private const string gc_ParamSfShowServerUpdateAge = "sfshowserverupdateage";
        private const string gc_ParamSfRepeatDateHeading = "sfrepeatdateheading";
        private const string gc_ParamSfTreatManualBackupAs = "sftreatmanualbackupas";
        private const string gc_ParamSfZeroBytesOk = "sfzerobytesok";
        private const string gc_ParamSlaShowFinal = "slashowfinalcompliance";
        private const string gc_ParamSlaTrendsShowInitial = "slatrendsshowInitial";
        private const string gc_ParamSlaTrendsShowFinal = "slatrendsshowfinal";
        private const string gc_ParamSlaTrendsShowGoal = "slatrendsshowgoal";
        private const string gc_ParamSlaTrendsShowIdeal = "slatrendsshowideal";
        private const string gc_ParamSpeedOption = "speedoption";
        private const string gc_ParamSummaryLevel = "summarylevel";

        private const string gc_ParamTargets = "targetname";
        private const string gc_ParamTargetNameIn = "targetnamein";
        private const string gc_ParamTargetNameLike = "targetnamelike";
        private const string gc_ParamTrendsGroupBy = "TrendsGroupBy";
        private const string gc_ParamTsReportHours = "tsreporthours";
        private const string gc_ParamTsErrorSensitivityMask = "tserrorsensitivitymask";
        private const string gc_ParamTsOnlyConsiderLastAttempt = "tsonlyconsiderlastattempt";
        private const string gc_ParamZones = "zone_id";
        private const string gc_ParamZoneTypes = "zonetypes";
        private const string gc_ParamNegatedZoneTypes = "negatedzonetypes";
        private const string gc_ParamNegatedZones = "negatedzones";
        private const string gc_ParamUnassignedZoneTypes = "unassignedzonetypes";
        private const string gc_ParamAssignedZoneTypes = "assignedzonetypes";
        private const string gc_ParamSlaProfile = "slaprofile_id";
        private const string gc_ParamPricelist = "pricelist_id";
        private const string gc_ParamProductNames = "productnames";

        /// <summary>
        /// Starting capacity for both dictionaries. It only presizes them, and registering more
        /// entries simply grows them.
        /// </summary>
        const int uc_nInitialMapCapacity = 300;

        /// <summary>
        /// Shared instance, created on the first call to FindCriteriaCode or FindCriteriaName and
        /// reused by both afterwards.
        /// </summary>
        static TBrQueryCriteriaMap _instance;

        /// <summary>
        /// Maps a parameter name to its code. Keys compare ordinally and case-sensitively, so
        /// "Client_ID" does not match "client_id".
        /// </summary>
        private Dictionary<string, TBrQueryCriteriaCode> _codeByName = new Dictionary<string, TBrQueryCriteriaCode>(uc_nInitialMapCapacity);

        /// <summary>
        /// Reverse of _codeByName, holding the same pairs; only AddCriteria keeps the two in step.
        /// </summary>
        private Dictionary<TBrQueryCriteriaCode, string> _nameByCode = new Dictionary<TBrQueryCriteriaCode, string>(uc_nInitialMapCapacity);

        /// <summary>
        /// Registers every known name/code pair. AddCriteria uses Dictionary.Add, so repeating a
        /// name or a code here throws ArgumentException and the constructor fails. _instance then
        /// stays null and the next lookup tries construction again. Each pairing must therefore be
        /// unique in both directions. Some pairs rename the code; for example, "billingzerobytes"
        /// maps to BillingCriteria and "sfzerobytesok" to SfZeroBytesGreen.
        /// </summary>
        private TBrQueryCriteriaMap()
        {
            AddCriteria(gc_ParamAlwaysGreenMask, TBrQueryCriteriaCode.SfAlwaysGreenMask);
            AddCriteria(gc_ParamAlwaysRedMask, TBrQueryCriteriaCode.SfAlwaysRedMask);
            AddCriteria(gc_ParamBCColumns, TBrQueryCriteriaCode.BCReportColumns);
            AddCriteria(gc_ParamBCReportSortedColumn, TBrQueryCriteriaCode.BCReportSortedColumn);
            AddCriteria(gc_ParamBillingReportType, TBrQueryCriteriaCode.BillingReportType);
            AddCriteria(gc_ParamBillingMask, TBrQueryCriteriaCode.BillingErrorMask);
            AddCriteria(gc_ParamBillingCriteria, TBrQueryCriteriaCode.BillingCriteria);
            AddCriteria(gc_ParamBillingUnexpiredReport, TBrQueryCriteriaCode.BillingUnexpiredReport);
            AddCriteria(gc_ParamCalUnits, TBrQueryCriteriaCode.ReportCalUnits);
            AddCriteria(gc_ParamCFOPercentChange, TBrQueryCriteriaCode.CFOPercentChange);
            AddCriteria(gc_ParamChartLayoutStyle, TBrQueryCriteriaCode.ChartLayoutStyle);
            AddCriteria(gc_ParamChartProps, TBrQueryCriteriaCode.ChartProperties);
            AddCriteria(gc_ParamChartWidthHeight, TBrQueryCriteriaCode.ChartWidthHeight);
            // "client_id" maps to Clients, which TBrQueryCriteriaCodes.GetNameCode maps on to
            // ClientNames.
            AddCriteria(gc_ParamClients, TBrQueryCriteriaCode.Clients);
            AddCriteria(gc_ParamDivisor, TBrQueryCriteriaCode.ReportDivisor);
            AddCriteria(gc_ParamElementsToInclude, TBrQueryCriteriaCode.ElementsToInclude);
            AddCriteria(gc_ParamFlexAutoTotal, TBrQueryCriteriaCode.FlexAutoTotal);
            AddCriteria(gc_ParamGroups, TBrQueryCriteriaCode.JobGroups);
            AddCriteria(gc_ParamGroupBy, TBrQueryCriteriaCode.GroupBy);
            AddCriteria(gc_ParamHigherEndSpeed, TBrQueryCriteriaCode.HigherEndSpeed);
            AddCriteria(gc_ParamIgnoreSeconds, TBrQueryCriteriaCode.IgnoreSeconds);
            AddCriteria(gc_ParamIgnoreUntil, TBrQueryCriteriaCode.ReportIgnoreUntilDate);
            AddCriteria(gc_ParamIncludeUncertainBytes, TBrQueryCriteriaCode.IncludeUncertainBytes);
            AddCriteria(gc_ParamIntervalCount, TBrQueryCriteriaCode.NumberOfIntervals);
            AddCriteria(gc_ParamBackupLevels, TBrQueryCriteriaCode.BackupLevels);
            AddCriteria(gc_ParamLevels, TBrQueryCriteriaCode.Levels);
            // Name-based codes get separate parameter names; for example, "canonicallevelname" is
            // for LevelNames, next to "level_id" for Levels.
            AddCriteria(gc_ParamBackupLevelNames, TBrQueryCriteriaCode.BackupLevelNames);
            AddCriteria(gc_ParamLevelNames, TBrQueryCriteriaCode.LevelNames);
            AddCriteria(gc_ParamLibraries, TBrQueryCriteriaCode.Libraries);
            AddCriteria(gc_ParamLinesPerPage, TBrQueryCriteriaCode.LinesPerPage);
            AddCriteria(gc_ParamLoadReportType, TBrQueryCriteriaCode.LoadReportType);
            AddCriteria(gc_ParamLowerEndSpeed, TBrQueryCriteriaCode.LowerEndSpeed);
            AddCriteria(gc_ParamMaxTargetnameLength, TBrQueryCriteriaCode.MaxTargetnameLength);
            AddCriteria(gc_ParamMedia, TBrQueryCriteriaCode.Media);
            AddCriteria(gc_ParamMediaServers, TBrQueryCriteriaCode.MediaServers);
            // "mediautilgroupby" registers VolUtilGroupBy, so the parameter name and the code name
            // differ; FindCriteriaName(VolUtilGroupBy) returns "mediautilgroupby".
            AddCriteria(gc_ParamMediaUtilGroupBy, TBrQueryCriteriaCode.VolUtilGroupBy);
            AddCriteria(gc_ParamsMetricMeasured, TBrQueryCriteriaCode.MetricMeasured);
            AddCriteria(gc_ParamNumDays, TBrQueryCriteriaCode.ReportNumDays);
            AddCriteria(gc_ParamOmitIgnoredItems, TBrQueryCriteriaCode.OmitIgnoredItems);
            AddCriteria(gc_ParamOmitInactiveItemAge, TBrQueryCriteriaCode.OmitInactiveItemAge);
            // "omitservererrors" gives SfOmitServerErrors, and "alwaysgreenmask" above gives
            // SfAlwaysGreenMask, so an Sf prefix on a code does not imply an sf prefix on its
            // name.
            AddCriteria(gc_ParamOmitServerErrors, TBrQueryCriteriaCode.SfOmitServerErrors);
            AddCriteria(gc_ParamOrphanDisplayMode, TBrQueryCriteriaCode.OrphanDisplayMode);
            AddCriteria(gc_ParamNormalized, TBrQueryCriteriaCode.Normalized);
            AddCriteria(gc_ParamOwners, TBrQueryCriteriaCode.Owners);
            AddCriteria(gc_ParamPriorities, TBrQueryCriteriaCode.ClientPriorities);
            AddCriteria(gc_ParamProducts, TBrQueryCriteriaCode.Products);
            AddCriteria(gc_ParamRsHiddenReports, TBrQueryCriteriaCode.RsHiddenReports);
            AddCriteria(gc_ParamSearch, TBrQueryCriteriaCode.Search);
            AddCriteria(gc_ParamSearchScope, TBrQueryCriteriaCode.SearchScope);
            AddCriteria(gc_ParamSelectByGroupDate, TBrQueryCriteriaCode.SfSelectByGroupDate);
            AddCriteria(gc_ParamSecondsPerInterval, TBrQueryCriteriaCode.SecondsPerInterval);
            AddCriteria(gc_ParamServers, TBrQueryCriteriaCode.Servers);
            AddCriteria(gc_ParamSfDateOrderDesc, TBrQueryCriteriaCode.SfDateOrderDesc);
            AddCriteria(gc_ParamSfDetailLevel, TBrQueryCriteriaCode.SfDetailLevel);
            AddCriteria(gc_ParamSfFailuresOnlyDays, TBrQueryCriteriaCode.SfFailuresOnlyDays);
            AddCriteria(gc_ParamSfGroupBy, TBrQueryCriteriaCode.SfGroupBy);
            AddCriteria(gc_ParamSfGroupBy1Caption, TBrQueryCriteriaCode.SfGroupBy1Caption);
            AddCriteria(gc_ParamSfGroupBy2, TBrQueryCriteriaCode.SfGroupBy2);
            AddCriteria(gc_ParamSfGroupBy2Caption, TBrQueryCriteriaCode.SfGroupBy2Caption);
            AddCriteria(gc_ParamSfGroupBy3a, TBrQueryCriteriaCode.SfGroupBy3a);
            AddCriteria(gc_ParamSfGroupBy3b, TBrQueryCriteriaCode.SfGroupBy3b);
            AddCriteria(gc_ParamSfGroupBy3c, TBrQueryCriteriaCode.SfGroupBy3c);
            AddCriteria(gc_ParamSfGroupBy3Caption, TBrQueryCriteriaCode.SfGroupBy3Caption);
            AddCriteria(gc_ParamSfHtmlTree, TBrQueryCriteriaCode.SfHtmlTree);
            AddCriteria(gc_ParamSfIncludeInactiveItems, TBrQueryCriteriaCode.SfIncludeInactiveItems);
            AddCriteria(gc_ParamSfIndicateOrangeStatus, TBrQueryCriteriaCode.SfIndicateOrangeStatus);
            AddCriteria(gc_ParamSfNoDrillDown, TBrQueryCriteriaCode.SfNoDrillDown);
            AddCriteria(gc_ParamSfOnlyShowErrors, TBrQueryCriteriaCode.SfOnlyShowErrors);
            AddCriteria(gc_ParamSfOnlyUseLastAttempt, TBrQueryCriteriaCode.SfOnlyUseLastAttempt);
            AddCriteria(gc_ParamSfOnlyUseBestAttempt, TBrQueryCriteriaCode.SfOnlyUseBestAttempt);
            AddCriteria(gc_ParamSfRepeatDateHeading, TBrQueryCriteriaCode.SfRepeatDateHeading);
            AddCriteria(gc_ParamSfSfHighlightVisited, TBrQueryCriteriaCode.SfHighlightVisited);
            AddCriteria(gc_ParamSfDetailOmitServerMsgs, TBrQueryCriteriaCode.SfDetailOmitServerMsgs);
            AddCriteria(gc_ParamSfOnlyNotifyOnError, TBrQueryCriteriaCode.SfOnlyNotifyOnError);
            AddCriteria(gc_ParamSfShowServerUpdateAge, TBrQueryCriteriaCode.SfShowServerUpdateAge);
            AddCriteria(gc_ParamSfTreatManualBackupAs, TBrQueryCriteriaCode.SfTreatManualBackupAs);
            AddCriteria(gc_ParamSfZeroBytesOk, TBrQueryCriteriaCode.SfZeroBytesGreen);
            AddCriteria(gc_ParamSlaShowFinal, TBrQueryCriteriaCode.SlaShowFinalCompliance);
            AddCriteria(gc_ParamSlaTrendsShowInitial, TBrQueryCriteriaCode.SlaTrendsShowInitial);
            AddCriteria(gc_ParamSlaTrendsShowFinal, TBrQueryCriteriaCode.SlaTrendsShowFinal);
            AddCriteria(gc_ParamSlaTrendsShowGoal, TBrQueryCriteriaCode.SlaTrendsShowGoal);
            AddCriteria(gc_ParamSlaTrendsShowIdeal, TBrQueryCriteriaCode.SlaTrendsShowIdeal);
            AddCriteria(gc_ParamSpeedOption, TBrQueryCriteriaCode.SpeedOption);
            AddCriteria(gc_ParamSummaryLevel, TBrQueryCriteriaCode.SummaryLevel);
            // "TrendsGroupBy" is registered for TrendsGroupByType, so
            // FindCriteriaName(TrendsGroupByType) returns "TrendsGroupBy" rather than the member
            // name.
            AddCriteria(gc_ParamTrendsGroupBy, TBrQueryCriteriaCode.TrendsGroupByType);
            AddCriteria(gc_ParamTsErrorSensitivityMask, TBrQueryCriteriaCode.TsErrorSensitivityMask);
            AddCriteria(gc_ParamTsOnlyConsiderLastAttempt, TBrQueryCriteriaCode.TsOnlyConsiderLastAttempt);
            AddCriteria(gc_ParamTsReportHours, TBrQueryCriteriaCode.TsReportHours);
            // "zone_id" gives Zones and "negatedzones" gives NegatedZones. The zone-type variants
            // that follow likewise each get a code of their own.
            AddCriteria(gc_ParamZones, TBrQueryCriteriaCode.Zones);
            AddCriteria(gc_ParamZoneTypes, TBrQueryCriteriaCode.ZoneTypes);
            AddCriteria(gc_ParamNegatedZoneTypes, TBrQueryCriteriaCode.NegatedZoneTypes);
            AddCriteria(gc_ParamNegatedZones, TBrQueryCriteriaCode.NegatedZones);
            AddCriteria(gc_ParamUnassignedZoneTypes, TBrQueryCriteriaCode.UnassignedZoneTypes);
            AddCriteria(gc_ParamAssignedZoneTypes, TBrQueryCriteriaCode.AssignedZoneTypes);
            AddCriteria(gc_ParamSlaProfile, TBrQueryCriteriaCode.SLAProfiles);
            AddCriteria(gc_ParamPricelist, TBrQueryCriteriaCode.PriceLists);
            AddCriteria(gc_ParamProductNames, TBrQueryCriteriaCode.ProductNames);

            // AllowedParam codes
            AddCriteria("onlineoffline", TBrQueryCriteriaCode.MediaOnlineOffline);
            // These pairs use string literals instead of named constants. They are registered the
            // same way and follow the same uniqueness rule.
            AddCriteria("selecteditem", TBrQueryCriteriaCode.SelectedItem);
            AddCriteria("selectedtype", TBrQueryCriteriaCode.SelectedType);
            AddCriteria("mediametric", TBrQueryCriteriaCode.MediaMetric);
            AddCriteria("showunuseddrives", TBrQueryCriteriaCode.ShowUnusedDrives);
            AddCriteria("sfshowflyovers", TBrQueryCriteriaCode.SfShowFlyovers);
        }

        /// <summary>
        /// Adds one pair to both dictionaries, name first. A duplicate name throws before anything
        /// is added. A duplicate code throws after the name entry is already in _codeByName.
        /// </summary>
        private void AddCriteria(string strParamName, TBrQueryCriteriaCode nCriteriaCode)
        {
            _codeByName.Add(strParamName, nCriteriaCode);
            _nameByCode.Add(nCriteriaCode, strParamName);
        }

        /// <summary>
        /// Resolves a parameter name in three steps and throws if all of them fail. For example,
        /// "client_id" is found in _codeByName and gives Clients. "Zones" is not a registered name
        /// but parses as the enum member Zones. "gc_qcZones" fails both, then loses its gc_qc
        /// prefix and parses as Zones. "zones" fails all three, because both the dictionary and
        /// Enum.TryParse without ignoreCase are case-sensitive.
        /// </summary>
        private TBrQueryCriteriaCode _FindCriteriaCode(string strParamName)
        {
            // This starting value is never returned: each TryGetValue and TryParse call overwrites
            // the out variable, and a failed search ends in the throw.
            TBrQueryCriteriaCode nCriteriaCode = TBrQueryCriteriaCode.AssignedZoneTypes;
            // A null name makes TryGetValue throw ArgumentNullException here, before any fallback
            // runs.
            if (_codeByName.TryGetValue(strParamName, out nCriteriaCode))
                return nCriteriaCode;
            // Accepts the enum's member names, so names produced by the ToString fallback in
            // _FindCriteriaName convert back. Enum.TryParse also accepts numeric text, so "5"
            // yields the code with underlying value 5 whether or not a member is defined for it.
            if (Enum.TryParse(strParamName, out nCriteriaCode))
                return nCriteriaCode;
            // StartsWith(string) compares using the current culture. The remainder after gc_qc is
            // only parsed as an enum member name and is never looked up in _codeByName.
            if (strParamName.StartsWith("gc_qc"))
            {
                if (Enum.TryParse(strParamName.RemovePrefix("gc_qc", StringComparison.CurrentCulture), out nCriteriaCode))
                    return nCriteriaCode;
            }
            // The exception reports the parameter name, the rejected value and the full enum type
            // name. Callers that can receive unknown names need to catch
            // ArgumentOutOfRangeException.
            throw new ArgumentOutOfRangeException("strParamName", strParamName,
                String.Format("Cannot convert string \"{0}\" to value of type \"{1}\".",
                    strParamName, typeof(TBrQueryCriteriaCode).FullName));
        }

        /// <summary>
        /// Returns the registered parameter name, or the enum's ToString text for codes without
        /// one, so it never returns null. For example, Clients gives "client_id" and
        /// TsmPolicyDomains gives "TsmPolicyDomains". A value with no enum member gives its number
        /// as text.
        /// </summary>
        private string _FindCriteriaName(TBrQueryCriteriaCode nCriteriaCode)
        {
            string strCriteriaName = null;
            if (!_nameByCode.TryGetValue(nCriteriaCode, out strCriteriaName))
                strCriteriaName = nCriteriaCode.ToString();
            return strCriteriaName;
        }

        /// <summary>
        /// Builds the shared map on first use, then resolves the name; _FindCriteriaCode holds the
        /// fallback order and throws on failure.
        /// </summary>
        public static TBrQueryCriteriaCode FindCriteriaCode(string strParamName)
        {
            if (_instance == null)
                _instance = new TBrQueryCriteriaMap();
            return _instance._FindCriteriaCode(strParamName);
        }

        /// <summary>
        /// Builds the shared map on first use if FindCriteriaCode has not already done so. It then
        /// returns the registered name or the enum member name.
        /// </summary>
        public static string FindCriteriaName(TBrQueryCriteriaCode nCriteriaCode)
        {
            if (_instance == null)
                _instance = new TBrQueryCriteriaMap();
            return _instance._FindCriteriaName(nCriteriaCode);
        }
    }
}
