// Stand-in for Microsoft.OData.Client.DataServiceContext: the service root, the credentials, entity set queries
// and the GET of a query or of a next link, read from OData JSON.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;

namespace Microsoft.OData.Client
{
    public class DataServiceContext
    {
        public DataServiceContext(Uri serviceRoot)
        {
            BaseUri = serviceRoot;
        }

        public Uri BaseUri { get; set; }

        /// <summary>Sent when the service challenges (HTTP 401 with WWW-Authenticate).</summary>
        public ICredentials Credentials { get; set; }

        /// <summary>Request timeout in seconds; 0 keeps the HTTP client's default.</summary>
        public int Timeout { get; set; }

        public DataServiceQuery<T> CreateQuery<T>(string entitySetName) => new DataServiceQuery<T>(this, entitySetName);

        public QueryOperationResponse<T> Execute<T>(DataServiceQueryContinuation<T> continuation) => ExecuteUri<T>(continuation.NextLinkUri);

        internal Uri ResolveUri(string relativePath)
        {
            string root = BaseUri.AbsoluteUri.EndsWith("/") ? BaseUri.AbsoluteUri : BaseUri.AbsoluteUri + "/";
            return new Uri(new Uri(root), relativePath);
        }

        internal QueryOperationResponse<T> ExecuteUri<T>(Uri requestUri)
        {
            using (var handler = new HttpClientHandler { Credentials = Credentials })
            using (var client = new HttpClient(handler))
            {
                if (Timeout > 0)
                    client.Timeout = TimeSpan.FromSeconds(Timeout);
                client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
                client.DefaultRequestHeaders.Add("OData-Version", "4.0");
                client.DefaultRequestHeaders.Add("OData-MaxVersion", "4.0");

                HttpResponseMessage response;
                try
                {
                    response = client.GetAsync(requestUri).GetAwaiter().GetResult();
                }
                catch (Exception e)
                {
                    throw new DataServiceQueryException("An error occurred while processing this request.", e);
                }
                using (response)
                {
                    string body = response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
                    if (!response.IsSuccessStatusCode)
                        throw new DataServiceQueryException("An error occurred while processing this request.",
                            new DataServiceClientException(body, (int)response.StatusCode));

                    JObject payload = JObject.Parse(body);
                    var serializer = JsonSerializer.Create(new JsonSerializerSettings
                    {
                        ContractResolver = new OriginalNameContractResolver(),
                        DateParseHandling = DateParseHandling.DateTimeOffset
                    });
                    List<T> items = payload["value"] is JArray values
                        ? values.Select(v => v.ToObject<T>(serializer)).ToList()
                        : new List<T> { payload.ToObject<T>(serializer) };
                    foreach (var entity in items.OfType<BaseEntityType>())
                        entity.Context = this;

                    string nextLink = (string)payload["@odata.nextLink"];
                    var continuation = nextLink == null ? null : new DataServiceQueryContinuation<T>(new Uri(requestUri, nextLink));
                    return new QueryOperationResponse<T>(items, continuation);
                }
            }
        }

        /// <summary>Properties are read under their model name ([OriginalName]) where it is given.</summary>
        private sealed class OriginalNameContractResolver : DefaultContractResolver
        {
            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                JsonProperty property = base.CreateProperty(member, memberSerialization);
                var originalName = member.GetCustomAttribute<OriginalNameAttribute>();
                if (originalName != null)
                    property.PropertyName = originalName.OriginalName;
                return property;
            }
        }
    }

    /// <summary>One page of a query's results, with the link to the next page when there is one.</summary>
    public class QueryOperationResponse<T> : IEnumerable<T>
    {
        private readonly List<T> _items;
        private readonly DataServiceQueryContinuation<T> _continuation;

        internal QueryOperationResponse(List<T> items, DataServiceQueryContinuation<T> continuation)
        {
            _items = items;
            _continuation = continuation;
        }

        public DataServiceQueryContinuation<T> GetContinuation() => _continuation;

        public IEnumerator<T> GetEnumerator() => _items.GetEnumerator();

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class DataServiceQueryContinuation<T>
    {
        internal DataServiceQueryContinuation(Uri nextLinkUri) { NextLinkUri = nextLinkUri; }

        public Uri NextLinkUri { get; }
    }

    /// <summary>A request the service failed; InnerException is the service's answer (DataServiceClientException).</summary>
    public class DataServiceQueryException : InvalidOperationException
    {
        public DataServiceQueryException(string message, Exception innerException) : base(message, innerException) { }
    }

    public class DataServiceClientException : InvalidOperationException
    {
        public DataServiceClientException(string message, int statusCode) : base(message) { StatusCode = statusCode; }

        public int StatusCode { get; }
    }
}
