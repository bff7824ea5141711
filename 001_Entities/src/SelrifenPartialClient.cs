/*
 * Holds one partial client record: an id, a name, a nickname, a ManuallyMapped flag and the time
 * of its latest activity. Its clientnickname and manually_mapped field names match those on
 * CmdbPartialClient.
 */
using System;
using Common;

namespace Entities
{
    public class SelrifenPartialClient
    {
        public SelrifenPartialClient(){}

        [FieldName("client_id")]
        public int SelrifenPartialClientId { get; set; }

        [FieldName("clientfqname")]
        public string SelrifenPartialClientName { get; set; }

        [FieldName("clientnickname")]
        public string SelrifenPartialClientNickName { get; set; }

        [FieldName("manually_mapped")]
        public bool ManuallyMapped { get; set; }

        [FieldName("latest_activity")]
        public DateTime LatestActivity { get; set; }
    }
}
