namespace Selrifen.Rubrik.Api.Internal
{
    using System = global::System;

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public class HypervVirtualMachineUpdate
    {
        /// <summary>
        /// UUID of the vm's configured SLA domain
        /// 
        /// example:
        /// d589fa21-a987-412b-a599-2db133cc1cae
        /// </summary>
        [Newtonsoft.Json.JsonProperty("configuredSlaDomainId", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string ConfiguredSlaDomainId { get; set; }

        [Newtonsoft.Json.JsonProperty("cloudInstantiationSpec", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public CloudInstantiationSpec CloudInstantiationSpec { get; set; }

        public string ToJson()
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(this);
        }

        public static HypervVirtualMachineUpdate FromJson(string data)
        {
            return Newtonsoft.Json.JsonConvert.DeserializeObject<HypervVirtualMachineUpdate>(data);
        }
    }
}
