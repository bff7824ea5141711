namespace Selrifen.DataCollection.Connectors.Dtos
{
    /// <summary>
    /// Carries either a successful result or error details as plain data, so failures can cross
    /// process boundaries.
    /// </summary>
    public class GenericResponseDto<TResponse>
    {
        /// <summary>
        /// Wrapper around the query result if the query succeeds.
        /// </summary>
        public TResponse? Response { get; set; } = default;

        /// <summary>
        /// Used if the error is a string with no stack trace etc.
        /// </summary>
        public string? ErrorMessage { get; set; }

        /// <summary>
        /// Used if the error has details about the error (stack trace, source etc.)
        /// </summary>
        public GenericSafeException? ErrorException { get; set; }

        /// <summary>
        /// Creates a "success" wrapper from a result object.
        /// </summary>
        /// <param name="response">The resoult object</param>
        /// <returns></returns>
        public static GenericResponseDto<TResponse> FromResponse(TResponse response)
        {
            // A success wrapper leaves both error fields null; callers can tell outcomes apart by
            // checking those.
            return new GenericResponseDto<TResponse>
            {
                Response = response
            };
        }

        /// <summary>
        /// Creates an "error" wrapper from an exception.
        /// </summary>
        /// <param name="ex">The exception that occured</param>
        /// <returns></returns>
        public static GenericResponseDto<TResponse> FromException(Exception ex)
        {
            // An error wrapper keeps the message twice: as a plain string and inside the
            // structured exception, which also holds the inner chain and stack trace.
            return new GenericResponseDto<TResponse>
            {
                ErrorMessage = ex.Message,
                ErrorException = GenericSafeException.FromException(ex)
            };
        }
    }
}
