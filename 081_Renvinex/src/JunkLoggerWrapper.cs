/*
 * Forwards every message to two sinks: the Selrifen managed API logger and the base Logger. The
 * overloads that take an exception first build one combined text with BuildException and send that
 * same text to both sinks. Instance exposes one shared object typed as ILogger.
 */
using System;
using Common;

namespace Renvinex
{
    internal class JunkLoggerWrapper : Logger
    {
        public static ILogger Instance { get; } = new JunkLoggerWrapper();

        public override void Debug(string logMessage) {
            Selrifen.ManagedAPI.Logger.LogDebug(logMessage);
            base.Debug(logMessage);
        }

        public override void Info(string message) {
            Selrifen.ManagedAPI.Logger.LogInfo(message);
            base.Info(message);
        }

        public override void Info(string message, Exception ex) {
            var exMessage = BuildException(message, ex);
            Selrifen.ManagedAPI.Logger.LogInfo(exMessage);
            base.Info(exMessage);
        }

        public override void Warn(string message) {
            Selrifen.ManagedAPI.Logger.LogWarn(message);
            base.Warn(message);
        }

        public override void Warn(string message, Exception ex) {
            var exMessage = BuildException(message, ex);
            Selrifen.ManagedAPI.Logger.LogWarn(exMessage);
            base.Warn(exMessage);
        }

        public override void Error(string message, Exception ex) {
            var exMessage = BuildException(message, ex);
            Selrifen.ManagedAPI.Logger.LogError(exMessage);
            base.Error(exMessage);
        }

        /// <summary>
        /// The Selrifen side receives the text built by BuildException, but base.Fatal receives the
        /// raw exception and message unchanged. The default empty message still goes through
        /// BuildException.
        /// </summary>
        public override void Fatal(Exception ex, string message = "") {
            Selrifen.ManagedAPI.Logger.LogError(BuildException(message, ex));
            base.Fatal(ex, message);
        }
    }
}
