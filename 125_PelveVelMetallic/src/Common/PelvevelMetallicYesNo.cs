using Selrifen.ManagedAPI;

namespace PelveVelMetallic.Common
{
    public enum PelvevelMetallicYesNo
    {
        [StringValue("No")]
        No = 0,
        [StringValue("Yes")]
        Yes = 1
    }
}
