/*
 * Serves RDC upgrade and DCFU package data and records machine-learning feedback as web methods,
 * and declares the JSON classes that the page scripts exchange with the service.
 * GetUpgradableRdcItems fetches the upgradable items and the package list from the client. It
 * picks a default package and keeps only the items that fit that package. Both steps reduce build
 * strings to a release base, the first three dotted parts of the text before the first space. The
 * feedback methods convert Unix-millisecond values to UTC, forward them to the client, and report
 * failure as -1 instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Json;
using System.Web.Services;
using System.Web.UI.DataVisualization.Charting;


using TormeVan.PelroRix;
using TormeVan.CommonUI;

using System.Text.RegularExpressions;

using log4net;


using System.Web.SessionState;
using Common;

using Log = Common.Log;
using Newtonsoft.Json;

namespace TormeVan
{
    public partial class SelrifenUI : ScriptingWebService, IReadOnlySessionState, IRequiresSessionState
    {
        private static global::Entities.Package GetDefaultRdcUpgradePackage(List<global::Entities.Package> packageList, List<global::Entities.DUS> rdcItems)
        {
            if (packageList == null || !packageList.Any())
            {
                return null;
            }

            // The type match ignores case, and only the first DCU entry is looked at. When the
            // list has no DCU package, the first package of any type is returned as is.
            global::Entities.Package dcuPackage = packageList.FirstOrDefault(it => string.Equals(it.Type, "DCU", StringComparison.InvariantCultureIgnoreCase));
            if (dcuPackage == null)
            {
                return packageList.FirstOrDefault();
            }

            string latestDcuReleaseBase = GetPackageReleaseBase(dcuPackage);
            // All is true for an empty item list, so with no items the DCU package is chosen
            // whenever its release base can be derived.
            if (!string.IsNullOrEmpty(latestDcuReleaseBase) &&
                rdcItems.All(it => string.Equals(GetReleaseBase(it.Version), latestDcuReleaseBase, StringComparison.InvariantCultureIgnoreCase)))
            {
                return dcuPackage;
            }

            // The result can be null even though the list is not empty, when neither rule matched
            // and no DCFU package exists.
            return packageList.FirstOrDefault(it => string.Equals(it.Type, "DCFU", StringComparison.InvariantCultureIgnoreCase));
        }

        /// <summary>
        /// Narrows the items to those the chosen package applies to. A null package, which
        /// GetDefaultRdcUpgradePackage returns when nothing fits, yields an empty list, so the web
        /// method then returns no rows.
        /// </summary>
        private static List<global::Entities.DUS> GetPackageCompatibleRdcItems(global::Entities.Package package, List<global::Entities.DUS> rdcItems)
        {
            if (package == null || rdcItems == null)
            {
                return new List<global::Entities.DUS>();
            }

            string packageReleaseBase = GetPackageReleaseBase(package);
            // Without a derivable release base, no filtering is possible, and every item is kept.
            if (string.IsNullOrEmpty(packageReleaseBase))
            {
                return rdcItems;
            }

            if (string.Equals(package.Type, "DCU", StringComparison.InvariantCultureIgnoreCase))
            {
                return rdcItems.Where(it => string.Equals(GetReleaseBase(it.Version), packageReleaseBase, StringComparison.InvariantCultureIgnoreCase)).ToList();
            }

            if (string.Equals(package.Type, "DCFU", StringComparison.InvariantCultureIgnoreCase))
            {
                // A DCFU package drops items whose raw Version text equals the package EnumBuild,
                // ignoring case. This compares whole strings, with no trimming at the first space.
                return rdcItems.Where(it => !string.Equals(it.Version, package.EnumBuild, StringComparison.InvariantCultureIgnoreCase)).ToList();
            }

            // Package types other than DCU and DCFU leave the list unfiltered.
            return rdcItems;
        }

        /// <summary>
        /// Derives a package's release base, first from EnumBuild and, failing that, from the file
        /// name. Example: "rdc_patch_5.2.1_x64.zip" gives buildStart 10, the next underscore sits
        /// at index 15, and the result is "5.2.1". This fallback returns that segment as is,
        /// without cutting it to three parts.
        /// </summary>
        private static string GetPackageReleaseBase(global::Entities.Package package)
        {
            string packageReleaseBase = GetReleaseBase(package.EnumBuild);
            if (!string.IsNullOrEmpty(packageReleaseBase))
            {
                return packageReleaseBase;
            }

            string fileName = Path.GetFileName(package.FilePath);
            // Path.GetFileName returns null for a null path, so a package without a FilePath ends
            // here with null.
            if (string.IsNullOrEmpty(fileName) || !fileName.StartsWith("rdc_patch_", StringComparison.InvariantCultureIgnoreCase))
            {
                return null;
            }

            int buildStart = "rdc_patch_".Length;
            int buildEnd = fileName.IndexOf('_', buildStart);
            // IndexOf gives -1 when no underscore follows the prefix. It gives buildStart when the
            // segment is empty, as in "rdc_patch__x". Both cases return null.
            if (buildEnd <= buildStart)
            {
                return null;
            }

            return fileName.Substring(buildStart, buildEnd - buildStart);
        }

        private static string GetReleaseBase(string enumBuild)
        {
            if (string.IsNullOrWhiteSpace(enumBuild))
            {
                return null;
            }

            // Parts past the third are dropped, and parts are not checked to be numeric.
            string[] versionParts = GetDisplayVersion(enumBuild).Split('.');
            if (versionParts.Length < 3)
            {
                return null;
            }

            return string.Join(".", versionParts.Take(3));
        }

        /// <summary>
        /// Returns the text before the first space, or the whole string when it has no space. Null
        /// and whitespace input comes back unchanged, and callers that need a value check for it
        /// first.
        /// </summary>
        private static string GetDisplayVersion(string enumBuild)
        {
            if (string.IsNullOrWhiteSpace(enumBuild))
            {
                return enumBuild;
            }

            return enumBuild.Split(' ')[0];
        }

        /// <summary>
        /// Lists the RDC items the default package can upgrade, as plain objects for the page grid.
        /// It makes two client calls each time it runs: one for the items and one for the package
        /// list.
        /// </summary>
        [WebMethod]
        public List<object> GetUpgradableRdcItems()
        {
            List<global::Entities.DUS> upgradableRdcItems = ClientExecutorHolder.Holder.Client.GetUpgradableRdcItems();
            global::Entities.Package defaultRdcUpgradePackage = GetDefaultRdcUpgradePackage(ClientExecutorHolder.Holder.Client.GetRdcUpgradePackageList(), upgradableRdcItems);
            // The item list is replaced by its filtered form, so only compatible items reach the
            // response.
            upgradableRdcItems = GetPackageCompatibleRdcItems(defaultRdcUpgradePackage, upgradableRdcItems);
            List<Object> result = new List<Object>();

            foreach (var item in upgradableRdcItems)
            {
                // Selected always starts false, so no row is preselected. Only these six fields
                // are sent to the client.
                result.Add(new { Selected = false, Id = item.Id, Name = item.Name, DUSName = item.DUSName, Status = item.Status, Version = item.Version });
            }

            return result;
        }

        /// <summary>
        /// Passes the client's latest DCFU package straight through, with no mapping or error
        /// handling.
        /// </summary>
        [WebMethod]
        public global::Entities.Package GetLatestDcfuRdcPackage()
        {
            return ClientExecutorHolder.Holder.Client.GetLatestDcfuRdcPackage();
        }

        /// <summary>
        /// Flattens the DCFU exchange package records into anonymous objects for JSON. RdcName is
        /// sent under the key Name.
        /// </summary>
        [WebMethod]
        public List<Object> GetDcfuExchangePackagesList()
        {
            var DCFUPackages = ClientExecutorHolder.Holder.Client.GetDcfuExchangePackagesList();
            List<Object> DCFUPackageObjects = new List<Object>();
            foreach (var item in DCFUPackages)
            {
                // UpdateDate is turned into text with its parameterless ToString on the server, so
                // the client receives formatted text, not a date value.
                DCFUPackageObjects.Add(new
                {
                    RdcFriendlyName = item.RdcFriendlyName,
                    Name = item.RdcName,
                    PackageType = item.PackageType,
                    Status = item.Status,
                    PackageVersion = item.PackageVersion,
                    UpdatedDate = item.UpdateDate.ToString(),
                    LastMessage = item.LastMessage
                });
            }
            return DCFUPackageObjects;
        }

        #region Machine Learning

        /// <summary>
        /// Forwards a batch of feedback entries. It returns 0 on success, and on any exception it
        /// logs the error and returns -1, so callers see a status code, never the exception.
        /// </summary>
        [WebMethod]
        public int MLSaveUserFeedbacks(UserFeedbackEntity[] feedbacks, string type)
        {
            try
            {
                ClientExecutorHolder.Holder.Client.MLSaveUserFeedbacks(feedbacks, type);
                return 0;
            }
            catch (Exception ex)
            {
                Log.Error("MLSaveUserFeedbacks > Error occurred during saving user feedbacks: " + ex.ToString());
                return -1;
            }
        }

        /// <summary>
        /// The first argument is read as Unix epoch milliseconds and converted to a UTC DateTime
        /// before forwarding. The conversion sits outside the try, so an out-of-range value throws
        /// ArgumentOutOfRangeException to the caller instead of returning -1.
        /// </summary>
        [WebMethod]
        public int MLSaveUserFeedback(long JobLocalDatetime, int TargetId, int LevelId, int BackupPolicyId, bool ConfidenceLevel, string type)
        {
            DateTime date = DateTimeOffset.FromUnixTimeMilliseconds(JobLocalDatetime).UtcDateTime;
            try
            {
                ClientExecutorHolder.Holder.Client.MLSaveUserFeedback(date, TargetId, LevelId, BackupPolicyId, ConfidenceLevel, type);
                return 0;
            }
            catch (Exception ex)
            {
                Log.Error("MLSaveUserFeedback > Error occurred during saving user feedback: " + ex.ToString());
                return -1;
            }
        }

        /// <summary>
        /// Uses the same pattern for storage feedback: the millisecond timestamp becomes UTC
        /// outside the try, and client failures become -1 after logging.
        /// </summary>
        [WebMethod]
        public int MLStorageSaveUserFeedback(long Date, int ServerId, string StorageUnit, bool ConfidenceLevel)
        {
            DateTime date = DateTimeOffset.FromUnixTimeMilliseconds(Date).UtcDateTime;
            try
            {
                ClientExecutorHolder.Holder.Client.MLStorageSaveUserFeedback(date, ServerId, StorageUnit, ConfidenceLevel);
                return 0;
            }
            catch (Exception ex)
            {
                Log.Error("MLSaveUserFeedback > Error occurred during saving user feedback: " + ex.ToString());
                return -1;
            }
        }

        /// <summary>
        /// Marks a missed-backup prediction by stamping it with the current UTC time through
        /// MLUpdateMissedBackupPrediction.
        /// </summary>
        [WebMethod]
        public int MLMissedBackupAddFeedback(long predictionId)
        {
            DateTime date = DateTime.UtcNow;
            try
            {
                ClientExecutorHolder.Holder.Client.MLUpdateMissedBackupPrediction(predictionId, date);
                return 0;
            }
            catch (Exception ex)
            {
                Log.Error("MLMissedBackupAddFeedback > Error occurred during saving user feedback: " + ex.ToString());
                return -1;
            }
        }

        /// <summary>
        /// Calls the same client method as MLMissedBackupAddFeedback. The only difference is
        /// DateTime.MinValue in place of the current time, so the two methods differ solely in the
        /// date sent.
        /// </summary>
        [WebMethod]
        public int MLMissedBackupRemoveFeedback(long predictionId)
        {
            DateTime date = DateTime.MinValue;
            try
            {
                ClientExecutorHolder.Holder.Client.MLUpdateMissedBackupPrediction(predictionId, date);
                return 0;
            }
            catch (Exception ex)
            {
                Log.Error("MLMissedBackupAddFeedback > Error occurred during saving user feedback: " + ex.ToString());
                return -1;
            }
        }

        /// <summary>
        /// Built per instance under the process temp folder. The folder is not created here.
        /// </summary>
        private readonly string SupportTicketFilesFolder = Path.Combine(Path.GetTempPath(), "SupportTicketFiles");
        /// <summary>
        /// Holds sixteen fixed level names in this order, as a per-instance list.
        /// </summary>
        List<string> LevelNames = new List<string> { "Archival", "Full", "Synthetic Full", "Copy", "Differential", "Incremental", "Manual", "Other", "Partial", "Unknown", "Severed", "Duplicate", "Skip", "Replication Read", "Replication Write", "Snapshot" };

        #endregion Machine Learning

        /// <summary>
        /// Maps a name to the criterion and filter pair used for id lookups. Each new instance
        /// starts with it empty.
        /// </summary>
        private Dictionary<string, IdLookupForPagedCriteria> _idLookupMapping = new Dictionary<string, IdLookupForPagedCriteria>();
        /// <summary>
        /// Translates quick-search scope keys to display labels. The default comparer makes key
        /// lookups case-sensitive.
        /// </summary>
        private readonly Dictionary<string, string> SearchScopeMapping = new Dictionary<string, string> {
           { "qsMediaServer", "Media Server Name" },
           { "qsGroup", "Job Group Name" },
           { "qsClient", "Client Name" },
           { "qsBackupServer", "Backup Server Name" },
           { "qsAssetName", "Target Name" },
           { "qsContact", "Contact" },
        };

        /// <summary>
        /// Starts at int.MinValue. It is static, so every instance and request shares the same
        /// value.
        /// </summary>
        private static int _rowsToReadBeforeRendering = int.MinValue;
        /// <summary>
        /// A fixed eight-hour span shared by all instances.
        /// </summary>
        private static readonly TimeSpan ModuleLicenseLastGoodSlidingExpiration = TimeSpan.FromHours(8);
        /// <summary>
        /// Maps export format keys to content types. Lookups are case-sensitive and need the exact
        /// key text, including the comma in the base64+mru keys, each of which maps to the zip
        /// type.
        /// </summary>
        private static readonly Dictionary<string, string> fileTypeMap = new Dictionary<string, string> {
           { "pdf", "application/pdf" },
           { "base64+pdf", "application/base64+pdf" },
           { "csv", "text/plain" },
           { "txt", "text/csv" },
           { "htm", "text/html" },
           { "base64+mru,pdf", "application/base64+zip" },
           { "base64+mru,csv", "application/base64+zip" },
           { "base64+zip", "application/base64+zip" },
           { "xlsx", "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet" },
        };

        #region JSON Schema Classes

        /// <summary>
        /// Describes one page request for criteria values. Property names are lower-case so they
        /// match the JSON field names as sent. cacheGuid arrives here as a string, but the response
        /// carries it as a Guid.
        /// </summary>
        public class PagedCriteriaRequest
        {
            public Dictionary<string, QueryCriteriaItem> scopingCriteria { get; set; }
            public string criteriaName { get; set; }
            public string qualifier { get; set; }
            public string filter { get; set; }
            public string windowGuid { get; set; }
            public string cacheGuid { get; set; }
            /// <summary>
            /// rows is the page size and page the page index. Neither is range-checked in this
            /// class.
            /// </summary>
            public int rows { get; set; }
            public int page { get; set; }
        }

        /// <summary>
        /// Returns one page of criteria values as key and display-text pairs, with the cache id and
        /// counts the client uses to page further.
        /// </summary>
        public class PagedCriteriaResponse
        {
            public List<KeyValuePair<object, string>> records { get; set; }
            public Guid cacheGuid { get; set; }
            public long totalRecords { get; set; }
            public long currentPage { get; set; }
            public long currentPageRecords { get; set; }
        }

        /// <summary>
        /// Pairs a criterion name with a filter name, and is the value type stored in
        /// _idLookupMapping.
        /// </summary>
        public class IdLookupForPagedCriteria
        {
            public string IdLookupCriteriaName { get; set; }
            public string FilterName { get; set; }
        }

        #endregion

        #region Table of Contents

        /// <summary>
        /// Describes one link in the table of contents. LicenseDisabled and DisableReason let the
        /// page show a link as unavailable, with the reason.
        /// </summary>
        public class NavigationMenuLink
        {
            public string Title { get; set; }
            public string Description { get; set; }
            public string Url { get; set; }
            public string IconUrl { get; set; }
            public string Tag { get; set; }
            public bool LicenseDisabled { get; set; }
            public string DisableReason { get; set; }
        }

        /// <summary>
        /// Forms a tree: each item can hold nested SubMenus as well as its own Links, and a
        /// disabled flag and reason like a link.
        /// </summary>
        public class NavigationMenuItem
        {
            public string Title { get; set; }
            public ICollection<NavigationMenuItem> SubMenus { get; set; }
            public ICollection<NavigationMenuLink> Links { get; set; }
            public bool LicenseDisabled { get; set; }
            public string DisableReason { get; set; }

            /// <summary>
            /// Newtonsoft's JsonIgnore keeps Category out of Json.NET output. The internal setter
            /// limits assignment to this assembly.
            /// </summary>
            [JsonIgnore]
            public string Category { get; internal set; }
        }

        #endregion

        #region Settings JSON objects

        /// <summary>
        /// Describes one settings control. The property's value and its drop-down choices are held
        /// as strings. MasterPropertyId, with the equal and not-equal values, ties this control's
        /// visibility to another property's current value.
        /// </summary>
        public class ServerPropertyControl
        {
            public string ControlType { get; set; }
            public string PropertyId { get; set; }
            public string PropertyName { get; set; }
            public string Value { get; set; }
            public List<string> DropDownItems { get; set; }
            public bool IsPassword { get; set; }
            public bool IsInHiddenSection { get; set; }
            public string MasterPropertyId { get; set; }
            public string VisibleIfEqualToValue { get; set; }
            public string VisibleIfNotEqualToValue { get; set; }
            public string MasterEqualToValueThisSetToValue { get; set; }
            public bool IsVisible { get; set; }
            public string CollectionType { get; set; }
        }

        /// <summary>
        /// Returns the sorted positions of the enum members set in enumValue, counted from
        /// firstValue. If the pairs come in the order A=1, B=2, C=4 and enumValue is 5, then A
        /// passes at 0, B fails, and C passes at 2, giving [0, 2].
        /// </summary>
        internal static int[] FlagPositions<T>(int enumValue, int firstValue = 0) where T : struct, IConvertible
        {
            List<int> positions = new List<int>();
            int val = firstValue;

            // Positions follow the order of the pairs' Value as returned by
            // UtilsWebUI.GetPairFromEnum, not declaration order.
            var items = UtilsWebUI.GetPairFromEnum(typeof(T)).OrderBy(si => si.Value);

            foreach (var kvp in items)
            {
                // OR leaves enumValue unchanged only when all bits of the member are already set.
                // A multi-bit member therefore counts only if it is fully present, and a
                // zero-valued member always passes unless it is named Undefined. The unboxing cast
                // needs an enum whose underlying type is int.
                if ((enumValue | (int)Enum.Parse(typeof(T), kvp.Key)) == enumValue && kvp.Key != "Undefined")
                    positions.Add(val);
                // The counter advances for every pair, skipped or not, so a position is always the
                // pair's index plus firstValue.
                ++val;
            }
            return positions.ToArray();
        }

        /// <summary>
        /// Bundles the lookup lists and flags the server settings form needs in one response.
        /// </summary>
        public class ServerSettingsLookupItems
        {
            public List<LookupItem> DaysBackLookupItems { get; set; }
            public List<LookupItem> DebugLevelLookupItems { get; set; }
            public List<LookupItem> ChunkSizeLookupItems { get; set; }
            public List<LookupItem> ServerGroupLookupItems { get; set; }
            public List<LookupItem> RunInProgressJobsLookupItems { get; set; }
            public bool SupportInProgressWithBackup { get; set; }
            public List<string> ServerUpdateTypes { get; set; }
            public List<LookupItem> ScheduleEnableLookupItems { get; set; }
            public List<LookupItem> SchedulePriorityLookupItems { get; set; }
            public List<LookupItem> DisableAllCollectionsLookupItems { get; set; }
            public bool InventoryMappingAvailable { get; set; }
            public string RemediateUrlTemplate { get; set; }
        }

        /// <summary>
        /// Carries the state of one connection test. RequestId ties a status and message to the
        /// test that produced it.
        /// </summary>
        public class TestConnectionStatus
        {
            public int RequestId { get; set; }
            public string Status { get; set; }
            public string Message { get; set; }
        }

        /// <summary>
        /// Holds a schedule's recurrence for JSON. StartDateTime and TimezoneId are nullable, so
        /// either may be absent. Hourly, Weekly and WeekDayOfMonth are int arrays.
        /// </summary>
        public class ScheduleGroupResponse
        {
            public string Name { get; set; }
            public byte DayOfMonth { get; set; }
            public EScheduleFrequency Frequency { get; set; }
            public int[] Hourly { get; set; }
            public int Interval { get; set; }
            public bool IsEnabled { get; set; }
            public EScheduleGroupType ScheduleType { get; set; }
            public DateTime? StartDateTime { get; set; }
            public int StartHour { get; set; }
            public int StartMinute { get; set; }
            public int? TimezoneId { get; set; }
            public int[] WeekDayOfMonth { get; set; }
            public EScheduleGroupWeekDayWeekOfMonth WeekDayWeekOfMonth { get; set; }
            public int[] Weekly { get; set; }
        }

        /// <summary>
        /// Holds an emailing or export schedule. EmailEnabled, ExportEnabled and
        /// ExportProviderEnabled are ints here but bools in SaveScheduleExportRequest, and
        /// FileTypes is one string here but a list there.
        /// </summary>
        public class EmailingScheduleResponse
        {
            public int CommandObjectId { get; set; }
            public int EmailedObjectCommandobjectId { get; set; }
            public int CommandObjecttypeId { get; set; }
            public int ScheduleId { get; set; }
            public ScheduleGroupResponse ScheduleDetails { get; set; }
            public List<int> EmailBlocIds { get; set; }
            public List<int> EmailedObjectCommandobjectIds { get; set; }
            public string EmailingScheduleName { get; set; }
            public string AbsoluteURI { get; set; }
            public string Emails { get; set; }
            public string EmailsSubject { get; set; }
            public bool IncludeEmailBlocNameInSubject { get; set; }
            public string EmailsMessage { get; set; }
            public string PersonalizationSid { get; set; }
            public string UserName { get; set; }
            public string FileTypes { get; set; }
            public int EmailEnabled { get; set; }
            public int ExportEnabled { get; set; }
            public int ExportProviderEnabled { get; set; }
            public string UNCPath { get; set; }
            public int SaveOption { get; set; }
            public bool IncludeCriteria { get; set; }
            public bool IncludeReportDescription { get; set; }
            public bool IncludeReportURL { get; set; }
            public int ObladexCacheEnabled { get; set; }
            public Guid ReportDerivedTypeGuid { get; set; }
            public SavedReportResponse ReportDerivedTypeDetails { get; set; }
            public bool AltaVexExportEnable { get; set; }
            public int? AltaVexSavedReportId { get; set; }
            public bool? AltaVexCSV { get; set; }
            public bool? AltaVexHtm { get; set; }
            public int ZipFilesWhenSizeOverMB { get; set; }
            public bool CombineHtmFiles { get; set; }
            public bool SendEmptyReport { get; set; }

            /// <summary>
            /// Nested report details, attached through ReportDerivedTypeDetails. IsAutosavedReport
            /// is nullable, unlike the other flags.
            /// </summary>
            public class SavedReportResponse
            {
                public int SavedReportId { get; set; }
                public int CommandObjectId { get; set; }
                public int ReportDerivedTypeId { get; set; }
                public Guid ReportDerivedTypeGuid { get; set; }
                public string SavedReportName { get; set; }
                public DateTime DateReportCreated { get; set; }
                public DateTime DateReportUpdated { get; set; }
                public Guid SavedReportGuid { get; set; }
                public bool IsPrivateDefault { get; set; }
                public bool IsGlobalDefault { get; set; }
                public bool IsHidden { get; set; }
                public int AssociatedAlerts { get; set; }
                public int AccessSettings { get; set; }
                public bool IsTemplate { get; set; }
                public string SavedReportDescription { get; set; }
                public bool? IsAutosavedReport { get; set; }
                public int ReportQualifierTypeId { get; set; }
            }
        }

        /// <summary>
        /// Names the target folder for a test export: either the default UNC path or the one given
        /// in UncPath.
        /// </summary>
        public class TestScheduleReportRequest
        {
            public bool IsDefaultUncPath { get; set; }
            public string UncPath { get; set; }
        }

        /// <summary>
        /// Carries the form values for saving a schedule. A null ScheduleId, ConfigCommandObjectId
        /// or ExistingConfig means no value was supplied.
        /// </summary>
        public class SaveScheduleExportRequest
        {
            public int? ScheduleId { get; set; }
            public string EmailingScheduleName { get; set; }
            public int? ConfigCommandObjectId { get; set; }
            public string ActionForTicket { get; set; }

            public bool IsReport { get; set; }
            public int ReportCommandObjectId { get; set; }
            public Guid SavedReportGuid { get; set; }
            public Guid DerivedReportGuid { get; set; }
            public List<int> EmailedObjectCommandobjectIds { get; set; }
            public int? ExistingConfig { get; set; }

            /// <summary>
            /// Holds the selected file types as a list.
            /// </summary>
            public List<string> FileTypes { get; set; }
            public int ZipFilesWhenSizeOverMB { get; set; }
            public string ReportPageUrl { get; set; }
            public bool EmailEnabled { get; set; }
            public bool ExportEnabled { get; set; }
            public bool ExportProviderEnabled { get; set; }
            public bool ObladexCacheEnabled { get; set; }
            public bool IncludeReportURL { get; set; }
            public bool IncludeCriteria { get; set; }
            public bool IncludeReportDescription { get; set; }
            public bool SendEmptyReport { get; set; }
            public int SaveOption { get; set; }
            public bool DefaultUnc { get; set; }
            public string UncPath { get; set; }

            /// <summary>
            /// These flags and the optional saved report id apply to the AltaVex export path.
            /// </summary>
            public bool IsAltaVexReporting { get; set; }
            public bool AltaVexExportEnable { get; set; }
            public int? AltaVexSavedReportId { get; set; }
            public bool AltaVexCsv { get; set; }
            public bool AltaVexHtm { get; set; }

            /// <summary>
            /// Holds the recipients as a single string.
            /// </summary>
            public string EmailRecepients { get; set; }
            public string EmailSubject { get; set; }
            public string EmailMessage { get; set; }
            public bool CombineHtmFiles { get; set; }

            public List<int> EmailBlocIds { get; set; }
            public bool IncludeEmailBlocNameInSubject { get; set; }
        }

        /// <summary>
        /// Pairs an email bloc id with its name for selection lists.
        /// </summary>
        public class EMailBlocResponse
        {
            public int BlocId { get; set; }
            public string Name { get; set; }
        }

        /// <summary>
        /// One entry in the saved-report list. DerivedTypeGuid identifies the report type.
        /// </summary>
        public class GetAllSavedReportListItem
        {
            public int CommandObjectId { get; set; }
            public string DisplayName { get; set; }
            public bool IsTemplate { get; set; }
            public bool IsGlobalDefault { get; set; }
            public Guid DerivedTypeGuid { get; set; }
        }

        #endregion Settings JSON objects

        #region Criteria Panel JSON classes

        /// <summary>
        /// Describes one criterion inside a panel control: its query item, a default value of any
        /// type, and string options.
        /// </summary>
        public class CriteriaPanelControlCriteria
        {
            public string Name { get; set; }
            public QueryCriteriaItem Data { get; set; }
            public Object Default { get; set; }
            public Dictionary<string, string> Options { get; set; }
        }

        /// <summary>
        /// Names a control this one depends on, and whether the dependent value may still be
        /// edited.
        /// </summary>
        public class Dependency
        {
            public string Name { get; set; }
            public bool IsEditable { get; set; }
        }

        /// <summary>
        /// Describes one criteria panel control. Group and Order place it on the panel, and
        /// Dependencies lists the controls it relies on.
        /// </summary>
        public class CriteriaPanelControl
        {
            public string Type { get; set; }
            public string Title { get; set; }
            public string Description { get; set; }
            public string Group { get; set; }
            public int Order { get; set; }
            public ICollection<CriteriaPanelControlCriteria> Criteria { get; set; }
            public Dictionary<string, string> Options { get; set; }
            public List<Dependency> Dependencies { get; set; }
        }

        #endregion Criteria Panel JSON classes

        #region Action Menu JSON classes

        /// <summary>
        /// Forms a tree of action menu entries. Function holds a collection of strings, and
        /// SubMenus nests further entries.
        /// </summary>
        public class ActionMenuVueItem
        {
            public string Title { get; set; }
            public string Name { get; set; }
            public string Type { get; set; }
            public string ImageUrl { get; set; }
            public ICollection<string> Function { get; set; }
            public ICollection<ActionMenuVueItem> SubMenus { get; set; }
        }

        #endregion Action Menu JSON classes

        #region ManageUsers

        /// <summary>
        /// Links a user to a zone, with the kind of assignment.
        /// </summary>
        public class UserZoneAssignmentInfo
        {
            public int ZoneId { get; set; }
            public EUserZoneAssignmentType AssignmentType { get; set; }
        }

        #endregion ManageUsers

        #region Email

        /// <summary>
        /// Carries the partial text the client typed. The lower-case names match the JSON fields.
        /// </summary>
        public class EmailRequest
        {
            public string inputTerm { get; set; }
        }

        /// <summary>
        /// Returns the matching addresses as a plain list of strings.
        /// </summary>
        public class EmailResponse
        {
            public List<string> emails { get; set; }
        }

        #endregion Email

        #region Menu Bar

        /// <summary>
        /// Tells the menu bar whether schedules are paused and whether licenses have expired.
        /// </summary>
        public class SchedulesStatusResult
        {
            public bool AreSchedulesPaused { get; set; }
            public bool AreLicensesExpired { get; set; }
        }

        /// <summary>
        /// Supplies the user name, version, admin flag and theme choice for the top-right menu.
        /// </summary>
        public class TopRightMenuData
        {
            public string UserName { get; set; }
            public string AppVersion { get; set; }
            public bool IsAdminRole { get; set; }
            public bool DarkMode { get; set; }
        }

        #endregion Menu Bar

        #region Settings
        /// <summary>
        /// SQL Server connection settings. ConnectTimeout and MaxConnections are strings, not
        /// numbers.
        /// </summary>
        public class SqlServerSettings
        {
            public string Server { get; set; }
            public string Instance { get; set; }
            public string DbName { get; set; }
            public bool WindowsAuth { get; set; }
            public string UserName { get; set; }
            public string Password { get; set; }
            public string ConnectTimeout { get; set; }
            public string MaxConnections { get; set; }
        }

        /// <summary>
        /// Mail settings. AccountName and Password sit beside the Authentication, TenantId,
        /// ClientId and ClientSecret fields, so a single object carries either form of sign-in.
        /// </summary>
        public class EmailGeneralSettings
        {
            public string Server { get; set; }
            public int Port { get; set; }
            public bool SendAnon { get; set; }
            public string AccountName { get; set; }
            public string Password { get; set; }
            public string SenderEmail { get; set; }
            public string SenderName { get; set; }
            public bool RequireSSL { get; set; }
            public bool UseStartTLS { get; set; }
            public bool UseReportUrl { get; set; }
            public string ReportUrl { get; set; }
            public string TestEmailRecipient { get; set; }
            public string Authentication { get; set; }
            public string TenantId { get; set; }
            public string ClientId { get; set; }
            public string ClientSecret { get; set; }
        }

        /// <summary>
        /// Pairs each option list with its current choice: TimeZones with TimeZoneId,
        /// BackupDayNames with BackupDayIndex, ZoneEnforcementLevels and DateFormats with their
        /// chosen values.
        /// </summary>
        public class ReportGeneralSettings
        {
            public List<LookupItem> TimeZones { get; set; }
            public int TimeZoneId { get; set; }
            public List<string> BackupDayNames { get; set; }
            public int BackupDayIndex { get; set; }
            public int InactiveDays { get; set; }
            public List<string> ZoneEnforcementLevels { get; set; }
            public string ZoneEnforcementLevel { get; set; }
            public bool TimeZoneAutoZoningEnabled { get; set; }
            public bool AutoLoadReportEnabled { get; set; }
            public List<string> DateFormats { get; set; }
            public string DateFormat { get; set; }
            public string CustomView { get; set; }
            public bool UseNewLookInEmailAndExports { get; set; }
        }

        /// <summary>
        /// Pairs the log level list with the chosen level, and the data collector list with the
        /// chosen id.
        /// </summary>
        public class AdvancedApplicationSettings
        {
            public string ServiceEndpoint { get; set; }
            public string AppServerLogPath { get; set; }
            public List<string> AppServerLogLevels { get; set; }
            public string AppServerLogLevel { get; set; }
            public string PackagesPath { get; set; }
            public int PackagesRetention { get; set; }
            public List<DataCollectorSettings> DataCollectors { get; set; }
            public int DataCollectorId { get; set; }
        }

        /// <summary>
        /// Gives the cache folder and how many days cached files are kept.
        /// </summary>
        public class ObladexCacheSettings
        {
            public string ObladexCachePath { get; set; }
            public int ObladexCacheRetentionDays { get; set; }
        }

        public partial class UserErrorCategoryItem
        {
            /// <summary>
            /// Adds a backup product id and name to UserErrorCategoryItem. Being partial, the class
            /// can take further members from other declarations.
            /// </summary>
            public int BackupProductId { get; set; }
            public string BackupProductName { get; set; }
        }
        #endregion settings
    }
}
