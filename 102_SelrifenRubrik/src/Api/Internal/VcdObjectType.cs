using System.Runtime.Serialization;

namespace Selrifen.Rubrik.Api.Internal
{
    /// <summary>
    /// The filter on VCD object types.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "9.13.2.0 (Newtonsoft.Json v11.0.0.0)")]
    public enum VcdObjectType
    {

        /// <summary>
        /// VCD cluster.
        /// </summary>
        [EnumMember(Value = @"Cluster")]
        Cluster = 0,

        /// <summary>
        /// VCD VimServer.
        /// </summary>
        [EnumMember(Value = @"VimServer")]
        VimServer = 1,

        /// <summary>
        /// VCD Org.
        /// </summary>
        [EnumMember(Value = @"Org")]
        Org = 2,

        /// <summary>
        /// VCD OrgVdc.
        /// </summary>
        [EnumMember(Value = @"OrgVdc")]
        OrgVdc = 3,

        /// <summary>
        /// VCD vApp.
        /// </summary>
        [EnumMember(Value = @"vApp")]
        VApp = 4,

    }

}
