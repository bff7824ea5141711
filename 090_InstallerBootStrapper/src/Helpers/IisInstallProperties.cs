
/*
 * Plain settings for the IIS sites: ports and host names for three sites, the chosen site option
 * and a virtual directory. Host names start empty rather than null.
 */
namespace InstallerBootStrapper.Helpers
{
    public class IisInstallProperties
    {
        public int HttpPort { get; set; }
        public int DataMoverApiPort { get; set; }
        public int SelrifenApiPort { get; set; }
        public string SelrifenSiteHostname { get; set; } = string.Empty;
        public string SelrifenDataMoverApiSiteHostname { get; set; } = string.Empty;
        public string SelrifenApiSiteHostname { get; set; } = string.Empty;
        public IisSiteOption SiteOption { get; set; }
        /// <summary>
        /// True only for IisSiteOption.Https; every other option counts as not HTTPS.
        /// </summary>
        public bool IsHttps => SiteOption == IisSiteOption.Https;
        public string VirtualDirectory { get; set; }
    }
}
