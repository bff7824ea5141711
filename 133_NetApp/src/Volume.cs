/*
 * Static helpers for volumes. They map a volume state string to a numeric status, sum allocated
 * space from a volume XML element, and find a volume's pool in the SQLite inventory table. They
 * also split and build names of the form "pool/volume". The methods share no state other than the
 * state-name fields.
 */
using System;
using System.Text;
using System.Xml.Linq;

using Selrifen.ManagedAPI;
using System.Data.SQLite;

namespace NetApp
{
    class Volume
    {
        public static string OFFLINE = "offline";
        public static string ONLINE = "online";
        public static string RESTRICTED = "restricted";
        public static string CREATING = "creating";
        public static string FAILED = "failed";
        public static string PARTIAL = "partial";
        public static string UNKNOWN = "unknown";

        /// <summary>
        /// Checks run in order and compare exactly, so "Online" with a capital O throws. Offline
        /// gives 2; creating, failed, partial, unknown or blank gives 3; online with byteCount
        /// equal to Capacity gives 1; restricted or any other online state gives 4. The full-online
        /// test must stay before the general online test, or 1 is never returned.
        /// </summary>
        public static long GetSelrifenVolumeStatus(string volumeState, long byteCount, long Capacity)
        {
            if (OFFLINE == volumeState)
            {
                return 2;
            }
            if (CREATING == volumeState || FAILED == volumeState || PARTIAL == volumeState || UNKNOWN == volumeState || string.IsNullOrWhiteSpace(volumeState))
            {
                return 3;
            }
            if (ONLINE == volumeState && byteCount == Capacity)
            {
                return 1;
            }
            if (RESTRICTED == volumeState)
            {
                return 4;
            }
            if (ONLINE == volumeState)
            {
                return 4;
            }

            var exceptionMessage = string.Format("NetApp: GetSelrifenVolumeStatus: unknown volume state: {0}", volumeState);

            Logger.LogError(exceptionMessage);
            throw new ArgumentException(exceptionMessage);
        }

        /// <summary>
        /// size-total must be present. snapshot-blocks-reserved is optional and counted in
        /// 1024-byte blocks, so values 10000 and 3 give 10000 + 3072 = 13072.
        /// </summary>
        public static long GetVolumeTotalSpaceAllocated(XElement volumeItem)
        {
            long bytes = long.Parse(volumeItem.Element("size-total").Value);

            long snapshotBytesReserved = 0;
            if(null != volumeItem.Element("snapshot-blocks-reserved"))
            {
                snapshotBytesReserved = long.Parse(volumeItem.Element("snapshot-blocks-reserved").Value);
            }

            return bytes + snapshotBytesReserved * 1024;
        }

        /// <summary>
        /// The LIKE operator is made case sensitive for the query and set back to case insensitive
        /// once the reader is open. So "vol1" matches "aggr1/vol1" but matches neither "aggr1/VOL1"
        /// nor "aggr1/myvol1". The connection is opened if closed and left open afterwards.
        /// </summary>
        public static string GetPoolNameFromVolumeName(Repository repository, string volumeName)
        {
            repository.SetCaseSensitiveLikeOperator();

            if (repository.Connection.State == System.Data.ConnectionState.Closed)
            {
                repository.Connection.Open();
            }

            var cmd = (SQLiteCommand)repository.Connection.CreateCommand();

            // Suffix match: the first stored volume name ending in '/' followed by volumeName
            // wins. An empty result gives "".
            var commandText = "SELECT poolname FROM media_volume_inventory_record WHERE volumename like '%/' || @volumeName LIMIT 1";

            cmd.CommandText = commandText;

            cmd.Parameters.Add(new SQLiteParameter("@volumeName", volumeName));

            using (SQLiteDataReader reader = cmd.ExecuteReader())
            {
                repository.SetCaseInSensitiveLikeOperator();

                if (!reader.HasRows)
                {
                    return "";
                }
                else
                {
                    reader.Read();
                    return reader.GetString(0);
                }
            }
        }

        /// <summary>
        /// Takes the third part split on '/', so "/vol/vol1/qtree" gives "vol1". Fewer parts, or
        /// empty input, give null.
        /// </summary>
        public static string GetVolumeFromPath(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                return null;
            }
            string[] srcPathTokens = path.Split('/');
            if (srcPathTokens.Length < 3)
            {
                return null;
            }
            return srcPathTokens[2];
        }

        /// <summary>
        /// Takes the part after the first '/', such as "vol1" in "aggr1/vol1"; input without a '/'
        /// gives null.
        /// </summary>
        public static string GetVolumeFromRepositoryVolumeName(string volumeNameRep)
        {
            if (string.IsNullOrEmpty(volumeNameRep))
            {
                return null;
            }
            string[] volumeNameRepository = volumeNameRep.Split('/');
            if (volumeNameRepository.Length < 2)
            {
                return null;
            }
            return volumeNameRepository[1];
        }

        /// <summary>
        /// Takes the part before the first '/', so "vol1/snap1" gives "vol1"; input without a '/'
        /// gives null.
        /// </summary>
        public static string GetVolumeFromVolumeNameSnapshot(string volumeNameSnapshot)
        {
            if (string.IsNullOrEmpty(volumeNameSnapshot))
            {
                return null;
            }
            string[] volumeNameSnapshotSplited = volumeNameSnapshot.Split('/');
            if (volumeNameSnapshotSplited.Length < 2)
            {
                return null;
            }
            return volumeNameSnapshotSplited[0];
        }

        /// <summary>
        /// Builds "aggr1/vol1" from "aggr1" and "vol1", the same shape as the inventory VolumeName.
        /// An empty or null part gives null.
        /// </summary>
        public static string CreateKeyFromPoolAndVolume(string pool, string volumeName)
        {
            if (string.IsNullOrEmpty(pool) || string.IsNullOrEmpty(volumeName))
            {
                return null;
            }
            return pool + "/" + volumeName;
        }
    }
}
