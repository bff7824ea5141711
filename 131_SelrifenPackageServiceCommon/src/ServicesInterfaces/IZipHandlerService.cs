/*
 * Declares zip archive operations addressed by absolute path: reading the metadata content or one
 * named entry as text asynchronously, listing files under an internal subdirectory entry, and
 * building a new archive from such a subdirectory.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Selrifen.Package.Service.Common.ServicesInterfaces
{
    public interface IZipHandlerService
    {
        Task<string> GetZipMetadataContent(string zipAbsolutePath);
        Task<string> GetZipSingleEntryContent(string zipAbsolutePath, string entryName);
        IEnumerable<string> GetZipSubfolderFileList(string zipAbsolutePath, string zipInternalSubdirectoryEntry);

        /// <summary>
        /// Reports success as a bool rather than by return value content.
        /// </summary>
        bool CreateNewZipFile(string originZipAbsolutePath, string zipInternalSubdirectoryEntry,
            string destinationZipAbsolutePath);

        bool CreateNewZipFileInMemory(string originZipAbsolutePath, string zipInternalSubdirectoryEntry,
            string destinationZipAbsolutePath);
    }
}
