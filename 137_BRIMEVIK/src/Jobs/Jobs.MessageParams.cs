/*
 * Models the nested parameters of localized job messages for Newtonsoft.Json. Most types pair a
 * value string with a _params object, and a params object's members are arrays of further
 * value/_params pairs, so one parameter can carry its own parameters. Titleparams1 lists nine
 * title fields as plain strings, while Titleres1 reaches the same nine names through Params17 as
 * arrays. Several names here, such as Params5, Taskname, Titleres1 and the description maps, are
 * also declared in BRIMEVIK.VMs. Inside this namespace C# finds the local declarations before the
 * ones brought in by the using directive.
 */
using BRIMEVIK.VMs;

namespace BRIMEVIK.Jobs
{
    /// <summary>
    /// An empty params class such as Params5 binds no keys, so whatever the JSON holds at that
    /// position is dropped; only value keeps data.
    /// </summary>
    public class Sourceexceptionmessage
    {
        public string value { get; set; }
        public Params5 _params { get; set; }
    }

    public class Params5
    {
    }

    public class Source
    {
        public string value { get; set; }
        public Params6 _params { get; set; }
    }

    public class Params6
    {
    }

    public class Vmname
    {
        public string value { get; set; }
        public Params7 _params { get; set; }
    }

    public class Params7
    {
    }

    public class Reason
    {
        public string value { get; set; }
        public Params8 _params { get; set; }
    }

    /// <summary>
    /// hypervisorName is an array, so a JSON null leaves it null and an empty array gives length 0.
    /// Readers should check both before indexing.
    /// </summary>
    public class Params8
    {
        public Hypervisorname[] hypervisorName { get; set; }
    }

    public class Hypervisorname
    {
        public string value { get; set; }
        public Params9 _params { get; set; }
    }

    public class Params9
    {
    }

    public class Detail
    {
        public string value { get; set; }
        public Params10 _params { get; set; }
    }

    /// <summary>
    /// Two levels of nesting meet here: Detail._params holds vmName and errText arrays, and each
    /// Errtext again carries Params12 with its own vmName and source arrays, as in
    /// detail._params.errText[0]._params.source[0].value.
    /// </summary>
    public class Params10
    {
        public Vmname1[] vmName { get; set; }
        public Errtext[] errText { get; set; }
    }

    public class Vmname1
    {
        public string value { get; set; }
        public Params11 _params { get; set; }
    }

    public class Params11
    {
    }

    public class Errtext
    {
        public string value { get; set; }
        public Params12 _params { get; set; }
    }

    public class Params12
    {
        public Vmname2[] vmName { get; set; }
        public Source1[] source { get; set; }
    }

    public class Vmname2
    {
        public string value { get; set; }
        public Params13 _params { get; set; }
    }

    public class Params13
    {
    }

    public class Source1
    {
        public string value { get; set; }
        public Params14 _params { get; set; }
    }

    public class Params14
    {
    }

    public class Status
    {
        public string value { get; set; }
        public Params15 _params { get; set; }
    }

    public class Params15
    {
    }

    /// <summary>
    /// Here value is ignored while _params is kept, unlike Status and Source above, whose value
    /// strings are read.
    /// </summary>
    public class Extradetailsres1
    {
        [Newtonsoft.Json.JsonIgnore]
        public object value { get; set; }
        public Params16 _params { get; set; }
    }

    public class Params16
    {
    }

    public class Titleparams1
    {
        public string server { get; set; }
        public string name { get; set; }
        public string taskName { get; set; }
        public string taskUuid { get; set; }
        public string entityType { get; set; }
        public string target { get; set; }
        public string clusterUrl { get; set; }
        public string jobName { get; set; }
        public string usrName { get; set; }
    }

    public class Titleres1
    {
        public string value { get; set; }
        public Params17 _params { get; set; }
    }

    /// <summary>
    /// Each array here can be null or empty independently of the matching Titleparams1 string, so a
    /// reader needs server?.Length &gt; 0 before reading server[0].value.
    /// </summary>
    public class Params17
    {
        public Server[] server { get; set; }
        public Name[] name { get; set; }
        public Taskname[] taskName { get; set; }
        public Taskuuid[] taskUuid { get; set; }
        public Entitytype[] entityType { get; set; }
        public Target[] target { get; set; }
        public Clusterurl[] clusterUrl { get; set; }
        public Jobname[] jobName { get; set; }
        public Usrname[] usrName { get; set; }
    }

    public class Server
    {
        public string value { get; set; }
        public Params18 _params { get; set; }
    }

    public class Params18
    {
    }

    public class Name
    {
        public string value { get; set; }
        public Params19 _params { get; set; }
    }

    public class Params19
    {
    }

    public class Taskname
    {
        public string value { get; set; }
        public Params20 _params { get; set; }
    }

    public class Params20
    {
    }

    public class Taskuuid
    {
        public string value { get; set; }
        public Params21 _params { get; set; }
    }

    public class Params21
    {
    }

    public class Entitytype
    {
        public string value { get; set; }
        public Params22 _params { get; set; }
    }

    public class Params22
    {
    }

    public class Target
    {
        public string value { get; set; }
        public Params23 _params { get; set; }
    }

    public class Params23
    {
    }

    public class Clusterurl
    {
        public string value { get; set; }
        public Params24 _params { get; set; }
    }

    public class Params24
    {
    }

    public class Jobname
    {
        public string value { get; set; }
        public Params25 _params { get; set; }
    }

    public class Params25
    {
    }

    public class Usrname
    {
        public string value { get; set; }
        public Params26 _params { get; set; }
    }

    public class Params26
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
    /// Unlike Titledescriptionmap1 and Detailsdescriptionmap1, both locale entries here are
    /// ignored, so after reading this object has null ja_JP and en_US.
    /// </summary>
    public class Extradetailsdescriptionmap1
    {
        [Newtonsoft.Json.JsonIgnore]
        public object ja_JP { get; set; }
        [Newtonsoft.Json.JsonIgnore]
        public object en_US { get; set; }
    }
}
