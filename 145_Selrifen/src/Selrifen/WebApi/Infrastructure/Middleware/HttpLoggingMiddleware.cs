/*
 * Logs each HTTP request and its response through Serilog, except for the /status/ok path, which
 * passes straight through. The request line is logged before the rest of the pipeline runs. The
 * response body is captured by swapping the response stream for a memory buffer, then copied back
 * to the client and returned as text for the response log line. Body text goes to the log only for
 * status codes of 300 or more.
 */
using Serilog;

namespace Selrifen.WebApi.Infrastructure.Middleware;

public class HttpLoggingMiddleware(RequestDelegate next)
{
    private readonly RequestDelegate _next = next;

    public async Task Invoke(HttpContext context)
    {
        // This is an exact string comparison, so only that path itself is skipped, not paths below
        // it.
        if (context.Request.Path != "/status/ok")
        {
            LogRequest(context);
            var (response, responseText) = await LogResponseAsync(context);

            // Success responses below 300 log without content, so their Debug data line shows an
            // empty body, while redirects and errors include the captured text.
            if (response.StatusCode >= 300)
            {
                LogResponse(context, responseText);
            }
            else
            {
                LogResponse(context);
            }
        }
        else
        {
            await _next(context);
        }
    }

    private async Task<Tuple<HttpResponse, string>> LogResponseAsync(HttpContext context)
    {
        var response = context.Response;

        // Keep the real client stream so it can be put back on every exit path before the buffer
        // is disposed.
        var responseBodyStream = response.Body;

        var responseBodyAsText = "";

        using (var responseBody = new MemoryStream())
        {
            // response body uses isteam, we need to change this to a memorystream
            response.Body = responseBody;

            try
            {
                await _next(context);
            }
            catch
            {
                // Restore the original stream before the exception leaves, since the using block
                // is about to dispose the buffer.
                response.Body = responseBodyStream;
                throw;
            }

            // ignore png responses
            if (response.ContentType != null && !response.ContentType.ToLower().Contains("image/png"))
            {
                // now response has been streamed 
                response.Body.Seek(0, SeekOrigin.Begin);

                // Non-PNG content is read as text from the start of the buffer, and with no
                // content type at all the text stays empty.
                responseBodyAsText = await new StreamReader(response.Body).ReadToEndAsync();

                response.Body.Seek(0, SeekOrigin.Begin);
            }

            // revert response body to original stream
            responseBody.Seek(0, SeekOrigin.Begin);
            // Copying the buffer into the original stream is what actually sends the body to the
            // client, and it runs for PNG and untyped responses too.
            await responseBody.CopyToAsync(responseBodyStream);
        }

        response.Body = responseBodyStream;

        return new Tuple<HttpResponse, string>(response, responseBodyAsText.Cleanup());
    }

    private void LogRequest(HttpContext context)
    {
        var request = context.Request;

        var userName = context.User.GetUsername();
        var userEmail = context.User.GetEmail();
        var context2 = userName + ":" + userEmail;

        Log.Information($"REQUEST >> {request.Protocol} {request.Method}{(request.IsHttps ? "s" : "")}//{request.Host}{request.Path} {request.QueryString} [{context2}]");
        // Only form field names are logged, not values, and reading Form here parses the posted
        // form before the downstream handlers run.
        if (request.Method == "POST" && request.HasFormContentType)
        {
            Log.Debug($"REQUEST DATA >> {string.Join(", ", request.Form.Keys)} [{context2}]");
        }
    }

    private void LogResponse(HttpContext context, string? content = null)
    {
        var request = context.Request;
        var response = context.Response;

        var userName = context.User.GetUsername();
        var userEmail = context.User.GetEmail();
        var context2 = userName + ":" + userEmail;

        Log.Information($"RESPONSE ({context.TraceIdentifier}) << {request.Protocol} {response.StatusCode} {request.Method}{(request.IsHttps ? "s" : "")}//{request.Host}{request.Path}  [{context2}]");
        Log.Debug($"RESPONSE DATA << {context.TraceIdentifier} >> {content}  [{context2}]");
    }
}
