/*
 * Settings for the API repository: the API key, capture mode, paging and chunk sizes, call limits
 * and which regions to collect from.
 */
using Selrifen.Capture;

namespace CohesityHelios.Common
{
    public class ApiRepositoryOptions
    {
        public string ApiKey { get; set; }
        public Capture Capture { get; set; }
        public int MaxRegionsPerCall { get; set; }
        public bool UsePagination { get; set; }
        public int PageLimit { get; set; }
        public int BackupChunkSize { get; set; }
        public int MaxApiLimit { get; set; }
        public bool UseRegion { get; set; }
        public bool CollectInAllRegions { get; set; }
        public string RegionsToCollect { get; set; }
    }
}
