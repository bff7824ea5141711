/*
 * JSON shapes for a sources listing. SourcesResponse holds Source entries, and each Source holds a
 * SourceInfoList per region. Each entry gives registration details with connections, protection
 * counts per environment, and physical-host agent data, with cluster identifiers attached.
 */
using System.Collections.Generic;

namespace CohesityHelios.Dto
{
    public class AgentsInfo
    {
        public int agentID { get; set; }
        public string agentDisplayName { get; set; }
    }

    public class Connection
    {
        public int connectionId { get; set; }
        public int entityId { get; set; }
        public int connectorGroupId { get; set; }
    }

    public class PhysicalSourceInfo
    {
        public string upgradability { get; set; }
        public string upgradeStatus { get; set; }
        public string hostType { get; set; }
        public List<AgentsInfo> agentsInfo { get; set; }
        public string upgradeError { get; set; }
    }

    public class ProtectionStat
    {
        public string environment { get; set; }
        public int protectedCount { get; set; }
        public int unprotectedCount { get; set; }
        public int deletedProtectedCount { get; set; }
        /// <summary>
        /// Size fields are typed object, so a number, string or null binds without a conversion
        /// error; callers must convert them themselves.
        /// </summary>
        public object protectedSizeBytes { get; set; }
        public object unprotectedSizeBytes { get; set; }
    }

    public class RegistrationDetails
    {
        public List<Connection> connections { get; set; }
        /// <summary>
        /// Registration and refresh times are also untyped, unlike the long timestamps used
        /// elsewhere in these DTOs.
        /// </summary>
        public object registrationTimeUsecs { get; set; }
        public object lastRefreshTimeUsecs { get; set; }
        public string refreshError { get; set; }
        /// <summary>
        /// Nullable, so a missing or null JSON value stays null instead of becoming 0, which could
        /// be taken for a real id.
        /// </summary>
        public int? connectionId { get; set; }
    }

    public class SourcesResponse
    {
        public List<Source> sources { get; set; }
    }

    public class Source
    {
        public string id { get; set; }
        public string name { get; set; }
        public string environment { get; set; }
        public string type { get; set; }
        public List<SourceInfoList> sourceInfoList { get; set; }
    }

    public class SourceInfoList
    {
        public string regionId { get; set; }
        public int sourceId { get; set; }
        public string registrationId { get; set; }
        public RegistrationDetails registrationDetails { get; set; }
        public List<string> applications { get; set; }
        public List<ProtectionStat> protectionStats { get; set; }
        /// <summary>
        /// Cluster ids are nullable longs for the same reason: null marks an absent cluster, not
        /// cluster 0.
        /// </summary>
        public long? clusterId { get; set; }
        public long? clusterIncarnationId { get; set; }
        public PhysicalSourceInfo physicalSourceInfo { get; set; }
    }
}
