/*
 * Holds an item's hashes and MIME type; SharePointAPI treats a non-empty quickXorHash as marking a
 * file.
 */
namespace Selrifen.SharePointAPI.ApiObjects.SiteDriverFiles
{
    public class File
    {
        public Hashes hashes { get; set; }
        public string mimeType { get; set; }
    }
}
