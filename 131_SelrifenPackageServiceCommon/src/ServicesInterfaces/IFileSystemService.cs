/*
 * File system operations for the package service: listing files, with zip as the default pattern;
 * reading a file owner's SID; creating hidden folders; and starting or cancelling a watcher that
 * calls async handlers on create, change, delete and rename events.
 */
using Selrifen.Package.Service.Common.Models;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;

namespace Selrifen.Package.Service.Common.ServicesInterfaces
{
    public interface IFileSystemService
    {
        void CancelFileSystemWatcher();
        IEnumerable<string> EnumerateAllFiles(string path, string pattern = "*.zip");
        string GetFileOwnerSid(string absolutePath);
        void InitializeFileSystemWatcher(string directoryPath, string filter, Func<FileSystemEventArgs, Task> onFileCreated, Func<FileSystemEventArgs, Task> onFileChanged, Func<FileSystemEventArgs, Task> onFileDeleted, Func<RenamedEventArgs, Task> onFileRenamed);
        void CreateHiddenFolder(string path);
    }
}
