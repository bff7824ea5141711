/*
 * Top-level shape of the drives response that GetSiteDrivers reads.
 */
using System.Collections.Generic;

namespace Selrifen.SharePointAPI.ApiObjects.SiteDriverList
{
    public class SiteDriverListResponse
    {
        public List<Value> value { get; set; }
    }
}
