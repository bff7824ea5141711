/*
 * Plain parameter holders for tenant lookups by UUID and for paged job queries filtered by time
 * range and status.
 */
namespace AcronisCyberCloud.Api.Model
{
    public class TenantRequestParams
    {
        public string UUID { get; set; }        
    }

    public class JobRequestParams
    {
        public int PageSize { get; set; }
        public string StartTime { get; set; }
        public string EndTime { get; set; }
        public string Status { get; set; }
    }
}
