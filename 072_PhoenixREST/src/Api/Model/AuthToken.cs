/*
 * Holds an access token string together with its token type, both as settable strings.
 */
using RestSharp;
using System.Runtime.CompilerServices;
using System.Net.NetworkInformation;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace PhoenixREST.Api.Model
{
    public class AuthToken
    {
        public string TokenType { get; set; }

        public string AccessToken { get; set; }
    }
}
