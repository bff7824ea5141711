/*
 * Static facade over one process-wide Microsoft.Extensions.Logging ILogger. Every method forwards
 * to the stored logger through the null-conditional operator, and Error(Exception) recursively
 * logs each inner exception under a marker line.
 */
#region

using System;
using Microsoft.Extensions.Logging;

#endregion

namespace Common
{
    /// <summary>
    ///     <para>Static accessor to Microsoft.Extensions.Logging.ILogger.</para>
    /// </summary>
    public static class Log
    {
        #region Fields

        private static Microsoft.Extensions.Logging.ILogger logger;

        #endregion

        #region Properties

        /// <summary>
        ///     <para>Get/Set the logger singleton. The Log functions are no-ops if this is left unset. Adapt a log4net.ILog object with
        ///         the ILogAdapter class or use your own ILogger class.</para>
        /// </summary>
        public static Microsoft.Extensions.Logging.ILogger Logger
        {
            get { return logger; }
            set
            {
                // A null value is rejected with ArgumentNullException, so once a logger is set it
                // can be replaced but not cleared.
                logger = value ?? throw new ArgumentNullException("value");
            }
        }

        #endregion

        #region Methods

        public static void Error(string logMessage)
        {
            logger?.LogError(logMessage);
        }

        public static void Error(string contextMessage, Exception ex)
        {
            logger?.LogError(contextMessage);
            Error(ex);
        }

        /// <summary>
        /// A null ex throws NullReferenceException even when no logger is set, since its StackTrace
        /// is read first. An outer exception with one inner logs three lines: the outer line, "--
        /// INNER EXCEPTION:", then the inner line.
        /// </summary>
        public static void Error(Exception ex)
        {
            if (string.IsNullOrEmpty(ex.StackTrace))
            {
                // Placeholders are filled by position: type name, then message.
                logger?.LogError("{0}: {1}", ex.GetType().Name, ex.Message);
            }
            else
            {
                logger?.LogError("{0}: {1}\r\n{2}", ex.GetType().Name, ex.Message, ex.StackTrace);
            }

            if (ex.InnerException != null)
            {
                Error("-- INNER EXCEPTION:", ex.InnerException);
            }
        }

        public static void Warn(string logMessage)
        {
            logger?.LogWarning(logMessage);
        }

        public static void Info(string logMessage)
        {
            logger?.LogInformation(logMessage);
        }

        public static void Debug(string logMessage)
        {
            logger?.LogDebug(logMessage);
        }
        #endregion
    }
}
