/*
 * Defines the classes that Newtonsoft.Json fills when a paged list of file-share records is
 * deserialized. Rootobject carries the version, Metadata, Message and an Entity array. Message
 * repeats the nested structure used by the job models, but these classes belong to this namespace
 * alone. Nullable<int> and Nullable<long> are the same types as int? and long?, so absent or null
 * values stay null. Every JsonIgnore member is skipped on both read and write, so it is always
 * null after deserialization.
 */
using System;
using Newtonsoft.Json;



namespace BRIMEVIK.Shares
{
    /// <summary>
    /// entities is null when its key is absent and empty for [], so check it before iterating.
    /// </summary>
    public class Rootobject
    {
        public string version { get; set; }
        public Metadata metadata { get; set; }
        public Message message { get; set; }
        public Entity[] entities { get; set; }
    }

    /// <summary>
    /// The counts are nullable, so a missing count is distinguishable from an actual 0.
    /// </summary>
    public class Metadata
    {
        public Nullable<int>  grandTotalEntityCount { get; set; }
        public Nullable<int> totalEntityCount { get; set; }
        public Nullable<int>  entityCount { get; set; }
        public Nullable<int> pageSize { get; set; }
        public Nullable<int>  pageNumber { get; set; }
        [Newtonsoft.Json.JsonIgnore]
        public Object filterCriteria { get; set; }
        [Newtonsoft.Json.JsonIgnore]
        public Object orderByCriteria { get; set; }
       
    }

    /// <summary>
    /// Only the string fields, the title map and the empty res/params wrappers receive data. The
    /// free-form detail slots are ignored.
    /// </summary>
    public class Message
    {
        [Newtonsoft.Json.JsonIgnore]
        public Object details { get; set; }
        public Detailsparams detailsParams { get; set; }
        [Newtonsoft.Json.JsonIgnore]
        public Object extraDetails { get; set; }
        [Newtonsoft.Json.JsonIgnore]
        public Object debug { get; set; }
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
        public Object detailsDescriptionEn { get; set; }
        public Detailsdescriptionmap detailsDescriptionMap { get; set; }
        [Newtonsoft.Json.JsonIgnore]
        public Object extraDetailsDescriptionEn { get; set; }
        public Extradetailsdescriptionmap extraDetailsDescriptionMap { get; set; }

    }

    /// <summary>
    /// Has no properties, so any JSON object here becomes an empty instance with its keys dropped.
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
        public Object value { get; set; }
        /// <summary>
        /// Binds only to the underscored key _params. A key named params would leave this null.
        /// </summary>
        public Params _params { get; set; }
    }

    public class Params
    {
    }

    public class Extradetailsres
    {
        [Newtonsoft.Json.JsonIgnore]
        public Object value { get; set; }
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
    /// The only localization map that keeps its strings. The detail and extra-detail maps ignore
    /// both languages.
    /// </summary>
    public class Titledescriptionmap
    {
        public string ja_JP { get; set; }
        public string en_US { get; set; }
    }

    public class Detailsdescriptionmap
    {
        [Newtonsoft.Json.JsonIgnore]
        public Object ja_JP { get; set; }
        [Newtonsoft.Json.JsonIgnore]
        public Object en_US { get; set; }
    }

    public class Extradetailsdescriptionmap
    {
        [Newtonsoft.Json.JsonIgnore]
        public Object ja_JP { get; set; }
        [Newtonsoft.Json.JsonIgnore]
        public Object en_US { get; set; }
    }

    /// <summary>
    /// One share record. The owner, discovery, size, domain and exclude-list slots are all ignored,
    /// so this type never exposes them even when the response contains them.
    /// </summary>
    public class Entity
    {
        public string uuid { get; set; }
        [Newtonsoft.Json.JsonIgnore]
        public Object hypervisorUuid { get; set; }
        [Newtonsoft.Json.JsonIgnore]
        public Object ownerUuid { get; set; }
        [Newtonsoft.Json.JsonIgnore]
        public Object ownerUsername { get; set; }
        /// <summary>
        /// Plain strings that are null when their keys are absent. No checks link them to the
        /// hypervisorUuid slot, which is ignored.
        /// </summary>
        public string externalHypervisorId { get; set; }
        public string externalHypervisorName { get; set; }
        public string externalHypervisorType { get; set; }
        public string externalId { get; set; }
        public string shareName { get; set; }
        public string description { get; set; }
        public string fileServerName { get; set; }
        public string objectVersion { get; set; }
       [Newtonsoft.Json.JsonIgnore]
        public Object windowsAdDomainName { get; set; }
        public string status { get; set; }
        public string statusLocalized { get; set; }
        public string compliancyStatus { get; set; }
        public string compliancyStatusLocalized { get; set; }
        [Newtonsoft.Json.JsonIgnore]
        public Object discoveryStatus { get; set; }
        /// <summary>
        /// Only the localized discovery status is kept. Its raw counterpart, discoveryStatus, is
        /// ignored.
        /// </summary>
        public string discoveryStatusLocalized { get; set; }
        /// <summary>
        /// Null when the key is absent and empty for [], so check it before enumerating.
        /// </summary>
        public string[] protocolTypeList { get; set; }
        [Newtonsoft.Json.JsonIgnore]
        public Object discoveryMessage { get; set; }
        public string shareType { get; set; }
        [Newtonsoft.Json.JsonIgnore]
        public Object size { get; set; }
        public string authType { get; set; }
        public string sharePath { get; set; }
        public string complianceReason { get; set; }
        [Newtonsoft.Json.JsonIgnore]
        public Object excludeList { get; set; }
        /// <summary>
        /// Nullable, so a missing or null value stays null rather than reading as 0.
        /// </summary>
        public Nullable<long> archiveAssignedTime { get; set; }
        /// <summary>
        /// Null here means missing or null in the JSON, not false.
        /// </summary>
        public Nullable<bool> fullBackupRequired { get; set; }
        public string protectionGroupName { get; set; }
        public string protectionGroupUuid { get; set; }
        public string protectionGroupType { get; set; }
        [Newtonsoft.Json.JsonIgnore]
        public Object protectionGroupFilterNull { get; set; }
        public Nullable<bool> encrypted { get; set; }
        /// <summary>
        /// These three properties bind to snake_case keys exactly as spelled, underscores included.
        /// </summary>
        public string volume_uuid { get; set; }
        public string svm_name { get; set; }
        public string svm_uuid { get; set; }
    }

    
}
