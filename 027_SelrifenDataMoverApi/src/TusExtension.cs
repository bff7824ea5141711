/*
 * Mounts a tus resumable upload endpoint and a download handler on the same path, both storing
 * files under the configured upload folder, which is read once at startup. Uploads require an
 * authenticated user with an installationid claim. Completed uploads are registered with the file
 * service under that installation, and deletions are reported to it first. The download middleware
 * follows the tus middleware and serves a stored file by id only when the file service also
 * returns it for the caller's installation, streaming the content with a type and name taken from
 * the upload metadata.
 */
using System.Diagnostics.CodeAnalysis;
using System.Net;
using System.Text;
using Selrifen.DataMover.Api.Services.BLL;
using Selrifen.DataMover.Api.Services.Contracts;
using tusdotnet;
using tusdotnet.Interfaces;
using tusdotnet.Models;
using tusdotnet.Models.Configuration;
using tusdotnet.Stores;

namespace Selrifen.DataMover.Api;

public static class TusExtension
{
    public static IApplicationBuilder UseTusInSelrifen(this IApplicationBuilder app, string endpointPath = "/api/v1/files/tus")
    {
        string targetUploadPath = ConfigParamBLL.GetRDCFileUploadPath();
        // The configuration lambda receives each request's context, so a new disk store over the
        // same folder backs each request.
        app = app.UseTus((httpContext) =>
        {
            return new DefaultTusConfiguration
            {
                Store = new TusDiskStore(targetUploadPath),
                UrlPath = endpointPath,
                UsePipelinesIfAvailable = true,
                Events = new Events
                {
                    OnFileCompleteAsync = async eventContext =>
                    {
                        // Registration is skipped when the claim is missing or no file service is
                        // registered.
                        var installationId = eventContext?.HttpContext?.User.FindFirst("installationid")?.Value;
                        if (eventContext != null && installationId != null)
                        {
                            var diService = eventContext.HttpContext.RequestServices.GetService<IFileService>();
                            var file = await eventContext.GetFileAsync();

                            if (diService != null)
                            {
                                await diService.RegisterUploadedFile(installationId, file, eventContext.CancellationToken);
                            }
                        }
                    },
                    OnBeforeDeleteAsync = async eventContext =>
                    {
                        var installationId = eventContext?.HttpContext?.User.FindFirst("installationid")?.Value;
                        if (eventContext != null && installationId != null)
                        {
                            var diService = eventContext.HttpContext.RequestServices.GetService<IFileService>();
                            var file = await eventContext.GetFileAsync();

                            if (diService != null)
                            {
                                // This is called from the before-delete event, so the file service
                                // hears of the deletion while the stored file can still be read.
                                await diService.DeleteRegisteredFile(installationId, file, eventContext.CancellationToken);
                            }
                        }
                    },
                    OnAuthorizeAsync = eventContext =>
                    {
                        // Unauthenticated callers get 401, authenticated callers without an
                        // installationid claim get 403, and anyone else proceeds.
                        if (!(eventContext?.HttpContext?.User?.Identity?.IsAuthenticated == true))
                        {
                            eventContext?.FailRequest(HttpStatusCode.Unauthorized);
                            return Task.CompletedTask;
                        }

                        var installationId = eventContext.HttpContext?.User.FindFirst("installationid")?.Value;
                        if (installationId is null)
                        {
                            eventContext?.FailRequest(HttpStatusCode.Forbidden);
                            return Task.CompletedTask;
                        }

                        return Task.CompletedTask;
                        
                    }
                }
            };
        });
        // Added after UseTus, so it sees only the requests that the tus middleware passes on.
        app.Use(TusDownload(endpointPath, targetUploadPath));

        return app;
    }

    private static Func<HttpContext, Func<Task>, Task> TusDownload(string path, string targetPath) =>
        async (HttpContext httpContext, Func<Task> next) =>
        {
            // Ordinal match: /api/v1/files/tus/abc leaves remainingPath /abc, giving the file id
            // abc, while the bare endpoint path gives an empty id and falls through to next.
            if (httpContext.Request.Path.StartsWithSegments(new PathString(path), StringComparison.Ordinal, out var remainingPath))
            {
                if (httpContext?.User?.Identity?.IsAuthenticated != true)
                {
                    httpContext.Response.StatusCode = 401;
                    await httpContext.Response.WriteAsync("Authenticate please.", httpContext.RequestAborted);
                    return;
                }
                
                var fileId = remainingPath.Value?.TrimStart('/');
                if (!string.IsNullOrEmpty(fileId))
                {
                    var store = new TusDiskStore(targetPath);
                    var file = await store.GetFileAsync(fileId, httpContext.RequestAborted);
                    // A finished upload is registered under the installation that sent it; other installations do not get it.
                    var installationId = httpContext.User.FindFirst("installationid")?.Value ?? string.Empty;
                    // The registered stream serves only as a presence check and is disposed when
                    // the handler ends; the content itself comes from the tus store.
                    using var registered = httpContext.RequestServices.GetService<IFileService>()?.FetchFile(installationId, fileId)?.FileStream;
                    if (file is null || registered is null)
                    {
                        httpContext.Response.StatusCode = 404;
                        await httpContext.Response.WriteAsync($"File with id {fileId} was not found.", httpContext.RequestAborted);
                        return;
                    }

                    var metadata = await file.GetMetadataAsync(httpContext.RequestAborted);
                    // Falls back to application/octet-stream when the upload carried no
                    // contentType metadata.
                    httpContext!.Response.ContentType = metadata.ContainsKey("contentType") ? metadata["contentType"].GetString(Encoding.UTF8) : "application/octet-stream";

                    // Only uploads that sent fileName metadata get a Content-Disposition
                    // attachment header.
                    if (metadata.ContainsKey("fileName"))
                    {
                        var filename = metadata["fileName"].GetString(Encoding.UTF8);
                        httpContext.Response.Headers.Add("Content-Disposition", $"attachment; filename=\"{filename}\"");
                    }

                    using (var fileStream = await file.GetContentAsync(httpContext.RequestAborted))
                    {
                        // The copy honours request abortion, so a dropped client ends it early.
                        await fileStream.CopyToAsync(httpContext.Response.Body, httpContext.RequestAborted);
                    }
                }
                else
                {
                    await next();
                }
            }
            else
            {
                await next();
            }
        };

}
