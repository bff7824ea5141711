/*
 * Plain display strings grouped by the kind of unit they describe. Several members share identical
 * text, so the text alone does not tell which member was used.
 */
using System;

namespace Selrifen.DataCollection.Connectors.PowerScaleOneFS.Infra.Consts
{
    /// <summary>
    /// Attribute names used when storing information in the Storage Unit Attribute table.
    /// </summary>
    public static class StorageUnitAttributeConsts
    {
        public const string StorageType = "Storage Type";
        public const string StorageName = "Storage Name";

        /// <summary>
        /// Shares its member name with ApiKeys, which holds the key text for the same name; here
        /// the value is label text.
        /// </summary>
        public const string IfsBytesAvail = "HDD Available (GB)";
        public const string IfsBytesFree = "Bytes Free (GB)";

        public const string ClusterVHS = "VHS (GB)";
        public const string ClusterPhysicalUsage = "Physical Usage (GB)";
        public const string ClusterLogicalUsage = "Logical Usage (GB)";
        public const string ClusterStorageEfficiencyRatio = "Storage Efficiency Ratio";
        public const string ClusterEstimatedSpaceAvailable = "Estimated Space Available (GB)";

        /// <summary>
        /// Node, Path, StoragePoolName, ShareName, FileSystemName and SnapshotName all equal
        /// "Name".
        /// </summary>
        public const string Node = "Name";
        public const string Health = "Health";
        public const string SSDAvailable = "SSD Available (GB)";
        public const string SSDUsage = "SSD Usage (GB)";

        public const string Path = "Name";
        public const string QuotaType = "Quota Type";
        
        /// <summary>
        /// Every threshold and usage label carries "(GB)".
        /// </summary>
        public const string Threshold_Advisory = "Advisory Threshold (GB)";
        public const string Threshold_Hard = "Hard Threshold (GB)";
        public const string Threshold_Soft = "Soft Threshold (GB)";

        public const string Usage_AppLogical = "App Logical Usage (GB)";
        public const string Usage_FSLogical = "FS Logical Usage (GB)";
        public const string Usage_FSPhysical = "FS Physical Usage (GB)";
        /// <summary>
        /// Same text as ClusterPhysicalUsage, so the two cannot be told apart by value.
        /// </summary>
        public const string Usage_Physical = "Physical Usage (GB)";

        public const string StoragePoolName = "Name";
        public const string ProtectionPolicy = "Protection Policy";
        public const string StoragePoolType = "Storage Pool Type";

        public const string ShareName = "Name";
        public const string ShareType = "Share Type";
        public const string ShareTypeSMB = "SMB Share";
        public const string ShareTypeNFS = "NFS Share";
        public const string Folder = "Folder";

        /// <summary>
        /// From here on the members are static fields rather than const. They are read at runtime,
        /// can be reassigned, and cannot serve as case labels or attribute arguments.
        /// </summary>
        public static string FileSystemName = "Name";
        public static string FileSystemType = "File System Type";
        public static string ContainerPath = "Container Path";
        public static string SnapshotName = "Name";
        public static string SnapshotPath = "Path";
        public static string SnapshotTarget = "Target";
        public static string SnapshotState = "State";
        public static string SnapshotSchedule = "Schedule";
    }
}
