namespace Selrifen.SharePointAPI.ApiObjects.SiteDriverList
{
    /// <summary>
    /// Only the display name of an owning group is mapped.
    /// </summary>
    public class Group
    {
        public string displayName { get; set; }
    }
}
