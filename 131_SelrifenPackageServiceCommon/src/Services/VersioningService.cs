/*
 * Decides whether a package version string is well formed and whether it matches versions the
 * repository reports as installed. CheckIfVersionIsValid checks only the shape of the string.
 * CheckIfVersionIsCompatible asks the repository, and the BypassPackageVersionChecking setting can
 * turn it off entirely. Full-upgrade packages are matched on three dot-separated parts against one
 * installed version. Other package types are matched on the first three characters after "build "
 * against the whole installed list.
 */
using Selrifen.Package.Service.Common.Extensions;
using Selrifen.Package.Service.Common.ServicesInterfaces;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Linq;
using static Selrifen.Package.Service.Common.Constants;

namespace Selrifen.Package.Service.Common.Services
{
    public class VersioningService : IVersioningService
    {
        private readonly IRepositoryService repositoryService;
        private readonly IConfiguration configuration;
        public VersioningService(IRepositoryService repositoryService, IConfiguration configuration)
        {
            this.repositoryService = repositoryService;
            this.configuration = configuration;
        }

        public bool CheckIfVersionIsCompatible(string packageVersionCode, string packageType)
        {
            // When the bypass is on, the repository is never queried and every version counts as
            // compatible.
            if (configuration.IsPackageVersionCheckingBypassEnabled())
                return true;

            if (packageType == PackageTypes.DATA_COLLECTION_FULL_UPGRADE)
            {
                var dcInstalledVersion = repositoryService.GetCDCDataCollectionInstalledVersion();
                if (!string.IsNullOrWhiteSpace(packageVersionCode) && !string.IsNullOrWhiteSpace(dcInstalledVersion) && packageVersionCode != string.Empty && dcInstalledVersion != string.Empty)
                {
                    string[] installedSplitVersion = dcInstalledVersion.Split('.');
                    string[] packageSplitVersion = packageVersionCode.Split('.');
                    return installedSplitVersion.Length > 2 && packageSplitVersion.Length > 2 && installedSplitVersion[0] == packageSplitVersion[0] && installedSplitVersion[1] == packageSplitVersion[1]
                        && installedSplitVersion[2] == packageSplitVersion[2];
                }
                else
                {
                    return false;
                }
            }

            List<string> dcInstalledVersions = repositoryService.GetDataCollectionInstalledVersions();
            packageVersionCode = packageVersionCode.Contains("build ", StringComparison.OrdinalIgnoreCase) ? packageVersionCode.Substring(packageVersionCode.IndexOf("build ", StringComparison.OrdinalIgnoreCase) + 6) : packageVersionCode;
            if (!string.IsNullOrEmpty(packageVersionCode) && packageVersionCode != string.Empty)
            {
                // Installed versions without "build " are skipped. Each remaining suffix is
                // compared on its first three characters, ignoring case, so "21A" matches an
                // installed "21a7". One match in the list is enough.
                return dcInstalledVersions.Where(x => x.Contains("build ", StringComparison.OrdinalIgnoreCase)).Select(x => { return x.Substring(x.IndexOf("build ", StringComparison.OrdinalIgnoreCase) + 6); }).Any(x => { return packageVersionCode.Substring(0, 3).Equals(x.Substring(0, 3), StringComparison.OrdinalIgnoreCase); });
            }
            else
            {
                return false;
            }
        }

        public bool CheckIfVersionIsValid(string packageVersionCode)
        {
            if (string.IsNullOrWhiteSpace(packageVersionCode) || packageVersionCode == string.Empty)
            {
                return false;
            }

            // Lowercasing lets " BUILD " and " Build " match the marker check below.
            packageVersionCode = packageVersionCode.ToLower();

            //First check if its has the build attribute
            if (packageVersionCode.Contains(" build "))
            {
                var versionArray = packageVersionCode.Split(" build ");
                // A marker that appears twice splits into three or more pieces, and the string is
                // then rejected.
                if (versionArray.Length != 2)
                {
                    return false;
                }

                var mainVersionArray = versionArray[0].Split('.');
                if (mainVersionArray.Length == 4 && int.TryParse(mainVersionArray[0], out _) && int.TryParse(mainVersionArray[1], out _) && int.TryParse(mainVersionArray[2], out _) && int.TryParse(mainVersionArray[3], out _))
                {
                    packageVersionCode = versionArray[1];
                }
                else
                {
                    return false;
                }
            }

            //Check if first character is a digit
            //Check if second character is a digit
            //Check if third character is a alphabet
            return packageVersionCode.Length > 2
                        && char.IsDigit(packageVersionCode[0])
                        && char.IsDigit(packageVersionCode[1])
                        && char.IsLetter(packageVersionCode[2]);
        }
    }
}
