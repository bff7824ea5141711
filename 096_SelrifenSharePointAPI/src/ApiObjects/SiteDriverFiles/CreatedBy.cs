/*
 * Identifies a creator through an Application and a User.
 */
namespace Selrifen.SharePointAPI.ApiObjects.SiteDriverFiles
{
    public class CreatedBy
    {
        public Application application { get; set; }
        public User user { get; set; }
    }
}
