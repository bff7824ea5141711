/*
 * Declares nested data holders that the service passes between its settings screens. They cover
 * user error categories with per-code selection flags, data collection settings in separate read
 * and update shapes, export path, success-for-zero levels, customer support, REST API credentials,
 * custom SQL report templates, and support ticket results. The classes hold no logic beyond two
 * constructors that start their lists empty. Every other list property is null until a caller
 * assigns it.
 */
using System;
using System.Collections.Generic;
using System.Web.SessionState;
using TormeVan.PelroRix;

namespace TormeVan
{
    public partial class SelrifenUI : ScriptingWebService, IReadOnlySessionState
    {
        public partial class UserErrorCategoryItem
        {
            /// <summary>
            /// The proprietary error code
            /// </summary>
            public string ProprietaryErroCode { get; set; }

            /// <summary>
            /// Is this proprietary error code selected by the user
            /// </summary>
            public Boolean IsSelected { get; set; }
        }

        /// <summary>
        /// The constructor starts UserErrorCategoryItems as an empty list, so callers can add items
        /// straight away without a null check.
        /// </summary>
        public class UserErrorCategoryInfo
        {
            public UserErrorCategoryInfo(int userErrorCategoryId, string userErrorCategoryName)
            {
                this.UserErrorCategoryItems = new List<UserErrorCategoryItem>();
                this.UserErrorCategoryId = userErrorCategoryId;
                this.UserErrorCategoryName = userErrorCategoryName;
            }

            public int UserErrorCategoryId { get; set; }
            public string UserErrorCategoryName { get; set; }
            public List<UserErrorCategoryItem> UserErrorCategoryItems { get; set; }
        }

        /// <summary>
        /// The category list starts empty and is filled later. The products array is stored by
        /// reference as passed, and may be null.
        /// </summary>
        public class UserErrorCategoriesData
        {
            public UserErrorCategoriesData(BackupProduct[] backupProducts)
            {
                this.UserErrorCategoryInfos = new List<UserErrorCategoryInfo>();
                BackupProducts = backupProducts;
            }

            public List<UserErrorCategoryInfo> UserErrorCategoryInfos { get; set; }
            public BackupProduct[] BackupProducts { get; set; }
        }

        /// <summary>
        /// Holds the list of collectors together with one collector's settings and an id. Nothing
        /// in the class ties DataCollectorId to either of them.
        /// </summary>
        public class DataCollectionSettings
        {
            public List<DataCollectorSettings> DataCollectors { get; set; }

            public DataCollectorSettings DataCollectorSettings { get; set; }

            public int DataCollectorId { get; set; }

            public int MinutesBeforeTimeout { get; set; }

            public int BackupCollectionChunkSizeHours { get; set; }

            public bool IsMediaActivityEnabled { get; set; }

            public bool IsCustomUpdateEnabled { get; set; }

            public bool IsStorageEnabled { get; set; }

            public bool TraceDusEnabled { get; set; }
            public bool TracePruneEnabled { get; set; }
            public bool TraceReportGen { get; set; }
            public bool TraceApplyRules { get; set; }
            public bool TraceClientIgnoreUpdate { get; set; }
            public bool TraceLevelExtInfo { get; set; }
            
        }

        /// <summary>
        /// The update shape differs from DataCollectionSettings. It adds enabled and decommissioned
        /// flags, file locations and per-task concurrency counts, and lacks the media, custom
        /// update and storage switches. Unset ints arrive as 0.
        /// </summary>
        public class UpdatedDataCollectionSettings
        {
            public int DataCollectorId { get; set; }
            public int MinutesBeforeTimeout { get; set; }

            public int BackupCollectionChunkSizeHours { get; set; }

            public bool IsEnabled { get; set; }

            public bool IsDecommissioned { get; set; }

            public String SnapshotLocation { get; set; }

            public String LogFileLocation { get; set; }

            public bool TraceDusEnabled { get; set; }
            public bool TracePruneEnabled { get; set; }
            public bool TraceReportGen { get; set; }
            public bool TraceApplyRules { get; set; }
            public bool TraceClientIgnoreUpdate { get; set; }
            public bool TraceLevelExtInfo { get; set; }

            public int BackupUpdateConcurrency { get; set; }

            public int InProgressJobsUpdateConcurrency { get; set; }

            public int StorageUpdateConcurrency { get; set; }

            public int DisasterRecoveryConcurrency { get; set; }

            public int SystemEventsConcurrency { get; set; }

            public int MediaUpdateConcurrency { get; set; }

            public int PolicyUpdateConcurrency { get; set; }

            public int XdmUpdateConcurrency { get; set; }

            public int ReportGenerationConcurrency { get; set; }

            public int StorageConcurrency { get; set; }

            public int MaxDataCollectionProcesses { get; set; }

        }

        /// <summary>
        /// Property names are lower camel case, unlike the other classes, and are used as written.
        /// </summary>
        public class ExportProviderPathSettingsViewModel
        {
            public bool isExportProviderEnabled { get; set; }

            public string folderPath { get; set; }

            public string folderLink { get; set; }
        }

        /// <summary>
        /// The level names and checked flags are two separate lists. Nothing here keeps them the
        /// same length or aligned by index.
        /// </summary>
        public class SuccessForZeroSettings
        {
            public List<string> LevelNames { get; set; }

            public List<Boolean> IsLevelChecked { get; set; }
        }

        public class CustomerSupportSettings
        {
            public string SalesforceAccountId { get; set; }
        }

        /// <summary>
        /// Carries the API client id and secret as plain strings, plus a single status flag. No
        /// value is checked here.
        /// </summary>
        public class SelrifenRestApiSettings
        {
            public string ApiClientId { get; set; }
            public string ApiClientSecret { get; set; }
            public bool ApiClientStatus { get; set; }
        }

        /// <summary>
        /// The sum columns are one string rather than a list. accessSettings is a bare int with no
        /// meaning defined in this class.
        /// </summary>
        public class CustomSqlTemplate
        {
            public int customreporttype_id { get; set; }
            public int accessSettings { get; set; }
            public string customreporttype_name { get; set; }
            public string customreporttype_sql { get; set; }
            public string customreporttype_sum_columns { get; set; }
        }

        /// <summary>
        /// Pairs an error message with a file list. FileList is not initialised, so it stays null
        /// unless set.
        /// </summary>
        public class SupportTicketFilesData
        {
            public string ErrorMessage { get; set; }
            public List<string> FileList { get; set; }
        }

        /// <summary>
        /// SupportTicketId defaults to 0 when only ErrorMessage is filled.
        /// </summary>
        public class SupportTicketData
        {
            public string ErrorMessage { get; set; }
            public int SupportTicketId { get; set; }
        }

    }
}
