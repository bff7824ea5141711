/*
 * Talks to the installation database through InteropUtils.GetSqlQueryResult, building every
 * statement by formatting the SQL templates below with ids and text. One shared instance from
 * GetInstance resolves this machine's host node id from the registry installation GUID, then finds
 * whether it is the central node and where downloads go. Results come back as one
 * newline-separated string; GetExecuteSqlResultValue drops its first line, and callers split
 * columns on CSV_DELIMITER. The public methods fetch pending upgrade packages, record package
 * status and logs, run script files, and update the stored enum_build after a package is applied.
 */
using Common;
using Selrifen.RestSqlProvider;
using static Common.Constants.InstallerService.ExchangePackageStatus.UpgradeStatus;

namespace InstallerService
{
    public class RestSqlExecuter
    {
        /// <summary>
        /// The ASCII unit separator character, used between columns within a result row.
        /// </summary>
        internal const string CSV_DELIMITER = "\x1F";
        internal const int WAIT_MIL_SEC = 10000;
        internal const string UPDATE_INSTALLERSERVICE_VERSION = @"UPDATE dbo.zinstallations WITH (ROWLOCK) SET installerservice_version = '{0}' WHERE LOWER(installation_guid) = LOWER('{1}')";
        internal const string RESET_UPGRADE_PKG_READY_FLAG = @"UPDATE dbo.zinstallations WITH (ROWLOCK) SET rdcfx_notification = 0 WHERE hostnode_id = {0}";
        internal const string SET_PKG_UPGRADE_STATUS = @"UPDATE dbo.zrdcfx_exchanged_packages WITH (ROWLOCK) SET status = {0}, lastupdate_utcdatetime = GETDATE() WHERE exchanged_package_id IN ({1})";
        internal const string SET_INSTALLER_SERVER_LAST_PULSE_DATETIME = @"UPDATE dbo.zinstallations WITH (ROWLOCK) SET installerservice_lastpulsedatetime = GETDATE() WHERE hostnode_id = {0}";
        internal const string INCREMENT_UPGRADE_PKG_ATTEMPT_COUNT_SET_PKG_UPGRADE_IN_PROGRESS = @"UPDATE dbo.zrdcfx_exchanged_packages WITH (ROWLOCK) SET attempts_count = attempts_count + 1, status = 1 WHERE destination_hostnode_id = {0} AND status = 0";
        internal const string GET_UPGADE_EXCHANGED_PKG_IDS_AND_PKG_FILENAME = @"SELECT exchanged_package_id, filename FROM dbo.zrdcfx_exchanged_packages WITH (NOLOCK) WHERE destination_hostnode_id = {0} AND status = 1 ORDER BY created_utcdatetime";
        internal const string IS_CENTRAL_RDC_DCS = @"SELECT TOP (1) CASE WHEN hostnode_id = central_hostnode_id THEN 'TRUE' ELSE 'FALSE' END AS is_cdc FROM  dbo.zinstallations WITH (NOLOCK) WHERE hostnode_id = {0}";
        internal const string GET_DOWNLOAD_FOLDER_PATH = "SELECT TOP (1) paramvalue FROM dbo.zparams WITH (NOLOCK) WHERE paramname = 'RDCFileDownloadPath'";
        internal const string GET_HOST_NODE_ID = @"SELECT TOP (1) hostnode_id FROM dbo.zinstallations WITH (NOLOCK)  WHERE LOWER(installation_guid) = LOWER('{0}')";
        internal const string SAVE_PACKAGE_UPGRADE_LOG = @"INSERT INTO dbo.zrdcfx_exchanged_packages_logs WITH (ROWLOCK) (exchanged_package_id, status, log_message) VALUES ({0}, {1}, '{2}')";
        /// <summary>
        /// Batch run on each poll. It always records the pulse time; only when rdcfx_notification
        /// is above zero does it clear the flag and move this host's status 0 packages to status 1
        /// with one more attempt. It then selects every status 1 package, oldest first, including
        /// ones left at 1 by an earlier poll. When the flag is not set, no rows are selected, so
        /// nothing is picked up.
        /// </summary>
        internal const string SET_PULSE_CHECK_PKG_UPGRADE_READY_FLAG_GET_PKG_EXCHANGE_IDS_AND_PKG_FILENAMES =
            @"UPDATE dbo.zinstallations WITH (ROWLOCK) SET installerservice_lastpulsedatetime = GETDATE() WHERE hostnode_id = {0}
DECLARE @IS_UPGRADE_PKG_READ_FLAG_SET SMALLINT
SET @IS_UPGRADE_PKG_READ_FLAG_SET = (SELECT TOP (1) rdcfx_notification FROM dbo.zinstallations WITH (NOLOCK) WHERE hostnode_id = {0})
IF @IS_UPGRADE_PKG_READ_FLAG_SET > 0 
BEGIN
UPDATE dbo.zinstallations WITH (ROWLOCK) SET rdcfx_notification = 0 WHERE hostnode_id = {0}
UPDATE dbo.zrdcfx_exchanged_packages WITH (ROWLOCK) SET attempts_count = attempts_count + 1, status = 1 WHERE destination_hostnode_id = {0} AND status = 0
SELECT exchanged_package_id, filename FROM dbo.zrdcfx_exchanged_packages WITH (NOLOCK) WHERE destination_hostnode_id = {0} AND status = 1 ORDER BY created_utcdatetime
End";
        /// <summary>
        /// Returns the package type and enum_build for one exchanged package, limited to this host,
        /// so another host's package id finds no row.
        /// </summary>
        internal const string GET_PACKAGE_TYPE_AND_ENUM_BUILD =
            @"SELECT zrdcp.type, zrdcp.enum_build FROM dbo.zrdcfx_exchanged_packages zrdce WITH (NOLOCK) JOIN dbo.zrdcfx_packages zrdcp WITH (NOLOCK) ON zrdcp.package_id = zrdce.package_id WHERE zrdce.exchanged_package_id = {0} AND zrdce.destination_hostnode_id = {1}";
        internal const string GET_CURRENT_ENUM_BUILD =
            @"SELECT TOP (1) enum_build FROM dbo.zinstallations WITH (NOLOCK) WHERE hostnode_id = {0}";
        internal const string SET_DCS_BUILD_NUM =
            @"UPDATE dbo.zinstallations WITH (ROWLOCK) SET enum_build = '{1}' WHERE hostnode_id = {0}";

        /// <summary>
        /// Only these two package types change the stored build in TryUpdateDCSEnumBuildNum.
        /// </summary>
        internal const string DataCollectionFullUpgradePackageType = "DCFU";
        internal const string DataCollectionUpdatePackageType = "DCU";

        /// <summary>
        /// TryExecuteSqlCommand treats a result starting with this prefix as a failed statement.
        /// </summary>
        private const string SqlErrorResultPrefix = "___Error:";

        private readonly Common.ILogger _logger;

        /// <summary>
        /// Process-wide instance handed out by GetInstance.
        /// </summary>
        private static RestSqlExecuter _restSqlExecuter;

        public bool IsCentralDCS { get; private set; }

        public int HostnodeId { get; private set; }

        public string DownloadFolderPath { get; private set; }

        /// <summary>
        /// The first call creates the instance. Later calls repeat the host lookup while HostnodeId
        /// is negative (for example -1 when the GUID had no row yet) and otherwise return the
        /// instance unchanged. A logger passed on later calls is ignored.
        /// </summary>
        public static RestSqlExecuter GetInstance(Common.ILogger logger)
        {
            if (_restSqlExecuter == null)
            {
                _restSqlExecuter = new RestSqlExecuter(logger);
            }
            else if (_restSqlExecuter.HostnodeId < 0)
            {
                _restSqlExecuter.RefreshInstanceVar();
            }

            return _restSqlExecuter;
        }

        /// <summary>
        /// Reads the package's type and build and the host's current build, then lets
        /// EnumBuildUpdater derive the new value. It writes that value and reads it back to
        /// confirm. Returns true when no change is needed or the verified write succeeded, and
        /// false on missing data or any failure; write and verify failures are also saved as
        /// Warning package logs.
        /// </summary>
        public bool TryUpdateDCSEnumBuildNum(int exchangedPackageId)
        {
            var packageInfoResult = GetExecuteSqlResultValue(
                string.Format(GET_PACKAGE_TYPE_AND_ENUM_BUILD, exchangedPackageId, HostnodeId));

            if (packageInfoResult.Count == 0)
            {
                _logger.Warn($"Unable to update enum_build for exchanged_package_id = {exchangedPackageId}: package not found.");
                return false;
            }

            // Only the first row is used, and its columns are split on CSV_DELIMITER.
            var parts = packageInfoResult[0].Split(CSV_DELIMITER);
            if (parts.Length < 2)
            {
                _logger.Warn($"Unable to update enum_build for exchanged_package_id = {exchangedPackageId}: invalid package metadata.");
                return false;
            }

            var packageType = parts[0].Trim();
            var packageEnumBuild = parts[1].Trim();

            // Other package types leave the build alone and count as success.
            if (packageType != DataCollectionFullUpgradePackageType
                && packageType != DataCollectionUpdatePackageType)
            {
                _logger.Info($"Skipping enum_build update for exchanged_package_id = {exchangedPackageId}: package type {packageType} does not change DCS build.");
                return true;
            }

            var currentBuildResult = GetExecuteSqlResultValue(string.Format(GET_CURRENT_ENUM_BUILD, HostnodeId));
            if (currentBuildResult.Count == 0 || string.IsNullOrWhiteSpace(currentBuildResult[0]))
            {
                _logger.Warn($"Unable to update enum_build for exchanged_package_id = {exchangedPackageId}: current enum_build not found for hostnode_id = {HostnodeId}.");
                return false;
            }

            var currentEnumBuild = currentBuildResult[0].Trim();

            if (!EnumBuildUpdater.TryBuildUpdatedEnumBuild(currentEnumBuild, packageEnumBuild, out var newEnumBuild))
            {
                _logger.Warn($"Unable to update enum_build for exchanged_package_id = {exchangedPackageId}: could not derive updated build from current='{currentEnumBuild}' package='{packageEnumBuild}'.");
                return false;
            }

            // A case-insensitive match means the derived build is already stored, so no write is
            // sent.
            if (currentEnumBuild.Equals(newEnumBuild, StringComparison.OrdinalIgnoreCase))
            {
                _logger.Info($"enum_build already up to date for exchanged_package_id = {exchangedPackageId}: '{currentEnumBuild}'.");
                return true;
            }

            // Single quotes are doubled because the value is placed inside a quoted SQL literal.
            var setBuildSql = string.Format(SET_DCS_BUILD_NUM, HostnodeId, newEnumBuild.Replace("'", "''"));
            if (!TryExecuteSqlCommand(setBuildSql))
            {
                LogEnumBuildUpdateFailure(exchangedPackageId, packageType, currentEnumBuild, newEnumBuild, "SQL update command failed.");
                return false;
            }

            // Reading back catches an update that reported no error yet changed nothing, such as
            // when HostnodeId matches no installation row.
            var verifyBuildResult = GetExecuteSqlResultValue(string.Format(GET_CURRENT_ENUM_BUILD, HostnodeId));
            var verifiedBuild = verifyBuildResult.Count > 0 ? verifyBuildResult[0].Trim() : string.Empty;
            if (!verifiedBuild.Equals(newEnumBuild, StringComparison.OrdinalIgnoreCase))
            {
                LogEnumBuildUpdateFailure(exchangedPackageId, packageType, currentEnumBuild, newEnumBuild,
                    $"Verification failed; expected '{newEnumBuild}' but found '{(string.IsNullOrEmpty(verifiedBuild) ? "(not found)" : verifiedBuild)}'.");
                return false;
            }

            SaveUpgradePackageLog(exchangedPackageId, (int)UpgradeReturnCode.Success,
                $"enum_build updated from '{currentEnumBuild}' to '{newEnumBuild}' after {packageType} package applied.");
            _logger.Info($"enum_build updated for exchanged_package_id = {exchangedPackageId}: '{currentEnumBuild}' -> '{newEnumBuild}'.");
            return true;
        }

        private void LogEnumBuildUpdateFailure(int exchangedPackageId, string packageType, string currentEnumBuild, string expectedEnumBuild, string reason)
        {
            var message = $"Package applied successfully but enum_build update failed after {packageType} package: {reason} Current='{currentEnumBuild}', expected='{expectedEnumBuild}'.";
            _logger.Warn(message);
            SaveUpgradePackageLog(exchangedPackageId, (int)UpgradeReturnCode.Warning, message);
        }

        /// <summary>
        /// An empty result counts as failure. Since GetSqlQueryResult turns exceptions into an
        /// empty string, a thrown error also lands here as false.
        /// </summary>
        private bool TryExecuteSqlCommand(string sql)
        {
            var result = GetSqlQueryResult(sql);
            if (string.IsNullOrEmpty(result))
            {
                _logger.Warn("SQL command returned no result (possible execution failure).");
                return false;
            }

            if (result.StartsWith(SqlErrorResultPrefix, StringComparison.Ordinal))
            {
                _logger.Warn("SQL command failed: " + result);
                return false;
            }

            return true;
        }

        private RestSqlExecuter(Common.ILogger logger)
        {
            _logger = logger;
            RefreshInstanceVar();
        }

        /// <summary>
        /// The order matters because IsCentralRDC needs the HostnodeId fetched just before it. This
        /// runs from the constructor and again from GetInstance while the id is negative.
        /// </summary>
        private void RefreshInstanceVar()
        {
            HostnodeId = GetHostnodeId();
            _logger.Info($"Hostnode ID: {HostnodeId}");
            IsCentralDCS = IsCentralRDC(HostnodeId);
            DownloadFolderPath = GetDownloadFolderPath();
        }

        /// <summary>
        /// returns a list containing exchanged_package_id and filename
        /// </summary>
        public List<(int, string)> GetPendingUpgradeExchangedPackageIds()
        {
            var exchangePackageIdsAndFileNames = new List<(int, string)>();
            var sql = string.Format(SET_PULSE_CHECK_PKG_UPGRADE_READY_FLAG_GET_PKG_EXCHANGE_IDS_AND_PKG_FILENAMES, HostnodeId);
            var exchangePackageIdsResult = GetExecuteSqlResultValue(sql);
            // A row is kept only if it splits into exactly two non-empty columns with an integer
            // id. For example, "12", separator, "pkg.zip" becomes (12, "pkg.zip").
            foreach (string tuple in exchangePackageIdsResult)
            {
                var parts = tuple.Split(CSV_DELIMITER);
                if (parts.Length == 2 && !string.IsNullOrEmpty(parts[0]) && !string.IsNullOrEmpty(parts[1]) && int.TryParse(parts[0], out var packageId))
                {
                    exchangePackageIdsAndFileNames.Add((packageId, parts[1]));
                }
            }

            return exchangePackageIdsAndFileNames;
        }

        /// <summary>
        /// Sends both status updates in one batch, failed ids first; an empty list adds no
        /// statement, and nothing is sent when both are empty. Ids are comma-joined into the IN
        /// list, so [3, 5] gives IN (3,5).
        /// </summary>
        public void SetPackageUpgradeStatus(int failedStatusCode, List<int> failedExchangedPackageIds, int successStatusCode, List<int> successfulExchangedPackageIds)
        {
            var failedPackageUpgradeSql = string.Empty;
            var successfulPackageUpgradeSql = string.Empty;
            if (failedExchangedPackageIds.Any())
            {
                failedPackageUpgradeSql = string.Format(SET_PKG_UPGRADE_STATUS, failedStatusCode, string.Join(",", failedExchangedPackageIds));
            }
            if (successfulExchangedPackageIds.Any())
            {
                successfulPackageUpgradeSql = string.Format(SET_PKG_UPGRADE_STATUS, successStatusCode, string.Join(",", successfulExchangedPackageIds));
            }


            if (!string.IsNullOrEmpty(failedPackageUpgradeSql) || !string.IsNullOrEmpty(successfulPackageUpgradeSql))
            {
                var sql = failedPackageUpgradeSql + '\n' + successfulPackageUpgradeSql;
                GetSqlQueryResult(sql);
            }
        }

        /// <summary>
        /// The whole file text is sent as one batch. Errors are logged by GetSqlQueryResult and not
        /// reported to the caller.
        /// </summary>
        public void ExecuteSqlScriptFile(string filePath)
        {
            var sql = File.ReadAllText(filePath);
            GetSqlQueryResult(sql);
        }

        /// <summary>
        /// Logs at Info for Success, Error for Failure and Warn for any other status. It then
        /// inserts a package log row, with single quotes in the message doubled for the SQL
        /// literal.
        /// </summary>
        public void SaveUpgradePackageLog(int exchangedPackageId, int status, string message)
        {
            if (status == (int)UpgradeReturnCode.Success)
            {
                _logger.Info($"ExchangePackageId: {exchangedPackageId}; message: {message}");
            }
            else if (status == (int)UpgradeReturnCode.Failure)
            {
                _logger.Error($"ExchangePackageId: {exchangedPackageId}; message: {message}");
            }
            else
            {
                _logger.Warn($"ExchangePackageId: {exchangedPackageId}; message: {message}");
            }
            var sql = string.Format(SAVE_PACKAGE_UPGRADE_LOG, exchangedPackageId, status, message.Replace("'", "''"), status);
            GetSqlQueryResult(sql);
        }

        #region Private methods

        /// <summary>
        /// Splits the raw result on newlines and discards the first line, so callers get only the
        /// lines after it; an empty or failed result gives an empty list.
        /// </summary>
        private List<string> GetExecuteSqlResultValue(string sql)
        {
            var result = GetSqlQueryResult(sql);
            if (!string.IsNullOrEmpty(result))
            {
                var list = result.Split('\n').ToList();
                if (list.Count > 0)
                {
                    list.RemoveAt(0);
                    return list;
                }
            }

            return new List<string>();
        }

        private string GetDownloadFolderPath()
        {

            // Falls back to C:\temp\ when the parameter row is missing or empty; any path returned
            // ends with a backslash.
            var firstRow = GetExecuteSqlResultValue(GET_DOWNLOAD_FOLDER_PATH);
            if (!firstRow.Any() || string.IsNullOrEmpty(firstRow[0]))
            {
                return @"C:\temp\";
            }

            var path = firstRow[0];
            if (!path.EndsWith('\\')) path += "\\";
            return path;
        }

        private int GetHostnodeId()
        {
            // When a version is known, the batch first stores it against this installation GUID
            // and then selects the host node id; the GUID has its quotes doubled in both
            // statements.
            var sql = string.IsNullOrEmpty(RegistryHelper.Version) ? string.Empty : string.Format(UPDATE_INSTALLERSERVICE_VERSION, RegistryHelper.Version.Replace("'", "''"), RegistryHelper.InstallationGuid?.Replace("'", "''"));
            sql += "\n" + string.Format(GET_HOST_NODE_ID, RegistryHelper.InstallationGuid?.Replace("'", "''"));
            _logger.Info("Version SQL: " + sql);
            var firstRow = GetExecuteSqlResultValue(sql);
            // The id stays -1 when no row comes back, which makes GetInstance retry later. A row
            // that is not an integer makes TryParse set the id to 0, which stops the retry.
            var hostNodeId = -1;
            if (firstRow.Any() && !string.IsNullOrEmpty(firstRow[0]))
            {
                int.TryParse(firstRow[0], out hostNodeId);
            }

            return hostNodeId;
        }

        private bool IsCentralRDC(int hostnodeId)
        {
            var sql = string.Format(IS_CENTRAL_RDC_DCS, hostnodeId);
            var result = GetExecuteSqlResultValue(sql);
            // Only an exact "TRUE" in the first row counts, so an unknown host gives false.
            return result.Any() && result[0] == "TRUE";
        }

        /// <summary>
        /// Exceptions are logged with the full SQL text and turned into an empty string, so callers
        /// see a failure as an empty result.
        /// </summary>
        private string GetSqlQueryResult(string sql)
        {
            var result = string.Empty;
            try
            {
                return InteropUtils.GetSqlQueryResult(sql);
            }
            catch (Exception ex)
            {
                if (ex?.InnerException != null)
                {
                    _logger.Error("Execute sql = \"" + sql + "\" throws exception", ex);
                }
                else
                {
                    _logger.Error("Execute sql = \"" + sql + "\" throws exception", ex);
                }
            }
            return result;
        }
        #endregion
    }
}
