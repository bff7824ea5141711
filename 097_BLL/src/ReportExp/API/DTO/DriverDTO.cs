/*
 * Data shapes for SharePoint lookups: LoginDTO holds tenant and client credentials, DriverDTO and
 * ItemDTO carry id, name and web URL, and FolderLinkResponse adds a folder link to the default
 * response.
 */
namespace BLL.ReportExp.API.DTO
{
    public class LoginDTO
    {
        public string tenantId { get; set; }
        public string clientSecret { get; set; }
        public string clientId { get; set; }
    }

    public class DriverDTO
    {
        public string id { get; set; }
        public string name { get; set; }
        public string weburl { get; set; }
    }

    public class ItemDTO
    {
        public string id { get; set; }
        public string name { get; set; }
        public string weburl { get; set; }
    }

    public class FolderLinkResponse : Entities.ResponseDefault
    {
        public string folderLink { get; set; }
    }
}
