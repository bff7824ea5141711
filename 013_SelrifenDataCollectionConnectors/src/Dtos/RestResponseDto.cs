/*
 * Copies a RestSharp response into an object of plain settable properties and rebuilds a
 * RestResponse from it. MapFromRestResponse keeps status, content and error text, can flatten
 * headers into string pairs, and swaps the exception for a SafeException snapshot.
 * MapToRestResponse reverses this, but header values come back as strings and the exception as a
 * plain Exception.
 */
using RestSharp;

namespace Selrifen.DataCollection.Connectors.Dtos;

public class RestResponseDto
{
    public System.Net.HttpStatusCode StatusCode { get; set; }
    public bool IsSuccessStatusCode { get; set; }
    public string? Content { get; set; }
    public List<SimplifiedHeader>? Headers { get; set; }
    public string? ErrorMessage { get; set; }
    public SafeException? ErrorException { get; set; }

    /// <summary>
    /// Headers stay null unless includeHeaders is true; ErrorException is null when the response
    /// had no exception.
    /// </summary>
    public static RestResponseDto MapFromRestResponse(RestResponse restResponse, bool includeHeaders = false)
    {
        return new RestResponseDto()
        {
            StatusCode = restResponse.StatusCode,
            IsSuccessStatusCode = restResponse.IsSuccessStatusCode,
            Headers = !includeHeaders ? null : MapToSimplifiedHeaders(restResponse.Headers?.ToList()),
            Content = restResponse.Content,
            ErrorMessage = restResponse.ErrorMessage,
            ErrorException = SafeException.FromException(restResponse.ErrorException)
        };
    }

    public RestResponse MapToRestResponse()
    {
        return new RestResponse
        {
            StatusCode = this.StatusCode,
            IsSuccessStatusCode = this.IsSuccessStatusCode,
            Content = this.Content,
            Headers = MapToRestSharpHeaders(this.Headers),
            ErrorMessage = this.ErrorMessage,
            ErrorException = this.ErrorException?.ToException()
        };
    }

    /// <summary>
    /// Null input gives null rather than an empty list, so "no headers" stays distinct from "empty
    /// headers". Each value is turned into a string with ToString.
    /// </summary>
    public static List<SimplifiedHeader>? MapToSimplifiedHeaders(List<HeaderParameter>? restSharpHeaders)
    {
        if(restSharpHeaders == null)
        {
            return null;
        }
        return restSharpHeaders.Select(header => new SimplifiedHeader
        {
            Name = header.Name,
            Value = header.Value?.ToString()
        }).ToList();
    }

    /// <summary>
    /// Null entries, names or values become empty strings, and false is passed as the third
    /// argument for every header.
    /// </summary>
    public static List<HeaderParameter>? MapToRestSharpHeaders(List<SimplifiedHeader>? simplifiedHeaders)
    {
        if (simplifiedHeaders == null)
        {
            return null;
        }
        return simplifiedHeaders.Select(header => new HeaderParameter(
            header?.Name ?? string.Empty, // Ensure Name is never null
            header?.Value ?? string.Empty, // Ensure Value is never null
            false
        )).ToList();
    }

    public class SimplifiedHeader
    {
        public string? Name { get; set; }
        public string? Value { get; set; }
    }

    public class SafeException
    {
        public string Message { get; set; } = string.Empty;
        public string? StackTrace { get; set; }
        public string? InnerMessage { get; set; }

        public SafeException() { }

        /// <summary>
        /// Keeps only the first inner exception's message; the exception type and deeper inner
        /// exceptions are lost.
        /// </summary>
        public SafeException(Exception ex)
        {
            Message = ex.Message;
            StackTrace = ex.StackTrace;
            InnerMessage = ex.InnerException?.Message;
        }

        public static SafeException? FromException(Exception? ex)
        {
            return ex == null ? null : new SafeException(ex);
        }

        /// <summary>
        /// Keeps the stack trace only when there is no inner message, appending it after " - "
        /// (Message "timeout", StackTrace "at X" gives "timeout - at X"). Otherwise the trace is
        /// dropped and the inner message becomes a new inner Exception.
        /// </summary>
        public Exception ToException()
        {
            return InnerMessage == null
                ? new Exception(Message + (StackTrace != null ? " - " + StackTrace : string.Empty))
                : new Exception(Message, new Exception(InnerMessage));
        }
    }
}
