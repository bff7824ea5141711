namespace Veeam.VeeamFetch
{
    /// <summary>
    /// One backup job query CollectRegularBackupJobs runs: the SQL format ({0} window start, {1} window end,
    /// {2} no-lock hint), the capture table its rows are recorded in and played back from, and whether
    /// playback skips it when a capture lacks that table.
    /// </summary>
    internal class BackupJobQuerySpec
    {
        public string SqlCommandFormat { get; }
        public string CaptureTableName { get; }
        public bool SkipInPlaybackIfTableMissing { get; }

        public BackupJobQuerySpec(string sqlCommandFormat, string captureTableName, bool skipInPlaybackIfTableMissing)
        {
            SqlCommandFormat = sqlCommandFormat;
            CaptureTableName = captureTableName;
            SkipInPlaybackIfTableMissing = skipInPlaybackIfTableMissing;
        }
    }
}
