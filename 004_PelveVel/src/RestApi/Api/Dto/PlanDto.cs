/*
 * Holds plan records read from JSON plus small id and name pairs. PlanDto carries the plan's
 * storage, its PlanEntityDto identity and its clients as ClientNameRsp items;
 * BackupJobSummaryDto.Plan also points to a PlanEntityDto. BackupDestinationRsp wraps one backup
 * destination.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace PelveVel.RestApi.Api.Dto {
    public class PlanDto {
        [JsonProperty( "rpoInMinutes" )]
        public long? RpoInMinutes {
            get;
            set;
        }
        [JsonProperty( "storageTarget" )]
        public string StorageTarget {
            get;
            set;
        }

        [JsonProperty( "planStatusFlag" )]
        public int? PlanStatusFlag {
            get;
            set;
        }

        [JsonProperty( "numCopies" )]
        public long? NumCopies {
            get;
            set;
        }

        [JsonProperty( "storage" )]
        public StorageDto Storage {
            get;
            set;
        }

        [JsonProperty( "plan" )]
        public PlanEntityDto Plan {
            get;
            set;
        }

        [JsonProperty( "type" )]
        public int? Type {
            get;
            set;
        }

        [JsonProperty( "description" )]
        public string Description {
            get;
            set;
        }

        /// <summary>
        /// Null when the key is absent; an empty JSON array gives an empty list.
        /// </summary>
        [JsonProperty( "clients" )]
        public List<ClientNameRsp> Clients {
            get;
            set;
        }
    }

    public class PlanEntityDto {
        [JsonProperty( "planName" )]
        public string PlanName {
            get;
            set;
        }

        [JsonProperty( "planSummary" )]
        public string PlanSummary {
            get;
            set;
        }

        [JsonProperty( "planId" )]
        public long? PlanId {
            get;
            set;
        }
    }

    public class BackupDestinationRsp {
        /// <summary>
        /// A public field rather than a property; Newtonsoft binds public fields too, so the key
        /// still fills it.
        /// </summary>
        [JsonProperty( "planBackupDestination" )]
        public PlanBackupDestinationDto PlanBackupDestination;
    }

    public class PlanBackupDestinationDto {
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

    public class ClientNameRsp {
        [JsonProperty( "name" )]
        public string Name {
            get;
            set;
        }
        /// <summary>
        /// Plain long, so a missing id key deserializes as 0, unlike the nullable PlanId.
        /// </summary>
        [JsonProperty( "id" )]
        public long Id {
            get;
            set;
        }
    }
}
