using System.Linq;
using System.Net;

namespace Cmdb.RestClient.Models
{
    /// <summary>
    /// Base for the typed response holders. The defaults describe a successful, empty reply.
    /// </summary>
    public abstract class RESTResponse
    {
        /// <summary>
        /// Raw JSON returned from server
        /// </summary>
        public string RawJSON { get; set; } = "";

        /// <summary>
        /// Error on Deserialization
        /// </summary>
        public string ErrorMsg { get; set; } = "";

        /// <summary>
        /// Error code
        /// </summary>
        public int CodeError { get; set; } = 0;

        /// <summary>
        /// HTTP status code
        /// </summary>
        public HttpStatusCode StatusCode { get; set; } = HttpStatusCode.OK;

        /// <summary>
        /// Return true if not http code is OK
        /// </summary>
        public bool IsError
        {
            get
            {
                // Any status other than 200 counts as an error, including other 2xx codes such as
                // 201 or 204.
                return !(StatusCode == HttpStatusCode.OK);
            }
        }
    }
}
