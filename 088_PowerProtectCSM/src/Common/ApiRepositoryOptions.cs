/*
 * Settings for the API repository: client credentials, host name and page size.
 */
namespace PowerProtectCSM.Common
{
    public class ApiRepositoryOptions
    {
        public string ClientId { get; set; }
        public string ClientSecret { get; set; }
        public string ApiHostName { get; set; }
        public int PageSize { get; set; }
    }
}
