/*
 * Creation and last-change timestamps, read as DateTime values.
 */
using System;

namespace Selrifen.SharePointAPI.ApiObjects.SiteDriverFiles
{
    public class FileSystemInfo
    {
        public DateTime createdDateTime { get; set; }
        public DateTime lastModifiedDateTime { get; set; }
    }
}
