/*
 * Holds only a sharing scope, kept as a plain string.
 */
namespace Selrifen.SharePointAPI.ApiObjects.SiteDriverFiles
{
    public class Shared
    {
        public string scope { get; set; }
    }
}
