/*
 * Gathers, for one region, string-keyed tables of instances, snapshots, volumes, database
 * instances and snapshots, file system descriptions and backup summaries. It is a data contract,
 * so every table and the region name round-trip through DataContractSerializer.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Selrifen.CPMAws.Aws.Model
{
    [DataContract]
    public class AwsRegionData
    {
        /// <summary>
        /// DataContractSerializer does not run either constructor when reading this type, so after
        /// deserializing, the dictionaries come from the stored data and not from here.
        /// </summary>
        public AwsRegionData() : this("") { }
        public AwsRegionData(string region)
        {
            Instances = new Dictionary<string, AwsInstance>();
            Snapshots = new Dictionary<string, AwsSnapshot>();
            RdsInstances = new Dictionary<string, AwsDBInstance>();
            RdsSnapshots = new Dictionary<string, AwsDBSnapshot>();
            EfsDescriptions = new Dictionary<string, AwsFileSystemDescription>();
            Volumes = new Dictionary<string, AwsVolume>();
            DynamoDbBackups = new Dictionary<string, AwsBackupSummary>();
            Region = region;
        }

        [DataMember]
        public Dictionary<string, AwsInstance> Instances { get; set; }
        [DataMember]
        public Dictionary<string, AwsSnapshot> Snapshots { get; set; }
        [DataMember]
        public Dictionary<string, AwsVolume> Volumes { get; set; }
        [DataMember]
        public Dictionary<string, AwsDBInstance> RdsInstances { get; set; }
        [DataMember]
        public Dictionary<string, AwsDBSnapshot> RdsSnapshots { get; set; }
        [DataMember]
        public Dictionary<string, AwsFileSystemDescription> EfsDescriptions { get; set; }
        [DataMember]
        public Dictionary<string, AwsBackupSummary> DynamoDbBackups { get; set; }
        [DataMember]
        public string Region { get; set; }

    }
}
