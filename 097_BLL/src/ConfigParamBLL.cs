/*
 * Reads and writes named configuration parameters through DAL.ConfigParamDAL, and adds three
 * things on top of the raw store: AES decryption and encryption for parameters flagged as
 * encrypted, a 60-second in-memory cache for boolean flags, and an audit log entry when a pruning
 * parameter changes value. Typed settings objects for pruning and custom SQL permissions are
 * filled by reflection from string parameters, and each property falls back to a default when the
 * stored text doesn't parse. The dashboard export token secret comes from the application config
 * file if it is set there; otherwise it is read from the encrypted parameter store, or generated
 * and stored there. The remaining members check and rewrite the app server log path, save
 * data-collector settings, or pass calls straight to the DAL.
 */
using BLL.Exceptions;
using Common;
using Common.Enums;
using Entities;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Reflection;
using System.Security.Cryptography;
using System.Security.Principal;

namespace BLL
{
    public class ConfigParamBLL
    {
        /// <summary>
        /// Maps each pruning parameter name to the label written into its audit entry. A name's
        /// presence here is the only thing that makes UpdateConfigParam read the old value and log
        /// an entry. Every name that SetPruningSettings writes is listed, so each of those writes
        /// is audited when it changes the stored value.
        /// </summary>
        private static Dictionary<string, string> PruneOptions = new Dictionary<string, string>()
        {
            { "PruneSavedReportsDays", "Prune Saved Reports (days)"},
            { "PruneSavedReportsEnabled", "Prune Saved Reports enabled"},

            { "DailyLogRetentionDays", "Prune Outdated Backup Data (days)"},
            {"DailyLogRetentionEnabled", "Prune Outdated Backup Data enabled"},

            {"RetentionInventoryDays", "Prune Outdated Occupancy Data (days)"},
            {"RetentionInventoryEnabled", "Prune Outdated Occupancy Data enabled"},

            {"RetentionMediaDays", "Prune Outdated Media Data (days)"},
            {"RetentionMediaEnabled", "Prune Outdated Media Data enabled"},

            {"RetentionPolicyDays", "Prune Outdated Policy Data (days)"},
            {"RetentionPolicyEnabled", "Prune Outdated Policy Data enabled"},

            {"RetentionSystemEventsDays", "Prune Outdated System Events Data (days)"},
            {"RetentionSystemEventsEnabled", "Prune Outdated System Events Data enabled"},

            {"WeeklyLogRetentionWeeks", "Prune Outdated Weekly Summaries (weaks)"},
            {"WeeklyLogRetentionEnabled", "Prune Outdated Weekly Summaries enabled"},

            {"MonthlyLogRetentionMonths", "Prune Outdated Monthly Summaries (months)"},
            {"MonthlyLogRetentionEnabled", "Prune Outdated Monthly Summaries enabled"},

            {"ServerMessagesRetentionDays", "Prune Outdated ServerMessages (days)"},
            {"ServerMessagesRetentionEnabled", "Prune Outdated ServerMessages enabled"},

            {"ActivityLogRetentionDays", "Activity log retention (days)"},

            {"SnapRetention", "Snapshot retention (days)"},

            {"OutdatedClientRetentionDays", "Outdated Clients retention (days)"},
            {"PurgeOutdatedClients", "Prune Outdated Clients enabled"},

            {"JobMessageLogRetentionDays", "Prune Outdated Backup Events (days)"},
            {"JobMessageLogPruneEnabled", "Prune Outdated Backup Events enabled"},

            {"OrphanAssetRetentionDays", "Orphan Assets retention (days)"},
            {"OrphanAssetPruneEnabled", "Prune Orphan Assets enabled"},

            {"SelrifenUserAuditRetentionDays", "Selrifen User Audit retention (days)"},
            {"SelrifenUserAuditPruneEnabled", "Prune Selrifen User Audit enabled"},

            {"OutdatedRequestRetentionDays", "Outdated Requests retention (days)"},
            {"PruneOutdatedRequestsEnabled", "Prune Outdated Requests enabled"},

            {"DbMaintenanceWindow", "Database Maintenance Window (hours)"},
            {"MaxRowsToPrunePerTry", "Maximum number of rows being pruned per attempt"},
            {"AutoSavedReportRetentionHours", "Auto Saved Reports retention (hours)"}
        };

        // Cache implementation for this category of config params.
        public const int FlagCacheAgeInSeconds = 60;
        /// <summary>
        /// Shared by every caller; access is serialized by locking on the dictionary itself.
        /// </summary>
        private static readonly IDictionary<string, Tuple<bool, DateTime>> FlagCache =
            new Dictionary<string, Tuple<bool, DateTime>>();
        /// <summary>
        /// Serializes the check-then-create in GetOrCreateDashboardExportTokenSecret, so threads in
        /// this process don't each generate a different secret at the same moment.
        /// </summary>
        private static readonly object DashboardExportTokenSecretLock = new object();

        /// <summary>
        /// Thin pass-throughs to the DAL. AllowNonPrefixedDecryption is queried again on every
        /// encrypted read in GetConfigParam.
        /// </summary>
        public static bool HaveDisasterRecoveryData() => DAL.ConfigParamDAL.HaveDisasterRecoveryData();
        public static string GetDatabaseVersionInfoString() => DAL.ConfigParamDAL.GetDatabaseVersionInfoString();
        public static string GetDatabaseBuildLabelString() => DAL.ConfigParamDAL.GetDatabaseBuildLabelString();
        public static bool AllowNonPrefixedDecryption() => DAL.ConfigParamDAL.AllowNonPrefixedDecryption();

        /// <summary>
        /// Returns a boolean flag that is at most FlagCacheAgeInSeconds old, and reads it through
        /// GetConfigFlag only when the cached copy is stale. The cache key is the name alone, so
        /// within the 60 seconds, calls with a different hostNodeId or isEncrypted get the same
        /// cached value.
        /// </summary>
        public static bool GetConfigFlagViaCache(string name, bool isEncrypted = false, int? hostNodeId = null)
        {
            lock (FlagCache)
            {
                // A new name is given a MinValue timestamp, so the freshness test below fails and
                // the first call for any name always goes to the database.
                if (!FlagCache.ContainsKey(name))
                {
                    FlagCache.Add(name, new Tuple<bool, DateTime>(false, DateTime.MinValue));
                }
                // Worked example: a value refreshed at 10:00:00 is still served at 10:00:45,
                // because the cutoff is then 09:59:45. At 10:01:01 the cutoff is 10:00:01, which
                // is later than the stored time, so the flag is read again.
                if (FlagCache[name].Item2 >= DateTime.Now.AddSeconds(-FlagCacheAgeInSeconds))
                {
                    return FlagCache[name].Item1;
                }
            }
            // The read (a database call) runs outside the lock, as DataCache refreshes, so a slow read
            // doesn't hold up the other flags' readers.
            var flag = ConfigParamBLL.GetConfigFlag(name, isEncrypted, hostNodeId);
            lock (FlagCache)
            {
                // Stores the value with the time of this read. If two callers miss at the same
                // time, both query the database and the later write wins.
                FlagCache[name] = new Tuple<bool, DateTime>(flag, DateTime.Now);
            }
            return flag;
        }

        /// <summary>
        /// Only "true", "yes", "y" and "1" count as set, in any letter case after lowercasing.
        /// Anything else, including an empty value or "on", gives false.
        /// </summary>
        public static bool GetConfigFlag(string name, bool isEncrypted = false, int? hostNodeId = null)
        {
            var flag = GetConfigParam(name, isEncrypted, hostNodeId).ToLowerInvariant();
            var rtnVal = flag == "true" || flag == "yes" || flag == "y" || flag == "1";
            return rtnVal;
        }

        /// <summary>
        /// Returns the raw stored text, or for an encrypted parameter its decrypted text.
        /// hostnode_id is passed to every DAL call, so a null id and a specific host node may
        /// resolve to different rows.
        /// </summary>
        public static string GetConfigParam(string name, bool isEncrypted, int? hostnode_id)
        {
            // This name is served by its own DAL method and ignores both isEncrypted and
            // hostnode_id.
            if (name == "ZeroByteErrorCsv")
            {
                return DAL.ConfigParamDAL.GetZeroByteErrorCsvAsParam(); //Special case for this legacy config parameter.
            }
            if (isEncrypted)
            {
                // Encrypted parameters are refreshed through the DAL just before the read. Plain
                // parameters skip this step.
                DAL.ConfigParamDAL.RefreshConfigParam(name, hostnode_id);
            }

            string val = DAL.ConfigParamDAL.GetConfigParam(name, hostnode_id);

            // Null or empty values are returned as they are, with no attempt to decrypt them. Only
            // non-empty encrypted values are decrypted.
            if (!string.IsNullOrEmpty(val) & isEncrypted)
            {
                val = Common.Crypto.AESEncryption.Decrypt(val, DAL.GeneralSettingsDAL.Instance.GetEncryptionKey("911rem", false), AllowNonPrefixedDecryption());
            }

            return val;
        }

        /// <summary>
        /// Reads the parameter with no host node id.
        /// </summary>
        public static string GetConfigParam(string name, bool isEncrypted = false) => ConfigParamBLL.GetConfigParam(name, isEncrypted, null);

        /// <summary>
        /// Resolves the secret in this order: the application config file, then the stored
        /// encrypted parameter, then a newly generated one that is stored and read back.
        /// </summary>
        public static string GetOrCreateDashboardExportTokenSecret()
        {
            const string settingName = "DashboardExportTokenSecret";

            // A value in the config file wins and is returned trimmed. Nothing is written to the
            // database in that case.
            var configured = ConfigurationManager.AppSettings[settingName];
            if (!string.IsNullOrWhiteSpace(configured))
            {
                return configured.Trim();
            }

            lock (DashboardExportTokenSecretLock)
            {
                // Checked again inside the lock, so a caller that waited on the lock gets the
                // secret another thread in this process just stored.
                var existing = GetConfigParam(settingName, true);
                if (!string.IsNullOrWhiteSpace(existing))
                {
                    return existing;
                }

                // 32 random bytes give a 44-character Base64 string: 11 groups of four characters,
                // ending in one '=' pad.
                var secretBytes = new byte[32];
                using (var rng = RandomNumberGenerator.Create())
                {
                    rng.GetBytes(secretBytes);
                }
                var generatedSecret = Convert.ToBase64String(secretBytes);

                // When there is no current Windows user SID, the creator is recorded as the local
                // system SID; so is the system account (root under Mono, which has no SID for an account).
                var current = WindowsIdentity.GetCurrent();
                var createdBySid = (current.IsSystem ? null : current.User?.Value) ?? "S-1-5-18";
                // Only "TRUE" in any letter case selects the newer encryption version. A missing
                // value or any other text selects the older one.
                var encryptionVersion = string.Equals(
                    DAL.ConfigParamDAL.GetConfigParam("EnableSHA256Encryption"),
                    "TRUE",
                    StringComparison.OrdinalIgnoreCase);
                var encryptedSecret = Common.Crypto.AESEncryption.Encrypt(
                    generatedSecret,
                    DAL.GeneralSettingsDAL.Instance.GetEncryptionKey("911rem", true),
                    encryptionVersion);

                // The secret is read back and decrypted from the store rather than returning
                // generatedSecret, so the caller always gets what the store holds after the ensure
                // call.
                DAL.ConfigParamDAL.EnsureDashboardExportTokenSecret(settingName, encryptedSecret, createdBySid);
                return GetConfigParam(settingName, true);
            }
        }

        public static void UpdateConfigParam(string name, string value, bool isEncrypted, string user_sid) => UpdateConfigParam(name, value, isEncrypted, user_sid, null);

        /// <summary>
        /// Stores a value for a parameter. The value is encrypted first if isEncrypted is set, and
        /// a change to a pruning parameter is written to the audit log.
        /// </summary>
        public static void UpdateConfigParam(string name, string value, bool isEncrypted, string user_sid, int? hostnodeId)
        {
            // This name has its own storage path. It is never encrypted or audited, and hostnodeId
            // is ignored.
            if (name == "ZeroByteErrorCsv")
            {
                DAL.ConfigParamDAL.UpdateZeroByteErrorCsvAsParam(value); //Special case for this legacy config parameter.
                return;
            }

            var val = "";
            if (isEncrypted)
            {
                // Follows the same version rule as GetOrCreateDashboardExportTokenSecret: only
                // "TRUE" in any letter case selects the newer encryption version.
                var encryptionVersion = string.Equals(
                    DAL.ConfigParamDAL.GetConfigParam("EnableSHA256Encryption"),
                    "TRUE",
                    StringComparison.OrdinalIgnoreCase);
                val = Common.Crypto.AESEncryption.Encrypt(value, DAL.GeneralSettingsDAL.Instance.GetEncryptionKey("911rem", true), encryptionVersion);
            }
            else
            {
                val = value;
            }

            // The old value is read before the write, so the audit entry can show both values. It
            // is read with no host node id, even when hostnodeId is given.
            bool HasAudit = PruneOptions.ContainsKey(name);
            string OldValue = "";
            if (HasAudit)
            {
                OldValue = ConfigParamBLL.GetConfigParam(name, isEncrypted);
            }

            DAL.ConfigParamDAL.UpdateConfigParam(name, val, user_sid, hostnodeId);

            // The plaintext value is compared case-sensitively with the decrypted old value. For
            // example, writing "True" over a stored "true" counts as a change and is logged, while
            // writing the same text again logs nothing.
            if (HasAudit && value != OldValue)
            {
                AuditLogBLL.AddAuditLogEntry(user_sid, EAuditLogActionType.Update, EAuditLogEntityType.Settings, null, new List<AuditLogChange> { new AuditLogChange($"dbo.zparams.parammname [{name}]", PruneOptions[name], value, OldValue) });
            }

        }

        /// <summary>
        /// Sets one boolean property, chosen by name, from a stored parameter. Boolean.TryParse
        /// accepts only "true" or "false" in any letter case, ignoring surrounding whitespace, so
        /// "yes" or "1" fall back to defaultConstant, unlike GetConfigFlag.
        /// </summary>
        private static void GetAdminCustomSqlSetting(AdminCustomSqlSettings settings, string propertyName, string dbparam, object defaultConstant)
        {
            PropertyInfo propInfo;

            propInfo = typeof(AdminCustomSqlSettings).GetProperty(propertyName);
            if (Boolean.TryParse(ConfigParamBLL.GetConfigParam(dbparam, false), out bool result))
            {
                propInfo.SetValue(settings, result);
            }
            else
            {
                propInfo.SetValue(settings, defaultConstant);
            }

        }

        /// <summary>
        /// Each of the three custom SQL permissions is false unless its parameter reads exactly as
        /// true.
        /// </summary>
        public static AdminCustomSqlSettings GetAdminCustomSqlSettings()
        {
            AdminCustomSqlSettings settings = new AdminCustomSqlSettings();

            GetAdminCustomSqlSetting(settings, "AllowUpdate", "AllowCustomSqlToUpdate", false);
            GetAdminCustomSqlSetting(settings, "AllowDelete", "AllowCustomSqlToDelete", false);
            GetAdminCustomSqlSetting(settings, "AllowToRunSp", "AllowCustomSqlToRunSp", false);

            return settings;
        }

        /// <summary>
        /// Sets one property, chosen by name, based on its type: int properties are parsed with
        /// Int32.TryParse and bool properties with Boolean.TryParse. Properties of any other type
        /// are left unchanged. defaultConstant must match the property's type, or SetValue throws.
        /// </summary>
        private static void GetPruneSetting(PruneSettings ps, string propertyName, string dbparam, object defaultConstant)
        {
            PropertyInfo propInfo;

            propInfo = typeof(PruneSettings).GetProperty(propertyName);
            if (propInfo.PropertyType == typeof(int))
            {
                // Example: " 30 " parses to 30, because surrounding whitespace is allowed, while
                // "" or "30d" makes the property take the default, such as 45 for RetentionDays.
                if (Int32.TryParse(ConfigParamBLL.GetConfigParam(dbparam, false), out int result))
                {
                    propInfo.SetValue(ps, result);
                }
                else
                {
                    propInfo.SetValue(ps, defaultConstant);
                }
            }
            if (propInfo.PropertyType == typeof(System.Boolean))
            {
                if (Boolean.TryParse(ConfigParamBLL.GetConfigParam(dbparam, false), out bool result))
                {
                    propInfo.SetValue(ps, result);
                }
                else
                {
                    propInfo.SetValue(ps,defaultConstant); 
                }
            }
        }

        /// <summary>
        /// Builds a PruneSettings from stored parameters, using the default given in each call when
        /// a value is missing or doesn't parse. Every enable flag defaults to false except request
        /// pruning, which defaults to true.
        /// </summary>
        public static PruneSettings GetPruningSettings()
        {
            PruneSettings ps = new PruneSettings();

            GetPruneSetting(ps, "RetentionDays", "PruneSavedReportsDays", 45);
            GetPruneSetting(ps, "ReportsPruningEnabled", "PruneSavedReportsEnabled", false);

            GetPruneSetting(ps, "BackupDataPurgeDays", "DailyLogRetentionDays", 365);
            GetPruneSetting(ps, "BackupDataPurgeEnabled", "DailyLogRetentionEnabled", false);

            GetPruneSetting(ps, "OccupancyDataPurgeDays", "RetentionInventoryDays", 365);
            GetPruneSetting(ps, "OccupancyDataPurgeEnabled", "RetentionInventoryEnabled", false);

            GetPruneSetting(ps, "MediaDataPurgeDays", "RetentionMediaDays", 365);
            GetPruneSetting(ps, "MediaDataPurgeEnabled", "RetentionMediaEnabled", false);

            GetPruneSetting(ps, "PolicyDataPurgeDays", "RetentionPolicyDays", 365);
            GetPruneSetting(ps, "PolicyDataPurgeEnabled", "RetentionPolicyEnabled", false);

            GetPruneSetting(ps, "SystemEventsDataPurgeDays", "RetentionSystemEventsDays", 365);
            GetPruneSetting(ps, "SystemEventsDataPurgeEnabled", "RetentionSystemEventsEnabled", false);

            GetPruneSetting(ps, "WeeklySummariesPurgeWeeks", "WeeklyLogRetentionWeeks", 52);
            GetPruneSetting(ps, "WeeklySummariesPurgeEnabled", "WeeklyLogRetentionEnabled", false);

            GetPruneSetting(ps, "MonthlySummariesPurgeMonths", "MonthlyLogRetentionMonths", 12);
            GetPruneSetting(ps, "MonthlySummariesPurgeEnabled", "MonthlyLogRetentionEnabled", false);

            GetPruneSetting(ps, "ServerMessagesPurgeDays", "ServerMessagesRetentionDays", 90);
            GetPruneSetting(ps, "ServerMessagesPurgeEnabled", "ServerMessagesRetentionEnabled", false);

            GetPruneSetting(ps, "ActivityLogPurgeDays", "ActivityLogRetentionDays", 7);

            GetPruneSetting(ps, "SnapshotRetention", "SnapRetention", 7);

            GetPruneSetting(ps, "OutdatedClientsPurgeEnabled", "PurgeOutdatedClients", false);
            GetPruneSetting(ps, "OutdatedClientsPurgeDays", "OutdatedClientRetentionDays", 7);

            GetPruneSetting(ps, "JobLogMessagePurgeEnabled", "JobMessageLogPruneEnabled", false);
            GetPruneSetting(ps, "JobLogMessagePurgeDays", "JobMessageLogRetentionDays", 3);

            GetPruneSetting(ps, "OrphanAssetPurgeEnabled", "OrphanAssetPruneEnabled", false);
            GetPruneSetting(ps, "OrphanAssetPurgeDays", "OrphanAssetRetentionDays", 7);

            GetPruneSetting(ps, "SelrifenUserAuditPurgeEnabled", "SelrifenUserAuditPruneEnabled", false);
            GetPruneSetting(ps, "SelrifenUserAuditPurgeDays", "SelrifenUserAuditRetentionDays", 2557);

            GetPruneSetting(ps, "MaintenaceWindowHours", "DbMaintenanceWindow", 2);
            GetPruneSetting(ps, "MaxRowsToPurge", "MaxRowsToPrunePerTry", 1000);

            GetPruneSetting(ps, "AutoSavedReportsRetentionHours", "AutoSavedReportRetentionHours", 24);

            //Request Cleaner settings
            GetPruneSetting(ps, "RequestsPruningEnabled", "PruneOutdatedRequestsEnabled", true);
            GetPruneSetting(ps, "RequestsRetentionDays", "OutdatedRequestRetentionDays", 35);

            // The pruning schedule is the schedule group named "Update Summary".
            // SetPruningSettings saves it back through ScheduleGroupBLL.
            ps.PruningSchedule = ScheduleGroupBLL.GetScheduleGroupByName("Update Summary");

            return ps;
        }

        /// <summary>
        /// Writes each setting as its own UpdateConfigParam call, with no host node id. Bools are
        /// stored as "True"/"False", which GetPruneSetting reads back. Each call can add an audit
        /// entry, and nothing is rolled back if a later write or the schedule save fails.
        /// </summary>
        public static void SetPruningSettings(PruneSettings rps, string user_sid, string userName)
        {
            UpdateConfigParam("PruneSavedReportsDays", rps.RetentionDays.ToString(), false, user_sid);
            UpdateConfigParam("PruneSavedReportsEnabled", rps.ReportsPruningEnabled.ToString(), false, user_sid);

            UpdateConfigParam("DailyLogRetentionDays", rps.BackupDataPurgeDays.ToString(), false, user_sid);
            UpdateConfigParam("DailyLogRetentionEnabled", rps.BackupDataPurgeEnabled.ToString(), false, user_sid);

            UpdateConfigParam("RetentionInventoryDays", rps.OccupancyDataPurgeDays.ToString(), false, user_sid);
            UpdateConfigParam("RetentionInventoryEnabled", rps.OccupancyDataPurgeEnabled.ToString(), false, user_sid);

            UpdateConfigParam("RetentionMediaDays", rps.MediaDataPurgeDays.ToString(), false, user_sid);
            UpdateConfigParam("RetentionMediaEnabled", rps.MediaDataPurgeEnabled.ToString(), false, user_sid);

            UpdateConfigParam("RetentionPolicyDays", rps.PolicyDataPurgeDays.ToString(), false, user_sid);
            UpdateConfigParam("RetentionPolicyEnabled", rps.PolicyDataPurgeEnabled.ToString(), false, user_sid);

            UpdateConfigParam("RetentionSystemEventsDays", rps.SystemEventsDataPurgeDays.ToString(), false, user_sid);
            UpdateConfigParam("RetentionSystemEventsEnabled", rps.SystemEventsDataPurgeEnabled.ToString(), false, user_sid);

            UpdateConfigParam("WeeklyLogRetentionWeeks", rps.WeeklySummariesPurgeWeeks.ToString(), false, user_sid);
            UpdateConfigParam("WeeklyLogRetentionEnabled", rps.WeeklySummariesPurgeEnabled.ToString(), false, user_sid);

            UpdateConfigParam("MonthlyLogRetentionMonths", rps.MonthlySummariesPurgeMonths.ToString(), false, user_sid);
            UpdateConfigParam("MonthlyLogRetentionEnabled", rps.MonthlySummariesPurgeEnabled.ToString(), false, user_sid);

            UpdateConfigParam("ServerMessagesRetentionDays", rps.ServerMessagesPurgeDays.ToString(), false, user_sid);
            UpdateConfigParam("ServerMessagesRetentionEnabled", rps.ServerMessagesPurgeEnabled.ToString(), false, user_sid);

            UpdateConfigParam("ActivityLogRetentionDays", rps.ActivityLogPurgeDays.ToString(), false, user_sid);

            UpdateConfigParam("SnapRetention", rps.SnapshotRetention.ToString(), false, user_sid);

            UpdateConfigParam("PurgeOutdatedClients", rps.OutdatedClientsPurgeEnabled.ToString(), false, user_sid);
            UpdateConfigParam("OutdatedClientRetentionDays", rps.OutdatedClientsPurgeDays.ToString(), false, user_sid);

            UpdateConfigParam("JobMessageLogPruneEnabled", rps.JobLogMessagePurgeEnabled.ToString(), false, user_sid);
            UpdateConfigParam("JobMessageLogRetentionDays", rps.JobLogMessagePurgeDays.ToString(), false, user_sid);

            UpdateConfigParam("OrphanAssetPruneEnabled", rps.OrphanAssetPurgeEnabled.ToString(), false, user_sid);
            UpdateConfigParam("OrphanAssetRetentionDays", rps.OrphanAssetPurgeDays.ToString(), false, user_sid);

            UpdateConfigParam("SelrifenUserAuditPruneEnabled", rps.SelrifenUserAuditPurgeEnabled.ToString(), false, user_sid);
            UpdateConfigParam("SelrifenUserAuditRetentionDays", rps.SelrifenUserAuditPurgeDays.ToString(), false, user_sid);

            //Request Cleaner settings
            UpdateConfigParam("PruneOutdatedRequestsEnabled", rps.RequestsPruningEnabled.ToString(), false, user_sid);
            UpdateConfigParam("OutdatedRequestRetentionDays", rps.RequestsRetentionDays.ToString(), false, user_sid);

            UpdateConfigParam("DbMaintenanceWindow", rps.MaintenaceWindowHours.ToString(), false, user_sid);
            UpdateConfigParam("MaxRowsToPrunePerTry", rps.MaxRowsToPurge.ToString(), false, user_sid);
            UpdateConfigParam("AutoSavedReportRetentionHours", rps.AutoSavedReportsRetentionHours.ToString(), false, user_sid);

            // Summary Delete Schedule Group
            EDBResult rtn = ScheduleGroupBLL.SaveScheduleGroup(rps.PruningSchedule, user_sid);
            // Reached only after every parameter has already been stored, so the exception reports
            // the schedule save alone.
            if (rtn != EDBResult.Success)
                throw new Exception("Could not save schedule group to database");
        }

        /// <summary>
        /// Pass-through to the DAL.
        /// </summary>
        public static Dictionary<int, string> GetUserErrorCategories()
        {
            return DAL.ConfigParamDAL.GetUserErrorCategories();
        }

        /// <summary>
        /// Pass-through to the DAL. The result is keyed by int, and each key holds a list of
        /// int/string pairs.
        /// </summary>
        public static Dictionary<int, List<KeyValuePair<int, string>>> GetUserErrorMappings()
        {
            return DAL.ConfigParamDAL.GetUserErrorMappings();
        }

        /// <summary>
        /// Pass-throughs that forward the user SID with each change.
        /// </summary>
        public static void DeleteUserErrorMapping(int categoryId, int productId, string errorCode, string userSid)
        {
            DAL.ConfigParamDAL.DeleteUserErrorMapping(categoryId, productId, errorCode, userSid);
        }

        public static void UpdateUserErrorMapping(int categoryId, int newProductId, int? oldProductId, string newErrorCode, string oldErrorCode, string userSid)
        {
            DAL.ConfigParamDAL.UpdateUserErrorMapping(categoryId, newProductId, oldProductId, newErrorCode, oldErrorCode, userSid);
        }

        public static void UpdateUserErrorCategory(int categoryId, string categoryName, string userSid)
        {
            DAL.ConfigParamDAL.UpdateUserErrorCategory(categoryId, categoryName, userSid);
        }

        /// <summary>
        /// Pass-through to the DAL.
        /// </summary>
        public static List<DataCollectorSettings> GetDataCollectorZParams()
        {
            return DAL.ConfigParamDAL.GetDataCollectorZParams();
        }

        /// <summary>
        /// Returns an empty string on success, or a failure message that has also been logged. Only
        /// the first failing check produces a message.
        /// </summary>
        public static string SetAppServerLogPath(string newLogPath)
        {
            var fileInfo = new FileInfo(newLogPath);
            string failureMessage = string.Empty;
            // Only the directory is checked; the file itself doesn't have to exist yet.
            if(!fileInfo.Directory.Exists)
            {
                failureMessage = string.Format("Cannot update app log path to {0}. Directory does not exist.", newLogPath);
                Common.Log.Error(failureMessage);
            }
            else if(string.Compare(fileInfo.Extension,".LOG",true) != 0)
            {
                // Reached when the extension isn't .log in any letter case, for example "app.txt"
                // or a name with no extension. "app.LOG" passes the check.
                failureMessage = string.Format("Cannot update app log path to {0}. File must use .log extension.", newLogPath);
                Common.Log.Error(failureMessage);
            }
            else
            {
                try
                {
                    // The logger config is expected next to the executing assembly, and its log
                    // path is rewritten in place.
                    var configPath = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "AppServerLogger.config");
                    LogConfigHelper.RewriteLogPath(configPath, newLogPath);
                    Common.Log.Info(string.Format("Log Path updated to {0} by {1}", newLogPath, Common.Security.CallerIdentity.GetEffectiveUserName()));
                }
                catch(Exception ex)
                {
                    // Only the message is returned to the caller; the full exception, including
                    // its stack trace, goes to the log.
                    failureMessage = ex.Message;
                    Common.Log.Error(ex.ToString());
                }
            }
            return failureMessage;
        }

        /// <summary>
        /// Saves all the settings first. Then, if one of them is marked Master, it grants folder
        /// permissions on that entry's snapshot location.
        /// </summary>
        public static void SetDataCollectorZParams(List<DataCollectorSettings> settings)
        {
            DAL.ConfigParamDAL.SetDataCollectorZParams(settings);
            // Find returns the first Master entry, or null if none is marked. In that case, or
            // when its SnapshotLocation is empty, no permissions are granted.
            DataCollectorSettings master = settings.Find(x => x.Master);
            if (!string.IsNullOrEmpty(master?.SnapshotLocation))
            {
                Common.Utils.GrantFolderFullPermissionToIIS_IUSRS(master.SnapshotLocation);
            }
        }

        /// <summary>
        /// Pass-through to the DAL.
        /// </summary>
        public static List<string> QueryValue(string request, string parms)
        {
            return DAL.ConfigParamDAL.QueryValue(request, parms);
        }

        /// <summary>
        /// Pass-through to the DAL. The result is keyed by string.
        /// </summary>
        public static Dictionary<string, string> GetAllEncryptedParams()
        {
            return DAL.ConfigParamDAL.GetAllEncryptedParams();
        }
    }
}
