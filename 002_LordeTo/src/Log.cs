/*
 * Wraps a single log4net logger behind static methods. The static constructor gets the logger and
 * loads its settings from LordeToLogger.config in the application base folder. ConfigureAndWatch
 * also watches that file, so later changes apply without a restart.
 */
using System;
using System.IO;
using log4net;
using log4net.Config;

namespace LordeTo
{
    /// <summary>
    ///     Log4Net Utility class.
    /// </summary>
    public static class Log
    {
        #region Class Members

        private static readonly ILog logger;

        #endregion

        #region Class Constructors

        static Log()
        {
            logger = LogManager.GetLogger(typeof(Log));
            XmlConfigurator.ConfigureAndWatch(
                new FileInfo(AppDomain.CurrentDomain.SetupInformation.ApplicationBase +
                             "LordeToLogger.config"));
        }

        #endregion

        #region Public Methods

        public static void Error(string logMessage)
        {
            logger.Error(logMessage);
        }

        /// <summary>
        /// Writes the context line as its own entry, then the exception details through
        /// Error(Exception).
        /// </summary>
        public static void Error(string contextMessage, Exception ex)
        {
            logger.Error(contextMessage);
            Error(ex);
        }

        /// <summary>
        /// Logs the exception type name and message, and adds the stack trace on a new line when it
        /// is not empty. It then recurses through each InnerException, putting an "-- INNER
        /// EXCEPTION:" line before each one.
        /// </summary>
        public static void Error(Exception ex)
        {
            if (String.IsNullOrEmpty(ex.StackTrace))
            {
                logger.ErrorFormat("{0}: {1}", ex.GetType().Name, ex.Message);
            }
            else
            {
                logger.ErrorFormat("{0}: {1}\r\n{2}", ex.GetType().Name, ex.Message, ex.StackTrace);
            }

            if (ex.InnerException != null)
            {
                Error("-- INNER EXCEPTION:", ex.InnerException);
            }
        }

        public static void Warn(string logMessage)
        {
            logger.Warn(logMessage);
        }

        public static void Info(string logMessage)
        {
            logger.Info(logMessage);
        }

        public static void Debug(string logMessage)
        {
            logger.Debug(logMessage);
        }

        #endregion
    }
}
