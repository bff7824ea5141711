/*
 * Two error treatments decide, from the text of an exception message, whether a failure is only
 * logged or also rethrown. Static helpers classify messages by looking for "status: NNN" in the
 * lowercased text, and a null exception or message never matches any status.
 */
using Selrifen.ManagedAPI;
using System;

namespace Selrifen.Rubrik.Strategies
{
    internal class RecoveryErrorTreatmentStrategy : IErrorTreatmentStrategy
    {
        public void Execute(Exception ex, string msg, params object[] values)
        {
            if (ErrorTreatmentStrategy.IsRubrikMissingResourceApiError(ex))
            {
                Logger.LogWarn(msg, values);
                return;
            }

            // A 401 is logged as a warning and rethrown, while every other status ends here as a
            // logged error with no exception.
            if (ex?.Message?.ToLower()?.Contains("status: 401") == true)
            {
                Logger.LogWarn(msg, values);
                throw ex; // Forcing throwing this exception because indicates that the user don't have permissions.
            }

            Logger.LogError(msg, values);
        }
    }

    internal class ErrorTreatmentStrategy : IErrorTreatmentStrategy
    {
        public void Execute(Exception ex, string msg, params object[] values)
        {
            if (IsRubrikMissingResourceApiError(ex))
            {
                // Uses the LogDom logging variants, unlike the recovery treatment, and anything
                // not matched here is rethrown after logging.
                Logger.LogDomWarn(msg, values);
                return;
            }

            Logger.LogDomError(msg, values);

            throw ex;
        }

        /// <summary>
        /// True when the message mentions status 422 or 403. Both treatments then log a warning and
        /// return without throwing.
        /// </summary>
        public static bool IsRubrikMissingResourceApiError(Exception ex)
        {
            return ex?.Message?.ToLower()?.Contains("status: 422") == true || ex?.Message?.ToLower()?.Contains("status: 403") == true;
        }

        public static bool IsRubrikHttp403(Exception ex)
        {
            if (ex == null) { return false; }

            return ex.Message?.ToLower()?.Contains("status: 403") == true;
        }

        public static bool IsRubrikInvalidRequestApiError(Exception ex)
        {
            if (ex == null) { return false; }

            return ex.Message?.ToLower()?.Contains("status: 400") == true;
        }

        public static bool IsRubrikOverloaded(Exception ex)
        {
            if (ex == null) { return false; }

            return ex.Message?.ToLower()?.Contains("status: 401") == true;
        }
    }
}
