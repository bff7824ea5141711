/*
 * Same shape as AccessTokenQuery but typed to a SessionResponse result. Strings default to empty,
 * and Attempt is an unsigned 16-bit counter starting at 0.
 */
using Selrifen.DataCollection.Core.Domain;
using Cohesity;

namespace Selrifen.DataCollection.Connectors.Cohesity.Domain.Queries.Storage
{
    public class SessionTokenQuery : IQuery<SessionResponse>
    {
        public ushort Attempt { get; set; }
        public string Username { get; set; } = string.Empty;
        public string Password { get; set; } = string.Empty;
        public string Domain { get; set; } = string.Empty;
        public string ApiUrl { get; set; } = string.Empty;
    }
}
