/*
 * Names an application by its id and display name.
 */
namespace Selrifen.SharePointAPI.ApiObjects.SiteDriverFiles
{
    public class Application
    {
        public string id { get; set; }
        public string displayName { get; set; }
    }
}
