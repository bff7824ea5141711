// .NET 5+ HttpRequestException(message, inner, statusCode) and its StatusCode, which .NET Framework 4.8 lacks; the
// connectors throw it with the response's status and their retry policies read it back (Unauthorized => log in again).
// In namespace Selrifen.DataCollection so that every Selrifen.DataCollection.* file binds to it; it is still a
// System.Net.Http.HttpRequestException for any other catcher.
using System.Net;

namespace Selrifen.DataCollection;

public class HttpRequestException : System.Net.Http.HttpRequestException
{
    public HttpRequestException(string? message) : base(message) { }

    public HttpRequestException(string? message, Exception? inner) : base(message, inner) { }

    public HttpRequestException(string? message, Exception? inner, HttpStatusCode? statusCode) : base(message, inner)
    {
        StatusCode = statusCode;
    }

    public HttpStatusCode? StatusCode { get; }
}
