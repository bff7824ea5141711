/*
 * Top-level shape of the site listing, whose pages GetSiteList merges.
 */
using System.Collections.Generic;

namespace Selrifen.SharePointAPI.ApiObjects.SiteList
{
    public class SiteListResponse
    {
        public List<Value> value { get; set; }
    }
}
