/*
 * Manages ticket templates and turns fired alerts into tickets. TicketsBLL reads template text
 * files from a TicketTemplates folder under the common application data directory and extracts
 * [[Text:Key:Default]] placeholders. It stores the chosen template name and user strings as XML in
 * AlertConfig.TicketTemplatesXml. TicketCalculationBLL.ProcessTicket reads that XML, loads the
 * template, points the saved report at the consecutive failures report filtered by alert_id, and
 * queues TicketGenerationBLL.ProcessTicket through the AsyncCallbackProcessor. That queued call
 * fetches the report data, fills a TicketTemplate, writes the result to a drop folder and mails
 * it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Reflection;

using Microsoft.Win32;

using AppServer.Security;
using AppServer.DataContracts;
using AppServer.FaultContracts;

using Entities;
using Entities.Reports;
using Common;
using Common.Enums;

using BLL.Reports;
using BLL.Alerting;

namespace BLL
{
   public class TicketsBLL
    {
        /// <summary>
        /// Splitting on "[[" puts the text before the first marker at index 0, so the loop starts
        /// at 1. Each piece is cut at its first "]]", and the colon split is capped at three parts
        /// so a default may contain colons. Example: "Hi [[Text:Name:Bob]] at [[text:Site]]
        /// [[Date]]" gives (Name, Bob) and (Site, ""); the prefix match ignores case and Date is
        /// skipped. Duplicate keys are all kept, in file order.
        /// </summary>
        public static List<KeyValuePair<string, string>> GetTextKeysAndDefaults(string fileText)
        {
            List<KeyValuePair<string, string>> outputs = new List<KeyValuePair<string, string>>();

            // need to support [[Text:Key:Default]] and [[Text:Key]]
            string[] lines = fileText.Split(new string[] { "[["  }, StringSplitOptions.None);
            for (int i = 1; i < lines.Length; i++)
            {
                string[] items = lines[i].Split(new string[] { "]]" }, 2, StringSplitOptions.None);
                if (items.Length > 0)
                {
                    if (items[0].StartsWith("Text:", StringComparison.InvariantCultureIgnoreCase))
                    {
                        string[] segments = items[0].Split(new char[] { ':' }, 3);
                        if (segments.Length < 2)
                        {
                            BllTrace.TraceLog("Bad text element!");
                        }
                        else
                        {
                            outputs.Add(new KeyValuePair<string, string>(segments[1], segments.Length >= 3 ? segments[2] : ""));
                        }

                    }
                }
            }

            return outputs;
        }

        public static string LoadTemplateFileText(string fileName)
        {
            // Templates live under the common application data folder in Selrifen\TicketTemplates,
            // and the name is given without its ".txt" extension.
            string sPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + Path.DirectorySeparatorChar + "Selrifen";
            string sDirectory = sPath + Path.DirectorySeparatorChar + "TicketTemplates";
            string sFilePath = sDirectory + Path.DirectorySeparatorChar + fileName + ".txt";

            // A missing file throws. An empty file is only traced and returned as empty text,
            // which TicketCalculationBLL.ProcessTicket treats as nothing to do.
            if (!File.Exists(sFilePath))
                throw new Exception("Missing ticket template file: " + sFilePath);

            string text = File.ReadAllText(sFilePath);

            if (string.IsNullOrEmpty(text))
                BllTrace.TraceLog("Empty ticket template file: " + sFilePath);

            return text;
        }

        /// <summary>
        /// Returns null, not an empty list, when the TicketTemplates folder does not exist.
        /// Otherwise it returns the base names of its .txt files, the form LoadTemplateFileText
        /// expects.
        /// </summary>
        public static List<string> GetTicketTemplateFiles()
        {
            List<string> files = null;
            string sPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + Path.DirectorySeparatorChar + "Selrifen";
            string ticketTemplates = sPath + Path.DirectorySeparatorChar + "TicketTemplates";
            if (Directory.Exists(ticketTemplates))
            {
                files = new List<string>( Directory.GetFiles(ticketTemplates, "*.txt"));
                for (int i = 0; files != null && files.Count > i; i++)
                {
                    files[i] = Path.GetFileNameWithoutExtension(files[i]);
                }
            }

            return files;
        }

        /// <summary>
        /// The template choice lives at tickets/ticket/file. A null or empty setting yields "". XML
        /// without that path makes an element indexer return null, and the InnerText access then
        /// throws.
        /// </summary>
        public static string GetTemplateFileName(AlertConfig config)
        {
            string fileName = "";
            if (!String.IsNullOrEmpty(config.TicketTemplatesXml))
            {
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(config.TicketTemplatesXml);
                // select the filename
                fileName = doc["tickets"]["ticket"]["file"].InnerText;
            }

            return fileName;
        }

        /// <summary>
        /// Starts from an empty skeleton when no XML is stored, so the first call creates the full
        /// structure, including an empty userstrings element. Only the first ticket element is
        /// updated. The config passed in is modified and returned as the same object.
        /// </summary>
        public static AlertConfig SetTemplateFileName(AlertConfig config, string fileName)
        {
            XmlDocument doc = new XmlDocument();
            if (String.IsNullOrEmpty(config.TicketTemplatesXml))
                doc.LoadXml( "<tickets><ticket><file></file><userstrings></userstrings></ticket></tickets>");
            else
                doc.LoadXml(config.TicketTemplatesXml);
            // select and set the filename
            doc["tickets"]["ticket"]["file"].InnerText = fileName;

            StringWriter sw = new StringWriter();
            XmlTextWriter xw = new XmlTextWriter(sw);
            doc.WriteTo(xw);
            // if for some reason this is invalid xml we will blow up if we reload it
            // the administrator will have to open it with another tool that won't puke on it (IE9+, possibly IE8 but there are too many weird edge cases for 8 for me to swear to it)
            config.TicketTemplatesXml = sw.ToString();

            return config;
        }

        /// <summary>
        /// Reads each child of tickets/ticket/userstrings as a key/value pair, in document order.
        /// Every child must be an element with both key and value attributes, since a missing
        /// attribute leaves nothing to read Value from.
        /// </summary>
        public static List<KeyValuePair<string, string>> GetTemplateUserStrings(AlertConfig config)
        {
            List<KeyValuePair<string, string>> userStrings = new List<KeyValuePair<string, string>>();

            if (!String.IsNullOrEmpty(config.TicketTemplatesXml))
            {
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(config.TicketTemplatesXml);
                foreach(XmlElement userString in doc["tickets"]["ticket"]["userstrings"])
                {
                    string key = userString.Attributes["key"].Value;
                    string value = userString.Attributes["value"].Value;
                    userStrings.Add(new KeyValuePair<string, string>(key, value));
                }
            }


            return userStrings;
        }

        /// <summary>
        /// Replaces the whole user string set. RemoveAll clears the existing children, then the
        /// given pairs are appended in list order, so an empty list leaves an empty userstrings
        /// element. The file element is left unchanged.
        /// </summary>
        public static AlertConfig SetTemplateUserStrings(AlertConfig config, List<KeyValuePair<string, string>> userStrings)
        {
            XmlDocument doc = new XmlDocument();
            if (String.IsNullOrEmpty(config.TicketTemplatesXml))
                doc.LoadXml("<tickets><ticket><file></file><userstrings></userstrings></ticket></tickets>");
            else
                doc.LoadXml(config.TicketTemplatesXml);

            doc["tickets"]["ticket"]["userstrings"].RemoveAll();

            foreach (KeyValuePair<string, string> kvp in userStrings)
            {
                XmlElement userString = doc.CreateElement("userstring");
                XmlAttribute keyAttribute = doc.CreateAttribute("key");
                XmlAttribute valueAttribute = doc.CreateAttribute("value");

                keyAttribute.InnerText = kvp.Key;
                valueAttribute.InnerText = kvp.Value;
                
                userString.Attributes.Append(keyAttribute);
                userString.Attributes.Append(valueAttribute);

                doc["tickets"]["ticket"]["userstrings"].AppendChild(userString);
            }
            
            StringWriter sw = new StringWriter();
            XmlTextWriter xw = new XmlTextWriter(sw);
            doc.WriteTo(xw);
            // if for some reason this is invalid xml we will blow up if we reload it
            // the administrator will have to open it with another tool that won't puke on it (IE9+, possibly IE8 but there are too many weird edge cases for 8 for me to swear to it)
            config.TicketTemplatesXml = sw.ToString();

            return config;
        }
    }

    public class TicketCalculationBLL
    {
        /// <summary>
        /// TicketGenerationBLL.ProcessTicket must match this signature. The object array in
        /// ProcessTicket below supplies the arguments in this order.
        /// </summary>
        public delegate void TicketGenAsyncDelegate(string ticketTemplateText, SavedReport savedReport, Report report, AlertConfig alertConfig, ReportSecurityContext rsc, bool unzonedClientsVisible);   

        /// <summary>
        /// Returns quietly when there is no config or template XML, no template name, or template
        /// text that is empty or failed to load; a load exception is only traced. Otherwise it
        /// reloads the saved report, switches it to the consecutive failures report, filters it by
        /// the alert id and queues ticket generation. The security context and unzoned flag are
        /// computed before queueing.
        /// </summary>
        public static void ProcessTicket( IAlert alert, AlertConfig alertConfig )
        {            
            if (alertConfig == null || String.IsNullOrEmpty(alertConfig.TicketTemplatesXml))
                return;

            string template =TicketsBLL.GetTemplateFileName(alertConfig);
            if (String.IsNullOrEmpty(template))
                return;

            string templateText = "";                            
            try
            {
                templateText = TicketsBLL.LoadTemplateFileText(template);                
            }
            catch( Exception ex )
            {
                BllTrace.TraceLog("Exception reading template file: " + ex.Message );
            }

            if (String.IsNullOrEmpty(templateText) )
                return;
            
            
            SavedReport savedReport = SavedReportBLL.GetSavedReportById(alertConfig.SavedReportId);
            Report report = ReportBLL.GetReportByGUID(new Guid("CE46C7E6-1EE1-4BFA-A419-521EAB5160FA")); // Consecutive Failures report
            savedReport.reportderivedtype_id = report.Id;

            QueryCriteriaItem queryCriteria = new QueryCriteriaItem();
            queryCriteria.Name = "alert_id";
            queryCriteria.Values = new List<Object>() { alert.AlertId };

            savedReport.criteria.Add("alert_id", queryCriteria);

            Guid asyncMailId = Guid.NewGuid();
            Common.AsyncCallbackProcessor.AsyncCallbackProcessor.Instance.ExecMethod(new TicketGenAsyncDelegate(TicketGenerationBLL.ProcessTicket), asyncMailId, new object[]
			{
                templateText,
                savedReport,
				report,
                alertConfig,
				AlertGenerationBLL.GetReportSecurityContext( alertConfig ),
				AlertGenerationBLL.UnzonedClientsVisible( alertConfig )
			});

        }
    }

    public class TicketGenerationBLL
    {
        /// <summary>
        /// Runs from the async processor. Writing the file and sending the mail are independent. A
        /// failed write is traced and the mail is still attempted, and a missing drop path only
        /// skips the write.
        /// </summary>
        public static void ProcessTicket(string ticketTemplateText, SavedReport savedReport, Report report, AlertConfig alertConfig, ReportSecurityContext rsc, bool unzonedClientsVisible)
        {
            // get report data
            ReportData rd = ReportBLL.GetData(report.GUID, null, savedReport.criteria, unzonedClientsVisible, rsc, null);

            // apply input text and output paths
            TicketTemplate template = new TicketTemplate(ticketTemplateText, savedReport, report, rd, alertConfig);

            // save text file(s) to the folder(s)
            string fileDropPath = template.fileDropPath;
            if (!String.IsNullOrEmpty(fileDropPath))
            {
                // Uses "/" only when the path has forward slashes and no backslash, otherwise "\".
                // For example, "//host/drops" becomes "//host/drops/" and "D:\drops" becomes
                // "D:\drops\" before the file mask is appended.
                string sDelimiter = (fileDropPath.Contains(@"/") && !fileDropPath.Contains(@"\")) ? @"/" : @"\";
                if (!fileDropPath.EndsWith(sDelimiter))
                    fileDropPath += sDelimiter;

                try
                {
                    File.WriteAllText( fileDropPath + template.fileMask, template.templateText );    
                }
                catch (Exception ex)
                {
                    BllTrace.TraceLog("Unable to save ticket file: " + fileDropPath + template.fileMask + " with error: " + ex.Message);
                }                
            }
            else
            {
                BllTrace.TraceLog("No ticket file-drop-path specified for alert: " + alertConfig.AlertName);
            }

            // e-mail text (to email address or incidents address as well, if one or both were provided)
            string[] emailAddresses;
            // An empty email-to value ends the call after the file has already been written. Other
            // parse errors are traced and rethrown.
            try
            {
                emailAddresses = Utils.SplitEmailString(template.emailTo);
            }
            catch (Utils.EmptyEmailException)
            {
                BllTrace.TraceLog("No ticket email-to specified for alert: " + alertConfig.AlertName);
                return;
            }
            catch (Exception ex)
            {
                BllTrace.TraceLog("Exception parsing ticket e-mails: " + ex.Message);
                throw ex;
            }

            BLL.Mailing.MailingBLL.MailMessage(template.emailSubject, template.templateText, emailAddresses); 
        }
    }
}
