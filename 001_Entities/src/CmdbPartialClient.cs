/*
 * Holds one partial client record: an id, a backup client name, a nickname and a ManuallyMapped
 * flag, each under a FieldName attribute. The empty constructor adds nothing beyond the default.
 */
using Common;

namespace Entities
{
    public class CmdbPartialClient
    {
        public CmdbPartialClient() { }

        [FieldName("cmdb_client_id")]
        public int CmdbPartialClientId { get; set; }

        [FieldName("cmdb_backup_client_name")]
        public string CmdbPartialClientName { get; set; }

        [FieldName("clientnickname")]
        public string CmdbPartialClientNickName { get; set; }

        [FieldName("manually_mapped")]
        public bool ManuallyMapped { get; set; }
    }
}
