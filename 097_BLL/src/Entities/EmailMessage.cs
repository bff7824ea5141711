/*
 * Holds the data for one emailed report: its name, subject, body, requested file types, whether to
 * include the report URL, and the recipients. The constructor stores each argument as given.
 */
using System;

namespace Entities
{
    public class EmailMessage
    {
        public String mailedReportName { get; set; }
        public String subject { get; set; }
        public String messageBody { get; set; }
        public String fileTypes { get; set; }
        public Boolean includeReportUrl { get; set; }
        public String[] addressees { get; set; }
        public EmailMessage(String mailedReportName, String subject, String message, String fileTypes, Boolean includeReportUrl, String[] addressees)
        {
            this.mailedReportName = mailedReportName;
            this.subject = subject;
            this.messageBody = message;
            this.fileTypes = fileTypes;
            this.includeReportUrl = includeReportUrl;
            this.addressees = addressees;
        }

        public bool IsHtmlInlineIncluded()
        {
            // The match ignores case and looks for the text anywhere in fileTypes, so "PDF,HTML_I"
            // counts. A null fileTypes throws here.
            return this.fileTypes.ToLower().Contains("html_i");
        }
    }
}
