/*
 * Enums behind the server property choices. Each StringValue attribute gives the text shown for a
 * member, so labels can change without renaming members or altering stored enum values.
 */
using Selrifen.ManagedAPI;
using Cmdb.Helpers;
using static Cmdb.Helpers.Constants;

namespace Cmdb
{
    //This property order will be the view in the Settings - Server Properties dialog
    public enum CmdbProduct
    {
        [StringValue("ServiceNow")]
        ServiceNow,

        [StringValue("MicrosoftSQL")]
        MicrosoftSQL,

        [StringValue("Custom")]
        Custom,

        [StringValue("ServiceNow (REST)")]
        ServiceNowREST,

        [StringValue("CSV via File System")]
        CSV_FS,

        [StringValue("CSV via HTTP")]
        CSV_HTTP
    }

    public enum AutomaticallyCreateZones
    {
        /// <summary>
        /// Unlike the other enums here, these members carry no StringValue labels.
        /// </summary>
        AutomaticallyCreateZones,
        DoNotCreateZones,
    }

    public enum SecurityProtocolEnum
    {
        //TLS 1.3 requires .Net Framework 4.8.1
        [StringValue("TLS 1.3")]
        TLS_1_3,

        [StringValue("Default: TLS 1.2")]
        DefaultTLS_1_2,

        [StringValue("TLS 1.1")]
        TLS_1_1,

        [StringValue("Framework Default")]
        SystemDefault,
    }

    public enum ProxyServer
    {
        [StringValue("Default: OS Settings")]
        OsSettings,

        [StringValue("No")]
        No,

        [StringValue("Yes")]
        Yes
    }

    /// <summary>
    /// No is both the first member, and so the default value, and the member labeled as the
    /// default.
    /// </summary>
    public enum ServiceNowOAuth
    {
        [StringValue("Default: No")]
        No,

        [StringValue("Yes")]
        Yes
    }
}
