namespace Selrifen.Rubrik.Api.Internal {
    using System = global::System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class RecommissionNodeStatus
    {
        /// <summary>
        /// The status of the job. SUCCEEDED - The process completed without any errors.
        /// FAILED - All the commands in the process failed, and the reverse process
        /// did not complete successfully. At least one command in the process succeeded.
        /// PENDING - The process is waiting in the queue to get scheduled. RUNNING
        /// - The process has been picked up by the queue and the subtasks are being
        /// scheduled. TIMEDOUT - The process exceeded the configured timeout. If the
        /// timeout value was set to 0, the system wide default timeout is applied.
        /// CANCELLING - The process is in the process of being cancelled. CANCELED
        /// - The process is cancelled.
        /// </summary>
        [Newtonsoft.Json.JsonPropertyAttribute("status", Required=Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings=true)]
        public string Status { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("startServices", Required=Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings=true)]
        public string StartServices { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("cassandraSetup", Required=Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings=true)]
        public string CassandraSetup { get; set; }
        
        [Newtonsoft.Json.JsonPropertyAttribute("message", Required=Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings=true)]
        public string Message { get; set; }
        
        
        public string ToJson() {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }

        public static RecommissionNodeStatus FromJson(string data) {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<RecommissionNodeStatus>(data);
        }
    }
}
