using Selrifen.Rubrik.Models;

namespace Selrifen.Rubrik.Api
{
    /// <summary>
    /// The cluster's REST API: the v1 calls under /api/v1 and the "Rubrik GO API" calls (events, event series,
    /// volume groups) under /api/internal. The interface members the plugin does not call are in RubrikApiClient.NotSupported.cs.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NSwag", "12.0.3.0 (NJsonSchema v9.12.5.0 (Newtonsoft.Json v11.0.0.0))")]
    public partial class RubrikApiClient : IRubrikApiClient
    {
        private readonly RubrikAuthorization _authorization;
        private readonly string _internalUrl;
        private System.Lazy<Newtonsoft.Json.JsonSerializerSettings> _settings;

        public RubrikApiClient(RestApiProperties restApiProperties, int timeoutSeconds, RestApiProperties.AuthenticationType authentication)
        {
            var clusterUrl = RubrikAuthorization.ClusterUrl(restApiProperties.BaseUrl);
            BaseUrl = clusterUrl + "/api/v1";
            _internalUrl = clusterUrl + "/api/internal";
            _authorization = new RubrikAuthorization(restApiProperties, timeoutSeconds, authentication);
            _settings = new System.Lazy<Newtonsoft.Json.JsonSerializerSettings>(() => new Newtonsoft.Json.JsonSerializerSettings());
        }

        public string BaseUrl { get; set; }

        /// <summary>
        /// Signs in as the server's authentication type says and reads the cluster the API answers for.
        /// </summary>
        public void TestConnection()
        {
            ClusterByIdGet("me");
        }

        public ClusterInfo ClusterByIdGet(string id)
        {
            return System.Threading.Tasks.Task.Run(async () => await ClusterByIdGetAsync(id, System.Threading.CancellationToken.None)).GetAwaiter().GetResult();
        }

        public System.Threading.Tasks.Task<ClusterInfo> ClusterByIdGetAsync(string id)
        {
            return ClusterByIdGetAsync(id, System.Threading.CancellationToken.None);
        }

        public System.Threading.Tasks.Task<ClusterInfo> ClusterByIdGetAsync(string id, System.Threading.CancellationToken cancellationToken)
        {
            if (id == null)
                throw new System.ArgumentNullException("id");
            return GetAsync<ClusterInfo>(Path(BaseUrl, "/cluster/{id}", id), cancellationToken);
        }

        public FilesetSummaryListResponse FilesetGet(string primary_cluster_id, string host_id, string share_id, bool? is_relic, string effective_sla_domain_id, string template_id, int? limit, int? offset, string name, string host_name, Sort_by7? sort_by, Sort_order? sort_order)
        {
            return System.Threading.Tasks.Task.Run(async () => await FilesetGetAsync(primary_cluster_id, host_id, share_id, is_relic, effective_sla_domain_id, template_id, limit, offset, name, host_name, sort_by, sort_order, System.Threading.CancellationToken.None)).GetAwaiter().GetResult();
        }

        public System.Threading.Tasks.Task<FilesetSummaryListResponse> FilesetGetAsync(string primary_cluster_id, string host_id, string share_id, bool? is_relic, string effective_sla_domain_id, string template_id, int? limit, int? offset, string name, string host_name, Sort_by7? sort_by, Sort_order? sort_order)
        {
            return FilesetGetAsync(primary_cluster_id, host_id, share_id, is_relic, effective_sla_domain_id, template_id, limit, offset, name, host_name, sort_by, sort_order, System.Threading.CancellationToken.None);
        }

        public System.Threading.Tasks.Task<FilesetSummaryListResponse> FilesetGetAsync(string primary_cluster_id, string host_id, string share_id, bool? is_relic, string effective_sla_domain_id, string template_id, int? limit, int? offset, string name, string host_name, Sort_by7? sort_by, Sort_order? sort_order, System.Threading.CancellationToken cancellationToken)
        {
            var urlBuilder_ = new System.Text.StringBuilder(BaseUrl).Append("/fileset?");
            Query(urlBuilder_, "primary_cluster_id", primary_cluster_id);
            Query(urlBuilder_, "host_id", host_id);
            Query(urlBuilder_, "share_id", share_id);
            Query(urlBuilder_, "is_relic", is_relic);
            Query(urlBuilder_, "effective_sla_domain_id", effective_sla_domain_id);
            Query(urlBuilder_, "template_id", template_id);
            Query(urlBuilder_, "limit", limit);
            Query(urlBuilder_, "offset", offset);
            Query(urlBuilder_, "name", name);
            Query(urlBuilder_, "host_name", host_name);
            Query(urlBuilder_, "sort_by", sort_by);
            Query(urlBuilder_, "sort_order", sort_order);
            return GetAsync<FilesetSummaryListResponse>(urlBuilder_, cancellationToken);
        }

        public FilesetSnapshotDetail FilesetSnapshotByIdGet(string id, bool? verbose)
        {
            return System.Threading.Tasks.Task.Run(async () => await FilesetSnapshotByIdGetAsync(id, verbose, System.Threading.CancellationToken.None)).GetAwaiter().GetResult();
        }

        public System.Threading.Tasks.Task<FilesetSnapshotDetail> FilesetSnapshotByIdGetAsync(string id, bool? verbose)
        {
            return FilesetSnapshotByIdGetAsync(id, verbose, System.Threading.CancellationToken.None);
        }

        public System.Threading.Tasks.Task<FilesetSnapshotDetail> FilesetSnapshotByIdGetAsync(string id, bool? verbose, System.Threading.CancellationToken cancellationToken)
        {
            if (id == null)
                throw new System.ArgumentNullException("id");
            var urlBuilder_ = new System.Text.StringBuilder(Path(BaseUrl, "/fileset/snapshot/{id}", id)).Append("?");
            Query(urlBuilder_, "verbose", verbose);
            return GetAsync<FilesetSnapshotDetail>(urlBuilder_, cancellationToken);
        }

        public FilesetTemplateDetailListResponse FilesetTemplateGet(string primary_cluster_id, Operating_system_type? operating_system_type, Share_type? share_type, string name, Sort_by8? sort_by, Sort_order2? sort_order)
        {
            return System.Threading.Tasks.Task.Run(async () => await FilesetTemplateGetAsync(primary_cluster_id, operating_system_type, share_type, name, sort_by, sort_order, System.Threading.CancellationToken.None)).GetAwaiter().GetResult();
        }

        public System.Threading.Tasks.Task<FilesetTemplateDetailListResponse> FilesetTemplateGetAsync(string primary_cluster_id, Operating_system_type? operating_system_type, Share_type? share_type, string name, Sort_by8? sort_by, Sort_order2? sort_order)
        {
            return FilesetTemplateGetAsync(primary_cluster_id, operating_system_type, share_type, name, sort_by, sort_order, System.Threading.CancellationToken.None);
        }

        public System.Threading.Tasks.Task<FilesetTemplateDetailListResponse> FilesetTemplateGetAsync(string primary_cluster_id, Operating_system_type? operating_system_type, Share_type? share_type, string name, Sort_by8? sort_by, Sort_order2? sort_order, System.Threading.CancellationToken cancellationToken)
        {
            var urlBuilder_ = new System.Text.StringBuilder(BaseUrl).Append("/fileset_template?");
            Query(urlBuilder_, "primary_cluster_id", primary_cluster_id);
            Query(urlBuilder_, "operating_system_type", operating_system_type);
            Query(urlBuilder_, "share_type", share_type);
            Query(urlBuilder_, "name", name);
            Query(urlBuilder_, "sort_by", sort_by);
            Query(urlBuilder_, "sort_order", sort_order);
            return GetAsync<FilesetTemplateDetailListResponse>(urlBuilder_, cancellationToken);
        }

        public HostSummaryListResponse HostGet(Operating_system_type2? operating_system_type, string primary_cluster_id, string hostname, Sort_by9? sort_by, Sort_order3? sort_order)
        {
            return System.Threading.Tasks.Task.Run(async () => await HostGetAsync(operating_system_type, primary_cluster_id, hostname, sort_by, sort_order, System.Threading.CancellationToken.None)).GetAwaiter().GetResult();
        }

        public System.Threading.Tasks.Task<HostSummaryListResponse> HostGetAsync(Operating_system_type2? operating_system_type, string primary_cluster_id, string hostname, Sort_by9? sort_by, Sort_order3? sort_order)
        {
            return HostGetAsync(operating_system_type, primary_cluster_id, hostname, sort_by, sort_order, System.Threading.CancellationToken.None);
        }

        public System.Threading.Tasks.Task<HostSummaryListResponse> HostGetAsync(Operating_system_type2? operating_system_type, string primary_cluster_id, string hostname, Sort_by9? sort_by, Sort_order3? sort_order, System.Threading.CancellationToken cancellationToken)
        {
            var urlBuilder_ = new System.Text.StringBuilder(BaseUrl).Append("/host?");
            Query(urlBuilder_, "operating_system_type", operating_system_type);
            Query(urlBuilder_, "primary_cluster_id", primary_cluster_id);
            Query(urlBuilder_, "hostname", hostname);
            Query(urlBuilder_, "sort_by", sort_by);
            Query(urlBuilder_, "sort_order", sort_order);
            return GetAsync<HostSummaryListResponse>(urlBuilder_, cancellationToken);
        }

        /// <summary>
        /// The Rubrik Backup Service (agent) of a host.
        /// </summary>
        public RbsHostSummary RbsHostGet(string name, string username, string password, long operation_timeout = 600)
        {
            return System.Threading.Tasks.Task.Run(async () => await RbsHostGetAsync(name, username, password, operation_timeout, System.Threading.CancellationToken.None)).GetAwaiter().GetResult();
        }

        public System.Threading.Tasks.Task<RbsHostSummary> RbsHostGetAsync(string name, string username, string password, long operation_timeout, System.Threading.CancellationToken cancellationToken)
        {
            var urlBuilder_ = new System.Text.StringBuilder(BaseUrl).Append("/rbs/host?");
            Query(urlBuilder_, "name", name);
            Query(urlBuilder_, "username", username);
            Query(urlBuilder_, "password", password);
            Query(urlBuilder_, "operation_timeout", operation_timeout);
            return GetAsync<RbsHostSummary>(urlBuilder_, cancellationToken);
        }

        public MssqlDbSummaryListResponse MssqlDbGet(string instance_id, string availability_group_id, string effective_sla_domain_id, string primary_cluster_id, bool? is_relic, bool? is_live_mount, bool? is_log_shipping_secondary, int? offset, int? limit)
        {
            return System.Threading.Tasks.Task.Run(async () => await MssqlDbGetAsync(instance_id, availability_group_id, effective_sla_domain_id, primary_cluster_id, is_relic, is_live_mount, is_log_shipping_secondary, offset, limit, System.Threading.CancellationToken.None)).GetAwaiter().GetResult();
        }

        public System.Threading.Tasks.Task<MssqlDbSummaryListResponse> MssqlDbGetAsync(string instance_id, string availability_group_id, string effective_sla_domain_id, string primary_cluster_id, bool? is_relic, bool? is_live_mount, bool? is_log_shipping_secondary, int? offset, int? limit)
        {
            return MssqlDbGetAsync(instance_id, availability_group_id, effective_sla_domain_id, primary_cluster_id, is_relic, is_live_mount, is_log_shipping_secondary, offset, limit, System.Threading.CancellationToken.None);
        }

        public System.Threading.Tasks.Task<MssqlDbSummaryListResponse> MssqlDbGetAsync(string instance_id, string availability_group_id, string effective_sla_domain_id, string primary_cluster_id, bool? is_relic, bool? is_live_mount, bool? is_log_shipping_secondary, int? offset, int? limit, System.Threading.CancellationToken cancellationToken)
        {
            var urlBuilder_ = new System.Text.StringBuilder(BaseUrl).Append("/mssql/db?");
            Query(urlBuilder_, "instance_id", instance_id);
            Query(urlBuilder_, "availability_group_id", availability_group_id);
            Query(urlBuilder_, "effective_sla_domain_id", effective_sla_domain_id);
            Query(urlBuilder_, "primary_cluster_id", primary_cluster_id);
            Query(urlBuilder_, "is_relic", is_relic);
            Query(urlBuilder_, "is_live_mount", is_live_mount);
            Query(urlBuilder_, "is_log_shipping_secondary", is_log_shipping_secondary);
            Query(urlBuilder_, "offset", offset);
            Query(urlBuilder_, "limit", limit);
            return GetAsync<MssqlDbSummaryListResponse>(urlBuilder_, cancellationToken);
        }

        public MssqlDbSnapshotDetail MssqlDbSnapshotByIdGet2(string id)
        {
            return System.Threading.Tasks.Task.Run(async () => await MssqlDbSnapshotByIdGet2Async(id, System.Threading.CancellationToken.None)).GetAwaiter().GetResult();
        }

        public System.Threading.Tasks.Task<MssqlDbSnapshotDetail> MssqlDbSnapshotByIdGet2Async(string id)
        {
            return MssqlDbSnapshotByIdGet2Async(id, System.Threading.CancellationToken.None);
        }

        public System.Threading.Tasks.Task<MssqlDbSnapshotDetail> MssqlDbSnapshotByIdGet2Async(string id, System.Threading.CancellationToken cancellationToken)
        {
            if (id == null)
                throw new System.ArgumentNullException("id");
            return GetAsync<MssqlDbSnapshotDetail>(Path(BaseUrl, "/mssql/db/snapshot/{id}", id), cancellationToken);
        }

        public SlaDomainSummaryListResponse SlaDomainGet(string primary_cluster_id, string name, Sort_by12? sort_by, Sort_order6? sort_order)
        {
            return System.Threading.Tasks.Task.Run(async () => await SlaDomainGetAsync(primary_cluster_id, name, sort_by, sort_order, System.Threading.CancellationToken.None)).GetAwaiter().GetResult();
        }

        public System.Threading.Tasks.Task<SlaDomainSummaryListResponse> SlaDomainGetAsync(string primary_cluster_id, string name, Sort_by12? sort_by, Sort_order6? sort_order)
        {
            return SlaDomainGetAsync(primary_cluster_id, name, sort_by, sort_order, System.Threading.CancellationToken.None);
        }

        public System.Threading.Tasks.Task<SlaDomainSummaryListResponse> SlaDomainGetAsync(string primary_cluster_id, string name, Sort_by12? sort_by, Sort_order6? sort_order, System.Threading.CancellationToken cancellationToken)
        {
            var urlBuilder_ = new System.Text.StringBuilder(BaseUrl).Append("/sla_domain?");
            Query(urlBuilder_, "primary_cluster_id", primary_cluster_id);
            Query(urlBuilder_, "name", name);
            Query(urlBuilder_, "sort_by", sort_by);
            Query(urlBuilder_, "sort_order", sort_order);
            return GetAsync<SlaDomainSummaryListResponse>(urlBuilder_, cancellationToken);
        }

        public VirtualMachineSummaryListResponse VmwareVmGet(string effective_sla_domain_id, string primary_cluster_id, int? limit, int? offset, bool? is_relic, string name, string moid, Sla_assignment? sla_assignment, Sort_by13? sort_by, Sort_order7? sort_order)
        {
            return System.Threading.Tasks.Task.Run(async () => await VmwareVmGetAsync(effective_sla_domain_id, primary_cluster_id, limit, offset, is_relic, name, moid, sla_assignment, sort_by, sort_order, System.Threading.CancellationToken.None)).GetAwaiter().GetResult();
        }

        public System.Threading.Tasks.Task<VirtualMachineSummaryListResponse> VmwareVmGetAsync(string effective_sla_domain_id, string primary_cluster_id, int? limit, int? offset, bool? is_relic, string name, string moid, Sla_assignment? sla_assignment, Sort_by13? sort_by, Sort_order7? sort_order)
        {
            return VmwareVmGetAsync(effective_sla_domain_id, primary_cluster_id, limit, offset, is_relic, name, moid, sla_assignment, sort_by, sort_order, System.Threading.CancellationToken.None);
        }

        public System.Threading.Tasks.Task<VirtualMachineSummaryListResponse> VmwareVmGetAsync(string effective_sla_domain_id, string primary_cluster_id, int? limit, int? offset, bool? is_relic, string name, string moid, Sla_assignment? sla_assignment, Sort_by13? sort_by, Sort_order7? sort_order, System.Threading.CancellationToken cancellationToken)
        {
            var urlBuilder_ = new System.Text.StringBuilder(BaseUrl).Append("/vmware/vm?");
            Query(urlBuilder_, "effective_sla_domain_id", effective_sla_domain_id);
            Query(urlBuilder_, "primary_cluster_id", primary_cluster_id);
            Query(urlBuilder_, "limit", limit);
            Query(urlBuilder_, "offset", offset);
            Query(urlBuilder_, "is_relic", is_relic);
            Query(urlBuilder_, "name", name);
            Query(urlBuilder_, "moid", moid);
            Query(urlBuilder_, "sla_assignment", sla_assignment);
            Query(urlBuilder_, "sort_by", sort_by);
            Query(urlBuilder_, "sort_order", sort_order);
            return GetAsync<VirtualMachineSummaryListResponse>(urlBuilder_, cancellationToken);
        }

        public VmSnapshotDetail VmwareVmSnapshotByIdGet2(string id)
        {
            return System.Threading.Tasks.Task.Run(async () => await VmwareVmSnapshotByIdGet2Async(id, System.Threading.CancellationToken.None)).GetAwaiter().GetResult();
        }

        public System.Threading.Tasks.Task<VmSnapshotDetail> VmwareVmSnapshotByIdGet2Async(string id)
        {
            return VmwareVmSnapshotByIdGet2Async(id, System.Threading.CancellationToken.None);
        }

        public System.Threading.Tasks.Task<VmSnapshotDetail> VmwareVmSnapshotByIdGet2Async(string id, System.Threading.CancellationToken cancellationToken)
        {
            if (id == null)
                throw new System.ArgumentNullException("id");
            return GetAsync<VmSnapshotDetail>(Path(BaseUrl, "/vmware/vm/snapshot/{id}", id), cancellationToken);
        }

        public EventSeriesSummaryListResponse EventSeriesByIdGet(string id, System.Collections.Generic.IEnumerable<string> object_ids = null, int? limit = default(int?), string after_id = null)
        {
            return System.Threading.Tasks.Task.Run(async () => await EventSeriesByIdGetAsync(id, object_ids, limit, after_id, System.Threading.CancellationToken.None)).GetAwaiter().GetResult();
        }

        public System.Threading.Tasks.Task<EventSeriesSummaryListResponse> EventSeriesByIdGetAsync(string id, System.Collections.Generic.IEnumerable<string> object_ids = null, int? limit = default(int?), string after_id = null, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
        {
            if (id == null)
                throw new System.ArgumentNullException("id");
            var urlBuilder_ = new System.Text.StringBuilder(Path(_internalUrl, "/event_series/{id}", id)).Append("?");
            Query(urlBuilder_, "object_ids", object_ids);
            Query(urlBuilder_, "limit", limit);
            Query(urlBuilder_, "after_id", after_id);
            return GetAsync<EventSeriesSummaryListResponse>(urlBuilder_, cancellationToken);
        }

        public EventSummaryListResponse EventGet(int? limit = default(int?), string after_id = null, string event_series_id = null, string status = null, Event_type2? event_type = default(Event_type2?), System.Collections.Generic.IEnumerable<string> object_ids = null, string object_name = null, System.DateTimeOffset? before_date = default(System.DateTimeOffset?), System.DateTimeOffset? after_date = default(System.DateTimeOffset?), string object_type = null, bool? show_only_latest = default(bool?), bool? filter_only_on_latest = default(bool?))
        {
            return System.Threading.Tasks.Task.Run(async () => await EventGetAsync(limit, after_id, event_series_id, status, event_type, object_ids, object_name, before_date, after_date, object_type, show_only_latest, filter_only_on_latest, System.Threading.CancellationToken.None)).GetAwaiter().GetResult();
        }

        public System.Threading.Tasks.Task<EventSummaryListResponse> EventGetAsync(int? limit = default(int?), string after_id = null, string event_series_id = null, string status = null, Event_type2? event_type = default(Event_type2?), System.Collections.Generic.IEnumerable<string> object_ids = null, string object_name = null, System.DateTimeOffset? before_date = default(System.DateTimeOffset?), System.DateTimeOffset? after_date = default(System.DateTimeOffset?), string object_type = null, bool? show_only_latest = default(bool?), bool? filter_only_on_latest = default(bool?), System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
        {
            var urlBuilder_ = new System.Text.StringBuilder(_internalUrl).Append("/event?");
            Query(urlBuilder_, "limit", limit);
            Query(urlBuilder_, "after_id", after_id);
            Query(urlBuilder_, "event_series_id", event_series_id);
            Query(urlBuilder_, "status", status);
            Query(urlBuilder_, "event_type", event_type);
            Query(urlBuilder_, "object_ids", object_ids);
            Query(urlBuilder_, "object_name", object_name);
            Query(urlBuilder_, "before_date", before_date);
            Query(urlBuilder_, "after_date", after_date);
            Query(urlBuilder_, "object_type", object_type);
            Query(urlBuilder_, "show_only_latest", show_only_latest);
            Query(urlBuilder_, "filter_only_on_latest", filter_only_on_latest);
            return GetAsync<EventSummaryListResponse>(urlBuilder_, cancellationToken);
        }

        public VolumeGroupSummaryListResponse VolumeGroupGet(string effective_sla_domain_id = null, string primary_cluster_id = null, int? limit = default(int?), int? offset = default(int?), bool? is_relic = default(bool?), string name = null, Sla_assignment14? sla_assignment = default(Sla_assignment14?), Sort_by46? sort_by = default(Sort_by46?), Sort_order27? sort_order = default(Sort_order27?))
        {
            return System.Threading.Tasks.Task.Run(async () => await VolumeGroupGetAsync(effective_sla_domain_id, primary_cluster_id, limit, offset, is_relic, name, sla_assignment, sort_by, sort_order, System.Threading.CancellationToken.None)).GetAwaiter().GetResult();
        }

        public System.Threading.Tasks.Task<VolumeGroupSummaryListResponse> VolumeGroupGetAsync(string effective_sla_domain_id = null, string primary_cluster_id = null, int? limit = default(int?), int? offset = default(int?), bool? is_relic = default(bool?), string name = null, Sla_assignment14? sla_assignment = default(Sla_assignment14?), Sort_by46? sort_by = default(Sort_by46?), Sort_order27? sort_order = default(Sort_order27?), System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
        {
            var urlBuilder_ = new System.Text.StringBuilder(_internalUrl).Append("/volume_group?");
            Query(urlBuilder_, "effective_sla_domain_id", effective_sla_domain_id);
            Query(urlBuilder_, "primary_cluster_id", primary_cluster_id);
            Query(urlBuilder_, "limit", limit);
            Query(urlBuilder_, "offset", offset);
            Query(urlBuilder_, "is_relic", is_relic);
            Query(urlBuilder_, "name", name);
            Query(urlBuilder_, "sla_assignment", sla_assignment);
            Query(urlBuilder_, "sort_by", sort_by);
            Query(urlBuilder_, "sort_order", sort_order);
            return GetAsync<VolumeGroupSummaryListResponse>(urlBuilder_, cancellationToken);
        }

        public VolumeGroupSnapshotSummaryListResponse VolumeGroupSnapshotByIdGet2(string id)
        {
            return System.Threading.Tasks.Task.Run(async () => await VolumeGroupSnapshotByIdGet2Async(id, System.Threading.CancellationToken.None)).GetAwaiter().GetResult();
        }

        public System.Threading.Tasks.Task<VolumeGroupSnapshotSummaryListResponse> VolumeGroupSnapshotByIdGet2Async(string id, System.Threading.CancellationToken cancellationToken = default(System.Threading.CancellationToken))
        {
            if (id == null)
                throw new System.ArgumentNullException("id");
            return GetAsync<VolumeGroupSnapshotSummaryListResponse>(Path(_internalUrl, "/volume_group/{id}/snapshot", id), cancellationToken);
        }

        private string Path(string baseUrl, string route, string id)
        {
            return baseUrl + route.Replace("{id}", System.Uri.EscapeDataString(ConvertToString(id, System.Globalization.CultureInfo.InvariantCulture)));
        }

        /// <summary>
        /// Adds "name=value&amp;" for a value that is set; a list adds one pair per item.
        /// </summary>
        private void Query(System.Text.StringBuilder urlBuilder_, string name, object value)
        {
            if (value == null)
                return;
            if (value is System.Collections.Generic.IEnumerable<string> items)
            {
                foreach (var item in items)
                    urlBuilder_.Append(System.Uri.EscapeDataString(name) + "=").Append(System.Uri.EscapeDataString(ConvertToString(item, System.Globalization.CultureInfo.InvariantCulture))).Append("&");
                return;
            }
            if (value is System.DateTimeOffset date)
            {
                urlBuilder_.Append(System.Uri.EscapeDataString(name) + "=").Append(System.Uri.EscapeDataString(date.ToString("s", System.Globalization.CultureInfo.InvariantCulture))).Append("&");
                return;
            }
            urlBuilder_.Append(System.Uri.EscapeDataString(name) + "=").Append(System.Uri.EscapeDataString(ConvertToString(value, System.Globalization.CultureInfo.InvariantCulture))).Append("&");
        }

        private System.Threading.Tasks.Task<T> GetAsync<T>(System.Text.StringBuilder urlBuilder_, System.Threading.CancellationToken cancellationToken)
        {
            // The last character is the '?' or '&' the query left.
            urlBuilder_.Length--;
            return GetAsync<T>(urlBuilder_.ToString(), cancellationToken);
        }

        /// <summary>
        /// GET the URL: a 200 answer is read as T, a 204 gives T's default; any other status throws a RubrikException
        /// holding the status, the body and the headers.
        /// </summary>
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
                    _authorization.Prepare(client_, request_);

                    var response_ = await client_.SendAsync(request_, System.Net.Http.HttpCompletionOption.ResponseHeadersRead, cancellationToken).ConfigureAwait(false);
                    try
                    {
                        var headers_ = System.Linq.Enumerable.ToDictionary(response_.Headers, h_ => h_.Key, h_ => h_.Value);
                        if (response_.Content != null && response_.Content.Headers != null)
                        {
                            foreach (var item_ in response_.Content.Headers)
                                headers_[item_.Key] = item_.Value;
                        }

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
