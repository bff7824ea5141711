/*
 * Defines the classes that Newtonsoft.Json fills when a paged response of task entries is
 * deserialized. Rootobject holds the version, paging Metadata, a top-level Message and the Entity
 * array. Each Entity carries a Taskexitmessage with its own nested parameter and localization
 * objects. Properties bind by name to the JSON keys, so renaming one leaves it unset without any
 * error. Members marked JsonIgnore are neither read nor written, so they stay null after
 * deserialization and are left out when serializing. A caller deserializes into Rootobject and
 * walks down the graph from there.
 */
using Newtonsoft.Json;

namespace BRIMEVIK.Jobs
{
    /// <summary>
    /// Top of the object graph. entities stays null when its key is absent and is an empty array
    /// for [], so callers must check both cases before indexing.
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
        /// <summary>
        /// The counts are nullable, so an absent or null count stays null instead of reading as 0.
        /// </summary>
        public int? grandTotalEntityCount { get; set; }
        public int? totalEntityCount { get; set; }
        public int? entityCount { get; set; }
        public int? pageSize { get; set; }
        public int? pageNumber { get; set; }
        /// <summary>
        /// filterCriteria is bound as a plain string here, so a JSON object or array in this slot
        /// makes deserialization throw.
        /// </summary>
        public string filterCriteria { get; set; }
        [Newtonsoft.Json.JsonIgnore]
        public object orderByCriteria { get; set; }
    }

    /// <summary>
    /// The top-level message. Only its string fields, the title map and the res/params wrappers
    /// receive data, because every free-form detail slot is ignored.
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
    /// Has no properties, so any JSON object here becomes an empty instance. Its keys are skipped
    /// because unknown members are ignored by default, and the property is non-null only when its
    /// key was present.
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
        /// _params binds to a key spelled with the leading underscore (case aside). A key written
        /// as params would not reach it, and the property would stay null.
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
    /// Only this map keeps its ja_JP and en_US strings. The detail and extra-detail maps below
    /// ignore both of their members, so their instances always come back empty.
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
    /// One element of entities. childJobs, abortedBy and instanceIP are ignored, so they are null
    /// even when the response fills them.
    /// </summary>
    public class Entity
    {
        public string uuid { get; set; }
        public Taskexitmessage taskExitMessage { get; set; }
        [Newtonsoft.Json.JsonIgnore]
        public object[] childJobs { get; set; }
        [Newtonsoft.Json.JsonIgnore]
        public object abortedBy { get; set; }
        public string taskName { get; set; }
        public bool? backupManagedTask { get; set; }
        public bool? restoreManagedTask { get; set; }
        public string type { get; set; }
        public string typeLoc { get; set; }
        public string status { get; set; }
        public string statusLocalized { get; set; }
        /// <summary>
        /// A non-nullable float, so a missing key leaves 0. Unlike the nullable fields around it, a
        /// JSON null here throws during deserialization under default settings.
        /// </summary>
        public float completitionPct { get; set; }
        /// <summary>
        /// The three times are nullable independently of one another, so check HasValue on each
        /// before using it.
        /// </summary>
        public long? createdTime { get; set; }
        public long? startTime { get; set; }
        public long? finishTime { get; set; }
        [Newtonsoft.Json.JsonIgnore]
        public object instanceIP { get; set; }
        public bool? hidden { get; set; }
    }

    /// <summary>
    /// Per-entity exit message. Unlike Message, its details, debug and detailsDescriptionEn are
    /// typed strings here, so they do get filled.
    /// </summary>
    public class Taskexitmessage
    {
        public string details { get; set; }
        public Detailsparams1 detailsParams { get; set; }
        [Newtonsoft.Json.JsonIgnore]
        public object extraDetails { get; set; }
        public string debug { get; set; }
        public Extradetailsparams1 extraDetailsParams { get; set; }
        public Detailsres1 detailsRes { get; set; }
        public Extradetailsres1 extraDetailsRes { get; set; }
        public string type { get; set; }
        public string title { get; set; }
        public Titleparams1 titleParams { get; set; }
        public Titleres1 titleRes { get; set; }
        public string titleDescriptionEn { get; set; }
        public Titledescriptionmap1 titleDescriptionMap { get; set; }
        public string detailsDescriptionEn { get; set; }
        public Detailsdescriptionmap1 detailsDescriptionMap { get; set; }
        [Newtonsoft.Json.JsonIgnore]
        public object extraDetailsDescriptionEn { get; set; }
        public Extradetailsdescriptionmap1 extraDetailsDescriptionMap { get; set; }
    }

    /// <summary>
    /// Named substitution values as plain strings. Each key here has an array of the same name in
    /// Params3.
    /// </summary>
    public class Detailsparams1
    {
        public string destinationTarget { get; set; }
        public string sourceExceptionMessage { get; set; }
        public string source { get; set; }
        public string vmName { get; set; }
        public string reason { get; set; }
        public string detail { get; set; }
        public string status { get; set; }
    }

    public class Extradetailsparams1
    {
    }

    public class Detailsres1
    {
        public string value { get; set; }
        public Params3 _params { get; set; }
    }

    /// <summary>
    /// Each array is null when its key is absent and empty for [], so check each one separately.
    /// </summary>
    public class Params3
    {
        public Destinationtarget[] destinationTarget { get; set; }
        public Sourceexceptionmessage[] sourceExceptionMessage { get; set; }
        public Source[] source { get; set; }
        public Vmname[] vmName { get; set; }
        public Reason[] reason { get; set; }
        public Detail[] detail { get; set; }
        public Status[] status { get; set; }
    }

    /// <summary>
    /// One element of destinationTarget: a value string plus an empty Params4 wrapper.
    /// </summary>
    public class Destinationtarget
    {
        public string value { get; set; }
        public Params4 _params { get; set; }
    }

    public class Params4
    {
    }
}
