// Stand-in for BirdMessenger: the builder, options and client 085 uses. HTTP goes through
// Microsoft.Extensions.Http, so the caller configures the HttpClient (e.g. its Authorization header)
// through IHttpClientBuilder as with the real library.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading;
using System.Threading.Tasks;
using BirdMessenger.Collections;
using Microsoft.Extensions.DependencyInjection;

namespace BirdMessenger
{
    public static class TusBuild
    {
        public static TusClientBuilder DefaultTusClientBuild(Uri tusHost) => new TusClientBuilder(tusHost);
    }

    public class TusClientBuilder
    {
        private readonly Uri tusHost;
        private readonly TusClientOptions options = new TusClientOptions();
        private readonly ServiceCollection services = new ServiceCollection();
        private readonly IHttpClientBuilder httpClientBuilder;

        internal TusClientBuilder(Uri tusHost)
        {
            this.tusHost = tusHost;
            httpClientBuilder = services.AddHttpClient(nameof(TusClient));
        }

        public TusClientBuilder Configure(Action<TusClientOptions, IHttpClientBuilder> configure)
        {
            configure(options, httpClientBuilder);
            return this;
        }

        public ITusClient Build()
        {
            var factory = services.BuildServiceProvider().GetRequiredService<IHttpClientFactory>();
            return new TusClient(tusHost, options, factory);
        }
    }

    public class TusClientOptions
    {
        /// <summary>Bytes sent per PATCH when the upload is not streamed; 1 MiB unless set.</summary>
        public Func<ITusClient, TusUploadContext, int> GetChunkUploadSize { get; set; }

        /// <summary>Metadata key the file's name is sent under.</summary>
        public string FileNameMetadataName { get; set; } = "fileName";
    }

    public class TusUploadContext
    {
        public Uri UploadUrl { get; internal set; }
        public long TotalSize { get; internal set; }
        public long UploadedSize { get; internal set; }
    }

    public class TusRequestOption
    {
        /// <summary>Send the rest of the file in one streamed PATCH instead of chunks.</summary>
        public bool UploadWithStreaming { get; set; }
    }

    public interface ITusClient
    {
        Task<Uri> Create(FileInfo fileInfo, MetadataCollection metadata, TusRequestOption requestOption = null);
        Task<bool> Upload(Uri url, FileInfo fileInfo, CancellationToken? cancellationToken = null, TusRequestOption requestOption = null);
        Task<bool> DeleteFile(Uri url);
    }

    internal class TusClient : ITusClient
    {
        private const string TusVersion = "1.0.0";
        private const int DefaultChunkSize = 1024 * 1024;
        private readonly Uri tusHost;
        private readonly TusClientOptions options;
        private readonly IHttpClientFactory factory;

        public TusClient(Uri tusHost, TusClientOptions options, IHttpClientFactory factory)
        {
            this.tusHost = tusHost;
            this.options = options;
            this.factory = factory;
        }

        public async Task<Uri> Create(FileInfo fileInfo, MetadataCollection metadata, TusRequestOption requestOption = null)
        {
            var all = new MetadataCollection();
            if (!string.IsNullOrEmpty(options.FileNameMetadataName))
                all[options.FileNameMetadataName] = fileInfo.Name;
            foreach (var pair in metadata ?? new MetadataCollection())
                all[pair.Key] = pair.Value;

            var request = NewRequest(HttpMethod.Post, tusHost);
            request.Headers.Add("Upload-Length", fileInfo.Length.ToString());
            request.Headers.Add("Upload-Metadata", all.Serialize());
            using (var response = await Send(request, CancellationToken.None, HttpStatusCode.Created))
            {
                return new Uri(tusHost, response.Headers.Location);
            }
        }

        public async Task<bool> Upload(Uri url, FileInfo fileInfo, CancellationToken? cancellationToken = null, TusRequestOption requestOption = null)
        {
            var token = cancellationToken ?? CancellationToken.None;
            long offset;
            using (var head = await Send(NewRequest(HttpMethod.Head, url), token, HttpStatusCode.OK))
            {
                offset = long.Parse(head.Headers.GetValues("Upload-Offset").First());
            }

            using (var file = new FileStream(fileInfo.FullName, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                var context = new TusUploadContext { UploadUrl = url, TotalSize = file.Length, UploadedSize = offset };
                while (offset < file.Length)
                {
                    file.Seek(offset, SeekOrigin.Begin);
                    var size = requestOption?.UploadWithStreaming == true
                        ? file.Length - offset
                        : Math.Min(file.Length - offset, options.GetChunkUploadSize?.Invoke(this, context) ?? DefaultChunkSize);
                    var buffer = new byte[size];
                    var read = 0;
                    while (read < size)
                        read += await file.ReadAsync(buffer, read, (int)(size - read), token);

                    var patch = NewRequest(new HttpMethod("PATCH"), url);
                    patch.Headers.Add("Upload-Offset", offset.ToString());
                    patch.Content = new ByteArrayContent(buffer);
                    patch.Content.Headers.ContentType = new MediaTypeHeaderValue("application/offset+octet-stream");
                    using (var response = await Send(patch, token, HttpStatusCode.NoContent))
                    {
                        offset = long.Parse(response.Headers.GetValues("Upload-Offset").First());
                    }
                    context.UploadedSize = offset;
                }
                return offset == file.Length;
            }
        }

        public async Task<bool> DeleteFile(Uri url)
        {
            using (var response = await factory.CreateClient(nameof(TusClient)).SendAsync(NewRequest(HttpMethod.Delete, url)))
            {
                return response.StatusCode == HttpStatusCode.NoContent;
            }
        }

        private static HttpRequestMessage NewRequest(HttpMethod method, Uri url)
        {
            var request = new HttpRequestMessage(method, url);
            request.Headers.Add("Tus-Resumable", TusVersion);
            return request;
        }

        /// <summary>Any other status than the expected one throws; the message carries the status name
        /// (e.g. Unauthorized, RequestEntityTooLarge), which callers look for.</summary>
        private async Task<HttpResponseMessage> Send(HttpRequestMessage request, CancellationToken token, HttpStatusCode expected)
        {
            var response = await factory.CreateClient(nameof(TusClient)).SendAsync(request, token);
            if (response.StatusCode != expected)
            {
                var body = response.Content == null ? string.Empty : await response.Content.ReadAsStringAsync();
                response.Dispose();
                throw new HttpRequestException($"tus {request.Method} {request.RequestUri} failed: {(int)response.StatusCode} {response.StatusCode} {body}");
            }
            return response;
        }
    }
}

namespace BirdMessenger.Collections
{
    using System.Collections.Generic;
    using System.Text;

    public class MetadataCollection : Dictionary<string, string>
    {
        /// <summary>Upload-Metadata header text: "key base64(UTF-8 value)" pairs joined by commas; an empty
        /// value sends the key alone.</summary>
        public string Serialize() => string.Join(",", this.Select(pair => string.IsNullOrEmpty(pair.Value)
            ? pair.Key
            : pair.Key + " " + Convert.ToBase64String(Encoding.UTF8.GetBytes(pair.Value))));
    }
}
