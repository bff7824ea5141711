/*
 * A query carrying credentials and an API URL that yields an AuthSessionResponse; Attempt is a
 * ushort starting at 0, unlike the int counters on the other queries.
 */
using Selrifen.DataCollection.Core.Domain;
using PowerScaleOneFS.Dto;

namespace Selrifen.DataCollection.Connectors.PowerScaleOneFS.Domain.Queries.Storage;

public class GetAuthSessionQuery : IQuery<AuthSessionResponse>
{
    public ushort Attempt { get; set; } = 0;
    public string Username { get; set; } = string.Empty;
    public string Password { get; set; } = string.Empty;
    public string ApiUrl { get; set; } = string.Empty;
}
