/*
 * Reads and rewrites the log file path and the log level in a log4net-style XML config. Every
 * method loads the whole file with XDocument, and the rewriters save it back to the same path, so
 * each call sees what earlier calls wrote.
 */
#region

using System.IO;
using System.Linq;
using System.Xml.Linq;

#endregion

namespace Common
{
    /// <summary>
    ///     <para>Utility methods for reading and rewriting various values in the log4net config file.</para>
    /// </summary>
    public static class LogConfigHelper
    {
        public static string ReadLogPathFromFile(string logConfigFilePath, string rootPath)
        {
            XDocument doc = XDocument.Load(logConfigFilePath);
            // Single throws unless the file contains exactly one element named file.
            string fileName = doc.Descendants("file").Single().Attribute("value").Value;

            if (!Path.IsPathRooted(fileName))
            {
                // A relative path is resolved against rootPath and normalized; e.g. rootPath
                // /srv/app with logs/../app.log gives /srv/app/app.log.
                fileName = Path.GetFullPath(Path.Combine(rootPath, fileName));
            }

            return fileName;
        }

        public static string ReadLogLevelFromFile(string logConfigFilePath, string rootPath)
        {
            XDocument doc = XDocument.Load(logConfigFilePath);
            // Requires exactly one appender named RollingFile. A threshold under it takes
            // precedence; otherwise the first level element anywhere in the file is returned.
            XElement[] appenders = doc.Descendants("appender").Single(e => e.Attribute("name").Value == "RollingFile")
                .Descendants("threshold").ToArray();

            if (appenders != null && appenders.Count() > 0)
            {
                return appenders.First().Attribute("value").Value;
            }

            return doc.Descendants("level").First().Attribute("value").Value;
        }

        public static void RewriteLogPath(string logConfigFilePath, string newLogFilePath)
        {
            XDocument doc = XDocument.Load(logConfigFilePath);
            doc.Descendants("file").Single().Attribute("value").Value = newLogFilePath;
            doc.Save(logConfigFilePath);
        }
        public static void RewriteLogLevel(string logConfigFilePath, string newLogLevel)
        {
            XDocument doc = XDocument.Load(logConfigFilePath);
            XElement[] appenders = doc.Descendants("appender").Single(e => e.Attribute("name").Value == "RollingFile")
                .Descendants("threshold").ToArray();

            if (appenders != null && appenders.Count() > 0)
            {
                appenders.First().Attribute("value").Value = newLogLevel;
            }
            else
            {
                // Unlike the reader, this needs exactly one level element in the file.
                doc.Descendants("level").Single().Attribute("value").Value = newLogLevel;
            }

            doc.Save(logConfigFilePath);
        }
    }
}
