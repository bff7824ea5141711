using System;
using System.Diagnostics;
using System.IO;
using System.Xml;

namespace LogWithLimit
{
    public class LogFileWithLimit
    {
        // Constant values for max size of the log in KB - MaxLogKbSize, the default Max size of the log file in KB, max\min percentage rates - 
        // for the entire log max size and part of this max size to keep
        private const int MaxLogKbSize = 1048576; // 1GB in KB
        private const int DefaultMaxKbSize = 5 * 1024; // 5MB in KB
        private const int MaxPercentToKeep = 80; // No more than 80%
        private const int DefaultPercentOfMaxToKeep = 25; // 25% of the max size

        // Max full log size wanted and percentage of it to keep in the log file
        private int logMaxKbSize;
        private int logToKeepPercent;

        // validate requested max Kb size and percentage parameters provided by the caller and set defaults limit values if out of boundaries
        private void ValidateParameters(ref int maxKbSize, ref int percentToKeep)
        {
            if (maxKbSize <= 0 || maxKbSize > MaxLogKbSize)
                maxKbSize = DefaultMaxKbSize;

            if (percentToKeep < 0 || percentToKeep > MaxPercentToKeep)
                percentToKeep = DefaultPercentOfMaxToKeep;
        }

        public LogFileWithLimit(string appConfig, int maxKbSize = DefaultMaxKbSize, int percentToKeep = DefaultPercentOfMaxToKeep)
        {
            // validate the requested log max KB size and logged kept percentage values
            ValidateParameters(ref maxKbSize, ref percentToKeep);

            // multiply the KB limit value per 1K in bytes : 1 KB = 1,024 bytes
            logMaxKbSize = maxKbSize * 1024;
            logToKeepPercent = percentToKeep;

            // read file path to log of app.config XML file
            try
            {
                // open the config XML file
                XmlDocument appConfigXmlDoc = new XmlDocument();
                appConfigXmlDoc.Load(appConfig);

                // get sharedListeners XML node to check if it provides the file path to the log
                XmlNode sharedListenersNode = appConfigXmlDoc.SelectSingleNode("/configuration/system.diagnostics/sharedListeners");

                // loop to get xml values of 
                // 1- system.diagnostics sharedListeners with the name "textfileListener" with the type left to "System.Diagnostics.TextWriterTraceListener" - default values
                // 2- the "initializeData" XML string attribute to check for the file path for the log
                bool foundFieldTextfileListener = false;
                bool foundFieldTypeDefault = false;
                string logFilePath = string.Empty;

                if (sharedListenersNode != null)
                {
                    foreach (XmlNode node in sharedListenersNode.ChildNodes)
                    {
                        if (node.Attributes == null)
                            continue;
                        foreach (XmlAttribute attrib in node.Attributes)
                        {
                            if (attrib.Name == "name" && attrib.Value == "textfileListener")
                            {
                                foundFieldTextfileListener = true;
                            }
                            else if (attrib.Name == "type" && attrib.Value == "System.Diagnostics.TextWriterTraceListener")
                            {
                                foundFieldTypeDefault = true;
                            }
                            else if (attrib.Name == "initializeData")
                            {
                                logFilePath = attrib.Value;
                            }
                        }
                        if (foundFieldTextfileListener && foundFieldTypeDefault && !string.IsNullOrWhiteSpace(logFilePath))
                            break;
                    }
                }

                // log bytes value to keep
                int logKbToKeep = (int)((long)logMaxKbSize * logToKeepPercent / 100d);

                // get the current size of the log file
                FileInfo logFileInfo = new FileInfo(logFilePath);

                // size is ok just return
                if (logFileInfo.Length <= logMaxKbSize)
                    return;

                // open shared file 
                using (FileStream logFileStream = new FileStream(logFilePath, FileMode.Open, FileAccess.ReadWrite))
                {
                    // read and keep only the last logKbToKeep bytes of the log file
                    byte[] newLogContent = new byte[logKbToKeep];

                    // seek to the logKbToKeep offset
                    logFileStream.Seek(-logKbToKeep, SeekOrigin.End);

                    // read the content of the file to keep
                    logFileStream.Read(newLogContent, 0, logKbToKeep);

                    // delete the file content to set the new content
                    logFileStream.SetLength(0);

                    // write the new log 
                    logFileStream.Write(newLogContent, 0, logKbToKeep);

                    // free memory
                    newLogContent = null;
                }
            }
            catch (Exception) { }
        }
    }
}
