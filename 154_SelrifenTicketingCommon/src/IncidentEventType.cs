namespace Selrifen.Ticketing.Common
{
    /// <summary>
    ///     IncidentEventType enumeration
    /// </summary>
    public enum IncidentEventType
    {
        New = 1,
        Update = 2,
        Close = 3
    }
}
