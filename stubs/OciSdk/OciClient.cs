// Stands in for the Oracle Cloud Infrastructure SDK for .NET service packages that no registry serves here:
// OCI.DotNetSDK.Identity, .Core, .Database and .Mysql (OCI.DotNetSDK.Common is served and used as it is: the
// authentication providers, ClientConfiguration, RetryConfiguration, Region). Only the clients, operations and model
// members the Oracle Cloud collector (062_OracleCloud) calls are here, under the SDK's own names.
//
// The clients are the SDK's: RegionalClientBase of OCI.DotNetSDK.Common, whose RestClient signs each request with
// the authentication provider's key. Each operation is the OCI REST call the SDK makes: GET {endpoint}/{api
// version}/{resource path}?{query} with the request's query parameters in camelCase (limit, page, compartmentId,
// ...); a 2xx answer is the model (or a JSON array of models for a list) in the API's camelCase JSON, the next page's
// token in the opc-next-page header; any other status is thrown as Oci.Common.Model.OciException (RestClient's
// check). The endpoint is the region's (https://{service}.{region}.{realm domain}) unless the environment's
// OCI_ENDPOINT_URL names another one (the HTTP stand-in, stubs/HttpStub), or SetEndpoint is called.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using System.Web;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Serialization;
using Oci.Common.Auth;
using Oci.Common.Model;

namespace Oci.Common.Stubs
{
    public abstract class OciClient : RegionalClientBase
    {
        internal static readonly JsonSerializerSettings Json = new JsonSerializerSettings
        {
            ContractResolver = new DefaultContractResolver { NamingStrategy = new CamelCaseNamingStrategy() },
            Converters = { new StringEnumConverter() },
            DateTimeZoneHandling = DateTimeZoneHandling.Utc,
            MissingMemberHandling = MissingMemberHandling.Ignore,
            NullValueHandling = NullValueHandling.Ignore,
        };

        private readonly string _basePath;

        protected OciClient(IBasicAuthenticationDetailsProvider provider, ClientConfiguration configuration, string serviceName, string endpointPrefix, string basePath)
            : base(provider, configuration ?? new ClientConfiguration())
        {
            _basePath = basePath;
            service = new Service
            {
                ServiceName = serviceName,
                ServiceEndpointPrefix = endpointPrefix,
                ServiceEndpointTemplate = "https://" + endpointPrefix + ".{region}.{secondLevelDomain}"
            };
            string standIn = Environment.GetEnvironmentVariable("OCI_ENDPOINT_URL");
            if (!string.IsNullOrEmpty(standIn))
                SetEndpoint(standIn.TrimEnd('/'));
            else if ((provider as IRegionProvider)?.Region != null)
                SetRegion(((IRegionProvider)provider).Region);
        }

        /// <summary>GET of one resource; the answer's body and opc-next-page header.</summary>
        protected async Task<(string Body, string NextPage)> Get(string path, CancellationToken cancellationToken, params (string Name, object Value)[] query)
        {
            string queryText = string.Join("&", query.Where(q => q.Value != null)
                .Select(q => q.Name + "=" + HttpUtility.UrlEncode(q.Value is Enum e ? EnumValue(e) : Convert.ToString(q.Value, System.Globalization.CultureInfo.InvariantCulture))));
            var uri = new Uri(GetEndpoint().ToString().TrimEnd('/') + "/" + _basePath + "/" + path + (queryText.Length > 0 ? "?" + queryText : ""));
            using (var request = new HttpRequestMessage(HttpMethod.Get, uri))
            {
                request.Headers.Add("Accept", "application/json");
                using (var response = await restClient.HttpSend(request, HttpCompletionOption.ResponseContentRead, cancellationToken).ConfigureAwait(false))
                {
                    restClient.CheckHttpResponseMessage(request, response);
                    string body = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                    if (!response.IsSuccessStatusCode)
                        throw new OciException(response.StatusCode, ErrorText(body, "message") ?? body, ErrorText(body, "code"),
                            response.Headers.TryGetValues("opc-request-id", out var ids) ? ids.FirstOrDefault() : null);
                    return (body, response.Headers.TryGetValues("opc-next-page", out var pages) ? pages.FirstOrDefault() : null);
                }
            }
        }

        private static string ErrorText(string body, string name)
        {
            try { return (string)Newtonsoft.Json.Linq.JObject.Parse(body)[name]; } catch { return null; }
        }

        protected static T Read<T>(string body) => JsonConvert.DeserializeObject<T>(body, Json);

        private static string EnumValue(Enum value)
        {
            var member = value.GetType().GetField(value.ToString());
            var attribute = (System.Runtime.Serialization.EnumMemberAttribute)Attribute.GetCustomAttribute(member, typeof(System.Runtime.Serialization.EnumMemberAttribute));
            return attribute?.Value ?? value.ToString();
        }
    }
}
