/*
 * Holds the REST connection settings: the authentication scheme, the credentials each scheme uses,
 * the base URL, and a capture mode of Capture, Playback or None together with a capture name and
 * path. Each Is helper tests a single enum value. The RSC helpers supply a client-credential body
 * made of client id, secret and cluster UUID, plus a fixed relative token path.
 */
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;
using Selrifen.ManagedAPI;

namespace Selrifen.Rubrik.Models
{
    public class RestApiProperties
    {
        /// <summary>
        /// The numbers do not follow declaration order: ApiToken is 2 and RSCServiceAccount is 3.
        /// Code that stores or casts the number must use these values, not positions. StringValue
        /// carries each member's display text.
        /// </summary>
        public enum AuthenticationType
        {
            [StringValue("Default: Basic")]
            Basic = 0,
            [StringValue("Bearer")]
            Bearer = 1,
            [StringValue("RSC Service Account")]
            RSCServiceAccount = 3,
            [StringValue("ApiToken")]
            ApiToken = 2,
        }

        public bool IsBasicAuth()
        {
            return (this.Authentication == AuthenticationType.Basic);
        }

        public bool IsBearerToken()
        {
            return (this.Authentication == AuthenticationType.Bearer);
        }

        public bool IsAPIToken()
        {
            return (this.Authentication == AuthenticationType.ApiToken);
        }
        
        public bool ISRSCServiceAccount()
        {
            return (this.Authentication == AuthenticationType.RSCServiceAccount);
        }

        public AuthenticationType Authentication { get; set; }
        public string RSCEndpoint { get; set; }
        public string ClusterUUID { get; set; }
        public string ClientId { get; set; }
        public string ClientSecret { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
        public string ApiToken { get; set; }
        public string BaseUrl { get; set; }
        public Selrifen.Capture.Capture CaptureMode { get; set; }
        public string CaptureName { get; set; }
        public string CapturePath { get; set; }

        internal bool IsCapture()
        {
            return (this.CaptureMode == Selrifen.Capture.Capture.Capture);
        }

        internal bool IsPlayback()
        {
            return (this.CaptureMode == Selrifen.Capture.Capture.Playback);
        }

        internal bool IsCaptureDisabled()
        {
            return (this.CaptureMode == Selrifen.Capture.Capture.None);
        }

        /// <summary>
        /// Values are taken as they are at call time, and unset credentials become null entries.
        /// </summary>
        public Dictionary<string, object> GetPostRequestForRSC()
        {
            return new Dictionary<string, object>
            {
                { "client_id", ClientId },
                { "client_secret", ClientSecret },
                { "cluster_uuid", ClusterUUID },
            };
        }

        public string GetTokenEndPointForRSC()
        {
            return "/api/cdm_client_token";
        }
    }
}
