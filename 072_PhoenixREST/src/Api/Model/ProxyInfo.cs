/*
 * Holds proxy connection settings as four strings: URL, port, username and password. The port is
 * therefore stored as text and never checked as a number here.
 */
using RestSharp;
using System.Runtime.CompilerServices;
using System.Net.NetworkInformation;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace PhoenixREST.Api.Model
{
    public class ProxyInfo
    {
        public string ProxyServerUrl { get; set; }

        public string ProxyServerPort { get; set; }

        public string ProxyServerUsername { get; set; }

        public string ProxyServerPassword { get; set; }

    }
}
