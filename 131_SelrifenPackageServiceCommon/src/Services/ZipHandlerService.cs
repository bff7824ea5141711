/*
 * Reads from package zip archives and repackages them. A single entry, such as metadata.xml, is
 * found by file name anywhere in the archive and read as text. The two Create methods copy every
 * non-empty file under one internal folder into a new archive with the folder paths removed. One
 * method goes through temporary files and the other through a memory buffer. Both catch any
 * exception, log it through a logger named after this assembly, and return false.
 */
using Selrifen.Package.Service.Common.ServicesInterfaces;
using Common;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;

namespace Selrifen.Package.Service.Common.Services
{
    public class ZipHandlerService : IZipHandlerService
    {
        private readonly global::Common.ILogger _logger;
        public ZipHandlerService(ILogger<PackageService> logger)
        {
            // Errors are logged through a Common Logger named after this assembly.
            _logger = new Logger(Assembly.GetAssembly(typeof(ZipHandlerService)).GetName().Name);
        }

        public async Task<string> GetZipMetadataContent(string zipAbsolutePath)
        {
            // Returns null when the archive has no entry named metadata.xml.
            return await GetZipSingleEntryContent(zipAbsolutePath, "metadata.xml");
        }

        public async Task<string> GetZipSingleEntryContent(string zipAbsolutePath, string entryName)
        {
            using (ZipArchive archive = ZipFile.OpenRead(zipAbsolutePath))
            {
                // Matches on Name, the last path segment, ignoring case, so a matching entry in
                // any folder counts. When several entries match, the first in archive order is
                // used.
                var entry = archive.Entries.Where(x => x.Name.Equals(entryName, StringComparison.OrdinalIgnoreCase)).FirstOrDefault();
                if (entry != null)
                {
                    using (Stream entryStream = entry.Open())
                    using (StreamReader reader = new StreamReader(entryStream))
                        return await reader.ReadToEndAsync();
                }
                return null;
            }
        }

        public IEnumerable<string> GetZipSubfolderFileList(string zipAbsolutePath, string zipInternalSubdirectoryEntry)
        {
            // Keeps entries under "<folder>/" with nonzero length, which drops folder entries. For
            // example, folder "content" keeps "content/a/b.sql" and yields "b.sql".
            using (ZipArchive archive = ZipFile.OpenRead(zipAbsolutePath))
                return archive.Entries.Where(x => x.FullName.StartsWith(zipInternalSubdirectoryEntry + "/", StringComparison.OrdinalIgnoreCase) && x.Length > 0)
                                      .Select(x => Path.GetFileName(x.FullName));
        }

        /// <summary>
        /// Also returns true when no entry matches; in that case nothing is written and any
        /// existing destination file stays as it was.
        /// </summary>
        public bool CreateNewZipFile(string originZipAbsolutePath, string originZipInternalSubdirectoryEntry, string destinationZipAbsolutePath)
        {
            try
            {
                var temporaryZipFilesFolder = Path.GetTempPath();
                using (var originalArchive = ZipFile.OpenRead(originZipAbsolutePath))
                {
                    var entriesToCopy = originalArchive.Entries.Where(x => x.FullName.StartsWith(originZipInternalSubdirectoryEntry + "/", StringComparison.OrdinalIgnoreCase) && x.Length > 0)
                                                               .ToList();
                    if (entriesToCopy != null && entriesToCopy.Count > 0)
                    {
                        // The old destination is removed only once there is something to copy.
                        if (File.Exists(destinationZipAbsolutePath))
                            File.Delete(destinationZipAbsolutePath);

                        using (var stream = File.Open(destinationZipAbsolutePath, FileMode.Create))
                        using (var newArchive = new ZipArchive(stream, ZipArchiveMode.Create, true))
                        {
                            foreach (var entry in entriesToCopy)
                            {
                                // Subfolder paths are dropped, so each new entry sits at the
                                // archive root under its file name alone.
                                var targetFilename = Path.GetFileName(entry.FullName);
                                // A random name gives each extraction a new path in the temp
                                // folder, because ExtractToFile without overwrite throws when the
                                // file already exists.
                                var tempPath = Path.Combine(temporaryZipFilesFolder, Path.GetRandomFileName());
                                try
                                {
                                    entry.ExtractToFile(tempPath);
                                    newArchive.CreateEntryFromFile(tempPath, targetFilename);
                                }
                                finally
                                {
                                    // Runs even when adding the entry fails, so no temporary file
                                    // is left behind.
                                    File.Delete(tempPath);
                                }
                            }

                        }
                    }
                }
                return true;
            }
            catch (Exception e)
            {
                _logger.Error("Error while creating zip file", e);
                return false;
            }
        }

        /// <summary>
        /// Produces the same archive as CreateNewZipFile, but entries are copied stream to stream
        /// into a MemoryStream. The whole new archive is held in memory before it is written to
        /// disk.
        /// </summary>
        public bool CreateNewZipFileInMemory(string originZipAbsolutePath, string zipInternalSubdirectoryEntry, string destinationZipAbsolutePath)
        {
            try
            {
                using (var originalArchive = ZipFile.OpenRead(originZipAbsolutePath))
                {
                    var entriesToCopy = originalArchive.Entries.Where(x => x.FullName.StartsWith(zipInternalSubdirectoryEntry + "/", StringComparison.OrdinalIgnoreCase) && x.Length > 0)
                                                               .ToList();
                    if (entriesToCopy != null && entriesToCopy.Count > 0)
                    {
                        using (var newZipFileMemoryStream = new MemoryStream())
                        {
                            // leaveOpen is true, so disposing the archive writes its central
                            // directory while the memory stream stays usable for the copy below.
                            using (ZipArchive newArchive = new ZipArchive(newZipFileMemoryStream, ZipArchiveMode.Create, true))
                            {
                                foreach (var entry in entriesToCopy)
                                {
                                    using (var originalEntryStream = entry.Open())
                                    using (var newEntryStream = newArchive.CreateEntry(Path.GetFileName(entry.FullName)).Open())
                                        originalEntryStream.CopyTo(newEntryStream);
                                }
                            }

                            // The destination is replaced only after the new archive is complete
                            // in memory.
                            if (File.Exists(destinationZipAbsolutePath))
                                File.Delete(destinationZipAbsolutePath);

                            using (FileStream streamTest = new FileStream(destinationZipAbsolutePath, FileMode.Create))
                            {
                                // Writing left the position at the end, so without this rewind
                                // CopyTo would write an empty file.
                                newZipFileMemoryStream.Seek(0, SeekOrigin.Begin);
                                newZipFileMemoryStream.CopyTo(streamTest);
                                streamTest.Close();
                            }
                        }
                    }
                }
                return true;
            }
            catch (Exception e)
            {
                _logger.Error("Error while creating zip file", e);
                return false;
            }
        }
    }
}
