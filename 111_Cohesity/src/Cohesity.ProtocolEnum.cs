/*
 * Maps protocol choices to labels; TLS_1_3 is zero, so an unset value defaults to it, not the
 * entry labeled default.
 */
using Selrifen.ManagedAPI;

namespace Cohesity
{
    public enum SecurityProtocolEnum
    {
        [StringValue("TLS 1.3")]
        TLS_1_3 = 0,

        [StringValue("Default: TLS 1.2")]
        DefaultTLS_1_2 = 1,

        [StringValue("TLS 1.1")]
        TLS_1_1 = 2,

        [StringValue("Framework Default")]
        SystemDefault = 3
    }
}
