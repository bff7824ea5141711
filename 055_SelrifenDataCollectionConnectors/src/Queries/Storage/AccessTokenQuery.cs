/*
 * Carries credentials and an API address for a request whose result is AccessTokenResponse. Each
 * string defaults to empty, not null, and Attempt is a ushort starting at 0.
 */
using Selrifen.DataCollection.Core.Domain;
using Cohesity;

namespace Selrifen.DataCollection.Connectors.Cohesity.Domain.Queries.Storage
{
    public class AccessTokenQuery : IQuery<AccessTokenResponse>
    {
        public ushort Attempt { get; set; }
        public string Username { get; set; } = string.Empty;
        public string Password { get; set; } = string.Empty;
        public string Domain { get; set; } = string.Empty;
        public string ApiUrl { get; set; } = string.Empty;
    }
}
