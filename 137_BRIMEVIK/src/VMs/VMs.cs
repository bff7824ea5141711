/*
 * Declares the Newtonsoft.Json shape of a paged virtual-machine listing. Rootobject wraps a
 * version, paging Metadata, a status Message and an array of Entity records, and each Entity
 * embeds a Discoverymessage built from the same value/_params pattern as the top-level Message.
 * Properties marked JsonIgnore are skipped both when reading and when writing, so they remain null
 * on every deserialized object. Nullable value types let an absent field stay null instead of
 * defaulting to 0 or false.
 */
namespace BRIMEVIK.VMs
{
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
        /// Paging values are int?, so a response that omits them yields null rather than 0, and
        /// arithmetic on them must unwrap them with .Value or ?? first.
        /// </summary>
        public int? grandTotalEntityCount { get; set; }
        public int? totalEntityCount { get; set; }
        public int? entityCount { get; set; }
        public int? pageSize { get; set; }
        public int? pageNumber { get; set; }
        [Newtonsoft.Json.JsonIgnore]
        public object filterCriteria { get; set; }
        [Newtonsoft.Json.JsonIgnore]
        public object orderByCriteria { get; set; }
    }

    public class Message
    {
        [Newtonsoft.Json.JsonIgnore]
        public object details { get; set; }
        /// <summary>
        /// Unlike the ApplicationsBackup and VMsBackups Message classes, detailsParams is ignored
        /// here as well, so it stays null rather than holding an empty Detailsparams.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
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
        /// <summary>
        /// The title map keeps both locale strings, while the details and extra-details maps ignore
        /// theirs, so only the title has readable translations at this level.
        /// </summary>
        public Extradetailsdescriptionmap extraDetailsDescriptionMap { get; set; }
    }

    public class Detailsparams
    {
    }

    public class Extradetailsparams
    {
    }

    /// <summary>
    /// Detailsres drops its value and keeps an empty Params, so after reading, detailsRes tells
    /// only whether it was null or present.
    /// </summary>
    public class Detailsres
    {
        [Newtonsoft.Json.JsonIgnore]
        public object value { get; set; }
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
    /// Represents one listed virtual machine, identified by uuid. It carries owner, hypervisor,
    /// status and group details as strings, alongside sizing numbers and many flags.
    /// </summary>
    public class Entity
    {
        public string uuid { get; set; }
        /// <summary>
        /// Ignored in this type, although BRIMEVIK.VMsBackups.Entity reads hypervisorUuid as a string.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public object hypervisorUuid { get; set; }
        public string ownerUuid { get; set; }
        public string ownerUsername { get; set; }
        public string externalHypervisorId { get; set; }
        public string externalHypervisorName { get; set; }
        public string externalHypervisorType { get; set; }
        public string externalId { get; set; }
        public string vmName { get; set; }
        /// <summary>
        /// Byte counts are long? because they pass int.MaxValue (2,147,483,647) quickly: 4 GiB is
        /// 4,294,967,296 bytes.
        /// </summary>
        public long? memoryCapacityInBytes { get; set; }
        public int? numVCpus { get; set; }
        public int? numCoresPerCpu { get; set; }
        [Newtonsoft.Json.JsonIgnore]
        public object numNetworkAdapters { get; set; }
        public long? diskCapacityInBytes { get; set; }
        [Newtonsoft.Json.JsonIgnore]
        public object suspendedUntil { get; set; }
        public bool? brimevikVm { get; set; }
        public bool? importedBrimevikVm { get; set; }
        /// <summary>
        /// ipAddresses may be null, empty or hold several entries, and the array keeps the JSON
        /// order.
        /// </summary>
        public string[] ipAddresses { get; set; }
        public string status { get; set; }
        public string statusLocalized { get; set; }
        public string compliancyStatus { get; set; }
        public string compliancyStatusLocalized { get; set; }
        public string complianceReason { get; set; }
        public string discoveryStatus { get; set; }
        public string discoveryStatusLocalized { get; set; }
        /// <summary>
        /// discoveryMessage is the entity's only nested message. Unlike the top-level Message, it
        /// keeps details and detailsDescriptionEn as strings.
        /// </summary>
        public Discoverymessage discoveryMessage { get; set; }
        public bool? hasBackups { get; set; }
        public string virtualMachineType { get; set; }
        public string iqn { get; set; }
        [Newtonsoft.Json.JsonIgnore]
        public object defaultContainerUuid { get; set; }
        public string operatingSystem { get; set; }
        public string displayId { get; set; }
        public bool? prePostScriptEnabled { get; set; }
        public bool? useDiskListAsInclude { get; set; }
        public string backupValidationStatus { get; set; }
        public string backupValidationStatusLocalized { get; set; }
        public bool? oldBrimevikVM { get; set; }
        public bool? missing { get; set; }
        /// <summary>
        /// The three vm...DRReady flags are separate bool? values, so each may be null, true or
        /// false on its own.
        /// </summary>
        public bool? vmgoogleDRReady { get; set; }
        public bool? vmazureDRReady { get; set; }
        public bool? vmawsDRReady { get; set; }
        public bool? restoreAllowed { get; set; }
        public string credentialGroupUuid { get; set; }
        public string credentialGroupName { get; set; }
        public string protectionGroupUuid { get; set; }
        public string protectionGroupName { get; set; }
        public string protectionGroupType { get; set; }
        /// <summary>
        /// The FilterNull fields and the backup-validation group fields are all ignored and stay
        /// null. The credential and protection group ids and names above are read as strings.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public object protectionGroupFilterNull { get; set; }
        [Newtonsoft.Json.JsonIgnore]
        public object backupValidationGroupUuid { get; set; }
        [Newtonsoft.Json.JsonIgnore]
        public object backupValidationGroupName { get; set; }
        [Newtonsoft.Json.JsonIgnore]
        public object backupValidationGroupFilterNull { get; set; }
    }

    public class Discoverymessage
    {
        public string details { get; set; }
        public Detailsparams1 detailsParams { get; set; }
        [Newtonsoft.Json.JsonIgnore]
        public object extraDetails { get; set; }
        [Newtonsoft.Json.JsonIgnore]
        public object debug { get; set; }
        public Extradetailsparams1 extraDetailsParams { get; set; }
        /// <summary>
        /// detailsRes here is Detailsres1, whose value string is read, unlike Detailsres, whose
        /// value is ignored.
        /// </summary>
        public Detailsres1 detailsRes { get; set; }
        public Extradetailsres1 extraDetailsRes { get; set; }
        public string type { get; set; }
        public string title { get; set; }
        /// <summary>
        /// titleParams.taskName is a single string. The same name appears again as
        /// titleRes._params.taskName, an array of Taskname value/_params pairs reached through
        /// Titleres1 and Params5.
        /// </summary>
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

    public class Detailsparams1
    {
    }

    public class Extradetailsparams1
    {
    }

    public class Detailsres1
    {
        public string value { get; set; }
        public Params3 _params { get; set; }
    }

    public class Params3
    {
    }

    public class Extradetailsres1
    {
        [Newtonsoft.Json.JsonIgnore]
        public object value { get; set; }
        public Params4 _params { get; set; }
    }

    public class Params4
    {
    }

    public class Titleparams1
    {
        /// <summary>
        /// Titleparams1 here binds only taskName, so other keys in the JSON titleParams object are
        /// dropped.
        /// </summary>
        public string taskName { get; set; }
    }

    public class Titleres1
    {
        public string value { get; set; }
        public Params5 _params { get; set; }
    }

    /// <summary>
    /// The name Params5 is declared in both BRIMEVIK.VMs and BRIMEVIK.Jobs with different members; Jobs.cs
    /// imports this namespace, so an unqualified reference there can be ambiguous.
    /// </summary>
    public class Params5
    {
        public Taskname[] taskName { get; set; }
    }

    /// <summary>
    /// Taskname ends the chain: its Params6 declares no members, so the nesting stops here.
    /// </summary>
    public class Taskname
    {
        public string value { get; set; }
        public Params6 _params { get; set; }
    }

    public class Params6
    {
    }

    public class Titledescriptionmap1
    {
        public string ja_JP { get; set; }
        public string en_US { get; set; }
    }

    public class Detailsdescriptionmap1
    {
        public string ja_JP { get; set; }
        public string en_US { get; set; }
    }

    /// <summary>
    /// Both locale entries are ignored, as in the top-level Extradetailsdescriptionmap.
    /// </summary>
    public class Extradetailsdescriptionmap1
    {
        [Newtonsoft.Json.JsonIgnore]
        public object ja_JP { get; set; }
        [Newtonsoft.Json.JsonIgnore]
        public object en_US { get; set; }
    }

}
