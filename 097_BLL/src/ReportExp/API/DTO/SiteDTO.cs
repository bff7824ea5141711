/*
 * One SharePoint site as returned to the caller: id, display name and web URL.
 */
using System.Web;

namespace BLL.ReportExp.API.DTO
{
    public class SiteDTO
    {
        public string id { get; set; }

        public string name { get; set; }

        public string weburl { get; set; }
    }
}
