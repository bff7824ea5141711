// Stand-in for tusdotnet: the configuration, metadata and event types 027 uses.
using System.Net;
using System.Text;
using Microsoft.AspNetCore.Http;
using tusdotnet.Interfaces;

namespace tusdotnet.Models
{
    public class DefaultTusConfiguration
    {
        public ITusStore Store { get; set; }

        /// <summary>Path the uploads are served under, e.g. /api/v1/files/tus; files live at {UrlPath}/{fileId}.</summary>
        public string UrlPath { get; set; }

        /// <summary>Kept for the callers; request bodies are always read as streams here.</summary>
        public bool UsePipelinesIfAvailable { get; set; }

        public Configuration.Events Events { get; set; }
    }

    /// <summary>One Upload-Metadata value (the raw bytes of its Base64 text).</summary>
    public class Metadata
    {
        private readonly byte[] value;

        public Metadata(byte[] value)
        {
            this.value = value;
        }

        public byte[] GetBytes() => value;

        public string GetString(Encoding encoding) => encoding.GetString(value);

        /// <summary>Parses an Upload-Metadata header ("key base64,key base64,key"); null when it breaks the tus rules.</summary>
        public static Dictionary<string, Metadata> Parse(string header)
        {
            var result = new Dictionary<string, Metadata>();
            if (string.IsNullOrEmpty(header))
                return result;

            foreach (var pair in header.Split(','))
            {
                var parts = pair.Trim().Split(' ');
                if (parts.Length > 2 || parts[0].Length == 0 || result.ContainsKey(parts[0]))
                    return null;
                try
                {
                    result[parts[0]] = new Metadata(parts.Length == 2 ? Convert.FromBase64String(parts[1]) : Array.Empty<byte>());
                }
                catch (FormatException)
                {
                    return null;
                }
            }
            return result;
        }
    }
}

namespace tusdotnet.Models.Configuration
{
    public class Events
    {
        public Func<AuthorizeContext, Task> OnAuthorizeAsync { get; set; }
        public Func<FileCompleteContext, Task> OnFileCompleteAsync { get; set; }
        public Func<BeforeDeleteContext, Task> OnBeforeDeleteAsync { get; set; }
    }

    public abstract class EventContext
    {
        public HttpContext HttpContext { get; internal set; }
        public CancellationToken CancellationToken { get; internal set; }
        public string FileId { get; internal set; }
        internal ITusStore Store { get; set; }

        public Task<ITusFile> GetFileAsync() => Store.GetFileAsync(FileId, CancellationToken);
    }

    public class AuthorizeContext : EventContext
    {
        internal HttpStatusCode? FailedStatus { get; private set; }
        internal string FailedMessage { get; private set; }

        public void FailRequest(HttpStatusCode statusCode, string message = null)
        {
            FailedStatus = statusCode;
            FailedMessage = message;
        }
    }

    public class FileCompleteContext : EventContext
    {
    }

    public class BeforeDeleteContext : EventContext
    {
    }
}

namespace tusdotnet.Models.Expiration
{
    /// <summary>Upload expiration is not kept by this stand-in; the type holds the namespace 027 imports.</summary>
    public abstract class ExpirationBase
    {
    }
}

namespace tusdotnet.Helpers
{
    public static class CorsHelper
    {
        /// <summary>The tus response headers a browser client must be allowed to read.</summary>
        public static string[] GetExposedHeaders() => new[]
        {
            "Upload-Offset", "Location", "Upload-Length", "Tus-Version", "Tus-Resumable", "Tus-Max-Size",
            "Tus-Extension", "Upload-Metadata", "Upload-Defer-Length", "Upload-Concat", "Upload-Expires"
        };
    }
}
