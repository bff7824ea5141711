namespace BLL.Mailing
{
    /// <summary>
    /// Responsible to generate an URL to access the dashboard on the front-end
    /// </summary>
    public class DashboardBuildUrlToDirectAccess
    {
        /// <summary>
        /// Build an URL to the Dashboard page with the idDasboard informed
        /// <para>Ex: https://localhost/Default.aspx#&amp;&amp;TargetView=NewDashboard&amp;idDashboard=15</para>
        /// <para>In case of error, return an empty string</para>
        /// </summary>
        /// <param name="idDashboard">The Dashboard Id</param>
        /// <returns>The full URL to access this dashboard on the front-end (or an empty string, in case of problem)</returns>
        public static string BuildUrlToDirectAccess(int idDashboard)
        {
            ExtractUrlForReport extractor = new ExtractUrlForReport();
            string urlBase = extractor.ExtractUrlToIncludeInTheReports();
            if (string.IsNullOrEmpty(urlBase))
            {
                return "";
            }

            urlBase = extractor.ExtractHostnameWithProtocol(urlBase);
            if (string.IsNullOrEmpty(urlBase))
            {
                return "";
            }

            urlBase += string.Format("Default.aspx#&&TargetView=NewDashboard&idDashboard={0}", idDashboard);
            
            return urlBase;
        }
    }
}
