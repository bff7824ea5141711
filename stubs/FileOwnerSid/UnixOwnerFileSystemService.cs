// Stand-in for the Windows file owner the package service reads (FileSystemService.GetFileOwnerSid, through
// FileSecurity.GetOwner, which Mono throws PlatformNotSupportedException for on Unix): the owner of a file is
// its Unix owner, named by the SID Windows gives Unix users, S-1-22-1-<uid>. Everything else is the part's
// own FileSystemService.
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Microsoft.Extensions.Logging;
using Mono.Unix;
using Selrifen.Package.Service.Common.Services;
using Selrifen.Package.Service.Common.ServicesInterfaces;

namespace FileOwnerSid
{
    public class UnixOwnerFileSystemService : IFileSystemService
    {
        private readonly FileSystemService _fileSystemService;

        public UnixOwnerFileSystemService(ILogger<PackageService> logger)
        {
            _fileSystemService = new FileSystemService(logger);
        }

        public static string SidOfUnixUser(long uid) => "S-1-22-1-" + uid;

        public string GetFileOwnerSid(string absolutePath) =>
            SidOfUnixUser(UnixFileSystemInfo.GetFileSystemEntry(absolutePath).OwnerUserId);

        public void CancelFileSystemWatcher() => _fileSystemService.CancelFileSystemWatcher();

        public IEnumerable<string> EnumerateAllFiles(string path, string pattern = "*.zip") => _fileSystemService.EnumerateAllFiles(path, pattern);

        public void InitializeFileSystemWatcher(string directoryPath, string filter, Func<FileSystemEventArgs, Task> onFileCreated, Func<FileSystemEventArgs, Task> onFileChanged, Func<FileSystemEventArgs, Task> onFileDeleted, Func<RenamedEventArgs, Task> onFileRenamed) =>
            _fileSystemService.InitializeFileSystemWatcher(directoryPath, filter, onFileCreated, onFileChanged, onFileDeleted, onFileRenamed);

        public void CreateHiddenFolder(string path) => _fileSystemService.CreateHiddenFolder(path);
    }
}
