using Selrifen.ManagedAPI;
using DataProtector.BackupCollection;
using DataProtector.ServerCommandPlugin.Models;
using DataProtector.ServerCommandPlugin.Streams;
using DataProtector.Utils;

namespace DataProtector.ServerCommandPlugin.Factories
{
    /// <summary>
    /// Это фабрика по построению CommandStream
    /// </summary>
    class CommandStreamFactory
    {
        /// <summary>
        /// Метод фабрики, возвращает готовый СommandStream со всеми инициализированными полями 
        /// </summary>
        /// <param name="jobParameters">
        /// Для сбора данных с сервера параметры собираются в единый контейнер, имеет все необходимые параметры для подключения,
        /// различных настроек сбора и сохранения.
        /// </param>
        /// <returns>
        /// exe для команды, а также объект, отвечавший за сохранение файлов в отдельную папку или файл
        /// </returns>
        public CommandStream Factory(JobParameters jobParameters)
        {
            // Both stay null when their mode excludes them, so CommandStream has to tolerate a
            // missing launcher or capture utility.
            HpServerCommandLauncher hpServerCommandLauncher = null;
            BackupCaptureUtility backupCaptureUtility = null;

            // In Playback mode no launcher is built; every other mode runs server commands
            // through the launcher.
            if (jobParameters.CaptureMode != Selrifen.Capture.Capture.Playback)
            {
                hpServerCommandLauncher = new HpServerCommandLauncher(jobParameters.RawCapturePath, jobParameters.ServerCommandPath, jobParameters.WinRmPort,
                    jobParameters.ServerName, jobParameters.UserName, jobParameters.Password, jobParameters.PrivateKey);
            }

            // With capture mode None nothing is saved as-is, so no capture utility is created.
            if(jobParameters.CaptureMode != Selrifen.Capture.Capture.None)
            {
                // The update type, start date and first-chunk flag are passed so the capture
                // utility can tell how this portion of the collection should be saved.
                backupCaptureUtility = new BackupCaptureUtility(jobParameters.BackupUpdateType,
                    jobParameters.RawCapturePath, jobParameters.CaptureMode,
                    jobParameters.FromDateUtc, jobParameters.IsFirstChunkOfBackupCollection);
            }

            CommandStream commandStream = new CommandStream()
            {
                _commandLauncher = hpServerCommandLauncher,
                _captureUtility = backupCaptureUtility,
                _captureMode = jobParameters.CaptureMode
            };

            return commandStream;
        }
    }
}
