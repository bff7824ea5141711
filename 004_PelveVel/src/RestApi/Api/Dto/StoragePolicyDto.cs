/*
 * Holds storage policy records read from JSON. StoragePolicyDto gives counts and a description,
 * points to a StoragePolicyEntityDto for name and id, and lists Copies, each naming its storage
 * pool. StoragePolicyEntityDto is the policy reference shared by job summaries, job retention and
 * storage DTOs, with a list of CopyRetentionInfoDto.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace PelveVel.RestApi.Api.Dto {
    public class StoragePolicyDto {

        [JsonProperty( "description" )]
        public string Description {
            get;
            set;
        }

        [JsonProperty( "numberOfStreams" )]
        public long? NumberOfStreams {
            get;
            set;
        }

        [JsonProperty( "numberOfCopies" )]
        public long? NumberOfCopies {
            get;
            set;
        }

        [JsonProperty( "storagePolicy" )]
        public StoragePolicyEntityDto StoragePolicy {
            get;
            set;
        }

        /// <summary>
        /// Each entry holds only a StoragePoolEntityDto, so pool id and name are read as
        /// Copies[i].StoragePool.
        /// </summary>
        [JsonProperty( "copies" )]
        public List<Copies> Copies {
            get;
            set;
        }
    }

    public class Copies {
        [JsonProperty( "storagePool" )]
        public StoragePoolEntityDto StoragePool {
            get;
            set;
        }
    }

    public class StoragePolicyRetentionInfo {
        [JsonProperty( "storagePolicyName" )]
        public string StoragePolicyName {
            get;
            set;
        }
        [JsonProperty( "storagePolicyId" )]
        public long? StoragePolicyId {
            get;
            set;
        }

        /// <summary>
        /// The lowercase property name does not affect binding; the JsonProperty key decides it,
        /// the same key BackupJobRetentionDto reads.
        /// </summary>
        [JsonProperty( "storagePolicyRetentionInfoList" )]
        public List<StoragePolicyEntityDto> storagePolicyDtos {
            get;
            set;
        }

    }

    public class StoragePoolEntityDto {
        [JsonProperty( "storagePoolId" )]
        public long? StoragePoolId {
            get;
            set;
        }

        [JsonProperty( "storagePoolName" )]
        public string StoragePoolName {
            get;
            set;
        }
    }

    public class StoragePolicyEntityDto {

        [JsonProperty( "storagePolicyName" )]
        public string StoragePolicyName {
            get;
            set;
        }
        [JsonProperty( "storagePolicyId" )]
        public long? StoragePolicyId {
            get;
            set;
        }

        [JsonProperty( "copyRetentionInfoList" )]
        public List<CopyRetentionInfoDto> CopyRetentionInfoList {
            get;
            set;
        }
    }
}
