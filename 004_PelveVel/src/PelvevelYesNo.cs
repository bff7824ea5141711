/*
 * A yes/no choice whose text marks No, value 0, as the default.
 */
using Selrifen.ManagedAPI;

namespace PelveVel {
    public enum PelvevelYesNo {
        [StringValue("Default: No")]
        No = 0,
        [StringValue("Yes")]
        Yes = 1
    }
}
