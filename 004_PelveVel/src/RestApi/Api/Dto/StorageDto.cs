/*
 * Groups a plan's storage pieces read from JSON: StorageDto joins the storage policy with its plan
 * copies, each copy pointing to a StoragePolicyCopyDto and a RetentionRulesDto. All numbers here
 * are nullable, so absent keys stay null.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace PelveVel.RestApi.Api.Dto {
    public class RetentionRulesDto {
        [JsonProperty( "retainBackupDataForDays" )]
        public long? RetainBackupDataForDays {
            get;
            set;
        }
    }

    public class StorageDto {
        [JsonProperty( "storagePolicy" )]
        public StoragePolicyDto StoragePolicy {
            get;
            set;
        }

        [JsonProperty( "copy" )]
        public List<BackupPlanCopyDto> PlanCopy {
            get;
            set;
        }
    }

    public class StoragePolicyCopyDto {
        [JsonProperty( "copyId" )]
        public long? CopyId {
            get;
            set;
        }

        [JsonProperty( "copyName" )]
        public string CopyName {
            get;
            set;
        }
    }
}
