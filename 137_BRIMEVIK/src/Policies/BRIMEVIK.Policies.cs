/*
 * Maps a paged JSON listing of protection policies onto Json.NET classes, using the same
 * Rootobject, Metadata and Message envelope as the application listing. Each Entity carries
 * retention and RPO/RTO numbers, target-selection flags, and per-kind counts of protected,
 * compliant and uncompliant items. Taskexitmessage models a richer message. Its titleParams and
 * detailsParams hold flat strings, and the matching titleRes and detailsRes nodes hold, under the
 * JSON key params, arrays of value nodes whose own _params can nest several levels deep.
 * JsonIgnore properties stay null after any read.
 */
using Newtonsoft.Json;

namespace BRIMEVIK.Policies
{
    // Rootobject: ルート
    public class Rootobject
    {
        public string version { get; set; }
        public Metadata metadata { get; set; }
        public Message message { get; set; }
        public Entity[] entities { get; set; }
        public Rootobject() { }
    }

    // Metadata: メタ
    public class Metadata
    {
        public int? grandTotalEntityCount { get; set; }
        public int? totalEntityCount { get; set; }
        public int? entityCount { get; set; }
        public int? pageSize { get; set; }
        public int? pageNumber { get; set; }

        /// <summary>
        /// Unlike the application listing's Metadata, filterCriteria is bound here as a string. A
        /// JSON string is kept, but a JSON object under this key makes the read fail.
        /// </summary>
        public string filterCriteria { get; set; }
        [JsonIgnore] public object orderByCriteria { get; set; }

        public Metadata() { }
    }

    // Message: トップレベル message
    public class Message
    {
        [JsonIgnore] public object details { get; set; }
        public Detailsparams detailsParams { get; set; }

        [JsonIgnore] public object extraDetails { get; set; }
        [JsonIgnore] public object debug { get; set; }
        public Extradetailsparams extraDetailsParams { get; set; }

        public Detailsres detailsRes { get; set; }
        public Extradetailsres extraDetailsRes { get; set; }

        public string type { get; set; }
        public string title { get; set; }

        public Titleparams titleParams { get; set; }
        public Titleres titleRes { get; set; }

        public string titleDescriptionEn { get; set; }
        public Titledescriptionmap titleDescriptionMap { get; set; }

        [JsonIgnore] public object detailsDescriptionEn { get; set; }
        public Detailsdescriptionmap detailsDescriptionMap { get; set; }

        [JsonIgnore] public object extraDetailsDescriptionEn { get; set; }
        public Extradetailsdescriptionmap extraDetailsDescriptionMap { get; set; }

        public Message() { }
    }

    // Detailsparams: detailsParams: { }
    public class Detailsparams
    {
        /// <summary>
        /// A memberless class, so any keys under detailsParams in this envelope are discarded; only
        /// Taskexitmessage binds detail arguments.
        /// </summary>
        public Detailsparams() { }
    }

    // Extradetailsparams: extraDetailsParams: { }
    public class Extradetailsparams
    {
        public Extradetailsparams() { }
    }

    // Detailsres: detailsRes
    public class Detailsres
    {
        [JsonIgnore] public object value { get; set; }
        public Params _params { get; set; }
        public Detailsres() { }
    }

    // Params: params (detailsRes._params)
    public class Params
    {
        public Params() { }
    }

    // Extradetailsres: extraDetailsRes
    public class Extradetailsres
    {
        [JsonIgnore] public object value { get; set; }
        public Params1 _params { get; set; }
        public Extradetailsres() { }
    }

    // Params1: params (extraDetailsRes._params)
    public class Params1
    {
        public Params1() { }
    }

    // Titleparams: titleParams
    public class Titleparams
    {
        public Titleparams() { }
    }

    // Titleres: titleRes
    public class Titleres
    {
        /// <summary>
        /// The title text binds as a string, while _params is the memberless Params2, so title
        /// arguments are lost in this envelope.
        /// </summary>
        public string value { get; set; }
        public Params2 _params { get; set; }
        public Titleres() { }
    }

    // Params2: params (titleRes._params)
    public class Params2
    {
        public Params2() { }
    }

    // Titledescriptionmap: titleDescriptionMap
    public class Titledescriptionmap
    {
        public string ja_JP { get; set; }
        public string en_US { get; set; }
        public Titledescriptionmap() { }
    }

    // Detailsdescriptionmap: detailsDescriptionMap
    public class Detailsdescriptionmap
    {
        [JsonIgnore] public object ja_JP { get; set; }
        [JsonIgnore] public object en_US { get; set; }
        public Detailsdescriptionmap() { }
    }

    // Extradetailsdescriptionmap: extraDetailsDescriptionMap
    public class Extradetailsdescriptionmap
    {
        [JsonIgnore] public object ja_JP { get; set; }
        [JsonIgnore] public object en_US { get; set; }
        public Extradetailsdescriptionmap() { }
    }

    // Entity: entities[]
    public class Entity
    {
        public string uuid { get; set; }
        public string name { get; set; }
        public string description { get; set; }

        /// <summary>
        /// rpo, rto and the three retention values are long?, so durations larger than Int32 allows
        /// still bind, and an absent key leaves null rather than 0.
        /// </summary>
        public long? rpo { get; set; }
        public long? rto { get; set; }

        public bool? keepSecondaryCopy { get; set; }
        /// <summary>
        /// bool? flags: null means not reported, so compare with == true rather than relying on a
        /// default of false.
        /// </summary>
        public bool? defaultPolicy { get; set; }

        /// <summary>
        /// The protected-VM list, the default-policy backupables and the primary and secondary
        /// target lists are all JsonIgnore. A policy read here never carries its targets, only the
        /// automatic-selection flags.
        /// </summary>
        [JsonIgnore] public object defaultPolicyBackupables { get; set; }
        [JsonIgnore] public object protVMUuidList { get; set; }

        public bool? readOnly { get; set; }
        public string compliancyStatus { get; set; }

        /// <summary>
        /// Nothing in these classes ties the totals to the compliant and uncompliant counts below,
        /// so any cross-check between them is left to the caller.
        /// </summary>
        public int? vmsCount { get; set; }
        public int? appsCount { get; set; }
        public int? sharesCount { get; set; }
        public int? vgsCount { get; set; }

        public bool? automaticPrimaryTargetSelection { get; set; }
        public bool? automaticSecondaryTargetSelection { get; set; }

        [JsonIgnore] public object primaryTargets { get; set; }
        [JsonIgnore] public object secondaryTargets { get; set; }

        public bool? clusterSnapshotSettings { get; set; }
        /// <summary>
        /// Unlike its neighbours this is a non-nullable double, so an absent key yields 0.0. A JSON
        /// null under this key fails deserialization, since Json.NET cannot put null into a value
        /// type.
        /// </summary>
        public double fullBackupThreshold { get; set; }

        [JsonIgnore] public object policyLabel { get; set; }
        [JsonIgnore] public object policyLabelEx { get; set; }

        public string backupTargetType { get; set; }
        public bool? xiProtectionPolicy { get; set; }

        public int? compliantVmsCount { get; set; }
        public int? compliantAppsCount { get; set; }
        public int? compliantSharesCount { get; set; }
        public int? compliantVgsCount { get; set; }

        public int? uncompliantVmsCount { get; set; }
        public int? uncompliantAppsCount { get; set; }
        public int? uncompliantSharesCount { get; set; }
        public int? uncompliantVgsCount { get; set; }

        /// <summary>
        /// All three retention values stay null when omitted, so 0 never stands in for a missing
        /// retention.
        /// </summary>
        public long? retention { get; set; }
        public long? secondaryCopyRetention { get; set; }
        public long? snapshotRetention { get; set; }

        public Entity() { }
    }

    // Taskexitmessage: 第2 message (taskexit)
    public class Taskexitmessage
    {
        /// <summary>
        /// Unlike Message, details, debug and detailsDescriptionEn bind here as strings, while
        /// extraDetails and extraDetailsDescriptionEn are still ignored.
        /// </summary>
        public string details { get; set; }

        /// <summary>
        /// Holds each argument once as a flat string; detailsRes repeats the same seven key names
        /// as arrays of nodes.
        /// </summary>
        public Detailsparams1 detailsParams { get; set; }

        [JsonIgnore] public object extraDetails { get; set; }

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

        [JsonIgnore] public object extraDetailsDescriptionEn { get; set; }
        public Extradetailsdescriptionmap1 extraDetailsDescriptionMap { get; set; }

        public Taskexitmessage() { }
    }

    // Detailsparams1: detailsParams (second)
    public class Detailsparams1
    {
        /// <summary>
        /// Seven flat string arguments, each with a matching array property in Params3, for example
        /// vmName here against Params3.vmName of Vmname nodes.
        /// </summary>
        public string destinationTarget { get; set; }
        public string sourceExceptionMessage { get; set; }
        public string source { get; set; }
        public string vmName { get; set; }
        public string reason { get; set; }
        public string detail { get; set; }
        public string status { get; set; }
        public Detailsparams1() { }
    }

    // Extradetailsparams1: extraDetailsParams (second)
    public class Extradetailsparams1
    {
        public Extradetailsparams1() { }
    }

    // Detailsres1: detailsRes (second)
    public class Detailsres1
    {
        public string value { get; set; }
        /// <summary>
        /// JsonProperty binds the JSON key params to _params, since params is a reserved C# word.
        /// </summary>
        [JsonProperty("params")] public Params3 _params { get; set; }
        public Detailsres1() { }
    }

    // Params3: params (second)
    public class Params3
    {
        /// <summary>
        /// Each key holds an array of nodes, each made of a value plus _params, and any array is
        /// null when its key is absent. Only the reason and detail nodes have _params with further
        /// arrays.
        /// </summary>
        public Destinationtarget[] destinationTarget { get; set; }
        public Sourceexceptionmessage[] sourceExceptionMessage { get; set; }
        public Source[] source { get; set; }
        public Vmname[] vmName { get; set; }
        public Reason[] reason { get; set; }
        public Detail[] detail { get; set; }
        public Status[] status { get; set; }
        public Params3() { }
    }

    // Destinationtarget: destinationTarget[0]
    public class Destinationtarget
    {
        public string value { get; set; }
        public Params4 _params { get; set; }
        public Destinationtarget() { }
    }

    // Params4: destinationTarget[0]._params
    public class Params4
    {
        public Params4() { }
    }

    // Sourceexceptionmessage: sourceExceptionMessage[0]
    public class Sourceexceptionmessage
    {
        public string value { get; set; }
        public Params5 _params { get; set; }
        public Sourceexceptionmessage() { }
    }

    // Params5: sourceExceptionMessage[0]._params
    public class Params5
    {
        public Params5() { }
    }

    // Source: source[0]
    public class Source
    {
        public string value { get; set; }
        public Params6 _params { get; set; }
        public Source() { }
    }

    // Params6: source[0]._params
    public class Params6
    {
        public Params6() { }
    }

    // Vmname: vmName[0]
    public class Vmname
    {
        public string value { get; set; }
        public Params7 _params { get; set; }
        public Vmname() { }
    }

    // Params7: vmName[0]._params
    public class Params7
    {
        public Params7() { }
    }

    // Reason: reason[0]
    public class Reason
    {
        public string value { get; set; }
        public Params8 _params { get; set; }
        public Reason() { }
    }

    // Params8: reason[0]._params
    public class Params8
    {
        /// <summary>
        /// A reason node's _params nests one more level, an array of hypervisorName nodes whose own
        /// _params, Params9, is memberless.
        /// </summary>
        public Hypervisorname[] hypervisorName { get; set; }
        public Params8() { }
    }

    // Hypervisorname: hypervisorName[0]
    public class Hypervisorname
    {
        public string value { get; set; }
        public Params9 _params { get; set; }
        public Hypervisorname() { }
    }

    // Params9: hypervisorName[0]._params
    public class Params9
    {
        public Params9() { }
    }

    // Detail: detail[0]
    public class Detail
    {
        public string value { get; set; }
        public Params10 _params { get; set; }
        public Detail() { }
    }

    // Params10: detail[0]._params
    public class Params10
    {
        /// <summary>
        /// The detail branch nests deepest. detail[i]._params holds vmName and errText arrays, and
        /// each errText node's _params holds further vmName and source arrays, giving a path such
        /// as detail[0]._params.errText[0]._params.source[0].value.
        /// </summary>
        public Vmname1[] vmName { get; set; }
        public Errtext[] errText { get; set; }
        public Params10() { }
    }

    // Vmname1: detail[0]._params.vmName[0]
    public class Vmname1
    {
        public string value { get; set; }
        public Params11 _params { get; set; }
        public Vmname1() { }
    }

    // Params11: detail[0]._params.vmName[0]._params
    public class Params11
    {
        public Params11() { }
    }

    // Errtext: detail[0]._params.errText[0]
    public class Errtext
    {
        public string value { get; set; }
        public Params12 _params { get; set; }
        public Errtext() { }
    }

    // Params12: detail[0]._params.errText[0]._params
    public class Params12
    {
        /// <summary>
        /// The fourth level of nesting. Vmname2 and Source1 differ from Vmname and Source only by
        /// position in the tree, sharing the value and _params layout.
        /// </summary>
        public Vmname2[] vmName { get; set; }
        public Source1[] source { get; set; }
        public Params12() { }
    }

    // Vmname2: detail[0]._params.errText[0]._params.vmName[0]
    public class Vmname2
    {
        public string value { get; set; }
        public Params13 _params { get; set; }
        public Vmname2() { }
    }

    // Params13: detail[0]._params.errText[0]._params.vmName[0]._params
    public class Params13
    {
        public Params13() { }
    }

    // Source1: detail[0]._params.errText[0]._params.source[0]
    public class Source1
    {
        public string value { get; set; }
        public Params14 _params { get; set; }
        public Source1() { }
    }

    // Params14: detail[0]._params.errText[0]._params.source[0]._params
    public class Params14
    {
        public Params14() { }
    }

    // Status: status[0]
    public class Status
    {
        public string value { get; set; }
        public Params15 _params { get; set; }
        public Status() { }
    }

    // Params15: status[0]._params
    public class Params15
    {
        public Params15() { }
    }

    // Extradetailsres1: extraDetailsRes (second)
    public class Extradetailsres1
    {
        [JsonIgnore] public object value { get; set; }
        /// <summary>
        /// Value is ignored and Params16 has no members, so extraDetailsRes never yields data
        /// beyond an empty object.
        /// </summary>
        public Params16 _params { get; set; }
        public Extradetailsres1() { }
    }

    // Params16: params (second)
    public class Params16
    {
        public Params16() { }
    }

    // Titleparams1: titleParams (second)
    public class Titleparams1
    {
        /// <summary>
        /// Nine flat string title arguments. Params17 carries the same key names as arrays, so a
        /// change to one list has to be mirrored in the other.
        /// </summary>
        public string server { get; set; }
        public string name { get; set; }
        public string taskName { get; set; }
        public string taskUuid { get; set; }

        public string entityType { get; set; }
        public string target { get; set; }
        public string clusterUrl { get; set; }
        public string jobName { get; set; }
        public string usrName { get; set; }

        public Titleparams1() { }
    }

    // Titleres1: titleRes (second)
    public class Titleres1
    {
        public string value { get; set; }
        [JsonProperty("params")] public Params17 _params { get; set; }
        public Titleres1() { }
    }

    // Params17: titleRes._params (second)
    public class Params17
    {
        /// <summary>
        /// Each array is null when its key is missing and has no fixed length, so check Length
        /// before reading index 0.
        /// </summary>
        public Server[] server { get; set; }
        public Name[] name { get; set; }
        public Taskname[] taskName { get; set; }
        public Taskuuid[] taskUuid { get; set; }

        public Entitytype[] entityType { get; set; }
        public Target[] target { get; set; }
        public Clusterurl[] clusterUrl { get; set; }
        public Jobname[] jobName { get; set; }
        public Usrname[] usrName { get; set; }

        public Params17() { }
    }
}
