namespace Selrifen.Ticketing.Common
{
    /// <summary>
    ///     An incident as a backend's REST API returns it (ServiceNow's full incident result,
    ///     ConnectWise's ticket, ...): ITicketingSystem.GetIncident returns it and the same backend's
    ///     IsIncidentActive reads it back, casting it to its own type.
    /// </summary>
    public interface ITicketingSystemCanonicalIncidentReponse
    {
    }
}
