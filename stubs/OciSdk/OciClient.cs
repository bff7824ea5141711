// Stands in for the Oracle Cloud Infrastructure SDK for .NET service packages that no registry serves here:
// OCI.DotNetSDK.Identity, .Core, .Database and .Mysql (OCI.DotNetSDK.Common is served and used as it is: the
// authentication providers, ClientConfiguration, RetryConfiguration, Region). Only the clients, operations and model
// members the Oracle Cloud collector (062_OracleCloud) calls are here, under the SDK's own names.
//
// Each operation is the OCI REST call the SDK makes: GET {endpoint}/{api version}/{resource path}?{query} with the
// request's query parameters in camelCase (limit, page, compartmentId, ...); a 2xx answer is the model (or a JSON
// array of models for a list) in the API's camelCase JSON, the next page's token in the opc-next-page header; any
// other status is thrown as Oci.Common.Model.OciException. The endpoint is the one given to SetEndpoint, else the
// environment's OCI_ENDPOINT_URL (the HTTP stand-in, stubs/HttpStub), else https://{service}.{region}.oraclecloud.com
// of the authentication provider's region. Requests are not signed.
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
    public abstract class OciClient : IDisposable
    {
        private static readonly HttpClient Http = new HttpClient();

        internal static readonly JsonSerializerSettings Json = new JsonSerializerSettings
        {
            ContractResolver = new DefaultContractResolver { NamingStrategy = new CamelCaseNamingStrategy() },
            Converters = { new StringEnumConverter() },
            DateTimeZoneHandling = DateTimeZoneHandling.Utc,
            MissingMemberHandling = MissingMemberHandling.Ignore,
            NullValueHandling = NullValueHandling.Ignore,
        };

        private readonly IBasicAuthenticationDetailsProvider _provider;
        private readonly string _service, _basePath;
        private readonly int _timeoutMillis;
        private string _endpoint;

        protected OciClient(IBasicAuthenticationDetailsProvider provider, ClientConfiguration configuration, string service, string basePath)
        {
            _provider = provider;
            _service = service;
            _basePath = basePath;
            _timeoutMillis = configuration?.TimeoutMillis ?? 0;
        }

        public void SetEndpoint(string endpoint) => _endpoint = endpoint;

        private string Endpoint()
        {
            string url = _endpoint ?? Environment.GetEnvironmentVariable("OCI_ENDPOINT_URL");
            if (string.IsNullOrEmpty(url))
                url = $"https://{_service}.{(_provider as IRegionProvider)?.Region?.RegionId ?? "us-ashburn-1"}.oraclecloud.com";
            return url.TrimEnd('/');
        }

        /// <summary>GET of one resource; the answer's body and opc-next-page header.</summary>
        protected async Task<(string Body, string NextPage)> Get(string path, CancellationToken cancellationToken, params (string Name, object Value)[] query)
        {
            string queryText = string.Join("&", query.Where(q => q.Value != null)
                .Select(q => q.Name + "=" + HttpUtility.UrlEncode(q.Value is Enum e ? EnumValue(e) : Convert.ToString(q.Value, System.Globalization.CultureInfo.InvariantCulture))));
            string url = $"{Endpoint()}/{_basePath}/{path}" + (queryText.Length > 0 ? "?" + queryText : "");
            using (var timeout = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken))
            using (var request = new HttpRequestMessage(HttpMethod.Get, url))
            {
                if (_timeoutMillis > 0)
                    timeout.CancelAfter(_timeoutMillis);
                request.Headers.Add("Accept", "application/json");
                using (var response = await Http.SendAsync(request, timeout.Token).ConfigureAwait(false))
                {
                    string body = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                    if (!response.IsSuccessStatusCode)
                        throw new OciException(response.StatusCode, ErrorCode(body), ErrorMessage(body),
                            response.Headers.TryGetValues("opc-request-id", out var ids) ? ids.FirstOrDefault() : null);
                    return (body, response.Headers.TryGetValues("opc-next-page", out var pages) ? pages.FirstOrDefault() : null);
                }
            }
        }

        protected static T Read<T>(string body) => JsonConvert.DeserializeObject<T>(body, Json);

        private static string EnumValue(Enum value)
        {
            var member = value.GetType().GetField(value.ToString());
            var attribute = (System.Runtime.Serialization.EnumMemberAttribute)Attribute.GetCustomAttribute(member, typeof(System.Runtime.Serialization.EnumMemberAttribute));
            return attribute?.Value ?? value.ToString();
        }

        private static string ErrorCode(string body)
        {
            try { return (string)Newtonsoft.Json.Linq.JObject.Parse(body)["code"]; } catch { return null; }
        }

        private static string ErrorMessage(string body)
        {
            try { return (string)Newtonsoft.Json.Linq.JObject.Parse(body)["message"] ?? body; } catch { return body; }
        }

        public void Dispose()
        {
        }
    }
}
