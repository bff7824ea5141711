/*
 * Holds the quickXorHash string that SharePointAPI checks to separate files from folders.
 */
namespace Selrifen.SharePointAPI.ApiObjects.SiteDriverFiles
{
    public class Hashes
    {
        public string quickXorHash { get; set; }
    }
}
