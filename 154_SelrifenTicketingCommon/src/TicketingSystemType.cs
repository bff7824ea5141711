namespace Selrifen.Ticketing.Common
{
    /// <summary>
    ///     A ticketing integration's type as stored in TicketingInstanceApiConnection.TypeIntegration.
    /// </summary>
    public enum TicketingSystemType
    {
        ConnectWise = Constants.CONNECTWISE_ID
    }
}
