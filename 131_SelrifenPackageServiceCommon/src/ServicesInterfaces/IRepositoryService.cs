/*
 * Declares repository access for users by SID, backup products by name, installed version strings
 * and the package repository path, plus operations that save packages, test whether one exists and
 * mark obsolete ones as deprecated.
 */
using Selrifen.Package.Service.Common.Models;
using Entities;
using System.Collections.Generic;
using Entities.Group;

namespace Selrifen.Package.Service.Common.ServicesInterfaces
{
    public interface IRepositoryService
    {
        UserEntity GetSelrifenUserBySid(string userSid);

        BackupProduct GetBackupProductByName(string productName);

        string GetInstalledSelrifenVersion();

        List<string> GetDataCollectionInstalledVersions();

        string GetCDCDataCollectionInstalledVersion();

        string GetPackagesRepositoryAbsolutePath();

        void MarkObsoleteRdcPackageAsDeprecated(Models.Package package, string obsoletionReason, string userSid = null);

        /// <summary>
        /// Bulk form of deprecation: the product id may be null and the build bound is passed as a
        /// string, with userSid defaulting to null.
        /// </summary>
        void MarkObsoleteRdcPackagesAsDeprecated(int? productId, string enumBuildLessThanOrEqual, string obsoletionReason, string userSid = null);

        void SavePackage(Models.Package package, string historyDescription, string userSid = null);

        bool CheckIfPackageExistsInRepository(Models.Package package);

        Entities.Package GetRdcPackageFromPath(string filePath);
    }
}
