namespace Zerto
{
    /// <summary>
    /// Event types of the ZVM API (Event.EventType) that the plugin tells apart. The API calls a VPG a
    /// protection group; VPGChanged is its UpdateProtectionGroup event type.
    /// </summary>
    public enum EventType
    {
        VPGChanged = 11
    }
}
