using Selrifen.DataMover.Api.Services.BLL;

namespace Selrifen.DataMover.Api.Services
{
    /// <summary>
    /// Every hour, deletes from the tus store (the files directly in the upload folder: each upload's data,
    /// .uploadlength and .metadata files) what has not been written to for a day: finished uploads, whose
    /// registered copies stay in the installations' folders, and uploads a collector never finished.
    /// </summary>
    public class UploadFolderCleanupService : BackgroundService
    {
        private static readonly TimeSpan Interval = TimeSpan.FromHours(1);
        private static readonly TimeSpan MaxAge = TimeSpan.FromDays(1);

        private readonly ILogger<UploadFolderCleanupService> logger;

        public UploadFolderCleanupService(ILogger<UploadFolderCleanupService> logger)
        {
            this.logger = logger;
        }

        protected override async Task ExecuteAsync(CancellationToken stoppingToken)
        {
            while (!stoppingToken.IsCancellationRequested)
            {
                try
                {
                    CleanUp(ConfigParamBLL.GetRDCFileUploadPath(), DateTime.UtcNow - MaxAge);
                }
                catch (Exception e)
                {
                    logger.LogError(e, "Upload folder cleanup failed");
                }

                try
                {
                    await Task.Delay(Interval, stoppingToken);
                }
                catch (OperationCanceledException)
                {
                }
            }
        }

        public static void CleanUp(string uploadFolder, DateTime olderThanUtc)
        {
            if (string.IsNullOrEmpty(uploadFolder) || !Directory.Exists(uploadFolder))
            {
                return;
            }

            foreach (var file in new DirectoryInfo(uploadFolder).GetFiles().Where(f => f.LastWriteTimeUtc < olderThanUtc))
            {
                file.Delete();
            }
        }
    }
}
