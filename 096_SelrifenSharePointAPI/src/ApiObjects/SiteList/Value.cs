namespace Selrifen.SharePointAPI.ApiObjects.SiteList
{
    /// <summary>
    /// One site of the getAllSites listing.
    /// </summary>
    public class Value
    {
        public string id { get; set; }
        public string displayName { get; set; }
        public string webUrl { get; set; }
        public bool isPersonalSite { get; set; }
    }
}
