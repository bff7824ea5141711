/*
 * Plain data classes shaped for Json.NET, holding task and policy fields. Most classes wrap one
 * string value with its own empty params class, so each field is read as an object with a value
 * member rather than as a bare string. The map classes hold per-locale text for Japanese and
 * English, and the extra-details map keeps both locale members out of serialization. No class has
 * logic.
 */
using Newtonsoft.Json;

namespace BRIMEVIK.Policies
{
    public class Server
    {
        public string value { get; set; }

        public Params18 _params { get; set; }
    }

    /// <summary>
    /// Because it has no members, Json.NET by default drops any fields found under _params while
    /// deserializing and leaves only an empty instance.
    /// </summary>
    public class Params18
    {
        /* intentionally empty */
    }

    public class Name
    {
        public string value { get; set; }

        public Params19 _params { get; set; }
    }

    public class Params19
    {
        /* intentionally empty */
    }

    public class Taskname
    {
        public string value { get; set; }

        public Params20 _params { get; set; }
    }

    public class Params20
    {
        /* intentionally empty */
    }

    public class Taskuuid
    {
        public string value { get; set; }

        public Params21 _params { get; set; }
    }

    public class Params21
    {
        /* intentionally empty */
    }

    public class Entitytype
    {
        public string value { get; set; }

        public Params22 _params { get; set; }
    }

    public class Params22
    {
        /* intentionally empty */
    }

    public class Target
    {
        public string value { get; set; }

        public Params23 _params { get; set; }
    }

    public class Params23
    {
        /* intentionally empty */
    }

    public class Clusterurl
    {
        public string value { get; set; }

        public Params24 _params { get; set; }
    }

    public class Params24
    {
        /* intentionally empty */
    }

    public class Jobname
    {
        public string value { get; set; }

        public Params25 _params { get; set; }
    }

    public class Params25
    {
        /* intentionally empty */
    }

    public class Usrname
    {
        public string value { get; set; }

        public Params26 _params { get; set; }
    }

    public class Params26
    {
        /* intentionally empty */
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

    public class Extradetailsdescriptionmap1
    {
        /// <summary>
        /// JsonIgnore on both members means Json.NET neither writes nor fills them, so they stay
        /// null after deserialization unless code sets them.
        /// </summary>
        [JsonIgnore]
        public object ja_JP { get; set; }

        [JsonIgnore]
        public object en_US { get; set; }
    }
}
