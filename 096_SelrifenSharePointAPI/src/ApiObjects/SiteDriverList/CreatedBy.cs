/*
 * Creator reference in the drive listing, carrying only a User.
 */
namespace Selrifen.SharePointAPI.ApiObjects.SiteDriverList
{
    public class CreatedBy
    {
        public User user { get; set; }
    }
}
