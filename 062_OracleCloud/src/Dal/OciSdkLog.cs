using NLog;
using NLog.Config;
using NLog.Targets;
using System;

namespace OracleCloud.Dal
{
    /// <summary>
    /// Provides methods to configure logging for the OCI SDK.
    /// Configures NLog to capture and route SDK logs to the application logger.
    /// </summary>
    public static class OciSdkLog
    {
        /// <summary>
        /// Configures NLog to capture and route OCI SDK logs to the application logger
        /// Routes Error level logs to Error logging, Warn level to Warning, and Info level to Info
        /// </summary>
        public static void ConfigureLogging()
        {
            // Create or get existing NLog logging configuration
            LoggingConfiguration config = LogManager.Configuration ?? new LoggingConfiguration();

            // Create custom delegate target that intercepts all logs
            DelegateTarget loggingTarget = new DelegateTarget
            {
                Layout = "${longdate}|${level}|${logger}|${message}",
                LogAction = (message, level, exception) =>
                {
                    // Route based on log level
                    if (level >= LogLevel.Error)
                    {
                        // Error and Fatal logs go to Error logging
                        OracleCloud.Common.Utils.LogError(message);

                        // Include exception details if present
                        if (exception != null)
                        {
                            // The error message is logged once alone and again with exception
                            // details, so an SDK error with an exception appears twice.
                            OracleCloud.Common.Utils.LogError("{0}\nException: {1}\n{2}", message, exception.Message, exception.StackTrace);
                            if (exception.InnerException != null)
                            {
                                // Only one level of inner exception is reported; deeper causes are
                                // not logged.
                                OracleCloud.Common.Utils.LogError("{0}\nInnerException: {1}\n{2}", message, exception.InnerException.Message, exception.InnerException.StackTrace);
                            }
                        }
                    }
                    else if (level >= LogLevel.Warn)
                    {
                        // Warning logs go to Warning logging
                        OracleCloud.Common.Utils.LogWarn(message);
                    }
                    else if (level >= LogLevel.Info)
                    {
                        // Info logs go to Info logging
                        OracleCloud.Common.Utils.LogInfo(message);
                    }
                    else
                    {
                        // Debug and Trace logs
                        OracleCloud.Common.Utils.LogInfo("[DEBUG] {0}", message);
                    }
                }
            };

            // Register the target with NLog
            config.AddTarget("delegate", loggingTarget);

            // Add rules to capture all OCI SDK logs and route them to our delegate
            config.AddRule(LogLevel.Trace, LogLevel.Fatal, loggingTarget, "Oci.*");

            // Apply the configuration to NLog
            LogManager.Configuration = config;
        }
    }

    /// <summary>
    /// Custom NLog target that delegates log output to a provided action
    /// Allows intercepting and forwarding NLog logs to the application logger
    /// </summary>
    public class DelegateTarget : TargetWithLayout
    {
        /// <summary>
        /// Event handler delegate that receives the log message, level, and optional exception
        /// </summary>
        public System.Action<string, LogLevel, Exception> LogAction { get; set; }

        /// <summary>
        /// Called when NLog writes a log message
        /// Renders the log using the configured layout and forwards to the handler delegate
        /// </summary>
        /// <param name="logEvent">NLog log event information containing level, message, and exception</param>
        protected override void Write(LogEventInfo logEvent)
        {
            // Render the log message using the configured layout format
            string message = Layout.Render(logEvent);

            // Forward to the user-configured log handler
            LogAction?.Invoke(message, logEvent.Level, logEvent.Exception);
        }
    }
}
