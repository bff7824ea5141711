/*
 * Maps a paged JSON listing of applications onto plain Json.NET classes. Rootobject holds a
 * version string, a Metadata block of nullable page counters, a top-level Message and an Entity
 * array, and each Entity can carry its own Discoverymessage. Message and Discoverymessage share
 * one layout: a title string sits beside titleParams, a titleRes node made of a value plus params,
 * and per-locale description maps. Json.NET skips every JsonIgnore property both ways, so after
 * deserialization those properties stay null whatever the payload holds. Nullable value types keep
 * an absent key or a JSON null apart from 0 or false.
 */
using Newtonsoft.Json;

namespace BRIMEVIK.Applications
{
    // Rootobject: ルート
    public class Rootobject
    {
        public string version { get; set; }
        public Metadata metadata { get; set; }
        public Message message { get; set; }
        /// <summary>
        /// Null when the key is absent, while an empty JSON array gives a zero-length array, so
        /// callers need both checks before iterating.
        /// </summary>
        public Entity[] entities { get; set; }
        public Rootobject() { }
    }

    // Metadata: メタ
    public class Metadata
    {
        /// <summary>
        /// All five counters are int?, so a count that is not sent stays null instead of reading as
        /// 0. A number beyond the Int32 range, such as 3000000000, makes Json.NET fail the whole
        /// read.
        /// </summary>
        public int? grandTotalEntityCount { get; set; }
        public int? totalEntityCount { get; set; }
        public int? entityCount { get; set; }
        public int? pageSize { get; set; }
        public int? pageNumber { get; set; }

        /// <summary>
        /// Both criteria are JsonIgnore object properties, so whatever shape the server sends under
        /// these keys is never read and both stay null.
        /// </summary>
        [JsonIgnore] public object filterCriteria { get; set; }
        [JsonIgnore] public object orderByCriteria { get; set; }

        public Metadata() { }
    }

    // Message: トップレベル message
    public class Message
    {
        /// <summary>
        /// The details text, extraDetails, debug and the two details-side description texts are all
        /// ignored in this shape. Only the nested params, res nodes and maps are bound.
        /// </summary>
        [JsonIgnore] public object details { get; set; }
        public Detailsparams detailsParams { get; set; }

        [JsonIgnore] public object extraDetails { get; set; }
        [JsonIgnore] public object debug { get; set; }
        public Extradetailsparams extraDetailsParams { get; set; }

        public Detailsres detailsRes { get; set; }
        public Extradetailsres extraDetailsRes { get; set; }

        public string type { get; set; }
        public string title { get; set; }

        /// <summary>
        /// Titleparams and the Params2 inside titleRes have no members. Any title arguments the
        /// payload sends under either key are therefore dropped, unlike Discoverymessage, whose
        /// title classes bind them.
        /// </summary>
        public Titleparams titleParams { get; set; }

        public Titleres titleRes { get; set; }

        public string titleDescriptionEn { get; set; }
        /// <summary>
        /// Only the title map carries locale text as strings; the details and extra-details maps
        /// below ignore both locales.
        /// </summary>
        public Titledescriptionmap titleDescriptionMap { get; set; }

        [JsonIgnore] public object detailsDescriptionEn { get; set; }
        public Detailsdescriptionmap detailsDescriptionMap { get; set; }

        [JsonIgnore] public object extraDetailsDescriptionEn { get; set; }
        public Extradetailsdescriptionmap extraDetailsDescriptionMap { get; set; }

        public Message() { }
    }

    // Detailsparams: detailsParams
    public class Detailsparams
    {
        /// <summary>
        /// A memberless class. Json.NET ignores unknown members by default, so it accepts any JSON
        /// object here, discards its keys and leaves an empty instance; serializing one writes {}.
        /// </summary>
        public Detailsparams() { }
    }

    // Extradetailsparams: extraDetailsParams
    public class Extradetailsparams
    {
        public Extradetailsparams() { }
    }

    // Detailsres: detailsRes
    public class Detailsres
    {
        /// <summary>
        /// Value is ignored and _params is memberless, so a populated node carries no data, only
        /// the fact that the key was present.
        /// </summary>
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
        public string typeDisplayName { get; set; }
        public string status { get; set; }
        public string statusLocalized { get; set; }
        public string vmName { get; set; }
        public string applicationVersion { get; set; }

        /// <summary>
        /// clusterDTOS, ownerUuid, ownerUsername, applicationProperties and
        /// protectionGroupFilterNull are JsonIgnore, so they are null on every deserialized Entity
        /// regardless of the payload.
        /// </summary>
        [JsonIgnore] public object[] clusterDTOS { get; set; }

        /// <summary>
        /// The bool? flags here and below stay null when the key is absent, so a test such as
        /// entity.backupable == true is needed to tell false from not reported.
        /// </summary>
        public bool? usingVmCredentials { get; set; }
        [JsonIgnore] public object ownerUuid { get; set; }
        [JsonIgnore] public object ownerUsername { get; set; }

        public string compliancyStatus { get; set; }
        public string compliancyStatusLocalized { get; set; }
        public string complianceReason { get; set; }

        public string appDiscoveryStatusLocalized { get; set; }
        public string externalHypervisorId { get; set; }
        public string externalHypervisorName { get; set; }
        public string externalHypervisorType { get; set; }
        public string hypervisorUuid { get; set; }

        [JsonIgnore] public object applicationProperties { get; set; }

        public bool? optimizedApplicationOnly { get; set; }
        public bool? backupable { get; set; }
        public string discoveryStatus { get; set; }
        public bool? missing { get; set; }
        public bool? clustered { get; set; }
        public bool? restoreAllowed { get; set; }
        /// <summary>
        /// Has the same layout as the top-level Message but its own typed classes, so the discovery
        /// title arguments in Titleparams1 and Params5 are actually bound.
        /// </summary>
        public Discoverymessage discoveryMessage { get; set; }

        public string applicationType { get; set; }
        public string username { get; set; }

        public string protectionGroupUuid { get; set; }
        public string protectionGroupName { get; set; }
        public string protectionGroupType { get; set; }

        [JsonIgnore] public object protectionGroupFilterNull { get; set; }

        public Entity() { }
    }

    // Discoverymessage: discoveryMessage
    public class Discoverymessage
    {
        /// <summary>
        /// As in Message, the details text, extraDetails, debug and the two details-side
        /// description texts are skipped; the typed nodes are what get populated.
        /// </summary>
        [JsonIgnore] public object details { get; set; }
        public Detailsparams1 detailsParams { get; set; }

        [JsonIgnore] public object extraDetails { get; set; }
        [JsonIgnore] public object debug { get; set; }
        public Extradetailsparams1 extraDetailsParams { get; set; }

        public Detailsres1 detailsRes { get; set; }
        public Extradetailsres1 extraDetailsRes { get; set; }

        public string type { get; set; }
        public string title { get; set; }

        public Titleparams1 titleParams { get; set; }

        public Titleres1 titleRes { get; set; }

        public string titleDescriptionEn { get; set; }
        public Titledescriptionmap1 titleDescriptionMap { get; set; }

        [JsonIgnore] public object detailsDescriptionEn { get; set; }
        public Detailsdescriptionmap1 detailsDescriptionMap { get; set; }

        [JsonIgnore] public object extraDetailsDescriptionEn { get; set; }
        public Extradetailsdescriptionmap1 extraDetailsDescriptionMap { get; set; }

        public Discoverymessage() { }
    }

    // Detailsparams1: detailsParams (second)
    public class Detailsparams1
    {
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
        [JsonIgnore] public object value { get; set; }
        public Params3 _params { get; set; }
        public Detailsres1() { }
    }

    // Params3: params (second)
    public class Params3
    {
        public Params3() { }
    }

    // Extradetailsres1: extraDetailsRes (second)
    public class Extradetailsres1
    {
        [JsonIgnore] public object value { get; set; }
        public Params4 _params { get; set; }
        public Extradetailsres1() { }
    }

    // Params4: params (second)
    public class Params4
    {
        public Params4() { }
    }

    // Titleparams1: titleParams (second)
    public class Titleparams1
    {
        /// <summary>
        /// Flat string form of the title arguments. The same two key names reappear in Params5 as
        /// arrays of Apptype and Appname nodes.
        /// </summary>
        public string appType { get; set; }
        public string appName { get; set; }
        public Titleparams1() { }
    }

    // Titleres1: titleRes (second)
    public class Titleres1
    {
        public string value { get; set; }
        /// <summary>
        /// JsonProperty binds the JSON key params to _params, since params is a C# keyword and
        /// cannot be a bare property name.
        /// </summary>
        [JsonProperty("params")] public Params5 _params { get; set; }
        public Titleres1() { }
    }

    // Params5: params (second)
    public class Params5
    {
        /// <summary>
        /// Either array is null when its key is absent, and its length is not fixed, so check
        /// Length before reading appType[0].value.
        /// </summary>
        public Apptype[] appType { get; set; }
        public Appname[] appName { get; set; }
        public Params5() { }
    }

    // Apptype: appType[0]
    public class Apptype
    {
        public string value { get; set; }
        /// <summary>
        /// Each element's _params is a memberless Params6, so anything nested deeper under an
        /// Apptype node is discarded on read.
        /// </summary>
        public Params6 _params { get; set; }
        public Apptype() { }
    }

    // Params6: params
    public class Params6
    {
        public Params6() { }
    }

    // Appname: appName[0]
    public class Appname
    {
        public string value { get; set; }
        public Params7 _params { get; set; }
        public Appname() { }
    }

    // Params7: params
    public class Params7
    {
        public Params7() { }
    }

    // Titledescriptionmap1: titleDescriptionMap (second)
    public class Titledescriptionmap1
    {
        public string ja_JP { get; set; }
        public string en_US { get; set; }
        public Titledescriptionmap1() { }
    }

    // Detailsdescriptionmap1: detailsDescriptionMap (second)
    public class Detailsdescriptionmap1
    {
        [JsonIgnore] public object ja_JP { get; set; }
        [JsonIgnore] public object en_US { get; set; }
        public Detailsdescriptionmap1() { }
    }

    // Extradetailsdescriptionmap1: extraDetailsDescriptionMap (second)
    public class Extradetailsdescriptionmap1
    {
        [JsonIgnore] public object ja_JP { get; set; }
        [JsonIgnore] public object en_US { get; set; }
        public Extradetailsdescriptionmap1() { }
    }
}
