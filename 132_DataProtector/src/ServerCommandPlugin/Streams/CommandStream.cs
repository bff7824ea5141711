using DataProtector.BackupCollection;
using Selrifen.Capture;

namespace DataProtector.ServerCommandPlugin.Streams
{
    /// <summary>
    /// Runs session commands against the server, or reads their saved output in playback mode; when
    /// capture is enabled the output is also saved under the session name.
    /// </summary>
    internal class CommandStream
    {
        public HpServerCommandLauncher _commandLauncher { internal get; set;}
        public BackupCaptureUtility _captureUtility { internal get; set; }
        public Capture _captureMode { internal get; set;}

        /// <summary>
        /// This command retrieves job messages
        /// </summary>
        /// <param name="session">Used to extract input values for command fied NCI Backup Session ID</param>
        public string GetSessionMessages(SessionData session)
        {
            string BackupComponents = null;
            if (_captureMode != Capture.Playback)
            {
                // With capture disabled, the output is returned without saving anything.
                BackupComponents = _commandLauncher.RunGetSessionMessagesCmd(session);
                if (_captureMode == Capture.Capture)
                    _captureUtility.SaveToFile(CaptureFileType.SessionMessages, BackupComponents, session.Name);
            }
            else
            {
                // Playback never contacts the server; the saved file name must match the
                // session name used when it was captured.
                BackupComponents = this._captureUtility.ReadFile(CaptureFileType.SessionMessages, session.Name);
            }
            return BackupComponents;
        }

        public string GetSessionJobs(SessionData session)
        {
            string BSMJobComponents = null;
            if (_captureMode != Capture.Playback)
            {
                BSMJobComponents = _commandLauncher.RunGetJobDataCmd(session);
                if (_captureMode == Capture.Capture)
                    _captureUtility.SaveToFile(CaptureFileType.SessionBackupJobs, BSMJobComponents, session.Name);
            }
            else
            {
                BSMJobComponents = this._captureUtility.ReadFile(CaptureFileType.SessionBackupJobs, session.Name);
            }
            return BSMJobComponents;
        }
    }
}
