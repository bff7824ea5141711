/*
 * Thin static wrappers that send messages to Logger.LogLine, each stamped with DateTime.Now and an
 * EventId severity; the Dom variants also OR in the DOMLOGGER flag. Memory reporting depends on a
 * Process handle held in _process, which exists only after ShowMemoryUsage is set to true.
 * LogMemoryUsage and LogDuration read that handle after a Refresh, so virtual memory and
 * working-set figures appear in their lines only while tracking is on. LogDuration times a
 * delegate with a Stopwatch and logs start and stop lines through the processDurationFormat
 * banner; the generic overload runs through it and returns the delegate's result.
 */
using System;
using System.Diagnostics;

using Selrifen.ManagedAPI;
using Selrifen.ManagedAPI.Extensions;

namespace Networker
{
    public static class TimeLogger
    {
        /// <summary>
        /// Handle on the current process, and also the switch for memory reporting: ShowMemoryUsage
        /// reads as true exactly when this field is non-null.
        /// </summary>
        private static Process _process;

        public static void LogInfo(string msg, params object[] values)
        {
            Logger.LogLine(EventId.INFO, DateTime.Now, msg, values);
        }
        public static void LogWarn(string msg, params object[] values)
        {
            Logger.LogLine(EventId.WARN, DateTime.Now, msg, values);
        }
        public static void LogError(string msg, params object[] values)
        {
            Logger.LogLine(EventId.ERROR, DateTime.Now, msg, values);
        }

        public static void LogDebug(string msg, params object[] values)
        {
            Logger.LogLine(EventId.DEBUG, DateTime.Now, msg, values);
        }
        public static void LogVerbose(string msg, params object[] values)
        {
            Logger.LogLine(EventId.VERBOSE, DateTime.Now, msg, values);
        }
        public static void LogDomInfo(string msg, params object[] values)
        {
            // The flag is combined with the severity, so the entry is both an INFO entry and a
            // DOMLOGGER entry.
            Logger.LogLine(EventId.INFO | EventId.DOMLOGGER, DateTime.Now, msg, values);
        }
        public static void LogDomWarn(string msg, params object[] values)
        {
            Logger.LogLine(EventId.WARN | EventId.DOMLOGGER, DateTime.Now, msg, values);
        }
        public static void LogDomError(string msg, params object[] values)
        {
            Logger.LogLine(EventId.ERROR | EventId.DOMLOGGER, DateTime.Now, msg, values);
        }

        public static bool ShowMemoryUsage
        {
            get => (_process != null);
            set
            {
                // The handle is fetched only once; setting true again keeps the existing instance.
                if (value)
                {
                    if (_process == null)
                        _process = Process.GetCurrentProcess();
                }
                else
                    _process = _process.DisposeObject();
            }
        }
        public static void LogMemoryUsage(string msg, params object[] values)
        {
            if (TimeLogger.ShowMemoryUsage)
            {
                // string.Format runs only when arguments are given, so a message that has braces
                // but no arguments is logged unchanged.
                var message = values.Length > 0 ? string.Format(msg, values) : msg;
                // Process figures are a snapshot taken when the object was filled, so Refresh is
                // needed to read current memory values.
                _process.Refresh();
                TimeLogger.LogDebug("{0} VM={1}, work={2}", message, _process.VirtualMemorySize64, _process.WorkingSet64);
            }
        }

        public static void LogDuration(string description, Action timerAction)
        {
            Stopwatch timer = new Stopwatch();
            // The null-conditional call skips the refresh when memory tracking is off and no
            // handle exists.
            _process?.Refresh();

            if (TimeLogger.ShowMemoryUsage)
                TimeLogger.LogInfo(ConstantsExtension.processDurationFormat, $"{description} start VM={_process.VirtualMemorySize64}, work={_process.WorkingSet64}");
            else
                TimeLogger.LogInfo(ConstantsExtension.processDurationFormat, $"{description} start");
            timer.Start();

            // If the action throws, the exception propagates and neither the elapsed time nor the
            // stop line is logged.
            timerAction.Invoke();

            timer.Stop();
            // Shown with three decimals, so 1.23456 seconds is logged as "1.235".
            double durationSec = timer.Elapsed.TotalSeconds;
            _process?.Refresh();

            if (TimeLogger.ShowMemoryUsage)
                TimeLogger.LogInfo(ConstantsExtension.processDurationFormat, $"{description} stop, duration {durationSec.ToString("F3")} seconds. VM={_process.VirtualMemorySize64}, work={_process.WorkingSet64}");
            else
                TimeLogger.LogInfo(ConstantsExtension.processDurationFormat, $"{description} stop, duration {durationSec.ToString("F3")} seconds.");
        }

        public static TResult LogDuration<TResult>(string description, Func<TResult> timerAction)
        {
            TResult result = default(TResult);

            // The lambda stores the result in a captured local, so the timing and logging logic
            // lives only in the non-generic overload; if the delegate throws, the default is never
            // returned.
            LogDuration(description, () => { result = timerAction.Invoke(); });

            return result;
        }
    }
}
