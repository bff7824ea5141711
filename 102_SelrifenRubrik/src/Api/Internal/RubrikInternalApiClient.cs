using Selrifen.Rubrik.Models;

namespace Selrifen.Rubrik.Api.Internal
{
    /// <summary>
    /// The cluster's internal API under /api/internal: the client's settings and the calls the plugin makes (the
    /// managed volume calls are in Rubrik.Api.Internal.cs).
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NSwag", "12.0.3.0 (NJsonSchema v9.12.5.0 (Newtonsoft.Json v11.0.0.0))")]
    public partial class RubrikInternalApiClient
    {
        private readonly RubrikAuthorization _authorization;
        private System.Lazy<Newtonsoft.Json.JsonSerializerSettings> _settings;

        public RubrikInternalApiClient(RestApiProperties restApiProperties, int timeoutSeconds, RestApiProperties.AuthenticationType authentication)
        {
            BaseUrl = RubrikAuthorization.ClusterUrl(restApiProperties.BaseUrl) + "/api/internal";
            _authorization = new RubrikAuthorization(restApiProperties, timeoutSeconds, authentication);
            _settings = new System.Lazy<Newtonsoft.Json.JsonSerializerSettings>(() => new Newtonsoft.Json.JsonSerializerSettings());
        }

        public string BaseUrl { get; set; }

        partial void PrepareRequest(System.Net.Http.HttpClient client, System.Net.Http.HttpRequestMessage request, System.Text.StringBuilder urlBuilder);

        partial void ProcessResponse(System.Net.Http.HttpClient client, System.Net.Http.HttpResponseMessage response);

        /// <summary>
        /// Signs the request in as the server's authentication type says.
        /// </summary>
        private void PrepareRequest(System.Net.Http.HttpClient client, System.Net.Http.HttpRequestMessage request, string url)
        {
            _authorization.Prepare(client, request);
        }

        public ManagedVolumeSummaryListResponse ManagedVolumeGet(string effective_sla_domain_id, string primary_cluster_id, bool? is_relic, string name, Sort_by26? sort_by, Sort_order14? sort_order)
        {
            var urlBuilder_ = new System.Text.StringBuilder(BaseUrl).Append("/managed_volume?");
            Query(urlBuilder_, "effective_sla_domain_id", effective_sla_domain_id);
            Query(urlBuilder_, "primary_cluster_id", primary_cluster_id);
            Query(urlBuilder_, "is_relic", is_relic);
            Query(urlBuilder_, "name", name);
            Query(urlBuilder_, "sort_by", sort_by);
            Query(urlBuilder_, "sort_order", sort_order);
            return Get<ManagedVolumeSummaryListResponse>(urlBuilder_);
        }

        public ManagedVolumeSnapshotSummaryListResponse ManagedVolumeSnapshotByIdGet2(string id)
        {
            return Get<ManagedVolumeSnapshotSummaryListResponse>(Path("/managed_volume/{id}/snapshot", id));
        }

        public MssqlSnappableId MssqlDbSnappableIdByIdGet(string id)
        {
            return Get<MssqlSnappableId>(Path("/mssql/db/{id}/snappable_id", id));
        }

        public SnapshotStorageStats SnapshotStorageStatsByIdGet(string id, string snappable_id)
        {
            var urlBuilder_ = Path("/snapshot/{id}/storage/stats", id);
            Query(urlBuilder_, "snappable_id", snappable_id);
            return Get<SnapshotStorageStats>(urlBuilder_);
        }

        public OfflineStatSummary StatsSlaDomainStorageGet()
        {
            return Get<OfflineStatSummary>(new System.Text.StringBuilder(BaseUrl).Append("/stats/sla_domain_storage?"));
        }

        public OfflineStatSummary StatsSlaDomainStorageByIdGet(string id)
        {
            return Get<OfflineStatSummary>(Path("/stats/sla_domain_storage/{id}", id));
        }

        public SystemStorageStats StatsSystemStorageGet()
        {
            return Get<SystemStorageStats>(new System.Text.StringBuilder(BaseUrl).Append("/stats/system_storage?"));
        }

        public OfflineStatSummary StatsAvailableStorageGet()
        {
            return Get<OfflineStatSummary>(new System.Text.StringBuilder(BaseUrl).Append("/stats/available_storage?"));
        }

        public HostShareDetailListResponse HostShareGet(string share_type, string hostname, string primary_cluster_id)
        {
            var urlBuilder_ = new System.Text.StringBuilder(BaseUrl).Append("/host/share?");
            Query(urlBuilder_, "share_type", share_type);
            Query(urlBuilder_, "hostname", hostname);
            Query(urlBuilder_, "primary_cluster_id", primary_cluster_id);
            return Get<HostShareDetailListResponse>(urlBuilder_);
        }

        /// <summary>
        /// The route with its id, and a '?' the query (if any) follows.
        /// </summary>
        private System.Text.StringBuilder Path(string route, string id)
        {
            if (id == null)
                throw new System.ArgumentNullException("id");
            return new System.Text.StringBuilder(BaseUrl).Append(route.Replace("{id}", System.Uri.EscapeDataString(ConvertToString(id, System.Globalization.CultureInfo.InvariantCulture)))).Append("?");
        }

        private void Query(System.Text.StringBuilder urlBuilder_, string name, object value)
        {
            if (value != null)
                urlBuilder_.Append(System.Uri.EscapeDataString(name) + "=").Append(System.Uri.EscapeDataString(ConvertToString(value, System.Globalization.CultureInfo.InvariantCulture))).Append("&");
        }

        /// <summary>
        /// GET the URL (its last character, the '?' or '&amp;' the query left, dropped): a 200 answer is read as T, a 204
        /// gives T's default; any other status throws a RubrikException holding the status, the body and the headers.
        /// </summary>
        private T Get<T>(System.Text.StringBuilder urlBuilder_)
        {
            urlBuilder_.Length--;
            return System.Threading.Tasks.Task.Run(async () => await GetAsync<T>(urlBuilder_.ToString(), System.Threading.CancellationToken.None)).GetAwaiter().GetResult();
        }

        private async System.Threading.Tasks.Task<T> GetAsync<T>(string url_, System.Threading.CancellationToken cancellationToken)
        {
            var client_ = new System.Net.Http.HttpClient();
            try
            {
                using (var request_ = new System.Net.Http.HttpRequestMessage())
                {
                    request_.Method = new System.Net.Http.HttpMethod("GET");
                    request_.Headers.Accept.Add(System.Net.Http.Headers.MediaTypeWithQualityHeaderValue.Parse("application/json"));
                    request_.RequestUri = new System.Uri(url_, System.UriKind.RelativeOrAbsolute);
                    PrepareRequest(client_, request_, url_);

                    var response_ = await client_.SendAsync(request_, System.Net.Http.HttpCompletionOption.ResponseHeadersRead, cancellationToken).ConfigureAwait(false);
                    try
                    {
                        var headers_ = System.Linq.Enumerable.ToDictionary(response_.Headers, h_ => h_.Key, h_ => h_.Value);
                        if (response_.Content != null && response_.Content.Headers != null)
                        {
                            foreach (var item_ in response_.Content.Headers)
                                headers_[item_.Key] = item_.Value;
                        }

                        ProcessResponse(client_, response_);

                        var status_ = (int)response_.StatusCode;
                        if (status_ == 200)
                        {
                            var responseText_ = response_.Content == null ? null : await response_.Content.ReadAsStringAsync().ConfigureAwait(false);
                            try
                            {
                                return Newtonsoft.Json.JsonConvert.DeserializeObject<T>(responseText_, _settings.Value);
                            }
                            catch (System.Exception exception_)
                            {
                                throw new RubrikException("Could not deserialize the response body.", status_, responseText_, headers_, exception_);
                            }
                        }
                        if (status_ == 204)
                        {
                            return default(T);
                        }

                        var responseData_ = response_.Content == null ? null : await response_.Content.ReadAsStringAsync().ConfigureAwait(false);
                        throw new RubrikException("The HTTP status code of the response was not expected (" + status_ + ").", status_, responseData_, headers_, null);
                    }
                    finally
                    {
                        response_?.Dispose();
                    }
                }
            }
            finally
            {
                client_?.Dispose();
            }
        }

        private string ConvertToString(object value, System.Globalization.CultureInfo cultureInfo)
        {
            if (value is System.Enum)
            {
                string name = System.Enum.GetName(value.GetType(), value);
                if (name != null)
                {
                    var field = System.Reflection.IntrospectionExtensions.GetTypeInfo(value.GetType()).GetDeclaredField(name);
                    if (field != null)
                    {
                        var attribute = System.Reflection.CustomAttributeExtensions.GetCustomAttribute(field, typeof(System.Runtime.Serialization.EnumMemberAttribute)) as System.Runtime.Serialization.EnumMemberAttribute;
                        if (attribute != null)
                        {
                            return attribute.Value != null ? attribute.Value : name;
                        }
                    }
                }
            }
            else if (value is bool)
            {
                return System.Convert.ToString(value, cultureInfo).ToLowerInvariant();
            }
            return System.Convert.ToString(value, cultureInfo);
        }
    }
}
