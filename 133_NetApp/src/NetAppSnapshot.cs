/*
 * Represents one snapshot by name and block counts, and gathers the snapshots of every volume in
 * the repository's media_volume_inventory_record table into one dictionary keyed
 * "volume/snapshot". CollectSnapshotInfo reads each stored volume name, maps it with
 * Volume.GetVolumeFromRepositoryVolumeName and calls CollectSnapshotInfoForVolume, which takes the
 * snapshot-list-info reply from NetAppApi, live or played back, and reads each snapshot-info
 * element. The same capture tag is passed for every volume.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using Selrifen.ManagedAPI;
using Selrifen.Capture;
using NetApp.Manage;
using System.Xml.Linq;

namespace NetApp
{
    class NetAppSnapshot
    {
        public NetAppSnapshot()
        {

        }

        public String Name { get; set; }

        public long CumulativeTotalBlocks { get; set; }

        public long TotalBlocks { get; set; }

        /// <summary>
        /// Converts blocks to bytes at 1024 bytes each; 5 cumulative blocks give 5120.
        /// </summary>
        public Int64 GetCumulativeTotalBytes()
        {
            return this.CumulativeTotalBlocks * NetAppConstants.BLOCK_SIZE;
        }

        public static Dictionary<String, NetAppSnapshot> CollectSnapshotInfo(string tag, NaServer server, Repository repository)
        {
            var snapshotDictionary = new Dictionary<String, NetAppSnapshot>();

            try
            {
                var connection = repository.Connection;
                // Opens the connection only if it is closed and does not close it afterwards.
                if (connection.State == ConnectionState.Closed)
                    connection.Open();

                System.Data.SQLite.SQLiteCommand command = (System.Data.SQLite.SQLiteCommand)connection.CreateCommand();
                command.CommandText = @"SELECT volumename FROM media_volume_inventory_record";

                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        var volume = Volume.GetVolumeFromRepositoryVolumeName(reader.GetString(0));

                        var dict = CollectSnapshotInfoForVolume(tag, server, volume);

                        if (dict != null)
                        {
                            // Builds a new dictionary for each volume; a key already present makes
                            // ToDictionary throw, which the catch below turns into a null result.
                            snapshotDictionary = snapshotDictionary.Concat(dict).ToDictionary(pair => pair.Key, pair => pair.Value);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure, including one bad volume or a rethrown parse error, discards the
                // snapshots gathered so far and returns null.
                Logger.LogDebug("NetApp: {0} failed {1}", "CollectSnapshotInfo", ex.Message);
                return null;
            }

            return snapshotDictionary;
        }

        public static Dictionary<String, NetAppSnapshot> CollectSnapshotInfoForVolume(string tag, NaServer server, string volume)
        {
            var elementForSnapshots = NetAppApi.ExecuteSnapshotListInfoWithCapture(tag, server, volume);
            if (elementForSnapshots == null)
                return null;
            var snapshotElements = elementForSnapshots.Descendants("snapshot-info").Select(element => element);
            var snapshotDictionary = new Dictionary<String, NetAppSnapshot>();
            foreach (var snapshotElement in snapshotElements)
            {
                NetAppSnapshot snapshot = new NetAppSnapshot()
                {
                    Name = snapshotElement.Element("name").Value,
                    CumulativeTotalBlocks = Int64.Parse(snapshotElement.Element("cumulative-total").Value),
                    TotalBlocks = Int64.Parse(snapshotElement.Element("total").Value)
                };

                var key = NetAppSnapshot.CreateKeyFromVolumeAndSnapshot(volume, snapshot.Name);
                // Add throws if two snapshots of one volume share a name.
                snapshotDictionary.Add(key, snapshot);
                Console.WriteLine(key); 
            }

            return snapshotDictionary;
        }

        public static String CreateKeyFromVolumeAndSnapshot(string volume, string snapshot)
        {
            // Volume "v2" with snapshot "hourly.0" gives "v2/hourly.0".
            return volume + "/" + snapshot;
        }
    }
}
