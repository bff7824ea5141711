/*
 * Holds the service-account choices gathered during install. These cover whether a domain account
 * was chosen, the user, domain and password in plain and encrypted form, and RDC mode with its
 * REST URL and secret in plain and encrypted form. Flags mark whether to install the installer
 * service and whether the account is admin. DatabaseInstallProperties keeps one instance in its
 * ServiceAccount property.
 */
using Common;
using DbCustomAction;
using System.Xml.XPath;

namespace InstallerBootStrapper.Helpers
{
    public class ServiceAccountInstallProperties
    {
        public bool DomainAccountSelected { get; set; }

        public string UserName { get; set; }

        public string Password { get; set; }

        public string DomainName { get; set; }

        public string EncryptedPassword { get; set; }

        public bool IsRdcMode { get; set; }

        public string RestUrl { get; set; }

        public string RdcSecret { get; set; }

        public string RdcEncryptedSecret { get; set; }

        public bool IsInstallInstallerService { get; set; }
        public bool IsAdmin { get; set; }
    }
}
