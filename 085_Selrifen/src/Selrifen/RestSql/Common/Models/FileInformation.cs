/*
 * Defines plain data shapes for a file entry, which has a string id and a name, and for a list
 * response that wraps a read-only collection of those entries.
 */
using System.Collections.Generic;

namespace Selrifen.RestSql.Common.Models
{
    public class FileInformation
    {
        public FileInformation(string id, string name)
        {
            Id = id;
            Name = name;
        }

        public string Id { get; init; }
        public string Name { get; init; }
    }

    public class FileListResponse
    {
        public IReadOnlyCollection<FileInformation> Files { get; init; }

        public FileListResponse(IReadOnlyCollection<FileInformation> files)
        {
            // Keeps the caller's collection reference without copying it or checking for null.
            Files = files;
        }
    }
}
