/*
 * Wraps one of three credentials. Each constructor sets its credential and the matching AuthType
 * and leaves the other two null, so AuthType tells callers which field to read.
 */
using Cohesity;
using System;

namespace Selrifen.DataCollection.Connectors.Cohesity.Domain.Queries.Storage
{
    public class CohesityAuth
    {
        public CohesityAuth(string apiKey)
        {
            ApiKey = apiKey;
            AuthType = AuthenticationType.ApiKey;
        }

        public CohesityAuth(SessionResponse session)
        {
            Session = session;
            AuthType = AuthenticationType.Session;
        }

        public CohesityAuth(AccessTokenResponse accessToken)
        {
            AccessToken = accessToken;
            AuthType = AuthenticationType.Bearer;
        }

        public AuthenticationType? AuthType { get; set; }
        public string ApiKey { get; set; }
        public SessionResponse Session { get; set; }
        public AccessTokenResponse AccessToken { get; set; }
        /// <summary>
        /// Set to UTC now when the object is built, so a new instance for a refreshed token
        /// restarts this clock.
        /// </summary>
        public DateTime LastTokenUpdate { get; set; } = DateTime.UtcNow;
    }
}
