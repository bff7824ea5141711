/*
 * Builds the exporter that matches the export provider settings; the parameterless Create first
 * reads the stored settings.
 */
using BLL.Config.Settings.ExportProvider;

namespace BLL.ReportExp
{
    public class ExporterFactory
    {
        public IExporter Create()
        {
            var exportSettings = ManageExportProviderPathSettingsBLL.Read();
            return Create(exportSettings);
        }

        public IExporter Create(ExportProviderPathSettings exportSettings)
        {
            if (exportSettings.ExportProvider == EnumExportProvider.SHAREPOINT.ToString())
                return new SharePointExporter(exportSettings);

            // Any provider other than SharePoint yields null, and ExportToFile then skips the
            // upload and reports no error.
            return null;
        }
    }
}
