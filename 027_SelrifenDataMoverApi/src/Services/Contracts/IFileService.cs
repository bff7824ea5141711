/*
 * Defines the per-installation file operations used by FilesController, plus hooks that take a
 * tusdotnet upload file for registering or deleting. Every method is scoped by installationId. The
 * fetch methods return null when nothing matches, and the controller maps that to 404.
 */
using Selrifen.DataMover.Api.Services.Models;

using Microsoft.AspNetCore.Mvc;

using tusdotnet.Interfaces;

namespace Selrifen.DataMover.Api.Services.Contracts
{
    public interface IFileService
    {
        Task<FileListResponse> GetFileList(string installationId);

        Task RegisterUploadedFile(string installationId, ITusFile tusFile, CancellationToken cancelationToken);

        Task DeleteRegisteredFile(string installationId, ITusFile tusFile, CancellationToken cancelationToken);

        FileStreamResult? FetchFile(string installationId, string fileId);

        Task<bool> DeleteFile(string installationId, string fileId);

        FileStreamResult? FetchPackageFile(string installationId, int exchangedpackageId);

        PackageListResponse GetPackagesList(string installationId);
    }
}
