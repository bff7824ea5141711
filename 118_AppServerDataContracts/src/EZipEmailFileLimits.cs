using System.Runtime.Serialization;

namespace AppServer.DataContracts
{
    /// <summary>
    /// Options for maximum file attachment sizes for email reporting
    /// </summary>
    [DataContract]
    public enum EZipEmailFileLimits
    {
        /// <summary>
        /// 0 means always zip, whatever the size.
        /// </summary>
        [EnumMember]
        Always = 0,
        [EnumMember]
        Over_500_MB = 500,
        [EnumMember]
        Over_1000_MB = 1000,
        [EnumMember]
        Over_2000_MB = 2000,
        [EnumMember]
        Over_5000_MB = 5000,
        /// <summary>
        /// -1 stands for never, so code comparing sizes against the value must treat it apart.
        /// </summary>
        [EnumMember]
        Never = -1
    }
}
