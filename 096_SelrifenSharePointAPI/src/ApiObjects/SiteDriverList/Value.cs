namespace Selrifen.SharePointAPI.ApiObjects.SiteDriverList
{
    /// <summary>
    /// One drive (document library) of a site.
    /// </summary>
    public class Value
    {
        public string id { get; set; }
        public string name { get; set; }
        public string webUrl { get; set; }
        public CreatedBy createdBy { get; set; }
        public LastModifiedBy lastModifiedBy { get; set; }
        public Owner owner { get; set; }
        public Quota quota { get; set; }
    }
}
