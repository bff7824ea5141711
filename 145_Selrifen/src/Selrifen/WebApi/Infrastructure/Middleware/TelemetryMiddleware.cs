using System.Diagnostics;
using Serilog;
using Serilog.Context;

namespace Selrifen.WebApi.Infrastructure.Middleware;

/// <summary>
/// Pushes request metadata into Serilog LogContext so every log line
/// emitted during the request includes correlation fields.
/// Also logs slow requests (> SlowRequestThresholdMs) at Warning level.
/// </summary>
public class TelemetryMiddleware(RequestDelegate next)
{
    private readonly RequestDelegate _next = next;
    private const int SlowRequestThresholdMs = 2000;

    public async Task Invoke(HttpContext context)
    {
        // Skip health probes
        if (context.Request.Path.StartsWithSegments("/api/system/status") ||
            context.Request.Path.StartsWithSegments("/swagger"))
        {
            await _next(context);
            return;
        }

        var stopwatch = Stopwatch.StartNew();

        // Enrich every log line written during this request
        using (LogContext.PushProperty("CorrelationId",
            context.Request.Headers["X-Correlation-Id"].FirstOrDefault() ?? context.TraceIdentifier))
        using (LogContext.PushProperty("RequestPath", context.Request.Path.Value))
        using (LogContext.PushProperty("RequestMethod", context.Request.Method))
        using (LogContext.PushProperty("SourceIP",
            context.Connection.RemoteIpAddress?.ToString() ?? "unknown"))
        {
            await _next(context);

            stopwatch.Stop();

            if (stopwatch.ElapsedMilliseconds > SlowRequestThresholdMs)
            {
                Log.Warning(
                    "Slow request: {Method} {Path} completed in {ElapsedMs}ms with status {StatusCode}",
                    context.Request.Method,
                    context.Request.Path,
                    stopwatch.ElapsedMilliseconds,
                    context.Response.StatusCode);
            }
        }
    }
}

public static class TelemetryMiddlewareExtensions
{
    public static IApplicationBuilder UseTelemetryMiddleware(this IApplicationBuilder builder)
        => builder.UseMiddleware<TelemetryMiddleware>();
}
