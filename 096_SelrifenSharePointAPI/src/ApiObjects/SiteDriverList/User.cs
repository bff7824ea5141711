namespace Selrifen.SharePointAPI.ApiObjects.SiteDriverList
{
    /// <summary>
    /// Only the display name of a user is mapped.
    /// </summary>
    public class User
    {
        public string displayName { get; set; }
    }
}
