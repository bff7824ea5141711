using System;
using log4net;
using log4net.Config;

namespace AlvaNix.Common
{
    public static class Logger
    {
        /// <summary>
        /// One logger shared by all callers, so every entry names this class as its source rather
        /// than the calling code.
        /// </summary>
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger(typeof(Logger));

        /// <summary>
        /// Reads PriveTecLogger.config from the application base directory and watches it, so
        /// changes to that file take effect without a restart.
        /// </summary>
        static Logger()
        {
            // App Specific Config
            log4net.Config.XmlConfigurator.ConfigureAndWatch(
                new System.IO.FileInfo(AppDomain.CurrentDomain.SetupInformation.ApplicationBase +
                                          "PriveTecLogger.config"));
        }

        /// <summary>
        /// Single-line error entry with no exception details.
        /// </summary>
        public static void LogError(string logMessage)
        {
            log.Error(logMessage);
        }

        /// <summary>
        /// Writes the context line first and then the exception through LogError(Exception), so
        /// they appear as separate log entries.
        /// </summary>
        public static void LogError(string contextMessage, Exception ex)
        {
            log.Error(contextMessage);
            Logger.LogError(ex);
        }

        /// <summary>
        /// The stack-trace part is left out when StackTrace is null or empty, as for an exception
        /// that was never thrown. Each inner exception is logged after its outer one and preceded
        /// by an inner-exception marker entry, down the whole chain. A null ex throws
        /// NullReferenceException.
        /// </summary>
        public static void LogError(Exception ex)
        {
            if (String.IsNullOrEmpty(ex.StackTrace))
            {
                log.ErrorFormat("{0}: {1}", ex.GetType().Name, ex.Message);
            }
            else
            {
                log.ErrorFormat("{0}: {1}\r\n{2}", ex.GetType().Name, ex.Message, ex.StackTrace);
            }
            if (ex.InnerException != null)
            {
                Logger.LogError("-- INNER EXCEPTION:", ex.InnerException);
            }
        }

        public static void LogWarn(string logMessage)
        {
            log.Warn(logMessage);
        }

        public static void LogInfo(string logMessage)
        {
            log.Info(logMessage);
        }

        public static void LogDebug(string logMessage)
        {
            log.Debug(logMessage);
        }
    }
}
