/*
 * Carries a time window and a status filter for a job query, all as strings, with no parsing or
 * validation here.
 */
using RestSharp;
using System.Runtime.CompilerServices;
using System.Net.NetworkInformation;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;


namespace PhoenixREST.Api.Model
{
    public class JobRequestParams
    {
        public string fromTime { get; set; }

        public string toTime { get; set; }

        public string status { get; set; }


    }
}
