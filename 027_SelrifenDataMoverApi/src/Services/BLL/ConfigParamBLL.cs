namespace Selrifen.DataMover.Api.Services.BLL
{
    /// <summary>
    /// The API's settings, from appsettings.json (or environment variables / command line):
    /// RDCFileUploadPath, the folder uploads and the collectors' files are kept in (on Windows the DCS
    /// registry value of that name, which .NET does not read on other systems), and the central database
    /// connection string ConnectionStrings:CentralDatabase.
    /// </summary>
    public static class ConfigParamBLL
    {
        public static IConfiguration Configuration { get; set; }

        /// <summary>A relative setting is taken from the working directory; the full path is returned, as it is
        /// also stored for the collectors (zinstallations.rdc_file_storage_path) and read by the application server.</summary>
        public static string GetRDCFileUploadPath()
        {
            var path = Configuration?["RDCFileUploadPath"];
            return string.IsNullOrEmpty(path) ? path : Path.GetFullPath(path);
        }

        public static string GetConnectionString()
        {
            return Configuration?.GetConnectionString("CentralDatabase");
        }
    }
}
