namespace TormeVan.Common
{
    using System;

    /// <summary>
    /// Indicates that an error (server side) occurred while processing a web request.
    /// This custom exception informs users and/or developers about details of the
    /// exception (which has occurred locally or remotely).
    /// </summary>
    public class BaseUIException : Exception
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="BaseUIException"/> class.
        /// </summary>
        /// <param name="message">The message.</param>
        public BaseUIException(string message) : base(message) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="BaseUIException"/> class.
        /// </summary>
        /// <param name="message">The message.</param>
        /// <param name="innerException">The inner exception.</param>
        public BaseUIException(string message, Exception innerException) : base(message, innerException) { }
    }
}
