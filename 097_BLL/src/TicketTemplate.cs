/*
 * Builds a ticket or alert message from a template text and the data of one report run. The
 * constructor reads optional header lines (subject, recipients, file mask, drop path, text
 * escaping) up to the first blank line. It collects values column by column from the report's
 * first table and puts them, with alert and report details, into a tag dictionary. ReplaceTags
 * then substitutes [[tag]] markers in the header values and in the whole template, escaping each
 * inserted value through EscapeText. Results are left in public fields for the caller.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Security;
using System.Linq;

namespace BLL
{

    public class TicketTemplate
    {
        /// <summary>
        /// Template markers are matched against these names after the marker is lower-cased and
        /// trimmed, so markers are case-insensitive.
        /// </summary>
        public static string textTag = "text";
        public static string dateTimeNowTag = "datetimenow";
        public static string reportNameTag = "reportname";
        public static string reportURLTag = "reporturl";
        public static string alertNameTag = "alertname";
        public static string emailMessageTag = "emailmessage";

        public  static string triggerClientTag = "triggerclient"; 
        public static string clientNamesTag = "clientnames"; 
        public static string triggerTargetTag = "triggertarget"; 
        public static string targetNamesTag = "targetnames"; 
        public static string triggerServerTag = "triggerserver";
        public static string serverNamesTag = "servernames"; 
        public static string rowCountTag = "rowcount"; 
        public static string jobGroupTag = "jobgroup"; 
        public static string descriptionTag = "description"; 
        public static string jobErrorMessagesTag = "joberrormessages"; 
        public static string errorCodesTag = "errorcodes"; 
        public static string jobDatetimeLocalTag = "jobdatetimelocal"; 
        public static string durationTag = "duration"; 
        public static string jobEndTimeTag = "jobendtime"; 

        /// <summary>
        /// Header keys include their trailing colon and must start a line once it is trimmed.
        /// </summary>
        public static string fileDropPathTag = "file-drop-path:";
        public static string fileMaskTag = "file-mask:";
        public static string emailToTag = "email-to:";
        public static string emailSubjectTag = "email-subject:";
        public static string textEscapingTag = "text-escaping:";

        public static string textEscapeCsv = "csv";
        public static string textEscapeLineBreaks = "no-line-breaks";
        public static string textEscapeXml = "xml";

        public DateTime dateTimeNow;
        public string fileDropPath = "";
        public string fileMask = "";
        public string emailTo = "";
        public string emailSubject = "";
        public string textEscaping = "";
        public string reportUrl = "";
        public string reportName = "";
        public string emailMessage = "";
        public string alertName = "";
        /// <summary>
        /// User strings from TicketsBLL, looked up by [[text:key]] markers.
        /// </summary>
        public Dictionary<string, string> text = new Dictionary<string, string>();
        public int rowCount = 0;
        public String triggerClient = "";   
        public String triggerTarget = "";
        public String triggerServer = "";                  
        /// <summary>
        /// Parallel lists with one entry per report row in reader order; a column missing from the
        /// table adds an empty string, so all lists keep the same length.
        /// </summary>
        public List<string> clientNames = new List<string>(); 
        public List<string> targetNames = new List<string>();
        public List<string> serverNames = new List<string>();                         
        public List<string> jobGroups = new List<string>();
        public List<string> description = new List<string>();
        public List<string> jobErrorMessages = new List<string>();
        public List<string> errorCodes = new List<string>();
        public List<string> jobDatetimeLocal = new List<string>();
        public List<string> duration = new List<string>();
        public List<string> jobEndTime = new List<string>();

        /// <summary>
        /// fileText keeps the raw template; templateText ends up as the substituted body, with the
        /// header lines still included.
        /// </summary>
        public string fileText = "";
        public string templateText = "";

        /// <summary>
        /// With an empty template only a trace is written and every field keeps its default;
        /// otherwise alertConfig and savedReport are dereferenced, so they must not be null.
        /// </summary>
        public TicketTemplate(string ticketTemplateText, Entities.Reports.SavedReport savedReport, Entities.Reports.Report report, AppServer.DataContracts.ReportData reportData, Entities.AlertConfig alertConfig)
        {
            fileText = ticketTemplateText;
            if (String.IsNullOrEmpty(fileText))
            {
                BllTrace.TraceLog("Trying to load empty template");
            }
            else
            {
                List<KeyValuePair<string, string>> userStrings = TicketsBLL.GetTemplateUserStrings(alertConfig);
                // A later user string with the same key overwrites an earlier one.
                for (int i = 0; userStrings != null && i < userStrings.Count; i++)
                {
                    text[userStrings[i].Key] = userStrings[i].Value;
                }

                dateTimeNow = DateTime.Now;
                alertName = alertConfig.AlertName;
                emailMessage = alertConfig.AlertEmailMessage;
                if (emailMessage == null) emailMessage = "";
                reportUrl = AlertGenerationBLL.GetReportUri(alertConfig);

                reportName = savedReport.savedreport_name;
                // Falls back to the Title attribute of ReportTitle in the report's shared metadata
                // XML; a missing node or attribute throws.
                if (string.IsNullOrEmpty(reportName))
                {
                    System.Xml.XmlDocument reportXmlDoc = new System.Xml.XmlDocument();
                    reportXmlDoc.LoadXml(report.SharedMetadataXml);
                    reportName = reportXmlDoc.SelectSingleNode("*/ReportTitle").Attributes["Title"].Value ?? "";
                }
                // A name containing the hidden-alert marker is blanked, so it never appears in the
                // output.
                if (reportName.Contains("[HIDDEN_ALERT_REPORT]")) reportName = "";


                // Columns are looked up by exact header text in the first table only; IndexOf
                // returns -1 for a missing column, which the row loop turns into empty strings.
                if (reportData != null && reportData.DataSet != null && reportData.DataSet.Tables != null &&
                    reportData.DataSet.Tables.Count > 0 && reportData.DataSet.Tables[0].Columns != null)
                {

                    var iClientCol = reportData.DataSet.Tables[0].Columns.IndexOf("Client");
                    var iTargetCol = reportData.DataSet.Tables[0].Columns.IndexOf("Asset");

                    var iServerCol = reportData.DataSet.Tables[0].Columns.IndexOf("Server");
                    var iJobGroupCol = reportData.DataSet.Tables[0].Columns.IndexOf("Group");
                    var iDescriptionCol = reportData.DataSet.Tables[0].Columns.IndexOf("Description");
                    var iJobErrorCol = reportData.DataSet.Tables[0].Columns.IndexOf("Job Error Messages");
                    var iErrorCodesCol = reportData.DataSet.Tables[0].Columns.IndexOf("Error Codes");
                    var iDatetimeLocalCol = reportData.DataSet.Tables[0].Columns.IndexOf("Job Start Date");
                    var iDurationCol = reportData.DataSet.Tables[0].Columns.IndexOf("Duration");
                    var iEndTime = reportData.DataSet.Tables[0].Columns.IndexOf("Job Complete Date");

                    // The reader stops at the end of the first table, because NextResult is never
                    // called.
                    var reader = reportData.DataSet.CreateDataReader();
                    rowCount = 0;
                    while (reader.Read())
                    {
                        ++rowCount;
                        // The first seven columns are cast to string, so a DBNull or non-string
                        // value there throws; the date and duration columns use ToString instead.
                        clientNames.Add(iClientCol >= 0 ? (string)reader[iClientCol] : "");
                        targetNames.Add(iTargetCol >= 0 ? (string)reader[iTargetCol] : "");
                        serverNames.Add(iServerCol >= 0 ? (string)reader[iServerCol] : "");
                        jobGroups.Add(iJobGroupCol >= 0 ? (string)reader[iJobGroupCol] : "");
                        description.Add(iDescriptionCol >= 0 ? (string)reader[iDescriptionCol] : "");
                        jobErrorMessages.Add(iJobErrorCol >= 0 ? (string)reader[iJobErrorCol] : "");
                        errorCodes.Add(iErrorCodesCol >= 0 ? (string)reader[iErrorCodesCol] : "");
                        jobDatetimeLocal.Add(iDatetimeLocalCol >= 0 ? reader[iDatetimeLocalCol].ToString() : "");
                        jobEndTime.Add(iEndTime >= 0 ? reader[iEndTime].ToString() : "");
                        duration.Add(iDurationCol >= 0 ? reader[iDurationCol].ToString() : "");
                    }

                    // The trigger values come from the last row read.
                    if (rowCount > 0)
                    {
                        triggerClient = clientNames[rowCount - 1];
                        triggerTarget = targetNames[rowCount - 1];
                        triggerServer = serverNames[rowCount - 1];                        
                    }
                }

                // Header lines are matched after trimming until the first empty line ends the
                // header, and lines starting with # are skipped silently. Every line, header lines
                // included, is still copied into the body.
                var headerLines = fileText.Split('\n');
                var header = true;
                var textBuilder = new System.Text.StringBuilder();

                foreach (string headerLine in headerLines)
                {
                    if(header)
                    {
                        var hLine = headerLine.Trim();
                        if (hLine.StartsWith(emailSubjectTag))
                            emailSubject = hLine.Substring(emailSubjectTag.Length).Trim();
                        else if(hLine.StartsWith(emailToTag))
                            emailTo = hLine.Substring(emailToTag.Length).Trim();
                        else if (hLine.StartsWith(fileMaskTag))
                            fileMask = hLine.Substring(fileMaskTag.Length).Trim();
                        else if (hLine.StartsWith(fileDropPathTag))
                            fileDropPath = hLine.Substring(fileDropPathTag.Length).Trim();
                        else if (hLine.StartsWith(textEscapingTag))
                            textEscaping = hLine.Substring(textEscapingTag.Length).Trim();                        
                        else if (string.IsNullOrEmpty(hLine))
                            header = false;
                        else if (!hLine.StartsWith("#"))
                            BllTrace.TraceLog("Unrecognized header line: " + headerLine);
                        textBuilder.Append(headerLine + "\n");
                    }else{
                        textBuilder.Append(headerLine + "\n");
                    }
                }
                // Each line gets a newline appended, including the last one, so one trailing
                // newline is removed here; for example, "a\nb" becomes "a\nb\n" and then "a\nb"
                // again.
                if (textBuilder.Length > 0)
                {
                    templateText = textBuilder.Remove(textBuilder.Length - 1, 1).ToString();  // Remove last "new line"
                }

                // Each flag is on if its keyword appears anywhere in the text-escaping header,
                // ignoring case, so "csv, no-line-breaks" enables both.
                bool noNewLines = textEscaping.IndexOf(textEscapeLineBreaks, StringComparison.InvariantCultureIgnoreCase) >= 0;
                bool csv = textEscaping.IndexOf(textEscapeCsv, StringComparison.InvariantCultureIgnoreCase) >= 0;
                bool xml = textEscaping.IndexOf(textEscapeXml, StringComparison.InvariantCultureIgnoreCase) >= 0;

                var dict = new Dictionary<string, object>();

                // dateTimeNow is stored as a DateTime so that [[datetimenow:format]] can format
                // it; every other value is inserted through ToString.
                dict[dateTimeNowTag] = dateTimeNow;
                dict[reportNameTag] = reportName;
                dict[reportURLTag] = reportUrl;
                dict[alertNameTag] = alertName;
                dict[emailMessageTag] = emailMessage;

                dict[triggerClientTag] = triggerClient;
                dict[triggerTargetTag] = triggerTarget;
                dict[triggerServerTag] = triggerServer;

                // List values are joined with ", "; for example, clients A and B give "A, B".
                dict[rowCountTag] = rowCount;                
                dict[clientNamesTag] = String.Join(", ", clientNames.ToArray());
                dict[targetNamesTag] = String.Join(", ", targetNames.ToArray());
                dict[serverNamesTag] = String.Join(", ", serverNames.ToArray());

                dict[jobGroupTag] = String.Join(", ", jobGroups.ToArray());
                dict[descriptionTag] = String.Join(", ", description.ToArray());
                dict[jobErrorMessagesTag] = String.Join(", ", jobErrorMessages.ToArray());
                dict[errorCodesTag] = String.Join(", ", errorCodes.ToArray());
                dict[jobDatetimeLocalTag] = String.Join(", ", jobDatetimeLocal.ToArray());
                dict[jobEndTimeTag] = String.Join(", ", jobEndTime.ToArray());
                dict[durationTag] = String.Join(", ", duration.ToArray());
                
                // Header values only get line breaks removed, never CSV or XML escaping; the body
                // uses the flags from the text-escaping header.
                fileDropPath = ReplaceTags(fileDropPath, dict, false, true, false);
                fileMask = ReplaceTags(fileMask, dict, false, true, false);
                emailTo = ReplaceTags(emailTo, dict, false, true, false);

                emailSubject = ReplaceTags(emailSubject, dict, false, true, false);

                // Every * becomes a 20-digit local timestamp; this runs after tag replacement, so
                // an asterisk that came from a tag value is replaced as well.
                fileMask = fileMask.Replace("*", DateTime.Now.ToString("yyyyMMddHHmmssffffff"));

                templateText = ReplaceTags(templateText, dict, csv, noNewLines, xml);
            }
        }

        /// <summary>
        /// Steps run in a fixed order: line breaks first, then XML escaping, then CSV quoting, so
        /// CSV quoting sees the already XML-escaped text. Example with CSV only: a, b becomes "a,
        /// b" in quotes, and a"b becomes "a""b".
        /// </summary>
        private string EscapeText(string text, bool csv, bool noNewLines, bool xmlEscape)
        {
            if (noNewLines)
            {
                // \n becomes a space and \r is dropped, so each \r\n pair yields one space.
                text = text.Replace('\n', ' ').Replace("\r", "");
            }

            if (xmlEscape)
            {
                text = System.Security.SecurityElement.Escape(text);
            }

            if (csv)
            {
                // Quoting is applied when the text has a comma, newline or quote, or leading or
                // trailing whitespace.
                if (text.Contains(',') || text.Contains('\n') || text.Contains("\"") || text.Trim() != text)
                {
                    text = "\"" + text.Replace("\"", "\"\"") + "\""; //escape quotes and put whole string in quotes
                }
            }

            return text;
        }

        /// <summary>
        /// Splits on "[["; each later piece is split once on "]]" into the tag and the text after
        /// it. Example: "Hi [[alertname]]!" with alert name X gives "Hi X!". Arguments after colons
        /// give a date format for a DateTime tag, or a key and default for text.
        /// </summary>
        private string ReplaceTags(string text, Dictionary<string, object> dict, bool csv, bool noNewLines, bool xmlEscape)
        {
            // Null or empty text, or a null or empty dictionary, is returned unchanged.
            if (string.IsNullOrEmpty(text) || !(dict != null) || dict.Count == 0)
                return text;

            var replaced = new StringBuilder();
            var textParts = text.Split(new []{ "[[" }, StringSplitOptions.None);
            replaced.Append(textParts[0]);

            for (var i = 1; i < textParts.Length; i++)
            {
                var tagParts = textParts[i].Split(new[] { "]]" }, 2, StringSplitOptions.None);

                var tagElements = tagParts[0].Split(':');
                var tagName = tagElements[0].ToLower().Trim();
                if (dict.ContainsKey(tagName))
                {
                    // The format is rejoined with colons, so [[datetimenow:HH:mm]] formats with
                    // "HH:mm"; arguments on a non-date tag are ignored.
                    if (tagElements.Length > 1 && dict[tagName].GetType() == typeof(System.DateTime))
                    {
                        DateTime dt = (DateTime)dict[tagName];
                        string format = string.Join(":", tagElements, 1, tagElements.Length - 1);
                        replaced.Append(EscapeText(dt.ToString(format), csv, noNewLines, xmlEscape));
                    }
                    else
                    {
                        replaced.Append(EscapeText(dict[tagName].ToString(), csv, noNewLines, xmlEscape)); //normal replacement
                    }
                }
                else if (tagElements.Length > 1 && tagName == TicketTemplate.textTag)
                {
                    // [[text:key:default]] uses the user string for key if one exists, otherwise
                    // the default, otherwise an empty string. The key lookup is case-sensitive
                    // even though the tag name is not.
                    string txt = "";
                    if (this.text.ContainsKey(tagElements[1]))
                        txt = this.text[tagElements[1]];
                    else if (tagElements.Length > 2)
                        txt = tagElements[2];
                    replaced.Append(EscapeText(txt, csv, noNewLines, xmlEscape));
                }
                else
                {
                    // Unknown tags are copied back unchanged with their brackets; when no closing
                    // ]] followed the tag, none is added.
                    replaced.Append("[[" + tagParts[0]); //no formatting escape sequence in unescaped text
                    if (tagParts.Length > 1)
                        replaced.Append("]]");
                }

                if (tagParts.Length > 1)
                {
                    replaced.Append(tagParts[1]);
                }
            }

            return replaced.ToString();
        }
    }

}
