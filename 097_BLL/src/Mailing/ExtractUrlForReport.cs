using System;
using System.Linq;

namespace BLL.Mailing
{
    /// <summary>
    /// Responsible to extract the URL from the reports and to format it
    /// </summary>
    public class ExtractUrlForReport
    {
        /// <summary>
        /// Return the URL to be exported for the email reports
        /// - Criteria: If the URL does not have the protocol, insert "http://" at the start of the URL
        /// </summary>
        /// <returns>The URL to the reports</returns>
        public string ExtractUrlToIncludeInTheReports()
        {
            // A missing setting gives an empty string, which callers treat as no URL.
            string url = ConfigParamBLL.GetConfigParam("EmailReportURL", false) ?? "";
            if (!string.IsNullOrEmpty(url))
            {
                // Any "//" counts as having a protocol, so "srv//x" would be left unchanged.
                if (url.IndexOf("//") == -1)
                {
                    url = "http://" + url;
                }
            }

            return url;
        }

        public string ExtractHostnameWithProtocol(string fullUrl)
        {
            int posProtocol = fullUrl.IndexOf("//");
            if (posProtocol == -1)
            {
                return "";
            }

            string protocol = fullUrl.Substring(0, posProtocol + 2);
            string fullurlWithoutProtocol = fullUrl.Substring(posProtocol + 2);

            string hostname = fullurlWithoutProtocol;
            if (hostname.IndexOf("/") != -1)
            {
                hostname = hostname.Substring(0, hostname.IndexOf("/"));
            }

            if (!hostname.EndsWith("/"))
            {
                hostname += "/";
            }

            string urlToReturn = protocol + hostname;
            return urlToReturn;
        }
    }
}
