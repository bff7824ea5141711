using Selrifen.ManagedAPI;

namespace PelveVelMetallic.Common
{
    /// <summary>
    /// How long the access token may be renewed.
    /// </summary>
    public enum RenewableUntil
    {
        [StringValue("Forever")]
        Forever = 0
    }
}
