/*
 * Holds backup plan data read from JSON: BackupPlanDto is the plan record with its storage and
 * identity, and BackupPlanCopyDto describes one storage copy, linking a StoragePolicyCopyDto and a
 * RetentionRulesDto. A plan reaches its copies through Storage.PlanCopy in StorageDto. Numeric
 * codes such as CopyType, Active, StorageType and Type stay nullable ints and are not mapped to
 * enums here.
 */
using Newtonsoft.Json;

namespace PelveVel.RestApi.Api.Dto {
    public class BackupPlanCopyDto {
        /// <summary>
        /// Key is written with a capital S; Newtonsoft falls back to case-insensitive matching when
        /// reading, so "storagePolicyCopy" also binds.
        /// </summary>
        [JsonProperty( "StoragePolicyCopy" )]
        public StoragePolicyCopyDto StoragePolicyCopy {
            get;
            set;
        }

        [JsonProperty( "retentionRules" )]
        public RetentionRulesDto RetentionRules {
            get;
            set;
        }

        [JsonProperty( "copyType" )]
        public int? CopyType {
            get;
            set;
        }

        [JsonProperty( "active" )]
        public int? Active {
            get;
            set;
        }
        [JsonProperty( "storageType" )]
        public int? StorageType {
            get;
            set;
        }
    }

    /// <summary>
    /// Same shape as PlanDto, except Plan is a BackupPlanEntityDto and there is no Clients list.
    /// </summary>
    public class BackupPlanDto {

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
        public BackupPlanEntityDto Plan {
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
    }

    public class BackupPlanEntityDto {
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

}
