/*
 * Records when the application was marked as started and reports whether the current time is still
 * within two minutes of that. One lock guards both fields. Until MarkApplicationStart has been
 * called, IsWithinColdStartWindow returns false.
 */
using System;
using System.Web;

namespace TormeVan.Common.SessionHelper
{
    /// <summary>
    /// Tracks application cold start so the login page can ride out transient service/DB outages.
    /// </summary>
    public static class ApplicationColdStart
    {
        public static readonly TimeSpan ColdStartWindow = TimeSpan.FromMinutes( 2 );
        public const int ColdStartRetryDelayMs = 750;

        private static readonly object SyncRoot = new object();
        private static DateTime _applicationStartedUtc;
        private static bool _marked;

        public static void MarkApplicationStart()
        {
            lock( SyncRoot )
            {
                _applicationStartedUtc = DateTime.UtcNow;
                _marked = true;
            }
        }

        public static bool IsWithinColdStartWindow()
        {
            lock( SyncRoot )
            {
                if( !_marked )
                {
                    return false;
                }

                // The window includes its end point. Calling MarkApplicationStart again restarts
                // the window.
                return DateTime.UtcNow - _applicationStartedUtc <= ColdStartWindow;
            }
        }
    }
}
