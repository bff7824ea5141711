/*
 * Pairs a server id with a snapshot id, and each is tagged with its column name through
 * FieldNameAttribute.
 */
using Common;

namespace DAL
{
    public class ServerSnapshotPair
    {
        public ServerSnapshotPair()
        {
        }

        [FieldNameAttribute("server_id")] public int PairServerId { get; set; }

        [FieldNameAttribute("snapshot_id")] public int PairSnapshotID { get; set; }
    }
}
