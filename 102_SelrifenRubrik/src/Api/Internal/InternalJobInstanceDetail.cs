namespace Selrifen.Rubrik.Api.Internal
{
    using System = global::System;

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class InternalJobInstanceDetail
    {
        /// <summary>
        /// The request identifier for the current operation
        /// </summary>
        [Newtonsoft.Json.JsonProperty("id", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Id { get; set; }

        /// <summary>
        /// Indicates current status of the operation
        /// 
        /// 	Queued - Request has been received but not yet started
        /// 	Running - Request is in progress
        /// 	Success - Request is completed successfully
        /// 	Failure - Request has failed. Some jobs may retry to recover from internal failures
        /// 	Canceling - A Cancel request has been received but not yet started
        /// </summary>
        [Newtonsoft.Json.JsonProperty("status", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Status { get; set; }

        [Newtonsoft.Json.JsonProperty("result", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string Result { get; set; }

        [Newtonsoft.Json.JsonProperty("errorInfo", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ErrorInfo { get; set; }

        /// <summary>
        /// Date when job starts in YYYY-MM-DD format in UTC
        /// </summary>
        [Newtonsoft.Json.JsonProperty("startTime", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string StartTime { get; set; }

        /// <summary>
        /// Date when job ends in YYYY-MM-DD format in UTC
        /// </summary>
        [Newtonsoft.Json.JsonProperty("endTime", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string EndTime { get; set; }

        /// <summary>
        /// The job type, such as OnDemandSnapshot, ExternalDataTransfer, DataExport, etc.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("jobType", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string JobType { get; set; }

        /// <summary>
        /// The node id associated with the job
        /// </summary>
        [Newtonsoft.Json.JsonProperty("nodeId", Required = Newtonsoft.Json.Required.Always)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string NodeId { get; set; }

        /// <summary>
        /// Percentage of the job progress
        /// </summary>
        [Newtonsoft.Json.JsonProperty("jobProgress", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public double? JobProgress { get; set; }

        [Newtonsoft.Json.JsonProperty("isDisabled", Required = Newtonsoft.Json.Required.Always)]
        public bool IsDisabled { get; set; }

        /// <summary>
        /// Flag to indicate job is archived
        /// </summary>
        [Newtonsoft.Json.JsonProperty("archived", Required = Newtonsoft.Json.Required.Always)]
        public bool Archived { get; set; }

        public string ToJson()
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }

        public static InternalJobInstanceDetail FromJson(string data)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<InternalJobInstanceDetail>(data);
        }
    }
}
