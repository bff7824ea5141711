/*
 * Last-modifier reference in the drive listing, carrying only a User.
 */
namespace Selrifen.SharePointAPI.ApiObjects.SiteDriverList
{
    public class LastModifiedBy
    {
        public User user { get; set; }
    }
}
