/*
 * Two IConnectorLogger implementations: ConnectorLoggerFake discards every message, while
 * ConnectorLogger prefixes each message with the current UTC time and a dash and passes it to the
 * static Logger. GetNowString formats the time using the current culture's DateTime.ToString.
 */
using Selrifen.ManagedAPI;
using CohesityHelios.IoC.Common;
using System;

namespace CohesityHelios.Common
{
    /// <summary>
    /// Every log call does nothing; only GetNowString returns a value.
    /// </summary>
    public class ConnectorLoggerFake : IConnectorLogger
    {
        public string GetNowString()
        {
            return DateTime.UtcNow.ToString();
        }

        public void LogInfoWithTime(string message)
        {
            //Dummy
        }

        public void LogInfo(string message)
        {
            //Dummy
        }

        public void LogErrorWithTime(string message)
        {
            //Dummy
        }

        public void LogError(string message)
        {
            //Dummy
        }

        public void LogDomInfo(string message)
        {
            //Dummy
        }

        public void LogDomInfoWithTime(string message)
        {
            //Dummy
        }

        public void LogDomError(string message, Exception ex)
        {
            //Dummy
        }

        public void LogDomErrorWithTime(string message, Exception ex)
        {
            //Dummy
        }
    }
    public class ConnectorLogger : IConnectorLogger
    {
        public string GetNowString()
        {
            return DateTime.UtcNow.ToString();
        }

        public void LogInfo(string message)
        {
            Logger.LogInfo(GetNowString() + " - " + message);
        }

        public void LogError(string message)
        {
            Logger.LogError(GetNowString() + " - " + message);
        }

        public void LogDomInfo(string message)
        {
            Logger.LogDomInfo(GetNowString() + " - " + message);
        }

        /// <summary>
        /// Uses the overload without an exception when ex is null, so only the message is logged.
        /// </summary>
        public void LogDomError(string message, Exception ex)
        {
            if (ex == null)
            {
                Logger.LogDomError(GetNowString() + " - " + message);
            }
            else
            {
                Logger.LogDomError(GetNowString() + " - " + message, ex);
            }
        }
    }
}
