using System.CodeDom.Compiler;
using System.Runtime.Serialization;

namespace AppServer.DataContracts
{
    /// <summary>
    /// Outcome of a dashboard export token check; UserName and Sid are only filled on success,
    /// ErrorMessage on failure.
    /// </summary>
    [DataContract]
    public class DashboardExportTokenValidationResult
    {
        /// <summary>
        /// Validation Result
        /// </summary>
        [DataMember]
        public bool Success { get; set; }   

        /// <summary>
        /// Username associated with the token
        /// </summary>
        [DataMember]
        public string UserName { get; set; }

        /// <summary>
        /// SID associated with the token
        /// </summary>
        [DataMember]
        public string Sid { get; set; }

        /// <summary>
        /// Error Message
        /// </summary>
        [DataMember]
        public string ErrorMessage { get; set; }
    }
}
