/*
 * Turns .zip package files in the configured repository folder into repository records and
 * deployable copies. Every file goes through the same chain: its owner SID must belong to a known
 * user, and its embedded XML metadata must be valid and carry a valid version. Its type must then
 * be one of six codes, its content files must have the extensions that type expects, and its
 * version must be compatible with an installed server. Accepted packages get a repacked zip of
 * their content subfolder under a sibling _deployable folder before being saved; rejected ones are
 * either saved as unavailable or only logged. PreProcessAllValidPackageFiles handles files present
 * at start, and InitializePackageWatcher routes later file events to the handlers, which log their
 * exceptions rather than rethrow them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Selrifen.Package.Service.Common.Models;
using Selrifen.Package.Service.Common.ServicesInterfaces;
using Microsoft.Extensions.Logging;

namespace Selrifen.Package.Service.Common.Services;

public class PackageService : IPackageService
{
    private readonly global::Common.ILogger _logger;
    private readonly IFileSystemService _fileSystemService;
    private readonly IZipHandlerService _zipHandlerService;
    private readonly IXmlParserService _xmlParserService;
    private readonly IVersioningService _versioningService;
    private readonly IRepositoryService _repositoryService;
    /// <summary>
    /// Holds the highest "deprecates up to" version per product id found during the startup scan,
    /// with key 0 for packages without a product id. It is only added to or overwritten and never
    /// cleared, so entries survive repeated scans.
    /// </summary>
    private readonly IDictionary<int, DeprecatedVersion> _deprecatedVersions;

    public PackageService(ILogger<PackageService> logger,
        IFileSystemService fileSystemService,
        IZipHandlerService zipHandlerService,
        IXmlParserService xmlParserService,
        IVersioningService versioningService,
        IRepositoryService repositoryService)
    {
        _logger = new global::Common.Logger(System.Reflection.Assembly.GetAssembly(typeof(PackageService))!.GetName().Name);
        _fileSystemService = fileSystemService;
        _zipHandlerService = zipHandlerService;
        _xmlParserService = xmlParserService;
        _versioningService = versioningService;
        _repositoryService = repositoryService;
        _deprecatedVersions = new Dictionary<int, DeprecatedVersion>();
    }

    public async Task PreProcessAllValidPackageFiles()
    {
        // The grouping key is the first three characters of EnumBuild plus ProductId, so each
        // EnumBuild needs at least three characters or Substring throws. The groups only set the
        // processing order; each package is still judged on its own.
        var groupedPackagesByType =
            (await EnumerateValidPackageFiles()).GroupBy(x => new { VersionPrefix = x.EnumBuild.Substring(0, 3), x.ProductId });

        // No try/catch surrounds this loop, so an exception from a repository write stops the
        // remaining packages and propagates to the caller.
        foreach (var group in groupedPackagesByType)
        {
            // In the loop below: Packages are added or marked as unavailable (not compatible).
            // If there is a previous version of the package in the DB, changes are tracked in history for audit purposes.

            // Ensure that the metadata of adding packages is checked before check their compatibility
            foreach (var package in group.ToList())
            {
                if (CheckIfPackageTypeIsValid(package))
                {
                    if (CheckIfPackageContentFilesAreValid(package))
                    {
                        if (_versioningService.CheckIfVersionIsCompatible(package.EnumBuild, package.PackageType))
                        {
                            // Only this branch uses the private SavePackage, which builds the
                            // deployable zip. The rejected branches below call the repository
                            // directly, so their records keep the original file path and no zip is
                            // made.
                            SavePackage(package, "Package file added");
                            _logger.Info($"Package: {Path.GetFileName(package.FilePath)}, version: {package.EnumBuild} file is added successfully");
                        }
                        else
                        {
                            var message = $"Package version {package.EnumBuild} not compatible any installed Data Collection Server";
                            _repositoryService.SavePackage(package with { Available = false }, message);
                            _logger.Warn($"Package: {Path.GetFileName(package.FilePath)}, version: {package.EnumBuild} file is not compatible with any installed Data Collection Server");
                        }
                    }
                    else
                    {
                        var message = $"Package version {package.EnumBuild} not compatible because content files types do not match the expected";
                        _repositoryService.SavePackage(package with { Available = false }, message);
                        _logger.Warn($"Package: {Path.GetFileName(package.FilePath)}, version: {package.EnumBuild} file is not compatible because content files types do not match the expected");
                    }
                }
                else
                {
                    // A package with an unknown type is only logged and never stored, so it leaves
                    // no repository record.
                    var error = "Package " + Path.GetFileName(package.FilePath) + " has unrecognized type: " + package.PackageType;
                    _logger.Error(error);
                }
            }
        }
    }

    public void InitializePackageWatcher()
    {
        // One delegate serves both Created and Changed, so new and rewritten files get identical
        // validation. Each delegate just awaits its handler, whose own try/catch keeps exceptions
        // inside.
        var combined = new Func<FileSystemEventArgs, Task>(async args => await OnPackageFileCreatedOrChanged(args));
        var deleted = new Func<FileSystemEventArgs, Task>(async args => await OnPackageFileDeleted(args));
        var renamed = new Func<RenamedEventArgs, Task>(async args => await OnPackageFileRenamed(args));

        var directoryPath = _repositoryService.GetPackagesRepositoryAbsolutePath();
        // This matches the default pattern of EnumerateAllFiles, so the startup scan and the
        // watcher consider the same files.
        var dcsUpdatingFilter = "*.zip";
        _fileSystemService.InitializeFileSystemWatcher(directoryPath, dcsUpdatingFilter, combined, combined, deleted, renamed);
    }

    public void CancelPackageWatcher()
    {
        _fileSystemService.CancelFileSystemWatcher();
    }

    public async Task OnPackageFileDeleted(FileSystemEventArgs eventArgs)
    {
        try
        {
            // The deleted zip is gone, so its deployable copy is found by mapping the path into
            // the _deployable subfolder. The repository is then searched by that same path,
            // because SavePackage stores the _deployable path. A non-fully-qualified path maps to
            // null, and File.Exists returns false for null.
            var destinationFilePathDll = GetDeployablePackageDestinationPath(eventArgs.FullPath);

            // Remove the deployable package file
            if (File.Exists(destinationFilePathDll))
            {
                File.Delete(destinationFilePathDll);
            }

            // If the package is known by the repository, mark it as deprecated
            var package = _repositoryService.GetRdcPackageFromPath(destinationFilePathDll);
            if (package != null)
            {
                // The deleted file can no longer be queried, so the owner SID is read from its
                // containing folder and recorded with the deprecation.
                var ownerSid = _fileSystemService.GetFileOwnerSid(Path.GetDirectoryName(eventArgs.FullPath)!);
                var packageData = new Models.Package { ProductId = package.ProductId, EnumBuild = package.EnumBuild, PackageOwnerSid = ownerSid };
                _repositoryService.MarkObsoleteRdcPackageAsDeprecated(packageData, "Package file deleted from directory");
            }

            // Nothing above awaits, so this completed task is the method's only await.
            await Task.CompletedTask;
        }
        catch (Exception ex)
        {
            _logger.Error("Exception thrown on OnPackageFileDeleted event", ex);
        }
    }

    public async Task OnPackageFileCreatedOrChanged(FileSystemEventArgs eventArgs)
    {
        try
        {
            // A freshly created file may still be held by its writer, so OpenWaitAsync retries
            // every 2 seconds. A false result means the file never became readable, and that
            // failure was already logged there.
            var fileIsReady = await OpenWaitAsync(eventArgs.FullPath, TimeSpan.FromSeconds(2));
            if (!fileIsReady) return;
            
            var package = await GetPackageDefinitionIfValidMetadata(eventArgs.FullPath);
            if (package != null)
            {
                if (CheckIfPackageTypeIsValid(package))
                {
                    if (CheckIfPackageContentFilesAreValid(package))
                    {
                        if (_versioningService.CheckIfVersionIsCompatible(package.EnumBuild, package.PackageType))
                        {
                            // A creation time under 60 seconds ago counts as new. For example, a
                            // file created 10 s ago gives "Package file added", while one created
                            // 5 minutes ago and since rewritten gives "Package file updated".
                            var fileCreationTime = File.GetCreationTime(eventArgs.FullPath);
                            var timeDifference = DateTime.Now - fileCreationTime;
                            var historyDescription = timeDifference.TotalSeconds < 60 ? "Package file added" : "Package file updated";

                            SavePackage(package, historyDescription, package.PackageOwnerSid);
                            // The new package's deprecation threshold is applied at once here,
                            // whereas the startup scan first gathers thresholds and then applies
                            // the highest one per product.
                            MarkOlderVersionsAsObsoleteIfNeeded(package);
                            _logger.Info($"Package: {Path.GetFileName(eventArgs.FullPath)}, version: {package.EnumBuild} is succssfully added/updated");
                        }
                        else
                        {
                            var message = $"Package: {Path.GetFileName(eventArgs.FullPath)}, version: {package.EnumBuild} not compatible to any Data Collection Server";
                            // Here rejected packages go through the private SavePackage, which
                            // skips the zip but still records the _deployable path as FilePath.
                            SavePackage(package with { Available = false }, message, package.PackageOwnerSid);
                            _logger.Warn(message);
                        }
                    }
                    else
                    {
                        var message = $"Package: {Path.GetFileName(eventArgs.FullPath)}, version: {package.EnumBuild} not compatible because content files types do not match the expected";
                        SavePackage(package with { Available = false }, message, package.PackageOwnerSid);
                        _logger.Warn(message);
                    }
                }
                else
                {
                    var error = "Package: " + Path.GetFileName(eventArgs.FullPath) + " has unrecognized type: " + package.PackageType;
                    _logger.Error(error);
                }
            }
            else
            {
                // GetPackageDefinitionIfValidMetadata has already logged the specific reason for
                // the null.
                var error = "Package " + Path.GetFileName(eventArgs.FullPath) + " was not added due to previous validation error.";
                _logger.Error(error);
            }
        }
        catch (Exception ex)
        {
            _logger.Error("Exception thrown on OnPackageFileChanged event", ex);
        }
    }

    public async Task OnPackageFileRenamed(RenamedEventArgs eventArgs)
    {
        try
        {
            // The deployable copy under the old name is deleted before the new file is examined,
            // whatever that file turns out to be.
            var oldDestinationFilePath1 = GetDeployablePackageDestinationPath(eventArgs.OldFullPath);

            // Remove the old file because the new name
            if (File.Exists(oldDestinationFilePath1))
            {
                File.Delete(oldDestinationFilePath1);
            }

            var package = await GetPackageDefinitionIfValidMetadata(eventArgs.FullPath);
            if (package != null)
            {
                // On rename only version compatibility is checked; the type and content-file
                // checks of the create handler are not run.
                if (_versioningService.CheckIfVersionIsCompatible(package.EnumBuild, package.PackageType))
                {
                    SavePackage(package, "Package file renamed");
                }
                else
                {
                    var message = "Package version " + package.EnumBuild + " not compatible to any Data Collection Server";
                    // An incompatible renamed package is marked deprecated by product id and build
                    // rather than saved as unavailable.
                    _repositoryService.MarkObsoleteRdcPackageAsDeprecated(package, message);
                    _logger.Info(message);
                }
            }
            else
            {
                var error = "Package " + Path.GetFileName(eventArgs.FullPath) + " was not added due to previous validation error.";
                _logger.Error(error);
            }
        }
        catch (Exception ex)
        {
            _logger.Error("Exception thrown on OnPackageFileRenamed event", ex);
        }
    }

    public bool ValidatePreRequisites(out string message)
    {
        var path = _repositoryService.GetPackagesRepositoryAbsolutePath();
        // A relative path fails before any disk check. On success the message is an empty string,
        // not null.
        if (!Path.IsPathFullyQualified(path))
        {
            message = "Packages path is invalid";
            return false;
        }

        if (!Directory.Exists(path))
        {
            message = "Pacakge Path does not exist";
            return false;
        }

        message = string.Empty;
        return true;
    }

    private bool CheckIfPackageTypeIsValid(Models.Package package)
    {
        // Codes are matched case-sensitively: "PU" is accepted while "pu" is rejected.
        if (package == null || string.IsNullOrEmpty(package.PackageType)) return false;

        switch (package.PackageType)
        {
            case "DCFU":
            case "PU":
            case "DCU":
            case "SQLM":
            case "SQRM":
            case "SQSM":
                return true;
        }

        return false;
    }

    private bool CheckIfPackageContentFilesAreValid(Models.Package package)
    {
        // Extensions are compared without regard to case. DCFU needs at least one .msi among its
        // files, while every other type requires each file to match. Because All is true on an
        // empty list, a PU package with an empty FileList passes, whereas an empty DCFU list fails
        // because Any is false.
        switch (package.PackageType)
        {
            case "DCFU":
                if (package.FileList == null)
                    return false;
               
               return package.FileList.Any(x => Path.GetExtension(x).Equals(".msi", StringComparison.OrdinalIgnoreCase));
            
            case "PU":
                if (package.FileList == null)
                    return false;
                
                return package.FileList.All(x => Path.GetExtension(x).Equals(".mbox", StringComparison.OrdinalIgnoreCase) ||
                                                 Path.GetExtension(x).Equals(".box",   StringComparison.OrdinalIgnoreCase));
            
            case "DCU":
                if (package.FileList == null)
                    return false;
                
                return package.FileList.All(x => Path.GetExtension(x).Equals(".exe", StringComparison.OrdinalIgnoreCase) ||
                                                 Path.GetExtension(x).Equals(".dll", StringComparison.OrdinalIgnoreCase));
            
            case "SQLM":
            case "SQRM":
            case "SQSM":
                if (package.FileList == null)
                    return false;
                
                return package.FileList.All(x => Path.GetExtension(x).Equals(".sql", StringComparison.OrdinalIgnoreCase));
        }


        // Unknown types also fail here, although every caller has already rejected them by type.
        return false;
    }
    
    private async Task<IList<Models.Package>> EnumerateValidPackageFiles()
    {
        var packagesWithValidMetadata = new List<Models.Package>();

        var packagePath     = _repositoryService.GetPackagesRepositoryAbsolutePath();
        var deployableDir = GetDeployablePackageDestinationDir();
        // The hidden _deployable folder is created before scanning so that later SavePackage calls
        // have somewhere to write. A relative repository path skips creation.
        if (Path.IsPathFullyQualified(deployableDir) && !Directory.Exists(deployableDir))
        {
            _fileSystemService.CreateHiddenFolder(deployableDir);
        }

        var files = _fileSystemService.EnumerateAllFiles(packagePath);
        foreach (var packageFile in files)
        {
            var package = await GetPackageDefinitionIfValidMetadata(packageFile);
            // Files whose product id and build already exist in the repository are skipped, so
            // known packages are not added again when this method runs again.
            if (package != null && !_repositoryService.CheckIfPackageExistsInRepository(package))
                packagesWithValidMetadata.Add(package);
        }
        
        // Thresholds are gathered only after every file is read, so the highest one per product
        // wins regardless of enumeration order.
        foreach (var package in packagesWithValidMetadata)
        {
            AddDeprecatedVersionIfNeeded(package);
        }

        foreach (var (productId, deprecatedVersion) in _deprecatedVersions)
        {
            if (deprecatedVersion != null)
            {
                // Key 0 stands for packages with no product id.
                int? targetProductId = productId == 0 ? null : productId;
                // Each stored threshold deprecates older repository records for its product. The
                // same cut is then applied to this scan's list, where a null ProductId equals a
                // null targetProductId. For example, threshold "2.1" removes builds "2.0" and
                // "2.1" but keeps "2.2", and the declaring package itself stays only if its build
                // sorts above the threshold.
                _repositoryService.MarkObsoleteRdcPackagesAsDeprecated(targetProductId, deprecatedVersion.VersionLessThanOrEqual, deprecatedVersion.DeprecationReason, deprecatedVersion.UserSid);
                // Here there is a problem: The packages will be deprecated in DB but still appear as valid
                // packages here, so we are removing manually from the list.
                packagesWithValidMetadata.RemoveAll(x => x.ProductId == targetProductId  
                                                         && x.EnumBuild.CompareTo(deprecatedVersion.VersionLessThanOrEqual) <= 0);
            }
        }

        return packagesWithValidMetadata;
    }

    

    private void AddDeprecatedVersionIfNeeded(Models.Package package)
    {
        if (!string.IsNullOrEmpty(package.DeprecatesLessOrEqualThan))
        {
            // A null product id maps to key 0, so all such packages share one entry.
            var productId = package.ProductId.HasValue ? package.ProductId.Value : 0;
            if (_deprecatedVersions.ContainsKey(productId))
            {
                // Comparing the versions strings with CompareTo here can lead to wrong results when
                // version segments have different digits-length. Ex: 1.0.01.1.0 and 1.0.1.10.2, but this is
                // a very rare scenario. Also, the constraint is check again by version service when trying
                // to deploy the package.
                if (_deprecatedVersions[productId].VersionLessThanOrEqual.CompareTo(package.DeprecatesLessOrEqualThan) < 0)
                {
                    // The entry is replaced only by a higher threshold. An existing "1.2" and a
                    // new "1.5" give CompareTo below 0, so "1.5" is stored together with this
                    // package's build and owner SID.
                    _deprecatedVersions[productId] = new DeprecatedVersion
                                                     {
                                                         VersionLessThanOrEqual = package.DeprecatesLessOrEqualThan,
                                                         DeprecationReason = "Version deprecated by package " + package.EnumBuild,
                                                         UserSid = package.PackageOwnerSid
                                                     };
                }
            }
            else
            {
                _deprecatedVersions.Add(productId, new DeprecatedVersion
                {
                    VersionLessThanOrEqual = package.DeprecatesLessOrEqualThan, 
                    DeprecationReason = "Version deprecated by package " + package.EnumBuild,
                    UserSid = package.PackageOwnerSid
                });
            }
        }
    }

    private void MarkOlderVersionsAsObsoleteIfNeeded(Models.Package package)
    {
        if (!string.IsNullOrEmpty(package.DeprecatesLessOrEqualThan))
        {
            // ProductId is passed as is, so a package without a product id uses the same null that
            // the startup scan passes for key 0.
            _repositoryService.MarkObsoleteRdcPackagesAsDeprecated(package.ProductId, package.DeprecatesLessOrEqualThan, "Version deprecated by package " + package.EnumBuild, package.PackageOwnerSid);
        }
    }

    private static string NormalizeProductName(string productName)
    {
        // For example, " N/A " and "  " become null and " Foo " becomes "Foo". Null means the
        // package is not tied to a backup product.
        var normalized = productName?.Trim();
        return string.IsNullOrEmpty(normalized) || string.Equals(normalized, "n/a", StringComparison.OrdinalIgnoreCase)
            ? null
            : normalized;
    }

    private async Task<Models.Package> GetPackageDefinitionIfValidMetadata(string packageFilePath)
    {
        // Ownership is checked before the zip is opened: the owner SID must be non-empty and
        // belong to a user the repository knows.
        var fileOnwerSid = _fileSystemService.GetFileOwnerSid(packageFilePath);
        var isOwnerValid = !string.IsNullOrEmpty(fileOnwerSid) && _repositoryService.GetSelrifenUserBySid(fileOnwerSid!) != null;
        if (!isOwnerValid)
        {
            _logger.Error("Fail to read package metadata for " + Path.GetFileName(packageFilePath) + ": The package file owner is not a known user");
            return null;
        }

        // A null or empty result means no readable metadata. It logs the same text as invalid XML
        // that comes without an error message.
        var zipFile = await _zipHandlerService.GetZipMetadataContent(packageFilePath);
        if (!string.IsNullOrEmpty(zipFile))
        {
            if (_xmlParserService.IsMetadataValid(zipFile, out var errorMessage))
            {
                var metadada = _xmlParserService.GetMetadataInformation(zipFile);
                if (metadada != null && _versioningService.CheckIfVersionIsValid(metadada.PackageVersion))
                {
                    // The listing of the content subfolder becomes FileList, which
                    // CheckIfPackageContentFilesAreValid judges later. An empty or null listing
                    // adds nothing to the description.
                    var content = _zipHandlerService.GetZipSubfolderFileList(packageFilePath, "content");
                    var contentFilesInfo = string.Empty;
                    if (content != null && content.Count() > 0)
                    {
                        // Add the file list of temp folder for matadata purposes only.
                        contentFilesInfo = " File list: " + string.Join(", ", content);
                    }

                    var metadadaProductName = NormalizeProductName(metadada.ProductName);
                    if (metadadaProductName != null)
                    {
                        // A named product must exist in the repository. If it does not, the error
                        // is logged and control falls through to the final return of null.
                        var backupProduct = _repositoryService.GetBackupProductByName(metadadaProductName);
                        if (backupProduct != null)
                        {
                            var description = $"Package {metadada.PackageVersion} of type {metadada.PackageType} for {metadadaProductName} backup product.{contentFilesInfo}";
                            return new Models.Package { FilePath = packageFilePath, Description = description, EnumBuild = metadada.PackageVersion, Available = true, PackageType = metadada.PackageType, FileList = content?.ToList(), ProductId = backupProduct.ProductId, DeprecatesLessOrEqualThan = metadada.DeprecatesLessOrEqualThan, PackageOwnerSid = fileOnwerSid };
                        }

                        _logger.Error("Unable to find product with name " + metadadaProductName + " while parsing metadata for package " + Path.GetFileName(packageFilePath));
                    }
                    else
                    {
                        var description = $"Package {metadada.PackageVersion} of type {metadada.PackageType}.{contentFilesInfo}";
                        // With no product name, ProductId is left unset.
                        return new Models.Package { FilePath = packageFilePath, Description = description, EnumBuild = metadada.PackageVersion, Available = true, PackageType = metadada.PackageType, FileList = content?.ToList(), DeprecatesLessOrEqualThan = metadada.DeprecatesLessOrEqualThan, PackageOwnerSid = fileOnwerSid };
                    }
                }
                else
                {
                    _logger.Error("Fail to read package metadata for " + Path.GetFileName(packageFilePath) + ": The version number is invalid");
                }
            }
            else if(!string.IsNullOrEmpty(errorMessage))
            {
                _logger.Error("Fail to read package metadata for " + Path.GetFileName(packageFilePath) + ": " + errorMessage);
            }
            else
            {
                _logger.Error("Fail to read package metadata for " + Path.GetFileName(packageFilePath) + ": Invalid XML content");
            }
        }
        else
        {
            _logger.Error("Fail to read package metadata for " + Path.GetFileName(packageFilePath) + ": Invalid XML content");
        }

        // Every failure branch above logs and ends here, so callers only need to test for null.
        return null;
    }

    /// <summary>
    /// This method reassigns the FilePath of the package it is given. Callers that log afterwards
    /// see the _deployable path, whose file name matches the source.
    /// </summary>
    private void SavePackage(Models.Package package, string historyDescription, string? userSid = null)
    {
        var sourceFile = package.FilePath;
        // The destination is the sibling _deployable path of the source, or null when the source
        // path is not fully qualified.
        var destinationFilePath = GetDeployablePackageDestinationPath(sourceFile);

        if (package.Available)
        {
            if (!string.IsNullOrEmpty(destinationFilePath))
            {
                // The deployable zip is built from the package's content subfolder. The record is
                // saved, with FilePath switched to the new zip, only when building succeeds;
                // otherwise nothing is stored.
                if (_zipHandlerService.CreateNewZipFile(sourceFile, "content", destinationFilePath))
                {
                    package.FilePath = destinationFilePath;
                    _repositoryService.SavePackage(package, historyDescription, userSid);
                }
                else
                {
                    // FilePath still holds the source path here, because it is reassigned only on
                    // success.
                    _logger.Error("Failed to build deployable zip package file for " + package.FilePath);
                }
            }
            else
            {
                _logger.Error("Failed to build deployable packages path for " + package.FilePath);
            }
        }
        else
        {
            package.FilePath = destinationFilePath;
            // Unavailable packages are stored without a deployable zip, yet FilePath has just been
            // set to the _deployable path, which may be null.
            _repositoryService.SavePackage(package, historyDescription, userSid);
        }
    }

    private string GetDeployablePackageDestinationDir()
    {
        // This builds from the repository setting, whereas GetDeployablePackageDestinationPath
        // builds from a file's own parent folder. For files directly in the repository folder,
        // both give the same folder.
        return Path.Combine(_repositoryService.GetPackagesRepositoryAbsolutePath(), "_deployable");
    }

    private string GetDeployablePackageDestinationPath(string originalPackagePath)
    {
        // For example, C:\pkgs\a.zip maps to C:\pkgs\_deployable\a.zip, while a relative path
        // returns null.
        if (Path.IsPathFullyQualified(originalPackagePath))
        {
            var fileName = Path.GetFileName(originalPackagePath);
            var parentDir = Path.GetDirectoryName(originalPackagePath); // = RDC-Package directory
            if (parentDir == null) return null;
            var deployableRoot = Path.Combine(parentDir, "_deployable"); // concat to create a new subdir
            return Path.Combine(deployableRoot, fileName);
        }

        return null;
    }

    private async Task<bool> OpenWaitAsync(string path, TimeSpan interval, int maxAttempts = 20, CancellationToken cancellationToken = default)
    {
        // With the create handler's 2-second interval and the default limit, the method waits at
        // most 20 times, about 40 s, before giving up.
        var attempts = 0;
        while (true)
        {
            try
            {
                // The limit is thrown inside the try, so it reaches the general catch below, which
                // logs it and returns false.
                if (attempts >= maxAttempts) throw new Exception("Max attempts reached while reading the package file " + path);
                
                // The stream is opened only to test access and is disposed at once.
                using var _ = File.OpenRead(path);
                return true;
            }
            catch (IOException ex) when (ex.HResult == -2147024864)
            {
                // Only an IOException with this HResult is retried; any other failure returns
                // false immediately. A cancelled token makes Task.Delay throw from inside this
                // catch, so that exception leaves the method.
                await Task.Delay(interval, cancellationToken);
                attempts++;
            }
            catch (Exception ex)
            {
                _logger.Error("Fail to open package file at " + path, ex);
                return false;
            }
        }
    }
}
