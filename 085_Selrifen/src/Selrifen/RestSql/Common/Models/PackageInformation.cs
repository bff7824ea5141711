/*
 * Defines a package entry identified only by an integer id, and a list response wrapping a
 * read-only collection of such entries.
 */
using System.Collections.Generic;

namespace Selrifen.RestSql.Common.Models
{
    public class PackageInformation
    {
        public PackageInformation(int id)
        {
            Id = id;
        }

        public int Id { get; init; }
    }

    public class PackageListResponse
    {
        public PackageListResponse(IReadOnlyCollection<PackageInformation> packages)
        {
            // Stores the reference exactly as passed, so a null argument stays null.
            Packages = packages;
        }
        public IReadOnlyCollection<PackageInformation> Packages { get; init; }
    }
}
