
namespace Selrifen.Rubrik.Api.Internal
{
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class OrganizationAuthorization 
    {
        [Newtonsoft.Json.JsonProperty("principal", Required = Newtonsoft.Json.Required.AllowNull)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string Principal { get; set; }
    
        [Newtonsoft.Json.JsonProperty("privileges", Required = Newtonsoft.Json.Required.AllowNull)]
        [System.ComponentModel.DataAnnotations.Required]
        public OrganizationPrivileges Privileges { get; set; } = new OrganizationPrivileges();
    
        [Newtonsoft.Json.JsonProperty("organizationId", Required = Newtonsoft.Json.Required.AllowNull)]
        [System.ComponentModel.DataAnnotations.Required(AllowEmptyStrings = true)]
        public string OrganizationId { get; set; }
    
        public string ToJson() {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }
        
        public static OrganizationAuthorization FromJson(string data) {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<OrganizationAuthorization>(data);
        }
    }
}
