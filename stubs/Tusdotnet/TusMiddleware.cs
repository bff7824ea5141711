// Stand-in for tusdotnet: UseTus and the request handling of the tus 1.0.0 core protocol
// (OPTIONS, HEAD, PATCH) with the creation (POST) and termination (DELETE) extensions.
using System.Net;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using tusdotnet.Models;
using tusdotnet.Models.Configuration;

namespace tusdotnet
{
    public static class TusAppBuilderExtensions
    {
        public static IApplicationBuilder UseTus(this IApplicationBuilder builder, Func<HttpContext, DefaultTusConfiguration> configFactory)
        {
            return builder.Use(async (HttpContext context, Func<Task> next) =>
            {
                var config = configFactory(context);
                if (!context.Request.Path.StartsWithSegments(new PathString(config.UrlPath), StringComparison.OrdinalIgnoreCase, out var rest)
                    || !await TusProtocol.Handle(context, config, rest.Value?.Trim('/') ?? string.Empty))
                {
                    await next();
                }
            });
        }
    }

    internal static class TusProtocol
    {
        private const string Version = "1.0.0";
        private const string OffsetContentType = "application/offset+octet-stream";

        /// <summary>Answers a tus request; false when the request is not one of tus's (e.g. a GET), so the
        /// next middleware gets it.</summary>
        public static async Task<bool> Handle(HttpContext context, DefaultTusConfiguration config, string fileId)
        {
            var request = context.Request;
            var response = context.Response;
            var method = request.Headers["X-HTTP-Method-Override"].FirstOrDefault() ?? request.Method;
            var isCreate = HttpMethods.IsPost(method) && fileId.Length == 0;
            var isFileRequest = fileId.Length > 0 && !fileId.Contains('/')
                && (HttpMethods.IsHead(method) || HttpMethods.IsPatch(method) || HttpMethods.IsDelete(method));

            if (HttpMethods.IsOptions(method))
            {
                response.Headers["Tus-Resumable"] = Version;
                response.Headers["Tus-Version"] = Version;
                response.Headers["Tus-Extension"] = "creation,termination";
                response.StatusCode = (int)HttpStatusCode.NoContent;
                return true;
            }
            if (!isCreate && !isFileRequest)
                return false;

            response.Headers["Tus-Resumable"] = Version;
            response.Headers["Cache-Control"] = "no-store";
            if (request.Headers["Tus-Resumable"] != Version)
            {
                response.Headers["Tus-Version"] = Version;
                await Fail(context, HttpStatusCode.PreconditionFailed, "Tus-Resumable header must be " + Version);
                return true;
            }

            var events = config.Events ?? new Events();
            var cancellationToken = context.RequestAborted;
            if (events.OnAuthorizeAsync != null)
            {
                var authorize = new AuthorizeContext { HttpContext = context, CancellationToken = cancellationToken, FileId = fileId, Store = config.Store };
                await events.OnAuthorizeAsync(authorize);
                if (authorize.FailedStatus.HasValue)
                {
                    await Fail(context, authorize.FailedStatus.Value, authorize.FailedMessage);
                    return true;
                }
            }

            if (isCreate)
            {
                if (!long.TryParse(request.Headers["Upload-Length"], out var uploadLength) || uploadLength < 0)
                {
                    await Fail(context, HttpStatusCode.BadRequest, "Header Upload-Length must be a non-negative number");
                    return true;
                }
                string metadata = request.Headers["Upload-Metadata"];
                if (Metadata.Parse(metadata) == null)
                {
                    await Fail(context, HttpStatusCode.BadRequest, "Header Upload-Metadata is not valid");
                    return true;
                }

                var newId = await config.Store.CreateFileAsync(uploadLength, metadata, cancellationToken);
                response.Headers["Location"] = config.UrlPath.TrimEnd('/') + "/" + newId;
                response.StatusCode = (int)HttpStatusCode.Created;
                if (uploadLength == 0)
                    await Complete(context, config, events, newId);
                return true;
            }

            var length = await config.Store.GetUploadLengthAsync(fileId, cancellationToken);
            if (length == null)
            {
                await Fail(context, HttpStatusCode.NotFound, null);
                return true;
            }

            if (HttpMethods.IsHead(method))
            {
                response.Headers["Upload-Offset"] = (await config.Store.GetUploadOffsetAsync(fileId, cancellationToken)).ToString();
                response.Headers["Upload-Length"] = length.Value.ToString();
                var metadata = await config.Store.GetUploadMetadataAsync(fileId, cancellationToken);
                if (!string.IsNullOrEmpty(metadata))
                    response.Headers["Upload-Metadata"] = metadata;
                response.StatusCode = (int)HttpStatusCode.OK;
                return true;
            }

            if (HttpMethods.IsDelete(method))
            {
                if (events.OnBeforeDeleteAsync != null)
                    await events.OnBeforeDeleteAsync(new BeforeDeleteContext { HttpContext = context, CancellationToken = cancellationToken, FileId = fileId, Store = config.Store });
                await config.Store.DeleteFileAsync(fileId, cancellationToken);
                response.StatusCode = (int)HttpStatusCode.NoContent;
                return true;
            }

            // PATCH
            if (!string.Equals(request.ContentType, OffsetContentType, StringComparison.OrdinalIgnoreCase))
            {
                await Fail(context, HttpStatusCode.UnsupportedMediaType, "Content-Type must be " + OffsetContentType);
                return true;
            }
            if (!long.TryParse(request.Headers["Upload-Offset"], out var clientOffset) || clientOffset < 0)
            {
                await Fail(context, HttpStatusCode.BadRequest, "Header Upload-Offset must be a non-negative number");
                return true;
            }
            var offset = await config.Store.GetUploadOffsetAsync(fileId, cancellationToken);
            if (clientOffset != offset)
            {
                await Fail(context, HttpStatusCode.Conflict, $"Offset does not match file. File offset: {offset}. Request offset: {clientOffset}");
                return true;
            }
            if (request.ContentLength.HasValue && offset + request.ContentLength.Value > length.Value)
            {
                await Fail(context, HttpStatusCode.RequestEntityTooLarge, "Request contains more data than the file's upload length");
                return true;
            }
            if (offset == length.Value)
            {
                await Fail(context, HttpStatusCode.BadRequest, "Upload is already complete");
                return true;
            }

            await config.Store.AppendDataAsync(fileId, request.Body, cancellationToken);
            var newOffset = await config.Store.GetUploadOffsetAsync(fileId, CancellationToken.None);
            if (newOffset > length.Value)
            {
                await config.Store.DeleteFileAsync(fileId, CancellationToken.None);
                await Fail(context, HttpStatusCode.RequestEntityTooLarge, "Request contains more data than the file's upload length");
                return true;
            }
            response.Headers["Upload-Offset"] = newOffset.ToString();
            response.StatusCode = (int)HttpStatusCode.NoContent;
            if (newOffset == length.Value)
                await Complete(context, config, events, fileId);
            return true;
        }

        private static Task Complete(HttpContext context, DefaultTusConfiguration config, Events events, string fileId) =>
            events.OnFileCompleteAsync == null
                ? Task.CompletedTask
                : events.OnFileCompleteAsync(new FileCompleteContext { HttpContext = context, CancellationToken = context.RequestAborted, FileId = fileId, Store = config.Store });

        private static async Task Fail(HttpContext context, HttpStatusCode status, string message)
        {
            context.Response.StatusCode = (int)status;
            if (!string.IsNullOrEmpty(message))
            {
                context.Response.ContentType = "text/plain";
                await context.Response.WriteAsync(message, context.RequestAborted);
            }
        }
    }
}
