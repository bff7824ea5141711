using BLL.Config.Settings.ExportProvider;
using System.IO;
using System.Threading.Tasks;

namespace BLL.ReportExp {
    /// <summary>
    /// NONE means no export provider is selected.
    /// </summary>
    public enum EnumExportProvider {
        NONE,
        SHAREPOINT
    }

    /// <summary>
    /// Selects where a finished report goes: a UNC path, the storage provider, both, or neither.
    /// </summary>
    public enum EnumExportProviderConfiguration {
        NONE,
        ONLY_UNC,
        ONLY_STORAGEPROVIDER,
        BOTH
    }

    /// <summary>
    /// Every member returns a ResponseDefault, so success or failure is reported in the result of
    /// the task.
    /// </summary>
    public interface IExporter {
        /// <summary>
        /// Function where the export proccess implmented
        /// </summary>
        /// <param name="exporterStream">Data stream</param>
        /// <param name="fileName">Export file name</param>
        /// <returns>A response default indicating wheter the operation succeed</returns>
        Task<Entities.ResponseDefault> ExportFileAsync(Stream exporterStream, string fileName);

        /// <summary>
        /// Method to check if this export method is configurated
        /// </summary>
        /// <param name="settings">Common config over the export method</param>
        /// <returns>Returns response default</returns>
        Task<Entities.ResponseDefault> IsConfigurationValidAsync(ExportProviderPathSettings settings);

        /// <summary>
        /// Clean up dated files
        /// </summary>
        /// <returns>Task with response default</returns>
        Task<Entities.ResponseDefault> PruneAsync();

        /// <summary>
        /// Generate a test document in the export
        /// </summary>
        /// <param name="settings">Common config over the export method</param>
        /// <returns>Task with a response default</returns>
        Task<Entities.ResponseDefault> TestExportAsync(ExportProviderPathSettings settings);
    }
}
