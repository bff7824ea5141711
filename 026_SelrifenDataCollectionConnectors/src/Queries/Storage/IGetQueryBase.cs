/*
 * Declares the request settings shared by each query deriving from GetQueryBase: URL, credentials,
 * paging, timeout and session cookie. Callers can set them without knowing the response type.
 */
using Selrifen.DataCollection.Connectors.InfiniGuard.Domain.Entities;
using Selrifen.DataCollection.Core.Domain;

namespace Selrifen.DataCollection.Connectors.InfiniGuard.Domain.Queries.Storage;

public interface IGetQueryBase
{
    int Attempt { get; set; }

    string ApiUrl { get; set; }

    Selrifen.DataCollection.Connectors.InfiniGuard.Domain.Queries.Storage.InfiniGuardAuth Auth { get; set; }

    int ApiPageSize { get; set; }

    int ApiTimeOut { get; set; }

    string SessionCookie { get; set; }
}
