/*
 * Formats exceptions as text for logs or display, and defines an exception type for access-denied
 * failures. GetDetails gives the message, throwing site and stack trace, and GetAllFootprints
 * gives a compact trail of source locations.
 */
using System;
using System.Linq;
using System.Text;
using System.Diagnostics;

namespace Common
{
    public static class ExceptionUtils
    {

        public static string GetDetails(Exception ex)
        {
            try
            {
                //well known ex.TargetSite bug workaround
                // https://bugzilla.xamarin.com/show_bug.cgi?id=4815
                string siteName = ex.TargetSite != null ? ex.TargetSite.DeclaringType.Name + "." + ex.TargetSite.Name : "Unknown";
                // An AggregateException is flattened, and for each inner exception its whole
                // InnerException chain is written as message and stack trace lines; the site name
                // is not used on this path.
                if (ex is AggregateException)
                {
                    var aeX = ex as AggregateException;
                    StringBuilder sb = new StringBuilder();
                    foreach (var e in aeX.Flatten().InnerExceptions)
                    {
                        var tmp = e;
                        do
                        {
                            if (!string.IsNullOrEmpty(tmp.Message)) sb.AppendLine(tmp.Message);
                            if (!string.IsNullOrEmpty(tmp.StackTrace)) sb.AppendLine(tmp.StackTrace);
                            tmp = tmp.InnerException;
                        } while (tmp != null);
                    }

                    return sb.ToString();
                }

                return (ex.Message + Environment.NewLine + "Location: " + siteName + Environment.NewLine + ex.StackTrace);
            }
            catch (Exception)
            {
                // Reached when building the text throws, for example when TargetSite has no
                // declaring type; this fallback leaves out the location.
                return ex.Message + Environment.NewLine + Environment.NewLine + ex.StackTrace;
            }
        }

        public static string GetAllFootprints(Exception x)
        {
            // Passing true asks for file and line information, which exists only where debugging
            // symbols are available.
            var st = new StackTrace(x, true);
            var frames = st.GetFrames();
            var traceString = new StringBuilder();

            foreach (var frame in frames)
            {
                // Frames without a line number are skipped, so the result is empty when no symbols
                // are found. Each kept frame ends with '  -->  ', including the last.
                if (frame.GetFileLineNumber() >= 1)
                {
                    traceString.Append("File: " + frame.GetFileName());
                    traceString.Append(", Method:" + frame.GetMethod().Name);
                    traceString.Append(", LineNumber: " + frame.GetFileLineNumber());
                    traceString.Append("  -->  ");
                }
            }

            return traceString.ToString();
        }
    }
    //Exception class for Security Access Denied exception.
    //Other reference implementation : System.AccessViolationException,System.Security.SecurityException
    public class SecurityAccessDeniedException : Exception
    {
        public SecurityAccessDeniedException() { }
        public SecurityAccessDeniedException(string message) : base(message) { }
        public SecurityAccessDeniedException(string message, Exception innerException) : base(message, innerException) { }

    }
}
