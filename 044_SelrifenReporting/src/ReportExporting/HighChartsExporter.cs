/*
 * Loads the chart image already written to the additional info's output file as a Bitmap and also
 * returns that path, so the caller can delete the file afterwards.
 */
using System.Drawing;
using System.Data.SQLite;
using Selrifen.Reporting.Renderers;
using Entities;
using Entities.Reports;
using Common.Enums;

namespace Selrifen.Reporting.ReportExporting
{
    internal class HighChartsExporter
    {
        public static Bitmap Export(AdditionalInfoExportReport additionalInfo, out string imageFilePath)
        {
            imageFilePath = additionalInfo.outputFileName;
            return (Bitmap) Image.FromFile(additionalInfo.outputFileName);
        
        }

    }
}
