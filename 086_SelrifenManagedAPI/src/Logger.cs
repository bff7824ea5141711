using System;
using System.Runtime.InteropServices;
using System.IO;
using Selrifen.ManagedAPI.Extensions;
using System.Threading.Tasks;

namespace Selrifen.ManagedAPI
{
    public class Logger
    {
        private static StreamWriter _logFileWriter = null;
        private static bool _managedDLLAvailable = true;
        
        // Fallback writer for when managed.box is not available
        private static Action<int, string> _fallbackWriter = null;
        private static Func<int, string, Task> _fallbackWriterAsync = null;

        /// <summary>
        /// Info is Error | Warning, and Verbose covers the bits of every level below DOM. DOM is a
        /// separate flag that is combined with a level.
        /// </summary>
        public const int Error          = 0b1; //1;
        public const int Warning        = 0b10; //2;
        public const int Info           = 0b11; //3;
        public const int Debug          = 0b1_0000; //16;
        public const int Verbose        = 0b111_1111; //127;
        /// <summary>
        /// DOM is bit 28.
        /// </summary>
        public const int DOM            = 0b1_0000_0000_0000_0000_0000_0000_0000; //268435456;

        [DllImport("managed.box", CallingConvention = CallingConvention.Cdecl)]
        static extern void LogManaged(Int32 levelcode, string msg);

        [DllImport("managed.box", CallingConvention = CallingConvention.Cdecl)]
        static extern int GetLogLevel();

        /// <summary>
        /// Set a fallback writer to be used when managed.box is not available.
        /// Typically this should be a function that logs to file or event log.
        /// </summary>
        /// <param name="writer">Function that accepts (level, message) and writes to alternative destination</param>
        public static void SetFallbackWriter(Action<int, string> writer)
        {
            _fallbackWriter = writer ?? throw new ArgumentNullException(nameof(writer));
        }

        /// <summary>
        /// Set an async fallback writer to be used when managed.box is not available.
        /// </summary>
        /// <param name="writerAsync">Async function that accepts (level, message) and writes to alternative destination</param>
        public static void SetFallbackWriterAsync(Func<int, string, Task> writerAsync)
        {
            _fallbackWriterAsync = writerAsync ?? throw new ArgumentNullException(nameof(writerAsync));
        }

        /// <summary>
        /// Clear any configured fallback writers
        /// </summary>
        public static void ClearFallbackWriters()
        {
            _fallbackWriter = null;
            _fallbackWriterAsync = null;
        }

        /// <summary>
        /// After the first failure of any kind from the native logger, it is never tried again for
        /// the rest of the process. The sync fallback takes priority over the async one.
        /// </summary>
        private static void WriteLine(int level, string msg)
        {
            if (_managedDLLAvailable)
            {
                try
                {
                    LogManaged(level, msg + "\n");
                }
                catch (DllNotFoundException)
                {
                    // managed.box is not available, disable further attempts and use fallback
                    _managedDLLAvailable = false;
                    // Fall through to use fallback writer below
                }
                catch
                {
                    // Other exception, disable managed logging and use fallback
                    _managedDLLAvailable = false;
                    // Fall through to use fallback writer below
                }
                
                // If managed logging succeeded, _managedDLLAvailable is still true, so write the file and return
                if (_managedDLLAvailable)
                {
                    try
                    {
                        _logFileWriter?.WriteLine(msg);
                    }
                    catch
                    {
                        // Silently ignore log file errors
                    }
                    return;
                }
            }
            
            // Use fallback writer when managed.box is not available
            if (_fallbackWriter != null)
            {
                try
                {
                    _fallbackWriter(level, msg);
                }
                catch
                {
                    // Silently ignore fallback writer errors to prevent cascading failures
                }
            }
            else if (_fallbackWriterAsync != null)
            {
                // For async fallback, fire and forget to avoid blocking
                try
                {
                    // Errors thrown inside the async writer are not observed.
                    _ = Task.Run(() => _fallbackWriterAsync(level, msg));
                }
                catch
                {
                    // Silently ignore fallback writer errors
                }
            }
            
            // Log to file if available
            try
            {
                _logFileWriter?.WriteLine(msg);
            }
            catch
            {
                // Silently ignore log file errors
            }
        }

        public static void LogLine(int level, string msg, params object[] values)
        {
            // With no arguments the message is not formatted, so braces in it are safe. With
            // arguments, braces must follow string.Format rules.
            if (values.Length > 0)
            {
                msg = string.Format(msg, values);
            }

            WriteLine(level, msg);
        }

        public static void LogLine(int level, DateTime timeStamp, string msg, params object[] values)
        {
            string formattedMsg = values.Length > 0 ? string.Format(msg, values) : msg;

            if ((level & DOM) != 0)
            {
                //Dom messages have their own timestamps; we can skip.
                // Dom messages are formatted relative to databasetimezone
                WriteLine(level, formattedMsg);
            }
            else
            {
                // Non-DOM messages get a prefix with hours, minutes and seconds only, such as
                // "14:05:09: ".
                formattedMsg = string.Format("{0:HH:mm:ss}: {1}", timeStamp, formattedMsg);
                WriteLine(level, formattedMsg);
            }

        }

        public static void CloseLogFile()
        {
            _logFileWriter = _logFileWriter.DisposeObject();
        }

        public static void WriteToLogFile(string fullFileName)
        {
            CloseLogFile();

            // Replaces any existing file and closes the previous writer first.
            _logFileWriter = File.CreateText(fullFileName);
        }

        public static void LogInfo(string msg, params object[] values)
        {
            LogLine(Info, msg, values);
        }

        public static void LogWarn(string msg, params object[] values)
        {
            LogLine(Warning, msg, values);
        }

        public static void LogError(string msg, params object[] values)
        {
            LogLine(Error, msg, values);
        }

        public static void LogDebug(string msg, params object[] values)
        {
            LogLine(Debug, msg, values);
        }

        public static void LogVerbose(string msg, params object[] values)
        {
            LogLine(Verbose, msg, values);
        }

        public static void LogDomInfo(string msg, params object[] values)
        {
            LogLine(Info | DOM, msg, values);
        }
        public static void LogDomInfo(DateTime timeStamp, string msg, params object[] values)
        {
            LogLine(Info | DOM, timeStamp ,msg, values);
        }

        public static void LogDomWarn(string msg, params object[] values)
        {
            LogLine(Warning | DOM, msg, values);
        }
        
        public static void LogDomError(string msg, params object[] values)
        {
            LogLine(Error | DOM, msg, values);
        }

        /// <summary>
        /// Asks the native logger for its level (Verbose without it). A negative level counts as
        /// Verbose.
        /// </summary>
        public static bool isEnabled(int messageLevel)
        {
            int levelFlag = LogLevel();
            if (levelFlag < 0)
                levelFlag = Verbose;

            int checkFlag = levelFlag;
            // Level 100 is inverted, so a message passes when its level shares a bit with ~100.
            // With Debug at 16, which is not a bit of 100, Error passes and Debug passes.
            if (levelFlag == 100)
            {
                // If level is 100, then invert checkFlag,
                // so the check passes for every level bit not set in 100.
                checkFlag = ~levelFlag; 
            }
            return ((checkFlag & messageLevel) != 0);
        }

        public static int GetDebugLogLevel()
        {
            return LogLevel();
        }

        /// <summary>
        /// The native level; without managed.box every level is on (Verbose), since all messages
        /// then go to the fallback writer, which does its own filtering.
        /// </summary>
        private static int LogLevel()
        {
            if (_managedDLLAvailable)
            {
                try
                {
                    return GetLogLevel();
                }
                catch (DllNotFoundException)
                {
                    _managedDLLAvailable = false;
                }
            }
            return Verbose;
        }

    }

    // Logger Wrapper is a light encapsulation of logger class allowing to inject its behavior 
    // in tests, so the Logger call is no longer called
    // use this logger wrapper instead of the Logger for any new method implementation

    public class LoggerWrapper
    {
        /// <summary>
        /// Every member only forwards to the static Logger. They are virtual so tests can override
        /// them.
        /// </summary>
        public virtual void LogLine(int level, string msg, params object[] values)
        {
            Logger.LogLine(level, msg, values);
        }

        public virtual void LogLine(int level, DateTime timeStamp, string msg, params object[] values)
        {
            Logger.LogLine(level, timeStamp, msg, values);
        }

        public virtual void CloseLogFile()
        {
            Logger.CloseLogFile();
        }

        public virtual void WriteToLogFile(string fullFileName)
        {
            Logger.WriteToLogFile(fullFileName);
        }

        public virtual void LogInfo(string msg, params object[] values)
        {
            Logger.LogInfo(msg, values);
        }

        public virtual void LogWarn(string msg, params object[] values)
        {
            Logger.LogWarn(msg, values);
        }

        public virtual void LogError(string msg, params object[] values)
        {
            Logger.LogError(msg, values);
        }

        public virtual void LogDebug(string msg, params object[] values)
        {
            Logger.LogDebug(msg, values);
        }

        public virtual void LogVerbose(string msg, params object[] values)
        {
            Logger.LogVerbose(msg, values);
        }

        public virtual void LogDomInfo(string msg, params object[] values)
        {
            Logger.LogDomInfo(msg, values);
        }

        public virtual void LogDomInfo(DateTime timeStamp, string msg, params object[] values)
        {
            Logger.LogDomInfo(timeStamp, msg, values);
        }

        public virtual void LogDomWarn(string msg, params object[] values)
        {
            Logger.LogDomWarn(msg, values);
        }
        
        public virtual void LogDomError(string msg, params object[] values)
        {
            Logger.LogDomError(msg, values);
        }

        public virtual bool isEnabled(int messageLevel)
        {
            return Logger.isEnabled(messageLevel);
        }

        public virtual int GetDebugLogLevel()
        {
            return Logger.GetDebugLogLevel();
        }
    }
}
