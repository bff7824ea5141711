/*
 * Reply shape for creating an incident: Values carries the server's "Incident Number" as
 * IncidentNumber.
 */
namespace Selrifen.Ticketing.Remedy.ReponseModels
{
    public class CreateIncidentRsp
    {
        public CreateIncidentNumberRsp Values { get; set; }
    }
    public class CreateIncidentNumberRsp
    {
        [Newtonsoft.Json.JsonProperty(PropertyName = "Incident Number")]
        public string IncidentNumber { get; set; }

    }
}
