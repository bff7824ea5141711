/*
 * Base data object for one backup job record. Load fills it from a DataRow and XmlSerializer can
 * serialize it alongside its disk and tape subclasses. Load maps each named column through the
 * DataRowExtensions helpers, turning database nulls into null or zero. It then strips a leading
 * client host name from Asset. Subclasses override Load, call this base version first, and then
 * read their own columns.
 */
using DPM.Extensions;
using System;
using System.Data;
using System.Linq;
using System.Xml.Serialization;

namespace DPM.Items
{
    /// <summary>
    /// The XmlInclude attributes let XmlSerializer write and read the DiskItem and TapeItem
    /// subclasses through this abstract type.
    /// </summary>
    [Serializable]
    [XmlInclude(typeof(DiskItem))]
    [XmlInclude(typeof(TapeItem))]
    public abstract class Item
    {
        public string SourceName { get; private set; }
        public string TaskId { get; private set; }
        public DateTime? StartTime { get; private set; }
        public DateTime? CompletedTime { get; private set; }
        public long? ByteCount { get; private set; }
        public int? Status { get; private set; }
        public int? ErrorCode { get; private set; }
        public string ErrorDetails { get; private set; }
        public int ArchiveToCloud { get; private set; }
        public string JobType { get; private set; }
        public string Client { get; private set; }
        public int? FileCount { get; private set; }
        public string GroupName { get; private set; }
        public DateTime? ExpirationTime { get; private set; }
        public string ScheduleName { get; internal set; }
        public string MediaType { get; private set; }
        public string Asset { get; private set; }
        public long BytesProtected { get; private set; }
        /// <summary>
        /// The prefix check is case-sensitive and uses the Asset value left after the client name
        /// has been removed.
        /// </summary>
        public bool isVM => !string.IsNullOrEmpty(Asset) && Asset.StartsWith("Th-VM");

        /// <summary>
        /// Client and Asset must both be loaded before RemoveClientNameFromAsset runs, because it
        /// compares one against the other.
        /// </summary>
        public virtual void Load(DataRow row)
        {
            TaskId = row.GetNullString("TaskId");
            JobType = row.GetNullString("JobType");
            Status = row.GetNullInt32("Status");
            ErrorCode = row.GetNullInt32("ErrorCode");
            Client = row.GetNullString("Client");
            StartTime = row.GetNullDateTime("StartTime");
            CompletedTime = row.GetNullDateTime("CompletedTime");
            ByteCount = row.GetNullInt64("ByteCount");
            FileCount = row.GetNullInt32("FileCount");
            ErrorDetails = row.GetNullString("ErrorDetails");
            GroupName = row.GetNullString("GroupName");
            ExpirationTime = row.GetNullDateTime("ExpirationTime");
            ScheduleName = row.GetNullString("ScheduleName");
            MediaType = row.GetNullString("MediaType");            
            // A null ArchiveToCloud or BytesProtected becomes 0, unlike most other fields, which
            // stay null.
            ArchiveToCloud = row.GetZeroInt32("ArchiveToCloud");
            SourceName = row.GetNullString("SourceName");
            Asset = row.GetNullString("Asset");
            BytesProtected = row.GetZeroInt64("BytesProtected");
            RemoveClientNameFromAsset();
        }

        /// <summary>
        /// When the first backslash-separated part of Asset names the client, ignoring case and
        /// any domain suffix, that part is removed; for example "host\db" becomes "db".
        /// </summary>
        private void RemoveClientNameFromAsset()
        {
            if (Asset == null || Client == null)
                return;

            var assetSplit = Asset.Split('\\');
            var clientSplit = Client.Split('.');
            // An Asset without a backslash yields null here and is left unchanged, as is one
            // starting with a backslash.
            var firstAsset = assetSplit.Length > 1 ? assetSplit[0] : null;
            if (string.IsNullOrEmpty(firstAsset))
                return;

            // The short host name is the first dot-separated part of Client.
            var itemClientSplit = clientSplit.FirstOrDefault();
            if (string.IsNullOrEmpty(itemClientSplit))
                return;

            if (CheckIfAssetAndClientAreEquals(firstAsset, itemClientSplit))
                Asset = Asset.Substring(firstAsset.Length + 1);

        }

        private bool AssetAreEqual(string x)
        {
            return CompareString(x, Asset);
        }

        private static bool CompareString(string stringA,string stringB)
        {
            // Comparison ignores case using invariant culture rules, so the result does not depend
            // on the machine's culture.
            return string.Compare(stringA, stringB, StringComparison.InvariantCultureIgnoreCase) == 0;
        }

        private bool CheckIfAssetAndClientAreEquals(string asset, string client)
        {
            // It also matches the full Client, so Asset "host.corp.local\db" with that Client
            // becomes "db".
            return CompareString(asset, client) || CompareString(asset, Client);

        }
    }
}
