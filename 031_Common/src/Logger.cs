/*
 * Logs through a log4net ILog and times operations. Each constructor loads log4net settings from
 * "<name>Logger.config" in the application base folder and keeps watching that file. The exception
 * overloads render the whole inner-exception chain. TimeFunction, TimeAction and StartTimer create
 * PerfMon timers that write START and END lines at Info level, and _stackHeight tracks how deeply
 * timed calls are nested so that nested lines are indented.
 */
#region

using System;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Text;
using log4net;

#endregion

namespace Common
{
    /// <summary>
    ///     <para>
    ///         Logger class wraps logging object from log4net library and adds timing of operations
    ///         for performance logging
    ///     </para>
    /// </summary>
    public partial class Logger : ILogger
    {
        #region Fields

        /// <summary>
        /// Current nesting depth of timed calls. TimeFunction and TimeAction raise it while their
        /// operation runs and restore it in finally, even when the operation throws.
        /// </summary>
        private int _stackHeight;

        /// <summary>
        /// The log4net logger is looked up by the Log type, so all Logger instances write to the
        /// same named logger.
        /// </summary>
        private readonly ILog _logger = LogManager.GetLogger(typeof(Log));

        #endregion

        #region Constructors

        /// <summary>
        /// ConfigureAndWatch reapplies the file whenever it changes on disk.
        /// </summary>
        public Logger(string assemblyName)
        {
            //xml configuration used here
            log4net.Config.XmlConfigurator.ConfigureAndWatch(
                new FileInfo(Path.Combine(AppContext.BaseDirectory, assemblyName + "Logger.config")));
        }
        public Logger()
        {
            // GetExecutingAssembly is the assembly holding this class, not the caller's, so the
            // config file name follows this library.
            string name = Assembly.GetExecutingAssembly().GetName().Name;
            //xml configuration used here
            log4net.Config.XmlConfigurator.ConfigureAndWatch(
                new FileInfo(Path.Combine(AppContext.BaseDirectory, name + "Logger.config")));
        }

        #endregion

        #region ILogger Members

        protected void Log(Action<string> logFormat, Exception ex, string message = "")
        {
            // A newline after a non-blank message puts the exception text on its own line; a blank
            // message adds nothing.
            if (!string.IsNullOrWhiteSpace(message))
            {
                message += "\n";
            }

            logFormat(BuildException(message, ex));
        }

        /// <summary>
        /// The first exception takes the caller's message as its prefix and each inner one takes
        /// the marker; e.g. "Save failed" with one inner IOException gives two entries, outer then
        /// inner.
        /// </summary>
        protected string BuildException(string message, Exception ex)
        {
            var str = new StringBuilder();
            AppendNextException(str, message, ex);

            while (ex.InnerException != null)
            {
                ex = ex.InnerException;
                AppendNextException(str, "-- INNER EXCEPTION -- ", ex);
            }

            return str.ToString();
        }

        private static void AppendNextException(StringBuilder str, string message, Exception ex)
        {
            str.Append(message).Append(ex.GetType().Name).Append(": ").Append(ex.Message);

            if (!string.IsNullOrEmpty(ex.StackTrace))
            {
                str.AppendLine(ex.StackTrace);
            }
        }

        public void Fatal(string message)
        {
            _logger.Fatal(message);
        }

        public virtual void Fatal(Exception ex, string message = "")
        {
            // Forwards with the arguments in the other order, as do the Error, Warn and Info
            // overloads below.
            Fatal(message, ex);
        }

        public void Error(string message)
        {
            _logger.Error(message);
        }

        public virtual void Error(string message, Exception ex)
        {
            Error(ex, message);
        }

        public virtual void Warn(string message)
        {
            _logger.Warn(message);
        }

        public virtual void Warn(string message, Exception ex)
        {
            Warn(ex, message);
        }

        public virtual void Info(string message)
        {
            _logger.Info(message);
        }

        public virtual void Info(string message, Exception ex)
        {
            Info(ex, message);
        }

        public virtual void Debug(string logMessage)
        {
            _logger.Debug(logMessage);
        }

        private Action<string> PerfMonLogger
        {
            // Binds to the Info(string) overload, so PerfMon lines go out at Info level.
            get { return Info; }
        }

        public T TimeFunction<T>(string operationName, Func<T> operation)
        {
            // The timer gets the depth from before the increment. An outer call logs at depth 0,
            // and a timed call inside its operation logs at depth 1, indented once.
            using (var pm = new PerfMon(PerfMonLogger, operationName, _stackHeight++))
            {
                try
                {
                    return operation();
                }
                finally
                {
                    // Stop logs END here; the using block's Dispose then finds the watch stopped
                    // and logs nothing more.
                    pm.Stop();
                    _stackHeight--;
                }
            }
        }

        public void TimeAction(string operationName, Action operation)
        {
            using (var pm = new PerfMon(PerfMonLogger, operationName, _stackHeight++))
            {
                try
                {
                    operation();
                }
                finally
                {
                    pm.Stop();
                    _stackHeight--;
                }
            }
        }

        public IPerfMon StartTimer(string operationName)
        {
            // The depth is raised and at once lowered, so this timer takes the current depth but
            // timers started while it runs are not indented under it. The caller must Stop or
            // Dispose it to log END.
            var result = new PerfMon(PerfMonLogger, operationName, _stackHeight++);
            _stackHeight--;
            return result;
        }

        #endregion

        #region Nested type: PerfMon

        /// <summary>
        /// Logs START when created and END once when stopped, and only does so when the
        /// PerfmonActive app setting parses as true.
        /// </summary>
        private class PerfMon : IPerfMon, IDisposable
        {
            #region Fields

            private readonly String _operationName;
            private readonly Action<string> _logger;
            private readonly int _stackHeight;
            private readonly bool _loggingActive;
            private readonly Stopwatch _watch;

            #endregion


            internal PerfMon(Action<string> logger, string operationName, int stackHeight = 0)
            {
                _logger = logger;
                _operationName = operationName;
                _stackHeight = stackHeight;
                // bool.TryParse ignores case, so True or true turns logging on; a missing or any
                // other value leaves it off.
                _loggingActive = bool.TryParse(ConfigurationManager.AppSettings["PerfmonActive"], out bool b) && b;

                // START is logged before the watch starts, so the logging call itself is not part
                // of the measured time.
                Log(BuildMessage());
                _watch = Stopwatch.StartNew();
            }

            #region Private methods

            private string BuildMessage(bool isStart = true)
            {
                var str = new StringBuilder("PERFMON: ");

                if (isStart)
                {
                    str.Append("--.---.---- - ");
                }
                else
                {
                    TimeSpan elapsed = _watch.Elapsed;
                    // Shows the seconds component, the milliseconds, and the remaining 100-ns
                    // ticks; e.g. 1.2345678 s gives 01.234.5678. Whole minutes are not part of the
                    // seconds field.
                    str.AppendFormat("{0:D2}.{1:D3}.{2:D4} - ", elapsed.Seconds, elapsed.Milliseconds,
                        elapsed.Ticks % 10000);
                }

                for (int i = 0; i < _stackHeight; i++)
                {
                    // Depth 2 gives "|  |  " before the operation name.
                    str.Append("|  ");
                }

                str.Append(_operationName);
                return str.Append(isStart ? " START" : " END").ToString();
            }

            private void Log(string message)
            {
                if (_loggingActive)
                {
                    _logger(message);
                }
            }

            #endregion

            #region IPerfMon Members
            #region IDisposable Members

            public void Dispose()
            {
                // Stop also checks IsRunning, so END is logged at most once however often Stop and
                // Dispose are called.
                if (_watch.IsRunning)
                {
                    Stop();
                }
            }

            #endregion

            public void Stop()
            {
                if (!_watch.IsRunning)
                {
                    return;
                }

                _watch.Stop();
                Log(BuildMessage(false));
            }
            #endregion
        }
        #endregion
    }
}
