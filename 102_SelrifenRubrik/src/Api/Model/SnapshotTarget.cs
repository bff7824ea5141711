/*
 * Describes a copy's destination: a type string plus archival vault and replication cluster
 * details, neither of which the class requires.
 */
using System;

namespace Selrifen.Rubrik.Api.Model
{
    public class ReplicationTarget
    {
        public string ClusterName { get; set; }
    }
    public class ArchivalTarget
    {
        public string VaultName { get; set; }
        public string VaultType { get; set; }
    }
    public class SnapshotTarget
    {
        public string Type { get; set; }
        public ArchivalTarget ArchivalTarget { get; set; }
        public ReplicationTarget ReplicationTarget { get; set; }
    }
}
