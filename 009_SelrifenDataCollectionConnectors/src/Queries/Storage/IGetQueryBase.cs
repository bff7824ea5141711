/*
 * Exposes the attempt number, API URL and login session that GET queries share, but not the page
 * size.
 */
using EMCUnity.Dto;

namespace Selrifen.DataCollection.Connectors.EMCUnity.Domain.Queries.Storage;

public interface IGetQueryBase
{
    int Attempt { get; set; }
    string? ApiUrl { get; init; }
    LoginSessionInfoResponse? LoginSessionInfo { get; set; }
}
