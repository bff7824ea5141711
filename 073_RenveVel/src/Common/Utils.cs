/*
 * Routes log messages either to the console or to Logger, depending on whether the
 * ASPNETCORE_ENVIRONMENT variable equals "Testing". Log checks IsTestEnvironment on every call,
 * and SetTestEnvironment sets that variable for the current process, so later Log calls go to the
 * console.
 */
using System;
using Selrifen.ManagedAPI;

namespace RenveVel.Common
{
    public static class Utils
    {
        public enum LogType
        {
            DomInfo,
            DomError,
            Info,
            Error,
        }

        public static void Log(LogType logType, string message, params object[] values)
        {
            // In test mode only Error messages with values are formatted; every other call prints
            // the raw template, placeholders included.
            if (IsTestEnvironment())
            {
                if (logType == LogType.Error && values.Length != 0)
                    Console.WriteLine(string.Format(message, values));
                else
                    Console.WriteLine(message);
            }
            else
            {
                switch (logType)
                {
                    case LogType.DomInfo:
                        Logger.LogDomInfo(message, values);
                        break;

                    case LogType.DomError:
                        Logger.LogDomError(message, values);
                        break;

                    case LogType.Info:
                        Logger.LogInfo(message, values);
                        break;

                    case LogType.Error:
                        Logger.LogError(message, values);
                        break;
                }
            }
        }

        /// <summary>
        /// Checks if the application is running in a testing environment.
        /// </summary>
        public static bool IsTestEnvironment()
        {
            // An unset variable gives null and thus false; the comparison is ordinal, so "testing"
            // does not count.
            return Environment.GetEnvironmentVariable(Constants.EnvConstants.ASPNETCORE_ENVIRONMENT) == Constants.EnvConstants.TestingEnvironment;
        }

        /// <summary>
        /// Sets the environment to testing programmatically.
        /// </summary>
        public static void SetTestEnvironment()
        {
            Environment.SetEnvironmentVariable(Constants.EnvConstants.ASPNETCORE_ENVIRONMENT, Constants.EnvConstants.TestingEnvironment);
        }
    }
}
