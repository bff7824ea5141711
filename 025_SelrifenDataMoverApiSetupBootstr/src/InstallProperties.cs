/*
 * Carries the six values parsed from the command line into the installer run, where each one
 * becomes an MSI property on the msiexec command.
 */
namespace Selrifen.DataMover.Api.Setup.Bootstrap
{
    public class InstallProperties
    {
        public InstallProperties(string installationHostname, int installationPortNumber, 
            string installationFolder, string user, string domain, string password)
        {
            InstallationHostname = installationHostname;
            InstallationPortNumber = installationPortNumber;
            InstallationFolder = installationFolder;
            User = user;
            Domain = domain;
            Password = password;
        }
        public string InstallationHostname { get; init; }
        /// <summary>
        /// This is a non-nullable int, so the caller must turn the parsed optional port into a
        /// concrete number before building the object.
        /// </summary>
        public int InstallationPortNumber { get; init; }
        public string InstallationFolder { get; init; }
        public string User { get; init; }
        public string Domain { get; init; }
        public string Password { get; init; }
    }
}
