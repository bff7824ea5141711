/*
 * Declares a service that reacts to deleted, created, changed or renamed package files,
 * preprocesses valid package files, starts or cancels a package watcher, and checks prerequisites.
 */
using System.IO;
using System.Threading.Tasks;

namespace Selrifen.Package.Service.Common.ServicesInterfaces
{
    public interface IPackageService
    {
        Task OnPackageFileDeleted(FileSystemEventArgs eventArgs);
        Task OnPackageFileCreatedOrChanged(FileSystemEventArgs eventArgs);
        Task OnPackageFileRenamed(RenamedEventArgs eventArgs);
        Task PreProcessAllValidPackageFiles();

        void InitializePackageWatcher();
        void CancelPackageWatcher();

        /// <summary>
        /// Returns a pass or fail flag and hands back an explanation through the out parameter.
        /// </summary>
        bool ValidatePreRequisites(out string message);
    }
}
