/*
 * Writes each log message to two places: a fresh append to SelrifenInstallerDbCustomAction.log in
 * the TEMP folder with a full date stamp, and every StringBuilder registered through
 * SubscribeGlobalLogger with a time-only stamp. WriteLog catches and discards any exception, so
 * logging does not interrupt the caller.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Common;

namespace DbCustomAction
{
    //log writer
    public static class LogHelper
    {
        public static void SubscribeGlobalLogger(ref StringBuilder sb)
        {
            // Builders stay in the shared static list. Nothing checks whether a builder is already
            // there, so a builder added twice receives each line twice.
            _loggers.Add(sb);            
        }

        public static List<StringBuilder> _loggers = new List<StringBuilder>();

        public static void WriteToDbCustomActionLog(string message)
        {
            WriteLog(message, false);
        }

        public static void WriteToDbCustomActionLog(Exception ex)
        {
            string stackTrace = ExceptionUtils.GetDetails(ex);
            // The extra blank line after exception details goes only to the builders; the file
            // line has no extra break.
            WriteLog("An Exception has occured: " + stackTrace, true);
        }

        private static void WriteLog(string message, bool additionalLineBreak = false)
        {
            try
            {
                //file logger
                var logger = GetDbCustomActionLog();
                if (logger != null)
                {
                    logger.WriteLine($"{DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff")} - {message}");
                    logger.Flush();
                    logger.Close();
                }

                //builder logger
                string complement = additionalLineBreak ? Environment.NewLine: string.Empty;
                _loggers.ForEach(x =>
                {
                    x.Append($"{DateTime.Now.ToString("HH:mm:ss.fff")} {message}{Environment.NewLine}{complement}");
                });



            }
            catch { }
        }

        private static TextWriter GetDbCustomActionLog()
        {
            try
            {
                // The file is opened, appended to and closed for every message. If TEMP is unset,
                // Path.Combine throws, this returns null, and the message reaches only the
                // builders.
                return File.AppendText(Path.Combine(Environment.GetEnvironmentVariable("TEMP"), "SelrifenInstallerDbCustomAction.log"));
            }
            catch
            {
                return null;
            }
        }
    }

}
