// Stands in for the AWS SDK for .NET service packages that no registry serves here: AWSSDK.RDS, .Redshift, .FSx,
// .ElasticFileSystem, .Backup, .DLM, .CloudTrail, .CloudWatch, .CostExplorer, .IdentityManagement and .Organizations
// (the served ones, AWSSDK.Core/.EC2/.S3/.SecurityToken/.DynamoDBv2, are used as they are). Only the clients,
// operations and model members the AWS collector (049_AwsNative) calls are here, under the SDK's own names.
//
// Each operation is one HTTP call in the AWS JSON protocol's form: POST / with "X-Amz-Target: <prefix>.<Operation>"
// and the request as JSON (the model's property names); a 2xx answer is the response as JSON, any other status an
// error {"__type": code, "message": text} thrown as the service's Amazon...Exception (an AmazonServiceException).
// The endpoint is the config's ServiceURL, else the SDK's own endpoint settings AWS_ENDPOINT_URL_<SERVICE ID> and
// AWS_ENDPOINT_URL (environment), else https://<endpoint prefix>.<region>.amazonaws.com; so the clients reach the
// HTTP stand-in (stubs/HttpStub) the same way the real SDK clients do. Requests are not signed: the Authorization
// header carries the credential scope only ("AWS4-HMAC-SHA256 Credential=<access key>/<region>/<signing name>").
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Amazon.Runtime;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;

namespace Amazon.Runtime.Stubs
{
    /// <summary>The settings a client of a stood-in service reads (those of the SDK's ClientConfig that are set).</summary>
    public abstract class ServiceConfig
    {
        public RegionEndpoint RegionEndpoint { get; set; }
        public string ServiceURL { get; set; }
        public int MaxErrorRetry { get; set; }
        public TimeSpan? Timeout { get; set; }
    }

    public abstract class ServiceClient : IDisposable
    {
        private static readonly HttpClient Http = new HttpClient();

        internal static readonly JsonSerializerSettings Json = new JsonSerializerSettings
        {
            NullValueHandling = NullValueHandling.Ignore,
            DateTimeZoneHandling = DateTimeZoneHandling.Utc,
            Converters = { new ConstantClassConverter() },
            ContractResolver = new DefaultContractResolver(),
        };

        private readonly AWSCredentials _credentials;
        private readonly ServiceConfig _config;
        private readonly string _targetPrefix, _endpointPrefix, _serviceId;

        protected ServiceClient(AWSCredentials credentials, ServiceConfig config, string targetPrefix, string endpointPrefix, string serviceId)
        {
            _credentials = credentials;
            _config = config;
            _targetPrefix = targetPrefix;
            _endpointPrefix = endpointPrefix;
            _serviceId = serviceId;
        }

        protected abstract AmazonServiceException CreateException(string message, string errorCode, HttpStatusCode statusCode);

        private RegionEndpoint Region => _config.RegionEndpoint ?? FallbackRegionFactory.GetRegionEndpoint() ?? RegionEndpoint.USEast1;

        private string Endpoint()
        {
            string url = _config.ServiceURL
                ?? Environment.GetEnvironmentVariable("AWS_ENDPOINT_URL_" + _serviceId.ToUpperInvariant().Replace(' ', '_'))
                ?? Environment.GetEnvironmentVariable("AWS_ENDPOINT_URL");
            return string.IsNullOrEmpty(url) ? $"https://{_endpointPrefix}.{Region.SystemName}.amazonaws.com" : url.TrimEnd('/');
        }

        protected async Task<TResponse> InvokeAsync<TResponse>(string operation, object request, CancellationToken cancellationToken)
            where TResponse : new()
        {
            var credentials = (_credentials ?? FallbackCredentialsFactory.GetCredentials()).GetCredentials();
            using (var message = new HttpRequestMessage(HttpMethod.Post, Endpoint() + "/"))
            {
                message.Headers.TryAddWithoutValidation("X-Amz-Target", _targetPrefix + "." + operation);
                message.Headers.TryAddWithoutValidation("Authorization",
                    $"AWS4-HMAC-SHA256 Credential={credentials.AccessKey}/{Region.SystemName}/{_endpointPrefix}");
                if (!string.IsNullOrEmpty(credentials.Token))
                    message.Headers.TryAddWithoutValidation("X-Amz-Security-Token", credentials.Token);
                message.Content = new StringContent(JsonConvert.SerializeObject(request ?? new object(), Json), Encoding.UTF8, "application/x-amz-json-1.1");

                var timeout = _config.Timeout.HasValue ? new CancellationTokenSource(_config.Timeout.Value) : new CancellationTokenSource();
                using (timeout)
                using (var linked = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken, timeout.Token))
                using (var answer = await Http.SendAsync(message, linked.Token).ConfigureAwait(false))
                {
                    string body = await answer.Content.ReadAsStringAsync().ConfigureAwait(false);
                    if (!answer.IsSuccessStatusCode)
                    {
                        string code = null, text = null;
                        try
                        {
                            var error = JObject.Parse(body);
                            code = ((string)error["__type"])?.Split('#').Last();
                            text = (string)(error["message"] ?? error["Message"]);
                        }
                        catch (JsonException)
                        {
                            text = body;
                        }
                        throw CreateException(text ?? answer.ReasonPhrase, code ?? answer.StatusCode.ToString(), answer.StatusCode);
                    }
                    var response = string.IsNullOrWhiteSpace(body) ? new TResponse() : JsonConvert.DeserializeObject<TResponse>(body, Json);
                    if (response is AmazonWebServiceResponse awsResponse)
                        awsResponse.HttpStatusCode = answer.StatusCode;
                    return response;
                }
            }
        }

        public void Dispose()
        {
        }
    }

    /// <summary>Reads and writes the SDK's string enums (ConstantClass) as their plain text.</summary>
    internal sealed class ConstantClassConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType) => typeof(ConstantClass).IsAssignableFrom(objectType);

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer) =>
            reader.TokenType == JsonToken.Null ? null : Activator.CreateInstance(objectType, Convert.ToString(reader.Value, CultureInfo.InvariantCulture));

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer) => writer.WriteValue(((ConstantClass)value).Value);
    }
}
