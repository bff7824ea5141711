using System.Text;
using Microsoft.AspNetCore.Mvc;
using Selrifen.DataMover.Api.Services.BLL;
using Selrifen.DataMover.Api.Services.Contracts;
using Selrifen.RestSql.Common.Models;
using tusdotnet.Interfaces;

namespace Selrifen.DataMover.Api.Services
{
    /// <summary>
    /// The collectors' files under the upload folder (ConfigParamBLL.GetRDCFileUploadPath). A finished tus
    /// upload is registered for the installation that sent it: copied to
    /// {upload folder}/{installation id}/upload/{tus file id}/{file name}, which the file list, download and
    /// delete work on, and, when the upload names a destinationFolder (a snapshot for the central data
    /// collection), also copied there under its file name. Packages are the files the application server
    /// put in the collector's storage folder for the exchanged packages recorded in the central database.
    /// </summary>
    public class FileService : IFileService
    {
        private readonly RdcBLL rdcBLL;

        public FileService(RdcBLL rdcBLL)
        {
            this.rdcBLL = rdcBLL;
        }

        public Task<FileListResponse> GetFileList(string installationId)
        {
            var folder = new DirectoryInfo(UploadFolder(installationId));
            var files = folder.Exists
                ? folder.GetDirectories()
                    .Select(d => (Id: d.Name, File: d.GetFiles().FirstOrDefault()))
                    .Where(f => f.File != null)
                    .OrderBy(f => f.File.LastWriteTimeUtc)
                    .Select(f => new FileInformation(f.Id, f.File.Name))
                    .ToList()
                : new List<FileInformation>();
            return Task.FromResult(new FileListResponse(files));
        }

        public async Task RegisterUploadedFile(string installationId, ITusFile tusFile, CancellationToken cancelationToken)
        {
            var metadata = await tusFile.GetMetadataAsync(cancelationToken);
            var fileName = metadata.TryGetValue(MetadataFields.FileName, out var name) ? Path.GetFileName(name.GetString(Encoding.UTF8)) : string.Empty;
            if (string.IsNullOrEmpty(fileName))
            {
                fileName = tusFile.Id;
            }

            var targets = new List<string> { Path.Combine(UploadFolder(installationId), tusFile.Id, fileName) };
            var destinationFolder = metadata.TryGetValue(MetadataFields.DestinationFolder, out var destination) ? destination.GetString(Encoding.UTF8) : string.Empty;
            if (!string.IsNullOrEmpty(destinationFolder))
            {
                targets.Add(Path.Combine(destinationFolder, fileName));
            }

            foreach (var target in targets)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                using var content = await tusFile.GetContentAsync(cancelationToken);
                using var copy = new FileStream(target, FileMode.Create, FileAccess.Write);
                await content.CopyToAsync(copy, cancelationToken);
            }
            Common.Log.Info($"File {fileName} ({tusFile.Id}) uploaded by installation {installationId}");
        }

        public Task DeleteRegisteredFile(string installationId, ITusFile tusFile, CancellationToken cancelationToken)
        {
            DeleteRegistration(installationId, tusFile.Id);
            return Task.CompletedTask;
        }

        public FileStreamResult? FetchFile(string installationId, string fileId)
        {
            var file = RegisteredFile(installationId, fileId);
            if (file == null)
            {
                return null;
            }
            return new FileStreamResult(file.OpenRead(), "application/octet-stream") { FileDownloadName = file.Name };
        }

        /// <summary>Deletes the installation's file and its finished upload in the tus store; false when the
        /// installation has no such file.</summary>
        public async Task<bool> DeleteFile(string installationId, string fileId)
        {
            if (RegisteredFile(installationId, fileId) == null)
            {
                return false;
            }
            DeleteRegistration(installationId, fileId);
            var store = new tusdotnet.Stores.TusDiskStore(ConfigParamBLL.GetRDCFileUploadPath());
            if (await store.GetFileAsync(fileId, CancellationToken.None) != null)
            {
                await store.DeleteFileAsync(fileId, CancellationToken.None);
            }
            return true;
        }

        public FileStreamResult? FetchPackageFile(string installationId, int exchangedpackageId)
        {
            var path = rdcBLL.GetExchangedPackageFilePath(installationId, exchangedpackageId);
            if (path == null || !File.Exists(path))
            {
                return null;
            }
            return new FileStreamResult(File.OpenRead(path), "application/octet-stream") { FileDownloadName = Path.GetFileName(path) };
        }

        public PackageListResponse GetPackagesList(string installationId)
        {
            return new PackageListResponse(rdcBLL.GetExchangedPackageIds(installationId).Select(id => new PackageInformation(id)).ToList());
        }

        private static string UploadFolder(string installationId) =>
            Path.Combine(ConfigParamBLL.GetRDCFileUploadPath(), Path.GetFileName(installationId), FoldersNames.UploadFolder);

        private static FileInfo RegisteredFile(string installationId, string fileId)
        {
            var folder = new DirectoryInfo(Path.Combine(UploadFolder(installationId), Path.GetFileName(fileId ?? string.Empty)));
            return string.IsNullOrEmpty(fileId) || !folder.Exists ? null : folder.GetFiles().FirstOrDefault();
        }

        private static void DeleteRegistration(string installationId, string fileId)
        {
            var folder = Path.Combine(UploadFolder(installationId), Path.GetFileName(fileId ?? string.Empty));
            if (!string.IsNullOrEmpty(fileId) && Directory.Exists(folder))
            {
                Directory.Delete(folder, true);
            }
        }
    }
}
