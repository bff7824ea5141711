/*
 * Two-state disk status; Enabled is zero, so it is the default.
 */
namespace Selrifen.ManagedAPI
{
    public enum DiskStatus
    {
        Enabled,
        Disabled
    }
}
