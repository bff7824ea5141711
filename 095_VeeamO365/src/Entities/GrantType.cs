/*
 * Lists the authentication grant types a caller can choose, each tagged through StringValue with a
 * readable label.
 */
using Selrifen.ManagedAPI;

namespace VeeamO365.Entities
{
    public enum GrantType
    {
        [StringValue("Default: Password")]
        DefaultPassword,
        
        [StringValue("Refresh Token")]
        RefreshToken,
        
        [StringValue("Integration")]
        Integration,
        
        [StringValue("Operator")]
        Operator,
        
        [StringValue("JWT Bearer")]
        JwtBearer
    }
}
