namespace Selrifen.Ticketing.Common
{
    /// <summary>
    ///     IncidentEventType enumeration
    /// </summary>
    public enum IncidentEventType
    {
        NEW = 1,
        UPDATE = 2,
        CLOSE = 3
    }
}
