/*
 * Turns an exception into readable text. GetDetails gives the message, the throwing method and the
 * stack trace; for an AggregateException it gives the messages and traces of every nested
 * exception instead. GetAllFootprints lists file, method and line for each stack frame that has
 * line information.
 */
#region

using System;
using System.Diagnostics;
using System.Text;

#endregion

namespace Common
{
    /// <summary>
    ///   <para>A collection of utility functions for getting information about exceptions.</para>
    /// </summary>
    public static class ExceptionUtils
    {
        public static string GetDetails(Exception ex)
        {
            try
            {
                // When TargetSite is set, the location is the declaring type plus the method name,
                // e.g. "Parser.Read"; otherwise it reads "Unknown".
                string location = ex.TargetSite != null
                    ? ex.TargetSite.DeclaringType.Name + "." + ex.TargetSite.Name
                    : "Unknown";

                if (ex is AggregateException)
                {
                    var aggEx = ex as AggregateException;
                    var sb = new StringBuilder();

                    // Flatten lifts the exceptions of nested AggregateExceptions into one list.
                    // Each one is then walked down its InnerException chain, and no location line
                    // is written for aggregates.
                    foreach (Exception at in aggEx.Flatten().InnerExceptions)
                    {
                        Exception innerEx = at;

                        do
                        {
                            if (!string.IsNullOrEmpty(innerEx.Message))
                            {
                                sb.AppendLine(innerEx.Message);
                            }
                            if (!string.IsNullOrEmpty(innerEx.StackTrace))
                            {
                                sb.AppendLine(innerEx.StackTrace);
                            }

                            innerEx = innerEx.InnerException;
                        }
                        while (innerEx != null);
                    }

                    return sb.ToString();
                }

                return ex.Message + Environment.NewLine + "Location: " + location + Environment.NewLine +
                    ex.StackTrace;
            }
            catch (Exception)
            {
                // Fallback for when building the normal text throws, for example when TargetSite
                // has no declaring type; it leaves out the location.
                return ex.Message + Environment.NewLine + Environment.NewLine + ex.StackTrace;
            }
        }

        public static string GetAllFootprints(Exception x)
        {
            StackFrame[] stackFrames = new StackTrace(x, true).GetFrames();
            var sb = new StringBuilder();

            foreach (StackFrame stackFrame in stackFrames)
            {
                if (stackFrame.GetFileLineNumber() >= 1)
                {
                    sb.Append("File: " + stackFrame.GetFileName());
                    sb.Append(", Method:" + stackFrame.GetMethod().Name);
                    sb.Append(", LineNumber: " + stackFrame.GetFileLineNumber());
                    sb.Append("  -->  ");
                }
            }

            return sb.ToString();
        }
    }
}
