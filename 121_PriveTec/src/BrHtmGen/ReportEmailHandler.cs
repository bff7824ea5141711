/*
 * Builds and sends notification e-mails for generated reports. EmailReportNotification assembles
 * the subject and body from the report's attributes and global options. It then sends either a
 * plain message or a request to the report form to mail its own output. The web and file variants
 * each build the link for their kind of output, then pass it to EmailReportNotification.
 */
using System;
using AlvaNix.BrGlobals;
using AlvaNix.Common;
using AlvaNix.BrData;
using PriveTec.BrGui;

namespace PriveTec.BrHtmGen
{
    public static class ReportEmailHandler
    {
        public static void EmailReportNotification(IBrCustomReportItem customReport, TBrBaseReportForm reportForm, String toAddress, String link)
        {
            // A blank or whitespace address only logs a warning. Nothing is sent and nothing is
            // thrown.
            if (string.IsNullOrWhiteSpace(toAddress))
            {
                Logger.LogWarn("There is no e-mail address to send notifications.");
                return;
            }

            String strSubject = customReport.Attributes.GetAttributeValue<String>(TBrCustomReportAttribute.notifysubject);
            String strReportName = customReport.Attributes.GetAttributeValue<String>(TBrCustomReportAttribute.reportname);

            // A null subject becomes empty before the placeholder is replaced. For example,
            // "Weekly $report_name" with the name "Sales" gives "Weekly Sales".
            strSubject = (strSubject ?? "").Replace("$report_name", strReportName);

            // This default covers both an unset subject and one made only of whitespace.
            if (string.IsNullOrWhiteSpace(strSubject))
            {
                strSubject = "Generated Report: " + strReportName;
            }

            String strGreeting = BrGlobalVariables.GetOptionValue<String>(TBrOptionCode.EmailBody);
            String strBodyText = customReport.Attributes.GetAttributeValue<String>(TBrCustomReportAttribute.notifymessage);

            // The body has four parts, each ended by CRLF: the report type caption with the name,
            // the link with spaces written as %20, the greeting with its line feeds turned into
            // CRLF, and the message text with $report_name replaced.
            String strBody = BrReportRegistry.GetReportCaption
                (customReport.Attributes.GetAttributeValue<TBrReportCode>(TBrCustomReportAttribute.reporttype)) +
                ": " + strReportName + "\r\n" +
                link.Replace(" ", "%20") + "\r\n" +
                strGreeting.Replace("\n", "\r\n") + "\r\n" +
                strBodyText.Replace("$report_name", strReportName);
            // Only the sending step is guarded. Errors while building the subject or body happen
            // above this try and reach the caller.
            try
            {
                // A content type of 0 or a missing form sends only the text message. Any other
                // value asks the form to send the mail, with attachments chosen by the bits below.
                if (customReport.Attributes.GetAttributeValue<int>(TBrCustomReportAttribute.emailreportcontenttype) == 0 || reportForm == null)
                {
                    EmailUtils.SendEmail(BrGlobalVariables.GetOptionValue<String>(TBrOptionCode.EmailFrom),
                        toAddress, strSubject, strBody);
                }
                else
                {
                    // Only bits 1 and 2 are copied. A content type of 3 gives 3, and a content
                    // type of 4 gives 0, yet still takes this branch.
                    int nExts = 0;
                    
                    if ((customReport.Attributes.GetAttributeValue<int>(TBrCustomReportAttribute.emailreportcontenttype) & 1) != 0)
                    {
                        nExts |= 1;
                    }
                    
                    if ((customReport.Attributes.GetAttributeValue<int>(TBrCustomReportAttribute.emailreportcontenttype) & 2) != 0)
                    {
                        nExts |= 2;
                    }

                    // The zip flag is read from the report's yes/no attribute and handed to the
                    // form along with the prepared address, subject and body.
                    reportForm.EmailReport(toAddress, strSubject, strBody, nExts, customReport.Attributes.GetAttributeValue<Boolean>(TBrCustomReportAttribute.emailreportzipyesno));
                }
            }
            catch (Exception)
            {
                // A failed send is logged as a warning and swallowed, so the caller cannot tell
                // whether the mail went out.
                Logger.LogWarn("Failed to send the e-mail notification. Check the e-mail notification settings.");
            }

        }


        /// <summary>
        /// Sends userAddress the notification of a web report. The link opens page textIndex of the
        /// shared report in the web viewer under the PhpUrl option; no page given (-1) opens the first.
        /// </summary>
        public static void EmailWebReportNotification(IBrCustomReportItem customReport, TBrBaseReportForm reportForm, int sharedReportId, int textIndex, string userAddress)
        {
            String strReportURL = "";

            // With the URL flag off, an empty link is passed on. The body then has a blank line
            // where the link would be.
            if (customReport.Attributes.GetAttributeValue<Boolean>(TBrCustomReportAttribute.notifyurlyesno))
                strReportURL = GetWebReportURL(sharedReportId, Math.Max(textIndex, 1));

            ReportEmailHandler.EmailReportNotification(customReport, reportForm, userAddress, strReportURL);
        }

        /// <summary>
        /// URL of page textIndex of a shared report in the web viewer.
        /// </summary>
        public static String GetWebReportURL(int sharedReportId, int textIndex)
        {
            // Trailing slashes on the option value are trimmed, so exactly one slash joins it to
            // the page. Report 42 with page 3 ends in "/report.php?reportid=42&textid=3".
            return BrGlobalVariables.GetOptionValue<String>(TBrOptionCode.PhpUrl).TrimEnd('/') + "/" +
                String.Format("report.php?reportid={0}&textid={1}", sharedReportId, textIndex);
        }


        public static void EmailFileReportNotification(IBrCustomReportItem customReport, TBrBaseReportForm reportForm)
        {
            String strFileType = "";
            String strReportURL = "";

            // This flag gates file notifications only. The web variant above has no such check.
            if (customReport.Attributes.GetAttributeValue<Boolean>(TBrCustomReportAttribute.notifyyesno) == false) return;
            
            // Export types other than these three leave strFileType empty. The link then ends in
            // the report name followed by a bare dot.
            switch (customReport.Attributes.GetAttributeValue<TExportType>(TBrCustomReportAttribute.exporttype))
            {
                case TExportType.html:
                    strFileType = "html";
                    break;
                case TExportType.csv:
                    strFileType = "csv";
                    break;
                case TExportType.image:
                    strFileType = "gif";
                    break;
            }

            // The link is the web path mapped from the report's location, then "/", the report
            // name, a dot and the extension. A report named "daily" exported as csv ends in
            // "/daily.csv".
            if (customReport.Attributes.GetAttributeValue<Boolean>(TBrCustomReportAttribute.notifyurlyesno))
                strReportURL = BrGlobalVariables.GetOptionsData().GetMappedWebPath(customReport.Attributes.GetAttributeValue<String>(TBrCustomReportAttribute.reportlocation)) + "/" +
                   customReport.Attributes.GetAttributeValue<String>(TBrCustomReportAttribute.reportname) + "." + strFileType;

            ReportEmailHandler.EmailReportNotification(customReport, reportForm,
                customReport.Attributes.GetAttributeValue<String>(TBrCustomReportAttribute.notifyaddress), strReportURL);
        }

    }
}
