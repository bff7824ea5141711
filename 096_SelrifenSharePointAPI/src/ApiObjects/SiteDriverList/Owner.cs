/*
 * Owner in the drive listing, carrying only a Group reference.
 */
namespace Selrifen.SharePointAPI.ApiObjects.SiteDriverList
{
    public class Owner
    {
        public Group group { get; set; }
    }
}
