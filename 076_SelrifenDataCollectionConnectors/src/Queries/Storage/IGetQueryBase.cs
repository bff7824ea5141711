/*
 * Settings a paged GET query carries: target URL, credentials, page size, timeout and an attempt
 * counter.
 */
namespace Selrifen.DataCollection.Connectors.NetApp.Domain.Queries.Storage
{
    public interface IGetQueryBase
    {
        int Attempt { get; set; }
        string ApiUrl { get; set; }
        NetAppAuth Auth { get; set; }
        int ApiPageSize { get; set; }
        int ApiTimeOut { get; set; }
    }
}
