/*
 * A mutable record for one package: its type code, build, file location, description,
 * availability, product, owner SID, deprecation threshold and file list.
 */
using System.Collections.Generic;

namespace Selrifen.Package.Service.Common.Models
{
    public record Package
    {
        public string PackageType { get; set; }
        public string EnumBuild { get; set; }
        public string FilePath { get; set; }
        public string Description { get; set; }
        public bool Available { get; set; }
        public int? ProductId { get; set; }
        public string PackageOwnerSid { get; set; }
        public string DeprecatesLessOrEqualThan { get; set; }
        public List<string> FileList { get; set; }
    }
}
