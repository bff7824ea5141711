/*
 * Nested holders for policy list entries. PolicyData carries an id, a type and PolicyDetails,
 * which pairs an OS string with PolicyInfo, whose PolicyAttributes holds the policy settings. A
 * reader walks Attributes.Policy.PolicyAttributes to reach a setting, and any link on that path
 * may be null because nothing here constructs child objects.
 */
namespace NetbackupREST
{
    public class PolicyAttributes
    {
        public bool Active { get; set; }
        public string EffectiveDateUTC { get; set; }
        public bool FollowNFSMounts { get; set; }
        public bool CrossMountPoints { get; set; }
        public bool ClientCompress { get; set; }

        /// <summary>
        /// Held as a string, unlike its neighbour CollectBareMetalRestoreInfo, which is a bool.
        /// </summary>
        public string CollectTrueImageRestoreInfo { get; set; }
        public long Priority { get; set; }
        public bool ClientEncrypt { get; set; }
        public long JobLimit { get; set; }
        public bool UseMultipleDataStreams { get; set; }
        public bool BlockIncremental { get; set; }
        public bool SnapshotBackup { get; set; }
        public string SnapshotMethod { get; set; }
        public string Keyword { get; set; }
        public bool CollectBareMetalRestoreInfo { get; set; }
        public string Storage { get; set; }
        public string VolumePool { get; set; }  
        public string MediaOwner { get; set; }
        public string DataClassification { get; set; }
        public bool GranularRecovery { get; set; }
        /// <summary>
        /// RawData is a plain string, and nothing here parses or fills it.
        /// </summary>
        public string RawData { get; set; }

    }

    //for Protocol detail
    public class PolicyInfo
    {
        public string PolicyType { get; set; }
        public PolicyAttributes PolicyAttributes { get; set; }
    }

    //for Protocol detail
    public class PolicyDetails
    {
        public PolicyInfo Policy { get; set; }

        public string OS { get; set; }
    }

    // for Data object
    public class PolicyData
    {
        public string Id { get; set; }

        public string Type { get; set; }

        public PolicyDetails Attributes { get; set; }


    }
}
