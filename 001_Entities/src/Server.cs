using Common;
using Common.Enums;

namespace Entities
{
    /// <summary>
    /// Core backup server row. Id is nullable because a server not yet stored has no id.
    /// </summary>
    public class Server
    {
        /// <summary>
        /// Corresponds to Server.ServerId
        /// </summary>
        [FieldNameAttribute("server_id")]
        public int? Id { get; set; }

        /// <summary>
        /// Corresponds to Server.FQName
        /// </summary>
        [FieldNameAttribute("serverfqname")]
        public string FqName { get; set; }

        /// <summary>
        /// Corresponds to Server.ProductId
        /// </summary>
        [FieldNameAttribute("product_id")]
        public int ProductId { get; set; }

        /// <summary>
        /// Corresponds to Server.HostNodeId
        /// </summary>
        [FieldNameAttribute("hostnode_id")]
        public int HostNodeId { get; set; }

        /// <summary>
        /// Corresponds to Server.ServerNotes
        /// </summary>
        [FieldNameAttribute("servernotes")]
        public string ServerNotes { get; set; }

        /// <summary>
        /// Corresponds to Server.RemediateUrlTemplate
        /// </summary>
        [FieldNameAttribute("remediateurltemplate")]
        public string RemediateUrlTemplate { get; set; }
    }
}
