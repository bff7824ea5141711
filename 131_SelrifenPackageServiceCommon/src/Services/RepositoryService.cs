/*
 * Adapts the package service's repository interface to the data-access layer. Configuration values
 * come from ConfigParamDAL, packages from the PackageDAL singleton, and users and backup products
 * from their own DAL singletons. Read methods return the DAL value unchanged. The three write
 * methods turn any result other than EDBResult.Success into an InvalidOperationException carrying
 * the status, so a failed write always surfaces as an exception.
 */
using System.Collections.Generic;
using Selrifen.Package.Service.Common.ServicesInterfaces;
using DAL;
using Entities;
using Entities.Group;

namespace Selrifen.Package.Service.Common.Services;

public class RepositoryService : IRepositoryService
{
    public string GetPackagesRepositoryAbsolutePath()
    {
        return ConfigParamDAL.GetRdcPackageRepositoryDir();
    }

    public string GetInstalledSelrifenVersion()
    {
        return ConfigParamDAL.GetDatabaseBuildLabelString();
    }

    public List<string> GetDataCollectionInstalledVersions()
    {
        return PackageDAL.Instance.GetValidVersionsForPackages();
    }

    public string GetCDCDataCollectionInstalledVersion()
    {
        return PackageDAL.Instance.GetCDCSelrifenVersion();
    }

    public void SavePackage(Models.Package package, string auditMessage, string? userSid = null)
    {
        // When userSid is given it is recorded with the audit message; otherwise the package's own
        // owner SID is used.
        var result = PackageDAL.Instance.SaveRdcPackage(
            package.PackageType,
            package.FilePath,
            package.EnumBuild,
            package.Description,
            package.Available,
            package.ProductId,
            auditMessage,
            userSid ?? package.PackageOwnerSid);
        if (result != global::Common.Enums.EDBResult.Success)
        {
            throw new System.InvalidOperationException($"Fail to save RDC package, status {result}");
        }
    }

    public void MarkObsoleteRdcPackageAsDeprecated(Models.Package package, string obsoletionReason, string? userSid = null)
    {
        // The same userSid fallback as in SavePackage applies; the package is identified only by
        // its product id and build.
        var result = PackageDAL.Instance.MarkRdcPackageVersionAsDeprecated(package.ProductId, package.EnumBuild, obsoletionReason, userSid ?? package.PackageOwnerSid);
        if (result != global::Common.Enums.EDBResult.Success)
        {
            throw new System.InvalidOperationException($"Fail to mark RDC package as obsolete, status {result}");
        }
    }

    public void MarkObsoleteRdcPackagesAsDeprecated(int? productId, string enumBuildLessThanOrEqual, string obsoletionReason, string? userSid = null)
    {
        // Unlike the single-package variant, userSid is passed on as given, with no fallback,
        // because no package is supplied.
        var result = PackageDAL.Instance.MarkObsoleteRdcPackagesAsDeprecated(productId, enumBuildLessThanOrEqual, obsoletionReason, userSid);
        if (result != global::Common.Enums.EDBResult.Success)
        {
            throw new System.InvalidOperationException($"Fail to mark RDC package as obsolete, status {result}");
        }
    }

    public bool CheckIfPackageExistsInRepository(Models.Package package)
    {
        // Existence is keyed only on the product id and build string passed to GetRdcPackage.
        var repositoryPackage = PackageDAL.Instance.GetRdcPackage(package.ProductId, package.EnumBuild);
        return repositoryPackage != null;
    }

    public Entities.Package? GetRdcPackageFromPath(string filePath)
    {
        // PackageService passes the _deployable path here, because that is the path its
        // SavePackage stores.
        return PackageDAL.Instance.GetRdcPackageFromPath(filePath);
    }

    public UserEntity? GetSelrifenUserBySid(string userSid)
    {
        return UserDAL.Instance.GetUserBySid(userSid);
    }

    public BackupProduct? GetBackupProductByName(string productName)
    {
        return BackupProductDAL.Instance.GetBackupProductByName(productName);
    }
}
