using System;

namespace Selrifen.SharePointAPI.ApiObjects.SiteDriverFiles
{
    /// <summary>
    /// One file or folder of a children listing; file is null for folders.
    /// </summary>
    public class Value
    {
        public string id { get; set; }
        public string name { get; set; }
        public string webUrl { get; set; }
        public DateTime lastModifiedDateTime { get; set; }
        public CreatedBy createdBy { get; set; }
        public LastModifiedBy lastModifiedBy { get; set; }
        public File file { get; set; }
        public FileSystemInfo fileSystemInfo { get; set; }
        public Shared shared { get; set; }
    }
}
