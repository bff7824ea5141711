/*
 * Wraps the rest of the request pipeline so that any exception thrown downstream is logged through
 * Serilog, together with the request path and the caller's name and email claims, and then
 * rethrown to the middleware above it.
 */
using Serilog;
using System.Security.Claims;

namespace Selrifen.WebApi.Infrastructure.Middleware;

public class ErrorHandlingMiddleware(RequestDelegate next)
{
    private readonly RequestDelegate _next = next;

    public async Task Invoke(HttpContext context)
    {
        try
        {
            await _next(context);
        }
        
        catch (Exception exception)
        {
            await Log(context, exception);
            await HandleException(context, exception);

            // Rethrowing keeps the original exception and stack trace, so outer middleware or the
            // host still produce the error response and this class only records it.
            throw;
        }
    }

    private async Task HandleException(HttpContext context, Exception exception)
    {
    }

    private async Task Log(HttpContext context, Exception exception)
    {
        var ex = exception;

        // Name and email are looked up by claim type, and a missing claim leaves its slot blank,
        // giving e.g. "User: :".
        string message = $@"{ex.Message}{Environment.NewLine}" +
            $@"{ex.StackTrace}{Environment.NewLine}" +
            $@"{ex.ToString()}{Environment.NewLine}" +
            $@"{context.Request.Path}{Environment.NewLine}" +
            $@"User: {context.User?.Claims?.FirstOrDefault(claim => claim.Type == ClaimTypes.Name)?.Value}:{context.User?.Claims?.FirstOrDefault(claim => claim.Type == ClaimTypes.Email)?.Value}";

        try
        {
            Serilog.Log.Error(exception, message);
        }
        catch (Exception ex2)
        {
            Serilog.Log.Error(exception, message);
        }
    }
}
