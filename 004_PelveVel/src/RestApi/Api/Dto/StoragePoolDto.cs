/*
 * Holds one storage pool read from JSON with capacity, status and details, and turns the details
 * into text. GetMediaType and GetMediaAgent walk StoragePoolDetails.CopyInfo down to a drive type
 * name or media agent name, and Immutable reports the isWormStorage flag as "Yes" or "No".
 */
using Newtonsoft.Json;

namespace PelveVel.RestApi.Api.Dto {
    public class StoragePoolDto {
        [JsonProperty( "storagePoolType" )]
        public int? StoragePoolType {
            get;
            set;
        }

        [JsonProperty( "storageType" )]
        public int? StorageType {
            get;
            set;
        }
        [JsonProperty( "status" )]
        public string Status {
            get;
            set;
        }
        [JsonProperty( "statusCode" )]
        public long? statusCode {
            get;
            set;
        }
        [JsonProperty( "storagePoolEntity" )]
        public StoragePoolEntityDto storagePoolEntity {
            get;
            set;
        }

        [JsonProperty( "totalFreeSpace" )]
        public long? TotalFreeSpace {
            get;
            set;
        }

        [JsonProperty( "totalCapacity" )]
        public long? TotalCapacity {
            get;
            set;
        }

        [JsonProperty( "storagePoolDetails" )]
        public StoragePoolDetailsDto StoragePoolDetails {
            get;
            set;
        }

        public string GetMediaType() {
            // "Undefined" when any link from StoragePoolDetails to DriveType is missing; otherwise
            // the name, which is still null if the JSON had none.
            if ( StoragePoolDetails == null || StoragePoolDetails?.CopyInfo?.DriveType == null ) {
                return "Undefined";
            }
            return StoragePoolDetails?.CopyInfo?.DriveType?.Name;
        }

        public string GetMediaAgent() {
            // "Undefined" only when the media agent object is absent; an agent with no name yields
            // null.
            if ( StoragePoolDetails == null || StoragePoolDetails?.CopyInfo?.MediaAgent == null ) {
                return "Undefined";
            }
            return StoragePoolDetails?.CopyInfo?.MediaAgent?.MediaAgentName;
        }

        public string Immutable() {
            // A missing details object counts as "No", the same as isWormStorage false or absent.
            if ( StoragePoolDetails != null && StoragePoolDetails.IsImmutable ) {
                return "Yes";
            }
            return "No";
        }
    }

    public class StoragePoolDetailsDto {
        /// <summary>
        /// Plain bool, so a missing isWormStorage key reads as false.
        /// </summary>
        [JsonProperty( "isWormStorage" )]
        public bool IsImmutable {
            get;
            set;
        }

        [JsonProperty( "copyInfo" )]
        public CopyInfo CopyInfo {
            get;
            set;
        }
    }
    public class CopyInfo {

        [JsonProperty( "driveType" )]
        public DriveTypeDto DriveType {
            get;
            set;
        }
        [JsonProperty( "mediaAgent" )]
        public MediaAgentDto MediaAgent {
            get;
            set;
        }
    }
    public class DriveTypeDto {
        [JsonProperty( "name" )]
        public string Name {
            get;
            set;
        }

        [JsonProperty( "id" )]
        public long Id {
            get;
            set;
        }
    }
}
