/*
 * MySQL server resource whose properties carry only the backup retention, which reads 0 when
 * absent.
 */
namespace AzureREST.Api.Dto
{
    public class MySqlServerDto : BaseAzureResourceDto
    {
        public MySqlServerProperties properties { get; set; }
    }

    public class MySqlServerProperties
    {
        public MySqlServerBackup backup;
    }

    public class MySqlServerBackup
    {
        public int backupRetentionDays { get; set; }
    }
}
