/*
 * Derives install folders from two configured roots. The upload folder goes inside DataCollection,
 * and the InstallerService, DataMover and WebApi folders go beside the configured folders by
 * taking their parent.
 */
using System.IO;

namespace InstallerBootStrapper.Helpers
{
    public class InstallFolderProperties
    {
        public string DataCollection { get; set; }

        public string AppServer { get; set; }

        public string RDCFileUpload => Path.Combine(DataCollection, "Upload");
        /// <summary>
        /// Example: DataCollection "C:\Prog\DC" gives "C:\Prog\InstallerService".
        /// Directory.GetParent returns null for a root path, so these getters need a folder below a
        /// root.
        /// </summary>
        public string InstallerService => Path.Combine(Directory.GetParent(DataCollection).FullName, "InstallerService");

        public string DataMoverApi => Path.Combine(Directory.GetParent(AppServer).FullName, "DataMover");
        public string SelrifenApi => Path.Combine(Directory.GetParent(AppServer).FullName, "WebApi");
    }
}
