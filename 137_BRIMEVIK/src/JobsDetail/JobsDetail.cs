/*
 * Defines the classes that Newtonsoft.Json fills for a response describing entries together with
 * their sub-entries. Rootobject wraps Metadata, Message and an Entity array. Each Entity adds an
 * Entitymap of labelled string arrays and a Subjob array, and each of these carries a slimmer
 * Taskexitmessage. The class names repeat those in BRIMEVIK.Jobs, but these types live in their
 * own namespace, so the two sets are not interchangeable. JsonIgnore members are skipped in both
 * directions and stay null. JobReportResponse sits outside this graph and simply holds a list of
 * strings.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace BRIMEVIK.JobsDetail
{
    /// <summary>
    /// entities is null when its key is missing, so check it before iterating.
    /// </summary>
    public class Rootobject
    {
        public string version { get; set; }
        public Metadata metadata { get; set; }
        public Message message { get; set; }
        public Entity[] entities { get; set; }
    }

    public class Metadata
    {
        public int? grandTotalEntityCount { get; set; }
        public int? totalEntityCount { get; set; }
        public int? entityCount { get; set; }
        public int? pageSize { get; set; }
        public int? pageNumber { get; set; }
        /// <summary>
        /// Unlike the Jobs model, filterCriteria is ignored here, so a value of any JSON type in
        /// this slot cannot break deserialization.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public object filterCriteria { get; set; }
        [Newtonsoft.Json.JsonIgnore]
        public object orderByCriteria { get; set; }
    }

    /// <summary>
    /// Same shape as the Message in the Jobs model. After deserialization, only the string fields
    /// and the title map carry data.
    /// </summary>
    public class Message
    {
        [Newtonsoft.Json.JsonIgnore]
        public object details { get; set; }
        public Detailsparams detailsParams { get; set; }
        [Newtonsoft.Json.JsonIgnore]
        public object extraDetails { get; set; }
        [Newtonsoft.Json.JsonIgnore]
        public object debug { get; set; }
        public Extradetailsparams extraDetailsParams { get; set; }
        public Detailsres detailsRes { get; set; }
        public Extradetailsres extraDetailsRes { get; set; }
        public string type { get; set; }
        public string title { get; set; }
        public Titleparams titleParams { get; set; }
        public Titleres titleRes { get; set; }
        public string titleDescriptionEn { get; set; }
        public Titledescriptionmap titleDescriptionMap { get; set; }
        [Newtonsoft.Json.JsonIgnore]
        public object detailsDescriptionEn { get; set; }
        public Detailsdescriptionmap detailsDescriptionMap { get; set; }
        [Newtonsoft.Json.JsonIgnore]
        public object extraDetailsDescriptionEn { get; set; }
        public Extradetailsdescriptionmap extraDetailsDescriptionMap { get; set; }
    }

    /// <summary>
    /// Has no properties, so any JSON object here yields an empty instance, and its keys are
    /// dropped.
    /// </summary>
    public class Detailsparams
    {
    }

    public class Extradetailsparams
    {
    }

    public class Detailsres
    {
        [Newtonsoft.Json.JsonIgnore]
        public object value { get; set; }
        /// <summary>
        /// Binds only to a key spelled _params. A key without the underscore leaves this null.
        /// </summary>
        public Params _params { get; set; }
    }

    public class Params
    {
    }

    public class Extradetailsres
    {
        [Newtonsoft.Json.JsonIgnore]
        public object value { get; set; }
        public Params1 _params { get; set; }
    }

    public class Params1
    {
    }

    public class Titleparams
    {
    }

    public class Titleres
    {
        public string value { get; set; }
        public Params2 _params { get; set; }
    }

    public class Params2
    {
    }

    /// <summary>
    /// The only map here whose ja_JP and en_US strings are read. The two maps below ignore both
    /// keys.
    /// </summary>
    public class Titledescriptionmap
    {
        public string ja_JP { get; set; }
        public string en_US { get; set; }
    }

    public class Detailsdescriptionmap
    {
        [Newtonsoft.Json.JsonIgnore]
        public object ja_JP { get; set; }
        [Newtonsoft.Json.JsonIgnore]
        public object en_US { get; set; }
    }

    public class Extradetailsdescriptionmap
    {
        [Newtonsoft.Json.JsonIgnore]
        public object ja_JP { get; set; }
        [Newtonsoft.Json.JsonIgnore]
        public object en_US { get; set; }
    }

    /// <summary>
    /// One entry with its sub-entries. childJobs is a single ignored object here rather than an
    /// array, so its shape in the JSON never causes a type mismatch.
    /// </summary>
    public class Entity
    {
        public string uuid { get; set; }
        public Taskexitmessage taskExitMessage { get; set; }
        [Newtonsoft.Json.JsonIgnore]
        public object childJobs { get; set; }
        [Newtonsoft.Json.JsonIgnore]
        public object abortedBy { get; set; }
        /// <summary>
        /// taskDetails is kept as one string, and its content is not parsed any further.
        /// </summary>
        public string taskDetails { get; set; }
        public Entitymap entityMap { get; set; }
        [Newtonsoft.Json.JsonIgnore]
        public object parentUuid { get; set; }
        /// <summary>
        /// Nullable flags: null means the key was missing or null, and callers must not treat that
        /// as false.
        /// </summary>
        public bool? inScheduledBackup { get; set; }
        public bool? childJob { get; set; }
        public string taskName { get; set; }
        public bool? backupManagedTask { get; set; }
        public bool? restoreManagedTask { get; set; }
        public string type { get; set; }
        public string typeLoc { get; set; }
        public string status { get; set; }
        public string statusLocalized { get; set; }
        /// <summary>
        /// A non-nullable float: a missing key gives 0, while a JSON null throws under default
        /// settings.
        /// </summary>
        public float completitionPct { get; set; }
        public long? createdTime { get; set; }
        public long? startTime { get; set; }
        public long? finishTime { get; set; }
        [Newtonsoft.Json.JsonIgnore]
        public object instanceIP { get; set; }
        public bool? hidden { get; set; }
        /// <summary>
        /// subJobs is null when its key is absent. Each Subjob reuses the Taskexitmessage type from
        /// this namespace.
        /// </summary>
        public Subjob[] subJobs { get; set; }
    }

    /// <summary>
    /// A slimmer exit message than the one in Jobs. titleDescriptionMap and titleRes are typed
    /// object, so Newtonsoft stores the raw token there (a JObject for an object, a primitive for a
    /// scalar), and callers must cast it.
    /// </summary>
    public class Taskexitmessage
    {
        public string title { get; set; }
        public object titleDescriptionMap { get; set; }
        public object titleRes { get; set; }
        public string titleDescriptionEn { get; set; }
        public string detailsDescriptionEn { get; set; }
        public Detailsparams1 detailsParams { get; set; }
    }

    /// <summary>
    /// Only source is kept. Any other parameter keys are dropped.
    /// </summary>
    public class Detailsparams1
    {
        public string source { get; set; }
    }

    /// <summary>
    /// These keys contain spaces and a question mark, so each property needs a JsonProperty with
    /// the exact key text. Every value is a string array, which is null when its key is absent.
    /// </summary>
    public class Entitymap
    {
        /// <summary>
        /// Target has no attribute, so it binds case-insensitively to a key named Target.
        /// </summary>
        public string[] Target { get; set; }

        [Newtonsoft.Json.JsonProperty("Backup UUID")]
        public string[] BackupUUID { get; set; }

        [Newtonsoft.Json.JsonProperty("Original application")]
        public string[] Originalapplication { get; set; }

        [Newtonsoft.Json.JsonProperty("Original virtual machine")]
        public string[] Originalvirtualmachine { get; set; }

        [Newtonsoft.Json.JsonProperty("Original source")]
        public string[] Originalsource { get; set; }

        [Newtonsoft.Json.JsonProperty("Copy type")]
        public string[] Copytype { get; set; }

        /// <summary>
        /// The attribute text includes the trailing question mark. Without it, this array would
        /// never be filled.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("Restore point?")]
        public string[] Restorepoint { get; set; }
    }

    /// <summary>
    /// One sub-step of an Entity. progressCounters is ignored, and completitionPct follows the same
    /// float rules as on Entity.
    /// </summary>
    public class Subjob
    {
        public Taskexitmessage taskExitMessage { get; set; }
        [Newtonsoft.Json.JsonIgnore]
        public object progressCounters { get; set; }
        public string uuid { get; set; }
        public string name { get; set; }
        public string status { get; set; }
        public string statusLocalized { get; set; }
        public float completitionPct { get; set; }
        public long? createdTime { get; set; }
        public long? startTime { get; set; }
        public long? finishTime { get; set; }
        public bool? isBackupTask { get; set; }
        public bool? isRestoreTask { get; set; }
    }

    /// <summary>
    /// Not reachable from Rootobject. It is a bare list of strings that binds to a key named
    /// Entities, case aside.
    /// </summary>
    public class JobReportResponse
    {
        public List<string> Entities { get; set; }
    }
 
}
