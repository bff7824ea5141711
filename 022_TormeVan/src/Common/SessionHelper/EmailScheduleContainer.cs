/*
 * Holds what an email schedule is being created for: a saved report id, a command object id, a
 * dashboard view name and a ticket URL. The ticket points at DeepLink.aspx beside the requesting
 * page. Dashboard tickets carry URL-encoded state. Report tickets carry an encoded target and a
 * {0} placeholder, except for OperationsScheduledReportManagement, which gets an empty ticket.
 * Setters are private, so state changes only through these methods. Each save overwrites Ticket.
 */
namespace TormeVan.Common.SessionHelper
{
    [System.Serializable]
    public class EmailScheduleContainer
    {
        private int _savedReportId;
        public int SavedReportId { get { return _savedReportId; } private set { _savedReportId = value; } }
        public int CommandObjectId { get; private set; }

        public string DashboardViewName { get; private set; }
        public string Ticket { get; private set; }

        /// <summary>
        /// The id is stored first, then the ticket is derived from the request URL and the action.
        /// </summary>
        public void SaveReportForEmailSchedule( int savedReportId, int commandObjectId, System.Uri requestUrl, string actionForTicket )
        {
            SaveReportId( savedReportId, commandObjectId );
            SaveTicketForReportEmailScheduling( requestUrl, actionForTicket );
        }

        /// <summary>
        /// Use this overload when the caller has already built the full ticket (or empty string for backend) —
        /// skips SaveTicketForReportEmailScheduling's target-mode prefix which is only valid for deep-link SPA rendering,
        /// not for SchedulerIntegrationEndpoints actions like OperationsScheduledReportManagement.
        /// </summary>
        public void SaveReportForEmailSchedule( int savedReportId, int commandObjectId, string ticket )
        {
            SaveReportId( savedReportId, commandObjectId );
            Ticket = ticket;
        }

        public void SaveDashboardForEmailSchedule( string dashboardViewName, int commandObjectId, System.Uri requestUrl, string stateString )
        {
            // Only the ticket, view name and command id are set. A previously saved report id is
            // kept.
            SaveTicketForDashboardEmailScheduling( requestUrl, stateString );
            DashboardViewName = dashboardViewName;
            CommandObjectId = commandObjectId;
        }

        /// <summary>
        /// Only the report id is reset. CommandObjectId and Ticket keep their values.
        /// </summary>
        public void ClearSavedReportId()
        {
            SavedReportId = 0;
        }

        private void SaveReportId( int reportId, int commandObjectId )
        {
            SavedReportId = reportId;
            CommandObjectId = commandObjectId;
        }

        private void SaveTicketForDashboardEmailScheduling( System.Uri requestUrl, string stateString )
        {
            string base_URL = GetDeepLinkBaseUrl( requestUrl );

            // A null state is encoded as an empty value.
            var ticket = $"{base_URL}?state={System.Web.HttpUtility.UrlEncode( stateString ?? string.Empty )}";

            Ticket = ticket;
        }

        private void SaveTicketForReportEmailScheduling( System.Uri requestUrl, string actionForTicket )
        {
            string ticket = "";
            if ( actionForTicket != "OperationsScheduledReportManagement" )
            {
                string base_URL = GetDeepLinkBaseUrl( requestUrl );

                ticket = $"{base_URL}?target={System.Web.HttpUtility.UrlEncode( actionForTicket ?? string.Empty )}&ticket={{0}}";
            }
            Ticket = ticket;
        }

        private static string GetDeepLinkBaseUrl( System.Uri requestUrl )
        {
            string deepLinkAbsolutePath = BuildDeepLinkPath( requestUrl.AbsolutePath );
            // Authority includes any non-default port.
            return $"{requestUrl.Scheme}://{requestUrl.Authority}{deepLinkAbsolutePath}";
        }

        /// <summary>
        /// Examples: "/app/" becomes "/app/DeepLink.aspx", "/app/Page.aspx" becomes
        /// "/app/DeepLink.aspx", and "/app/reports" becomes "/app/reports/DeepLink.aspx". A blank
        /// path gives the root.
        /// </summary>
        private static string BuildDeepLinkPath( string absolutePath )
        {
            if ( string.IsNullOrWhiteSpace( absolutePath ) )
            {
                return "/DeepLink.aspx";
            }

            string normalized = absolutePath.Replace( '\\', '/' );
            if ( normalized.EndsWith( "/", System.StringComparison.Ordinal ) )
            {
                return normalized + "DeepLink.aspx";
            }

            int lastSlash = normalized.LastIndexOf( '/' );
            if ( lastSlash < 0 )
            {
                return "/DeepLink.aspx";
            }

            string possibleFilename = normalized.Substring( lastSlash + 1 );
            // The last segment counts as a page if ".aspx" or ".ashx" appears anywhere in it,
            // ignoring case. That segment is then replaced.
            if ( possibleFilename.IndexOf( ".aspx", System.StringComparison.OrdinalIgnoreCase ) >= 0
                || possibleFilename.IndexOf( ".ashx", System.StringComparison.OrdinalIgnoreCase ) >= 0 )
            {
                return normalized.Substring( 0, lastSlash + 1 ) + "DeepLink.aspx";
            }

            return normalized + "/DeepLink.aspx";
        }
    }
}
