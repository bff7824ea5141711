/*
 * Declares the classes Newtonsoft.Json fills when it reads a paged list response in the
 * ApplicationsBackup namespace. Rootobject holds a version string, paging Metadata, a status
 * Message and an entities array. Properties marked JsonIgnore are neither read nor written, so
 * after deserialization they stay null whatever the JSON holds.
 */
namespace BRIMEVIK.ApplicationsBackup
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
        /// The counts and paging numbers are nullable, so a missing or null JSON value stays null
        /// instead of becoming 0. Callers must unwrap them with .Value or ?? before arithmetic such
        /// as pageNumber * pageSize.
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
        /// detailsParams is read as an object while details itself is ignored. Detailsparams
        /// declares no members, so any keys inside it are discarded and only whether it is null
        /// remains.
        /// </summary>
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

}
