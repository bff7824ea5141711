/*
 * Holds the general section of a backup job read from JSON and derives a policy name from it.
 * GetPolicyNameFromSchedule takes a task name for scheduled jobs, falls back to the storage policy
 * name, and returns an empty string when neither gives one.
 */
using Newtonsoft.Json;
using System;

namespace PelveVel.RestApi.Api.Dto {
    public class BackupJobGeneralInfoDto {

        [JsonProperty( "scheduleName" )]
        public string ScheduleName {
            get;
            set;
        }

        [JsonProperty( "jobStartedFrom" )]
        public string JobStartedFrom {
            get;
            set;
        }

        [JsonProperty( "retainedUntil" )]
        public long? RetainedUntil {
            get;
            set;
        }

        [JsonProperty( "taskData" )]
        public TaskDataDto TaskData {
            get;
            set;
        }

        [JsonProperty( "mediaInventoryType" )]
        public long? MediaInventoryType {
            get;
            set;
        }

        [JsonProperty( "storagePolicy" )]
        public StoragePolicyEntityDto StoragePolicy {
            get;
            set;
        }

        [JsonProperty( "subclient" )]
        public PelveVelClientDto Subclient {
            get;
            set;
        }

        [JsonProperty( "encrypted" )]
        public string Encrypted {
            get;
            set;
        }

        /// <summary>
        /// Get the policy name from schedule if it exists
        /// </summary>
        public string GetPolicyNameFromSchedule() {
            string policyName = "";
            // Task data is used only when a schedule name is set and JobStartedFrom contains
            // "scheduled" in any case, so "Scheduled" matches; jobs started any other way go
            // straight to the storage policy fallback.
            if ( !String.IsNullOrEmpty( ScheduleName ) && !String.IsNullOrEmpty( JobStartedFrom ) 
                && JobStartedFrom.ToLower().Contains( "scheduled" ) && TaskData != null )
            {
                // TaskName wins over SubtaskName; if both are null or empty, policyName stays
                // empty.
                policyName = !string.IsNullOrEmpty( TaskData?.TaskName ) ? TaskData?.TaskName : !string.IsNullOrEmpty( TaskData?.SubtaskName ) ? TaskData?.SubtaskName : "";
            }

            // Runs whenever nothing came from the task data, so a scheduled job with empty task
            // names still gets the storage policy name.
            if ( string.IsNullOrEmpty( policyName ) && StoragePolicy != null ) {
                if ( !string.IsNullOrEmpty( StoragePolicy?.StoragePolicyName ) ) {
                    policyName = StoragePolicy.StoragePolicyName;
                }
            }
            return policyName;
        }

    }

    public class TaskDataDto {

        [JsonProperty( "taskName" )]
        public string TaskName {
            get;
            set;
        }

        [JsonProperty( "subtaskName" )]
        public string SubtaskName {
            get;
            set;
        }
    }
}
