using System;
using log4net;
using Microsoft.Extensions.Logging;

namespace Common
{
    /// <summary>
    ///     <para>Adapts a log4net.ILog object to Microsoft.Extensions.Logging.ILogger, for Log.Logger: each entry goes to the
    ///         log4net logger at the matching level.</para>
    /// </summary>
    public class ILogAdapter : Microsoft.Extensions.Logging.ILogger
    {
        private readonly ILog _log;

        public ILogAdapter(ILog log)
        {
            _log = log;
        }

        public void Log<TState>(LogLevel logLevel, EventId eventId, TState state, Exception exception, Func<TState, Exception, string> formatter)
        {
            string message = formatter(state, exception);
            switch (logLevel)
            {
                case LogLevel.Trace:
                case LogLevel.Debug: _log.Debug(message, exception); break;
                case LogLevel.Information: _log.Info(message, exception); break;
                case LogLevel.Warning: _log.Warn(message, exception); break;
                case LogLevel.Error: _log.Error(message, exception); break;
                case LogLevel.Critical: _log.Fatal(message, exception); break;
            }
        }

        public bool IsEnabled(LogLevel logLevel)
        {
            switch (logLevel)
            {
                case LogLevel.Trace:
                case LogLevel.Debug: return _log.IsDebugEnabled;
                case LogLevel.Information: return _log.IsInfoEnabled;
                case LogLevel.Warning: return _log.IsWarnEnabled;
                case LogLevel.Error: return _log.IsErrorEnabled;
                case LogLevel.Critical: return _log.IsFatalEnabled;
                default: return false;
            }
        }

        public IDisposable BeginScope<TState>(TState state)
        {
            return null;
        }
    }
}
