/*
 * Exposes the global-settings screens as script-callable web methods on one part of the SelrifenUI
 * service. Most methods read or write through the shared ClientExecutorHolder.Holder.Client, often
 * as Get/Save pairs over named config parameters. A few work locally: the web log path is
 * rewritten in WebUILogger.config under the site root and log4net is reloaded, and the zero-byte
 * level list goes through ConfigUtils. Secret fields travel as a fixed asterisk string, and the
 * save methods skip writing when that string comes back unchanged. Data-collector saves reload the
 * collector list, patch one entry and write back only that entry.
 */
using Selrifen.Reporting;
using TormeVan.PelroRix;
using TormeVan.CommonUI;
using TormeVan.Security;
using Common;
using Common.Crypto;
using log4net;
using log4net.Appender;
using log4net.Config;
using log4net.Repository.Hierarchy;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.Script.Services;
using System.Web.Services;
using System.Windows.Forms;

namespace TormeVan
{
    [WebService(Namespace = "http://tempuri.org/")]
    [WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
    [System.ComponentModel.ToolboxItem(false)]
    [ScriptService]
    public partial class SelrifenUI : ScriptingWebService, System.Web.SessionState.IReadOnlySessionState
    {
        /// <summary>
        /// Returns the client's result string, or an empty string without calling the client when
        /// the key is the asterisk string that secret fields use in place of a stored value.
        /// </summary>
        [WebMethod]
        public string SetEncryptionKey(string encryptionKey)
        {
            // Comparison is exact and case-sensitive, so any other input, including null or a
            // different count of asterisks, is forwarded to the client.
            if (encryptionKey == "**********")
            {
                return string.Empty;
            }

            return ClientExecutorHolder.Holder.Client.SetEncryptionKey(encryptionKey);
        }

        /// <summary>
        /// Fills in defaults for missing or unusable values, so the screen always gets a path and a
        /// retention count.
        /// </summary>
        [WebMethod]
        public ObladexCacheSettings GetObladexCacheSettings()
        {
            var cachePath = ClientExecutorHolder.Holder.Client.GetConfigParam("ObladexCachePath", false);
            if (string.IsNullOrEmpty(cachePath))
            {
                // Used when the parameter is null or empty.
                cachePath = @"\\localhost\jrvcache";
            }

            // int.TryParse fails on null, empty or non-numeric text, so "abc" or a missing value
            // gives 32 days, while "10" gives 10.
            if (!int.TryParse(ClientExecutorHolder.Holder.Client.GetConfigParam("ObladexCacheRetentionDays", false), out var retentionDays))
            {
                retentionDays = 32;
            }

            var retVal = new ObladexCacheSettings() { ObladexCachePath = cachePath, ObladexCacheRetentionDays = retentionDays };
            return retVal;
        }

        /// <summary>
        /// Writes path and retention as two separate config updates; the retention is stored as its
        /// decimal text, which GetObladexCacheSettings parses back.
        /// </summary>
        [WebMethod]
        public void SaveObladexCacheSettings(ObladexCacheSettings settings)
        {
            ClientExecutorHolder.Holder.Client.UpdateConfigParam("ObladexCachePath", settings.ObladexCachePath, false);
            ClientExecutorHolder.Holder.Client.UpdateConfigParam("ObladexCacheRetentionDays", settings.ObladexCacheRetentionDays.ToString(), false);
        }

        /// <summary>
        /// Reads the current log file path out of the site's logger config file, resolving it
        /// against the application root.
        /// </summary>
        [WebMethod]
        public string GetWebServerLogPath()
        {
            return LogConfigHelper.ReadLogPathFromFile(HttpContext.Current.Server.MapPath("~/WebUILogger.config"), HttpContext.Current.Server.MapPath("~/"));
        }

        /// <summary>
        /// Returns an empty string on success and a readable message on any failure, so the caller
        /// shows the text rather than catching exceptions.
        /// </summary>
        [WebMethod]
        public string SetWebServerLogPath(string webServerLogPath)
        {
            // The argument is a file path, so Directory is the folder that will hold the log.
            var logDir = new FileInfo(webServerLogPath);
            if (!logDir.Directory.Exists)
            {
                try
                {
                    // Folder creation runs before the extension check below, so a rejected path
                    // whose folder was missing still leaves that folder created.
                    logDir.Directory.Create();
                }
                catch (Exception ex)
                {
                    return ex.Message;
                }
            }

            // Case-insensitive comparison: "C:\logs\web.Log" passes, "C:\logs\web.txt" has
            // Extension ".txt" and is rejected.
            if (string.Compare(logDir.Extension, ".LOG", true) != 0)
            {
                return string.Format("Cannot update web log path to {0}. File must use .log extension.", webServerLogPath);
            }

            try
            {
                // Rewrites the config file and reloads log4net; failures from either step come
                // back as the message below.
                this.ReconfigureLogPath(webServerLogPath);
            }
            catch (Exception ex)
            {
                return string.Format("Cannot update web log path to {0}: {1}", webServerLogPath, ex.Message);
            }

            return string.Empty;
        }

        /// <summary>
        /// The order matters: the file is rewritten first so that the reload below picks up the new
        /// path, and the audit line is written afterwards so it lands in the new log.
        /// </summary>
        private void ReconfigureLogPath(string webServerLogPath)
        {
            var configFile = HttpContext.Current.Server.MapPath("~/WebUILogger.config");

            LogConfigHelper.RewriteLogPath(configFile, webServerLogPath);

            // force a refresh of the file logger appender 
            log4net.Config.XmlConfigurator.ConfigureAndWatch(new FileInfo(configFile));

            // Records the path change together with the name of the authenticated caller.
            Log.Info(string.Format("Log Path updated to {0} by {1}", webServerLogPath, HttpContext.Current.User.Identity.Name));
        }

        /// <summary>
        /// Combines three client calls into one structure: every category is returned, each with
        /// only the mappings whose product id exists in the current product list.
        /// </summary>
        [WebMethod]
        public UserErrorCategoriesData GetUserErrorCategories()
        {
            var backupProducts = ClientExecutorHolder.Holder.Client.GetBackupProductList();
            // ToDictionary throws if two products share a ProductId.
            var backupProductsDictionary = backupProducts.ToDictionary(bp => bp.ProductId);
            var userErrorCategories = ClientExecutorHolder.Holder.Client.GetUserErrorCategories(); // K:user error category id, V:user error category name
            var mappings = ClientExecutorHolder.Holder.Client.GetUserErrorMappings(); // K:user error category id, V:mappings (K:product id, V:product code)

            // Ensure backup products are alphabetized int the aspx (don't want to require db order).
            var retVal = new UserErrorCategoriesData(backupProducts.OrderBy(x => x.DisplayName).ToArray());
            // A category without any mappings is still added, with an empty item list.
            foreach (var userErrorCategory in userErrorCategories)
            {
                var categoryInfo = new UserErrorCategoryInfo(userErrorCategory.Key, userErrorCategory.Value);
                if (mappings.ContainsKey(userErrorCategory.Key))
                {
                    foreach (var mapping in mappings[userErrorCategory.Key])
                    {
                        // Mappings to product ids absent from the product list are dropped
                        // silently.
                        if (backupProductsDictionary.ContainsKey(mapping.Key))
                        {
                            categoryInfo.UserErrorCategoryItems.Add(new UserErrorCategoryItem
                            {
                                BackupProductId = mapping.Key,
                                BackupProductName = backupProductsDictionary[mapping.Key].DisplayName,
                                ProprietaryErroCode = mapping.Value
                            });
                        }
                    }
                }

                retVal.UserErrorCategoryInfos.Add(categoryInfo);
            }
            return retVal;
        }

        [WebMethod]
        public void UpdateUserErrorCategory(int categoryId, string categoryName)
        {
            ClientExecutorHolder.Holder.Client.UpdateUserErrorCategory(categoryId, categoryName);
        }

        /// <summary>
        /// Passes both the old and new product id and error code through to the client, so the
        /// client can find the existing mapping and replace it in one call.
        /// </summary>
        [WebMethod]
        public void UpdateUserErrorMapping(int categoryId, int newProductId, int? oldProductId, string newErrorCode, string oldErrorCode)
        {
            ClientExecutorHolder.Holder.Client.UpdateUserErrorMapping(categoryId, newProductId, oldProductId, newErrorCode, oldErrorCode);
        }

        [WebMethod]
        public void DeleteUserErrorMapping(int categoryId, int productId, string errorCode)
        {
            ClientExecutorHolder.Holder.Client.DeleteUserErrorMapping(categoryId, productId, errorCode);
        }

        /// <summary>
        /// With no collector id given, the first collector after sorting is chosen, and the result
        /// holds that collector's settings plus the full list and the global values.
        /// </summary>
        [WebMethod]
        public DataCollectionSettings GetDataCollectionSettings(int? dataCollectorId)
        {
            var dcSettings = ClientExecutorHolder.Holder.Client.GetDataCollectorZParams().ToList();
            dcSettings = dcSettings.OrderByDescending(x => x.Master).ThenBy(x => x.CollectorName).ToList(); // to show master at top
            var bldrTimeout = ClientExecutorHolder.Holder.Client.GetDataCollectorUpdateMinutesBeforeTimeout();
            var chunkSizeHours = ClientExecutorHolder.Holder.Client.GetDataCollectorMaxChunkSize();
            // An empty collector list makes dcSettings[0] throw, and an id not in the list makes
            // First below throw InvalidOperationException.
            var dcId = dataCollectorId ?? dcSettings[0].DataCollectorId;
            var mediaState = false;
            // Read per host, so each collector can have its own media-activity switch.
            var mediaStateString = ClientExecutorHolder.Holder.Client.GetConfigParamForHost("EnableMediaActivity", false, dcId);
            if (!string.IsNullOrEmpty(mediaStateString))
            {
                // Only a case-insensitive "true" enables it; "TRUE" does, while "1" or "yes" does
                // not.
                mediaState = string.Compare(mediaStateString, "true", true) == 0;
            }

            var retVal = new DataCollectionSettings
            {
                DataCollectorId = dcId,
                DataCollectors = dcSettings,
                DataCollectorSettings = dcSettings.First(it => it.DataCollectorId == dcId),
                MinutesBeforeTimeout = bldrTimeout,
                BackupCollectionChunkSizeHours = chunkSizeHours,
                IsMediaActivityEnabled = mediaState,
                IsCustomUpdateEnabled = ModuleLicenseUtil.XdmModuleEnabled,
                IsStorageEnabled = FeatureSwitchHelper.IsFeatureSwitchEnabled("EnableNewStorageFramework"),
                TraceDusEnabled = GetLoggingParamValue(dcId, TraceDusEnabled),
                TracePruneEnabled = GetLoggingParamValue(dcId, TracePruneEnabled),
                TraceReportGen = GetLoggingParamValue(dcId, TraceReportGen),
                TraceApplyRules = GetLoggingParamValue(dcId, TraceApplyRules),
                TraceClientIgnoreUpdate = GetLoggingParamValue(dcId, TraceClientIgnoreUpdate),
                TraceLevelExtInfo = GetLoggingParamValue(dcId, TraceLevelExtInfo)
            };

            return retVal;
        }

        /// <summary>
        /// Global timeout and chunk size are written first, so they are already saved even if a
        /// later lookup for the collector or a command type throws.
        /// </summary>
        [WebMethod]
        public void SaveDataCollectionSettings(UpdatedDataCollectionSettings settings)
        {
            ClientExecutorHolder.Holder.Client.SetDataCollectorUpdateMinutesBeforeTimeout(settings.MinutesBeforeTimeout);
            ClientExecutorHolder.Holder.Client.SetDataCollectorMaxChunkSizeHours(settings.BackupCollectionChunkSizeHours);

            // Reloads the full current record so that fields not on the form keep their stored
            // values when the record is written back.
            var dcList = ClientExecutorHolder.Holder.Client.GetDataCollectorZParams().ToList();
            var dcId = settings.DataCollectorId;
            var dc = dcList.First(it => it.DataCollectorId == dcId);
            dc.Enabled = settings.IsEnabled;
            dc.Decommissioned = settings.IsDecommissioned;
            dc.SnapshotLocation = settings.SnapshotLocation;
            dc.LogLocation = settings.LogFileLocation;
            // Each First throws InvalidOperationException if the collector has no concurrency
            // entry for that command type name.
            dc.CommandConcurrencySetting.First(it => it.CommandType.Name == "BackupActivity").ConcurrentRequests = settings.BackupUpdateConcurrency;
            dc.CommandConcurrencySetting.First(it => it.CommandType.Name == "InProgressJobs").ConcurrentRequests = settings.InProgressJobsUpdateConcurrency;
            dc.CommandConcurrencySetting.First(it => it.CommandType.Name == "MediaInventory").ConcurrentRequests = settings.StorageUpdateConcurrency;
            dc.CommandConcurrencySetting.First(it => it.CommandType.Name == "DisasterRecovery").ConcurrentRequests = settings.DisasterRecoveryConcurrency;
            dc.CommandConcurrencySetting.First(it => it.CommandType.Name == "SystemEvents").ConcurrentRequests = settings.SystemEventsConcurrency;
            dc.CommandConcurrencySetting.First(it => it.CommandType.Name == "PolicyUpdate").ConcurrentRequests = settings.PolicyUpdateConcurrency;
            dc.CommandConcurrencySetting.First(it => it.CommandType.Name == "BeReportGen").ConcurrentRequests = settings.ReportGenerationConcurrency;
            dc.MaxConcurrentProcessesPerDcs = settings.MaxDataCollectionProcesses;
            // The media and custom-update concurrencies are applied only when that feature is
            // active, which matches the flags GetDataCollectionSettings sends to the form.
            var mediaState = ClientExecutorHolder.Holder.Client.GetConfigParamForHost("EnableMediaActivity", false, dcId);
            if (!string.IsNullOrEmpty(mediaState) && string.Compare(mediaState, "true", true) == 0)
            {
                dc.CommandConcurrencySetting.First(it => it.CommandType.Name == "MediaActivity").ConcurrentRequests = settings.MediaUpdateConcurrency;
            }

            if (ModuleLicenseUtil.XdmModuleEnabled)
            {
                dc.CommandConcurrencySetting.First(it => it.CommandType.Name == "CustomUpdate").ConcurrentRequests = settings.XdmUpdateConcurrency;
            }

            // Only the edited collector is sent back; other collectors are left untouched.
            ClientExecutorHolder.Holder.Client.SetDataCollectorZParams(new[] { dc });

            // Flags are stored as "TRUE" or "FALSE", which GetLoggingParamValue reads back
            // case-insensitively.
            ClientExecutorHolder.Holder.Client.UpdateConfigParamForHost(TraceDusEnabled, settings.TraceDusEnabled.ToString().ToUpper(), false, dcId);
            ClientExecutorHolder.Holder.Client.UpdateConfigParamForHost(TracePruneEnabled, settings.TracePruneEnabled.ToString().ToUpper(), false, dcId);
            ClientExecutorHolder.Holder.Client.UpdateConfigParamForHost(TraceReportGen, settings.TraceReportGen.ToString().ToUpper(), false, dcId);
            ClientExecutorHolder.Holder.Client.UpdateConfigParamForHost(TraceApplyRules, settings.TraceApplyRules.ToString().ToUpper(), false, dcId);
            ClientExecutorHolder.Holder.Client.UpdateConfigParamForHost(TraceClientIgnoreUpdate, settings.TraceClientIgnoreUpdate.ToString().ToUpper(), false, dcId);
            ClientExecutorHolder.Holder.Client.UpdateConfigParamForHost(TraceLevelExtInfo, settings.TraceLevelExtInfo.ToString().ToUpper(), false, dcId);
        }

        /// <summary>
        /// A missing parameter gives false, since string.Compare sorts null before "TRUE" and
        /// returns nonzero.
        /// </summary>
        private bool GetLoggingParamValue(int dcId, string paramName)
        {
            return string.Compare(ClientExecutorHolder.Holder.Client.GetConfigParamForHost(paramName, false, dcId), "TRUE", true) == 0;
        }

        /// <summary>
        /// Retrieves the Dashboard Settings
        /// </summary>
        /// <returns>global::BLL.Dashboard.Config.DashboardSettings containing all Dashboard settings</returns>
        [WebMethod]
        public DashboardSettings DashboardSettingsRead()
        {
            return ClientExecutorHolder.Holder.Client.DashboardSettingsRead();
        }

        /// <summary>
        /// Updates rows in Dashboard Settings
        /// </summary>
        /// <param name="settings">global::BLL.Dashboard.Config.DashboardSettings containing all Dashboard settings</param>
        [WebMethod]
        public void DashboardSettingsUpdate(DashboardSettings settings)
        {
            ClientExecutorHolder.Holder.Client.DashboardSettingsUpdate(settings);
        }

        /// <summary>
        /// Retrieves the Export Settings config settings.
        /// </summary>
        /// <returns>global::BLL.Config.Settings.ExportUNCPath.ExportUNCPathSettings</returns>
        [WebMethod]
        public ExportUNCPathSettings GetExportSettings()
        {
            return ClientExecutorHolder.Holder.Client.ExportUNCPathSettingsRead();
        }

        [WebMethod]
        public void SaveExportSettings(ExportUNCPathSettings settings)
        {
            ClientExecutorHolder.Holder.Client.ExportUNCPathSettingsUpdate(settings);
        }


        /// <summary>
        /// Uses System.Uri parsing: "\\server\share\dir" is absolute and UNC so it returns true;
        /// "C:\dir" parses as a file URI that is not UNC, and relative text fails to parse, so both
        /// return false.
        /// </summary>
        [WebMethod]
        public bool IsValidUncPath(string uncPath)
        {
            return Uri.TryCreate(uncPath, UriKind.Absolute, out Uri uriResult) && uriResult.IsUnc;
        }

        /// <summary>
        /// Returns an object with Status and Message, so the page reads a plain result instead of a
        /// raw client string.
        /// </summary>
        [WebMethod]
        public Object TestExportSettings(ExportUNCPathSettings settings)
        {
            var temp = settings.UserName.Split('\\');
            var domain = temp.Length > 1 ? temp[0] : string.Empty;
            var username = temp.Length > 1 ? temp[1] : temp[0];
            var password = "";

            // An unchanged asterisk string means the form did not edit the password, so an empty
            // password is sent instead of encrypting the asterisks.
            if (settings.Password != "**********")
            {
                bool useSHA256 = FeatureSwitchHelper.IsFeatureSwitchEnabled("EnableSHA256Encryption");
                // The client gets only the AES-encrypted password, with the key fetched from the
                // client and the hash mode chosen by the EnableSHA256Encryption feature switch.
                password = AESEncryption.Encrypt(settings.Password, ClientExecutorHolder.Holder.Client.GetEncryptionKey("911rem"), useSHA256);
            }

            var result = ClientExecutorHolder.Holder.Client.TestExport(settings.ExportPath, domain, username, password);
            // Any occurrence of "ERROR" counts as failure; only the "ERROR: " or "SUCCESS: "
            // prefix is then stripped from the message text.
            if (result.Contains("ERROR"))
            {
                return new { Status = "Failed", Message = result.Replace("ERROR: ", "") };
            }
            else
            {
                return new { Status = "Successful", Message = result.Replace("SUCCESS: ", "") };
            }
        }

        [WebMethod]
        public ResponseDefault SharepointApiBLLValidateLogin(LoginDTO dto)
        {
            return ClientExecutorHolder.Holder.Client.SharepointApiBLLValidateLogin(dto);
        }

        [WebMethod]
        public SiteDTO[] SharepointApiBLLGetSites(LoginDTO dto)
        {
            return ClientExecutorHolder.Holder.Client.SharepointApiBLLGetSites(dto);
        }

        [WebMethod]
        public DriverDTO[] SharepointApiBLLGetDrivers(LoginDTO dto, String siteId)
        {
            return ClientExecutorHolder.Holder.Client.SharepointApiBLLGetDrivers(dto, siteId);
        }

        [WebMethod]
        public ItemDTO[] SharepointApiBLLGetDriverFolders(LoginDTO dto, String driverId, String folderPath)
        {
            return ClientExecutorHolder.Holder.Client.SharepointApiBLLGetDriverFolders(dto, driverId, folderPath);
        }

        [WebMethod]
        public FolderLinkResponse SharepointApiBLLGetFolderLink(LoginDTO dto, String driverId, String folderPath)
        {
            return ClientExecutorHolder.Holder.Client.SharepointApiBLLGetFolderLink(dto, driverId, folderPath);
        }
        
        [WebMethod]
        public Boolean IsUncPathLoginConfigured()
        {
            return ClientExecutorHolder.Holder.Client.IsUncPathLoginConfigured();
        }

        /// <summary>
        /// Returns only the enabled flag, folder path and folder link, as a smaller view model than
        /// GetExportProviderSettings.
        /// </summary>
        [WebMethod]
        public ExportProviderPathSettingsViewModel GetExportProviderSettingsSimple()
        {
            ExportProviderPathSettings settings = ClientExecutorHolder.Holder.Client.ExportProviderPathSettingsRead();

            ExportProviderPathSettingsViewModel returnSettings = new ExportProviderPathSettingsViewModel { isExportProviderEnabled = settings.ExportProviderEnabled, folderPath = settings.ExportSharePointFolderPath, folderLink= settings.ExportSharePointFolderLink };
            return returnSettings;
        }

        [WebMethod]
        public ExportProviderPathSettings GetExportProviderSettings()
        {
            return ClientExecutorHolder.Holder.Client.ExportProviderPathSettingsRead();
        }

        [WebMethod]
        public void SaveExportProviderSettings(ExportProviderPathSettings settings)
        {
            ClientExecutorHolder.Holder.Client.ExportProviderPathSettingsUpdate(settings);
        }

        [WebMethod]
        public ResponseDefault TestExportProviderSettings(ExportProviderPathSettings settings)
        {
            return ClientExecutorHolder.Holder.Client.ExportProviderPathSettingsTest(settings);
        }

        /// <summary>
        /// A level is checked when its name is absent from the ZeroByteErrorCsv list: with "A,B"
        /// stored and LevelNames A, B, C the result is false, false, true.
        /// </summary>
        [WebMethod]
        public SuccessForZeroSettings GetSuccessForZeroSettings()
        {
            // An empty stored value splits into a single empty entry, so no named level matches
            // and every level comes back checked.
            var zeroErrorsArray = ConfigUtils.GetConfigParam("ZeroByteErrorCsv", false).Split(',').ToList();
            List<bool> retList = new List<bool>();
            
            foreach(var elem in LevelNames)
            {
                retList.Add(!zeroErrorsArray.Contains(elem));
            }

            var retVal = new SuccessForZeroSettings
            {
                LevelNames = LevelNames,
                IsLevelChecked = retList
            };
            return retVal;
        }

        /// <summary>
        /// Inverse of GetSuccessForZeroSettings: unchecked levels are joined into the CSV, so
        /// unchecking A and B stores "A,B" and checking all stores an empty string.
        /// </summary>
        [WebMethod]
        public void SaveSuccessForZeroSettings(SuccessForZeroSettings settings)
        {
            List<string> newParamArray = new List<string>();

            // IsLevelChecked and LevelNames are matched by index, so LevelNames must be at least
            // as long as IsLevelChecked or the loop throws.
            for (int i = 0; i < settings.IsLevelChecked.Count; i++)
            {
                if (!settings.IsLevelChecked[i])
                {
                    newParamArray.Add(settings.LevelNames[i]);
                }
            }

            string commaSeparatedString = string.Join(",", newParamArray);
            ConfigUtils.UpdateConfigParam("ZeroByteErrorCsv", commaSeparatedString, false);
        }

        [WebMethod]
        public PruneSettings GetPruneSettings()
        {
            return ClientExecutorHolder.Holder.Client.GetPruningSettings();
        }

        [WebMethod]
        public void SavePruneSettings(PruneSettings settings)
        {
            ClientExecutorHolder.Holder.Client.SetPruningSettings(settings);
        }

        [WebMethod]
        public Dictionary<String, String> GetAllActiveImages()
        {
            return ClientExecutorHolder.Holder.Client.GetAllActiveImages();
        }

        [WebMethod]
        public String GetImage(String name, bool factoryDefault)
        {
            return ClientExecutorHolder.Holder.Client.GetImage(name, factoryDefault);
        }

        [WebMethod]
        public void SetImage(String name, String base64File)
        {
            ClientExecutorHolder.Holder.Client.SetImage(name, base64File);
        }

        /// <summary>
        /// Wraps the single CustomerSupportAccountId config value in a settings object for the
        /// form.
        /// </summary>
        [WebMethod]
        public CustomerSupportSettings GetCustomerSupportSettings()
        {
            var retVal = new CustomerSupportSettings
            {
                SalesforceAccountId = ClientExecutorHolder.Holder.Client.GetConfigParam("CustomerSupportAccountId", false)
            };

            return retVal;
        }
        
        [WebMethod]
        public void SaveCustomerSupportSettings(CustomerSupportSettings settings)
        {
            ClientExecutorHolder.Holder.Client.UpdateConfigParam("CustomerSupportAccountId", settings.SalesforceAccountId, false);
        }

        /// <summary>
        /// The stored secret is never sent; the asterisk string stands in for it when a client id
        /// exists, and an empty string when none does.
        /// </summary>
        [WebMethod]
        public SelrifenRestApiSettings GetRestApiSettings()
        {
            string apiClientId = ClientExecutorHolder.Holder.Client.GetConfigParam("ApiClientId", false);
            var retVal = new SelrifenRestApiSettings
            {
                ApiClientId = apiClientId,
                ApiClientSecret = string.IsNullOrWhiteSpace(apiClientId) ? string.Empty : "**********",
                ApiClientStatus = Convert.ToBoolean(ClientExecutorHolder.Holder.Client.GetConfigParam("ApiClientStatus", false))
            };

            return retVal;
        }
        
        /// <summary>
        /// Nothing is saved when settings is null or either the id or the secret is blank, so
        /// clearing the id on the form leaves the stored values as they are.
        /// </summary>
        [WebMethod]
        public void SaveRestApiSettings(SelrifenRestApiSettings settings)
        {
            if (string.IsNullOrWhiteSpace(settings?.ApiClientId) || string.IsNullOrWhiteSpace(settings?.ApiClientSecret))
            {
                return; 
            }

            // A secret equal to the asterisk string returned by GetRestApiSettings means it was
            // not edited, so only a newly typed secret overwrites the stored one.
            if (settings.ApiClientSecret!= "**********")
            { 
                ClientExecutorHolder.Holder.Client.UpdateConfigParam("ApiClientSecret", settings.ApiClientSecret, true);
            }

            ClientExecutorHolder.Holder.Client.UpdateConfigParam("ApiClientId", settings.ApiClientId, false);
            // Stored uppercase as "TRUE" or "FALSE", which Convert.ToBoolean in GetRestApiSettings
            // parses regardless of case.
            ClientExecutorHolder.Holder.Client.UpdateConfigParam("ApiClientStatus", settings.ApiClientStatus .ToString().ToUpper(), false);
        }

        [WebMethod]
        public EDBResult PushNotificationPackage(int hostNodeId, int packageId)
        {
            // The timestamp is the web server's local time at the moment of the call.
            return ClientExecutorHolder.Holder.Client.PushNotificationPackage(hostNodeId, packageId, DateTime.Now);
        }

        [WebMethod]
        public EDBResult CancelPackage(int packageId, int destinationHostNodeId)
        {
            return ClientExecutorHolder.Holder.Client.CancelPackage(packageId, destinationHostNodeId);
        }

        [WebMethod]
        public EDBResult PushChangeRdcsStatusNotification(int destinationHostNodeId, ERemoteDcsActionType remoteDcsActionType)
        {
            // The calling user's SID is attached, so the client receives who requested the status
            // change.
            return ClientExecutorHolder.Holder.Client.PushChangeRdcsStatusNotification(destinationHostNodeId, remoteDcsActionType, SelrifenIdentity.GetUserSid());
        }

        /// <summary>
        /// Copies the posted template into a CustomReportType, normalizes its line endings and
        /// returns the Value of the save result.
        /// </summary>
        [WebMethod]
        public EDBResult SaveCustomSqlTemplate(CustomSqlTemplate customReport)
        {
            var toSave = new CustomReportType
            {
                customreporttype_id = customReport.customreporttype_id,
                accessSettings = customReport.accessSettings,
                customreporttype_name = customReport.customreporttype_name,
                customreporttype_sql = customReport.customreporttype_sql,
                customreporttype_sum_columns = customReport.customreporttype_sum_columns
            };
            // Two passes turn every line break into CRLF: "a\r\nb\nc" becomes "a\nb\nc" after the
            // first and "a\r\nb\r\nc" after the second.
            toSave.customreporttype_sql = toSave.customreporttype_sql.Replace("\r\n", "\n");
            toSave.customreporttype_sql = toSave.customreporttype_sql.Replace("\n", "\r\n"); // order matters, it removes /r/r/n
            return ClientExecutorHolder.Holder.Client.SaveCustomReportType(toSave, false).Value;
        }
    }
}
