/*
 * Names three authentication schemes, each tagged with a display string; values start at 1, so
 * zero matches no member.
 */
using Selrifen.ManagedAPI;

namespace Cohesity
{
    public enum AuthenticationType
    {
        [StringValue("Bearer")]
        Bearer = 1,

        [StringValue("Api-Key")]
        ApiKey = 2,

        [StringValue("Session")]
        Session = 3
    }
}
