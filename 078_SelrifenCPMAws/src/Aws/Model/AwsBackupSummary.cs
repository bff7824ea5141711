/*
 * Holds one backup's name and its size in bytes.
 */
namespace Selrifen.CPMAws.Aws.Model
{
    public class AwsBackupSummary
    {
        public long BackupSizeBytes { get; set; }
        public string BackupName { get; set; }
    }
}
