using System.Collections.Generic;
using System.Runtime.Serialization;

namespace AppServer.DataContracts
{
    /// <summary>
    /// Used to return group names for creating dashboard items
    /// </summary>
    [DataContract]
    public class ReportGroups
    {
        /// <summary>
        /// Same cache counters as ReportData, returned alongside the group names.
        /// </summary>
        [DataMember]
        public int CacheRowCount { get; set; }

        [DataMember]
        public int CacheAnnotationCount { get; set; }

        [DataMember]
        public int CacheSlaprofileCount { get; set; }

        /// <summary>
        /// Names of the groups available when creating dashboard items.
        /// </summary>
        [DataMember]
        public List<string> GroupNames { get; set; }
    }
}
