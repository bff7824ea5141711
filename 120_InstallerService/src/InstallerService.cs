using System.Diagnostics;
using System.IO.Compression;
using Common;
using Selrifen.RestSql.Common;
using static Common.Constants.InstallerService.ExchangePackageStatus.UpgradeStatus;

namespace InstallerService
{
    /// <summary>
    /// One pass of the installer service: the packages the central server sent this collector are fetched from
    /// the data mover API and applied, and each one's outcome is recorded in the central database.
    /// </summary>
    public static class InstallerService
    {
        /// <summary>msiexec's "success, restart required".</summary>
        private const int MsiSuccessRebootRequired = 3010;

        public static void UpgradeDCS(Logger logger)
        {
            var restSqlExecuter = RestSqlExecuter.GetInstance(logger);
            if (restSqlExecuter.HostnodeId < 0)
            {
                logger.Warn($"No host node found for installation {RegistryHelper.InstallationGuid}.");
                return;
            }

            var packages = restSqlExecuter.GetPendingUpgradeExchangedPackageIds();
            if (!packages.Any())
            {
                return;
            }

            var failedExchangedPackageIds = new List<int>();
            var successfulExchangedPackageIds = new List<int>();
            foreach (var (exchangedPackageId, fileName) in packages)
            {
                logger.Info($"Upgrading with package {exchangedPackageId} ({fileName}).");
                if (UpgradePackage(logger, restSqlExecuter, exchangedPackageId, fileName))
                {
                    successfulExchangedPackageIds.Add(exchangedPackageId);
                }
                else
                {
                    failedExchangedPackageIds.Add(exchangedPackageId);
                }
            }

            restSqlExecuter.SetPackageUpgradeStatus((int)PackageUpgradeStatus.Failed, failedExchangedPackageIds,
                (int)PackageUpgradeStatus.Upgraded, successfulExchangedPackageIds);
        }

        /// <summary>
        /// Downloads the package into its own folder under the download folder, unpacks it, installs the
        /// prerequisites it carries, runs its SQL scripts and its MSIs, then updates the collector's build.
        /// </summary>
        private static bool UpgradePackage(Logger logger, RestSqlExecuter restSqlExecuter, int exchangedPackageId, string fileName)
        {
            try
            {
                var packageFolder = Path.GetFullPath(Path.Combine(restSqlExecuter.DownloadFolderPath, exchangedPackageId.ToString()));
                if (Directory.Exists(packageFolder))
                {
                    Directory.Delete(packageFolder, true);
                }
                Directory.CreateDirectory(packageFolder);

                DataMoverUtils.DownalodPackage(exchangedPackageId, packageFolder);
                var packageFile = Directory.GetFiles(packageFolder).FirstOrDefault();
                if (packageFile == null)
                {
                    restSqlExecuter.SaveUpgradePackageLog(exchangedPackageId, (int)UpgradeReturnCode.Failure, $"Package {fileName} could not be downloaded.");
                    return false;
                }

                var contentFolder = Path.Combine(packageFolder, "content");
                ZipFile.ExtractToDirectory(packageFile, contentFolder);

                PrerequisiteHelper.ProcessPrerequisites(logger, contentFolder);

                foreach (var sqlFile in Directory.GetFiles(contentFolder, "*.sql").OrderBy(f => f, StringComparer.OrdinalIgnoreCase))
                {
                    logger.Info($"Running {Path.GetFileName(sqlFile)}.");
                    restSqlExecuter.ExecuteSqlScriptFile(sqlFile);
                }

                var prerequisites = Common.Constants.PrerequisiteInfo.PrerequisiteTypeDict.Keys;
                foreach (var msiFile in Directory.GetFiles(contentFolder, "*.msi").Where(f => !prerequisites.Contains(Path.GetFileName(f))))
                {
                    var exitCode = RunMsi(logger, msiFile);
                    if (exitCode != 0 && exitCode != MsiSuccessRebootRequired)
                    {
                        restSqlExecuter.SaveUpgradePackageLog(exchangedPackageId, (int)UpgradeReturnCode.Failure,
                            $"{Path.GetFileName(msiFile)} failed to install, msiexec exit code {exitCode}.");
                        return false;
                    }
                }

                restSqlExecuter.SaveUpgradePackageLog(exchangedPackageId, (int)UpgradeReturnCode.Success, $"Package {fileName} installed.");
                restSqlExecuter.TryUpdateDCSEnumBuildNum(exchangedPackageId);
                return true;
            }
            catch (Exception ex)
            {
                logger.Error($"Upgrade with package {exchangedPackageId} failed", ex);
                restSqlExecuter.SaveUpgradePackageLog(exchangedPackageId, (int)UpgradeReturnCode.Failure, ex.Message);
                return false;
            }
        }

        /// <summary>Installs one MSI quietly (msiexec /i ... /quiet, its log in TEMP); gives msiexec's exit code.</summary>
        private static int RunMsi(Logger logger, string msiFile)
        {
            var startInfo = new ProcessStartInfo
            {
                FileName = "msiexec.exe",
                Arguments = $@"/i ""{msiFile}"" /quiet /l*v ""{Environment.GetEnvironmentVariable("TEMP")}\{Path.GetFileName(msiFile)}.log""",
                UseShellExecute = false,
                CreateNoWindow = true,
            };
            logger.Info($"{startInfo.FileName} {startInfo.Arguments}");
            using var process = Process.Start(startInfo);
            process.WaitForExit();
            return process.ExitCode;
        }
    }
}
