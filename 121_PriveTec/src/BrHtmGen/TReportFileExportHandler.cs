/*
 * Writes one exported report to a file. SetCustomReport has to run first, because it builds the
 * directory and the file name from the report's location, name and export type. ExportReport then
 * chooses HTML or CSV output by export type and writes each line through SaveText.
 */
using System;
using System.IO;
using System.Text;
using AlvaNix.BrData;
using AlvaNix.BrModels;
using AlvaNix.Common;
using PriveTec.BrGui;

namespace PriveTec.BrHtmGen
{
    public class TReportFileExportHandler : TReportExporterTemplate, IFileReportExportHandler
    {
        private String _directoryLocation;
        private String _fileName;

        private void SaveText(IStringList text)
        {
            // If the export returned null, no file is created and any existing file is left as it
            // was.
            if (text == null) return;

            // The path is a plain join of location and file name, so the location must end with a
            // separator. For example, "C:\out" plus "daily.csv" gives "C:\outdaily.csv".
            // File.CreateText overwrites an existing file.
            using (StreamWriter streamWriter = File.CreateText(_directoryLocation + _fileName))
            {
                streamWriter.AutoFlush = true;

                foreach (String line in text)
                    streamWriter.WriteLine(line);
            }
        }

        protected override void ExportReport(IBrExportableReport customReportForm, IBrCustomReportItem customReport)
        {
            // Only html and csv are handled here. Any other type, image included, throws, even
            // though SetCustomReport gives image a .gif name.
            switch (customReport.Attributes.GetAttributeValue<TExportType>(TBrCustomReportAttribute.exporttype))
            {
                case TExportType.html:
                    SaveText(customReportForm.ExportToHtml(true));
                    break;
                case TExportType.csv:
                    SaveText(customReportForm.ExportToCsv());
                    break;
                default:
                    throw new Exception(string.Format("ExporterTemplate.ExportReport: unknown type {0}", customReport.Attributes.GetAttributeValue<TExportType>(TBrCustomReportAttribute.exporttype)));
            }
        }

        /// <summary>
        /// Must be called before ExportReport. Otherwise both path fields are null and the file
        /// path is built from them.
        /// </summary>
        public void SetCustomReport(IBrCustomReportItem customReport)
        {
            _directoryLocation = customReport.Attributes.GetAttributeValue<String>(TBrCustomReportAttribute.reportlocation);

            StringBuilder strBuild = new StringBuilder(customReport.Attributes.GetAttributeValue<String>(TBrCustomReportAttribute.reportname));

            // Types other than the three listed add no extension, so the file is named just the
            // report name.
            switch (customReport.Attributes.GetAttributeValue<TExportType>(TBrCustomReportAttribute.exporttype))
            {
                case TExportType.html:
                    strBuild.Append(".html");
                    break;
                case TExportType.csv:
                    strBuild.Append(".csv");
                    break;
                case TExportType.image:
                    strBuild.Append(".gif");
                    break;
            }

            _fileName = strBuild.ToString();
        }

        /// <summary>
        /// Same flow as ExportToFile in the database handler: the form is checked, the handler is
        /// configured, and the shared template runs with id -1.
        /// </summary>
        public static void ExportReport(ICustomReportForm reportForm, IBrCustomReportItem customReport, bool UpdateReport = true)
        {
            IFileReportExportHandler exportHandler;

            if (reportForm is IBrExportableReport)
            {
                exportHandler = new TReportFileExportHandler();
            }
            else
            {
                throw new Exception("ExportToDatabase: reportForm does not support export");
            }

            exportHandler.SetCustomReport(customReport);
            ExportReport(exportHandler, reportForm, customReport, UpdateReport, -1);
        }
    }
}
