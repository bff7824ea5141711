namespace DPM.Errors
{
    /// <summary>
    /// Hold DPM error message and code enumeration
    /// </summary>
    public static partial class DpmError
    {
        /// <summary>
        /// Find DPM error message
        /// </summary>
        /// <param name="code">The error code</param>
        /// <returns>The error message</returns>
        public static DpmMessage Find(int code)
        {
            // Unknown codes give null rather than throwing, so callers can pass the result
            // straight to Interpolate, which turns null into the fallback text.
            if (!_messages.ContainsKey(code)) { return null; }
            return _messages[code];
        }

        /// <summary>
        /// Interpolate DPM error message
        /// </summary>
        /// <param name="message">The error message to interpolate</param>
        /// <param name="value">The interpolation values</param>
        /// <returns>Interpolated message</returns>
        public static string Interpolate(this DpmMessage message, ErrorParameter value)
        {
            // A null message yields the fixed fallback text instead of throwing. Placeholders are
            // replaced in order, so a value that itself contains a later placeholder such as
            // {MediaLabel} gets replaced too.
            return message != null ? message.Message
                .Replace("{ServerName}", value.ServerName)
                .Replace("{DatasourceType}", value.DatasourceType)
                .Replace("{DatasourceName}", value.DatasourceName)
                .Replace("{Library}", value.Library)
                .Replace("{LibraryType}", value.LibraryType)
                .Replace("{MediaLabel}", value.MediaLabel) : "No DPM error message found for the error code reported.";
        }
    }
}
