/*
 * Identifies the last modifier through an Application and a User.
 */
namespace Selrifen.SharePointAPI.ApiObjects.SiteDriverFiles
{
    public class LastModifiedBy
    {
        public Application application { get; set; }
        public User user { get; set; }
    }
}
