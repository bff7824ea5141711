using Selrifen.ManagedAPI.Entities;
using Selrifen.ManagedAPI.RestApi;
using Selrifen.SQLite;
using EntityData;
using System;
using Selrifen.ManagedAPI.SignalR;

namespace Selrifen.ManagedAPI
{
    /// <summary>
    /// Only one member; Default has the value 0.
    /// </summary>
    public enum Slot
    {
        Default
    }

    /// <summary>
    /// File timestamps and size.
    /// </summary>
    public struct STAT
    {
        /// <summary>
        /// Size in bytes as a long, so files larger than 2 GB fit.
        /// </summary>
        public long FileSize;
        /// <summary>
        /// As a struct, a default STAT has FileSize 0 and both times at DateTime.MinValue, which is
        /// also what an unset field reads as.
        /// </summary>
        public DateTime LastAccessTime;
        public DateTime LastWriteTime;
    }

    /// <summary>
    /// Yes/no choice.
    /// </summary>
    public enum YesNoSelection
    {
        /// <summary>
        /// Yes is 0, so a default value of this enum is Yes, not No.
        /// </summary>
        [StringValue("Yes")]
        Yes = 0,

        /// <summary>
        /// No takes the next value, 1.
        /// </summary>
        [StringValue("No")]
        No
    }

    /// <summary>
    /// No member has the value 0, so a default TagResourceOrigin matches neither Client nor
    /// CMDBClient.
    /// </summary>
    public enum TagResourceOrigin
    {
        /// <summary>
        /// Explicit values are set, so stored or exchanged numbers stay stable if members are
        /// reordered.
        /// </summary>
        Client = 1,
        CMDBClient = 2,
    }

    /// <summary>
    /// This class stores volume inventory extension keys.
    /// </summary>
    public static class VolumeInventoryExtensionKeys
    {
        /// <summary>
        /// These strings act as stable keys; changing one breaks anything that stored or looks up
        /// the old key.
        /// </summary>
        public static class Keys
        {
            // Note: Key values are not the same as UI Labels, as these might be used by integration tools
            public const String Description = "Description";
            /// <summary>
            /// Values match the member names except DeviceType, whose key contains a space.
            /// </summary>
            public const String Membership = "Membership";
            public const String DeviceType = "Device Type";
            public const String Host = "Host";
            public const String Path = "Path";
        }
    }
}
