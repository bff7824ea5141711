/*
 * Extended detail of a backup job: per-task status and duration, a property bag, an internal
 * property bag and a dynamic error message.
 */
using Newtonsoft.Json;

namespace AzureREST.Api.Dto
{
    public class JobDetailsExtendedinfo
    {
        public Taskslist[] tasksList { get; set; }
        public Propertybag propertyBag { get; set; }
        public Internalpropertybag internalPropertyBag { get; set; }
        public string dynamicErrorMessage { get; set; }
    }

    public class Propertybag
    {
        /// <summary>
        /// The service's keys contain spaces, so each one is mapped onto a C# name.
        /// </summary>
        [JsonProperty("VM Name")]
        public string VMName { get; set; }
        [JsonProperty("Backup Size")]
        public string BackupSize { get; set; }
        [JsonProperty("Protected server name")]
        public string ProtectedServerName { get; set; }
    }

    public class Internalpropertybag
    {
        /// <summary>
        /// Flag-like values stay strings here and are not parsed.
        /// </summary>
        public string IsInstantRpJob { get; set; }
        public string EmbeddedClient { get; set; }
        public string EmbeddedTarget { get; set; }
    }

    public class Taskslist
    {
        public string taskId { get; set; }
        public string duration { get; set; }
        public string status { get; set; }
    }
}
