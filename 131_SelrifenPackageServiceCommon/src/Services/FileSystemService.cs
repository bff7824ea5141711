/*
 * Wraps the file-system operations the package service needs. It keeps one FileSystemWatcher on a
 * single folder and forwards its create, change, delete and rename events to async callbacks
 * supplied by the caller. It also provides a Windows-only lookup of a path's owner SID, top-level
 * file enumeration and creation of a hidden folder. The watcher is held in one property, so
 * InitializeFileSystemWatcher must run before CancelFileSystemWatcher has anything to dispose. A
 * second initialisation replaces the reference held in that property.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Versioning;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Threading.Tasks;
using Selrifen.Package.Service.Common.ServicesInterfaces;
using Common;
using Microsoft.Extensions.Logging;

namespace Selrifen.Package.Service.Common.Services;

public class FileSystemService : IFileSystemService
{
    private readonly global::Common.ILogger _logger;
    /// <summary>
    /// The injected logger is not stored; messages go to a Common logger named after this assembly.
    /// </summary>
    public FileSystemService(ILogger<PackageService> logger)
    {
        _logger = new global::Common.Logger(System.Reflection.Assembly.GetAssembly(typeof(FileSystemService))!.GetName().Name);
    }

    /// <summary>
    /// Null until InitializeFileSystemWatcher sets it, which is why cancelling uses a
    /// null-conditional dispose.
    /// </summary>
    private FileSystemWatcher FsWatcher { get; set; }

    public void InitializeFileSystemWatcher(string directoryPath, string filter, Func<FileSystemEventArgs, Task> onFileCreated, Func<FileSystemEventArgs, Task> onFileChanged, Func<FileSystemEventArgs, Task> onFileDeleted, Func<RenamedEventArgs, Task> onFileRenamed)
    {
        // Only files directly in directoryPath are watched, and only name and size changes raise
        // events, so Changed fires when a matching file's size changes.
        FsWatcher = new FileSystemWatcher
        {
            Filter = filter,
            Path = directoryPath,
            IncludeSubdirectories = false,
            NotifyFilter = NotifyFilters.FileName | NotifyFilters.Size
        };

        // The async callbacks are started and not awaited, so callback exceptions do not reach the
        // watcher; each callback has to catch its own. Mono's polling watcher gives the full path as
        // the event's Name, so the file is taken by its name as the watched folder's.
        FsWatcher.Created += (s, e) => { onFileCreated.Invoke(new FileSystemEventArgs(e.ChangeType, directoryPath, Path.GetFileName(e.Name))); };
        FsWatcher.Changed += (s, e) => { onFileChanged.Invoke(new FileSystemEventArgs(e.ChangeType, directoryPath, Path.GetFileName(e.Name))); };
        FsWatcher.Deleted += (s, e) => { onFileDeleted.Invoke(new FileSystemEventArgs(e.ChangeType, directoryPath, Path.GetFileName(e.Name))); };
        // Rename arguments pass through unchanged, so their paths are not rebuilt from
        // directoryPath as they are for the other three events.
        FsWatcher.Renamed += (s, e) => { onFileRenamed.Invoke(e); };
        FsWatcher.Error += (s, e) => { _logger.Error("Filesystem Watcher error", e.GetException()); };

        // Events start flowing only after every handler above is attached.
        FsWatcher.EnableRaisingEvents = true;
    }

    public void CancelFileSystemWatcher()
    {
        FsWatcher?.Dispose();
    }

    [SupportedOSPlatform("windows")]
    public string? GetFileOwnerSid(string absolutePath)
    {
        var fSecurity = new FileSecurity(absolutePath, AccessControlSections.Access | AccessControlSections.Owner
                                                                                    | AccessControlSections.Group);
        // The owner is translated into a SecurityIdentifier; a null owner yields a null string
        // through the null-conditional call.
        var sid = (SecurityIdentifier)fSecurity.GetOwner(typeof(SecurityIdentifier));

        return sid?.ToString();
    }

    public IEnumerable<string> EnumerateAllFiles(string path, string pattern = "*.zip")
    {
        // Only the given folder is searched, not its subfolders; the default pattern limits
        // results to .zip files.
        return Directory.EnumerateFiles(path, pattern, SearchOption.TopDirectoryOnly);
    }

    public void CreateHiddenFolder(string path)
    {
        var di = Directory.CreateDirectory(path);
        // CreateDirectory also returns an already existing folder, so an existing folder is hidden
        // as well.
        di.Attributes = FileAttributes.Directory | FileAttributes.Hidden;
    }
}
