using Selrifen.ManagedAPI.Extensions.RequestExtension;

namespace Selrifen.ManagedAPI
{
    /// <summary>
    /// The keys for volume inventory extension
    /// </summary>
    public static class VolumeInventoryExtensionKeys
    {
        /// <summary>
        /// The extension keys
        /// </summary>
        public static class Keys
        {
            /// <summary>
            /// The description
            /// </summary>
            public const string Description = "Description";

            /// <summary>
            /// The membership
            /// </summary>
            public const string Membership = "Membership";

            /// <summary>
            /// The device type
            /// </summary>
            public const string DeviceType = "Device Type";

            /// <summary>
            /// The host
            /// </summary>
            public const string Host = "Host";

            /// <summary>
            /// The path
            /// </summary>
            public const string Path = "Path";
        }
    }
}
