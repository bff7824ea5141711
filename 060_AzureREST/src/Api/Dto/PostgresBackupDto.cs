/*
 * One MySQL backup entry: name, id and type, plus the backup type, source and completion time, all
 * kept as strings.
 */
using Newtonsoft.Json;

namespace AzureREST.Api.Dto
{
    public class MySqlBackupDto
    {
        public string name { get; set; }
        public string id { get; set; }
        public string type { get; set; }
        public MySqlBackupProperties properties { get; set; }
    }

    public class MySqlBackupProperties
    {
        public string backupType { get; set; }
        public string source { get; set; }
        public string completedTime { get; set; }
    }
}
