namespace PowerProtectCSM.Dto
{
using System.Collections.Generic;
using System.ComponentModel;
using Newtonsoft.Json;

    /// <summary>
    /// Protection plan as the backup service returns it, with its policies, resources, tags and
    /// copy targets.
    /// </summary>
    public class ProtectionPlansResponse
    {
        /// <summary>
        /// The protection plan id.
        /// </summary>
        [JsonProperty("id")]
        public string Id { get; set; }

        /// <summary>
        /// The protection plan name.
        /// </summary>
        [JsonProperty("name")]
        public string Name { get; set; }

        /// <summary>
        /// The protection plan description.
        /// </summary>
        [JsonProperty("description")]
        public string Description { get; set; }

        /// <summary>
        /// If the plan enabled/disabled.
        /// </summary>
        [JsonProperty("enabled", DefaultValueHandling = DefaultValueHandling.Populate)]
        [DefaultValue(true)]
        public bool Enabled { get; set; }

        /// <summary>
        /// exclude data volumes.
        /// </summary>
        [JsonProperty("exclude_data_volumes")]
        public bool ExcludeDataVolumes { get; set; }

        /// <summary>
        /// BackupPolicyId.
        /// </summary>
        [JsonProperty("backup_policy_id")]
        public string BackupPolicyId { get; set; }

        /// <summary>
        /// BackupPolicyName.
        /// </summary>
        [JsonProperty("backup_policy_name")]
        public string BackupPolicyName { get; set; }

        /// <summary>
        /// CrossRegionPolicyId.
        /// </summary>
        [JsonProperty("cross_region_policy_id")]
        public string CrossRegionPolicyId { get; set; }

        /// <summary>
        /// CrossRegionPolicyName.
        /// </summary>
        [JsonProperty("cross_region_policy_name")]
        public string CrossRegionPolicyName { get; set; }

        /// <summary>
        /// CrossAccountPolicyId.
        /// </summary>
        [JsonProperty("cross_account_policy_id")]
        public string CrossAccountPolicyId { get; set; }

        /// <summary>
        /// Gets or sets the Application consistency information.
        /// </summary>
        [JsonProperty("application_consistency")]
        public ApplicationConsistency ApplicationConsistency { get; set; }

        /// <summary>
        /// Gets or sets the AWS settings.
        /// </summary>
        [JsonProperty("aws")]
        public Aws Aws { get; set; }

        /// <summary>
        /// Gets or sets the Azure settings.
        /// </summary>
        [JsonProperty("azure")]
        public Azure Azure { get; set; }

        /// <summary>
        /// Gets or sets the GCP settings.
        /// </summary>
        [JsonProperty("gcp")]
        public Gcp Gcp { get; set; }

        /// <summary>
        /// resources.
        /// </summary>
        [JsonProperty("resources")]
        public List<Resource> Resources { get; set; }

        /// <summary>
        /// tags.
        /// </summary>
        [JsonProperty("tags")]
        public List<Tag> Tags { get; set; }

        /// <summary>
        /// copy_details.
        /// </summary>
        [JsonProperty("copy_details")]
        public List<PlanRun> CopyDetails { get; set; }

        /// <summary>
        /// start_time_epoch.
        /// </summary>
        [JsonProperty("start_time_epoch")]
        public long StartTimeEpoch { get; set; }

        /// <summary>
        /// start_time_zone.
        /// </summary>
        [JsonProperty("start_time_zone")]
        public string StartTimeZone { get; set; }

        /// <summary>
        /// owner.
        /// </summary>
        [JsonProperty("owner")]
        public Owner Owner { get; set; }

        /// <summary>
        /// cloud provider.
        /// </summary>
        [JsonProperty("cloud_provider")]
        public string CloudProvider { get; set; }
    }

    /// <summary>
    /// UserId is a long and reads 0 when the key is absent.
    /// </summary>
    public class Owner
    {
        /// <summary>
        /// The user id.
        /// </summary>
        [JsonProperty("user_id")]
        public long UserId { get; set; }

        /// <summary>
        /// The user mail.
        /// </summary>
        [JsonProperty("mail")]
        public string Mail { get; set; }
    }

    public class ApplicationConsistency
    {
        /// <summary>
        /// vss_enabled.
        /// </summary>
        [JsonProperty("vss_enabled")]
        public bool VssEnabled { get; set; }

        /// <summary>
        /// Gets or sets the pre and post scripts.
        /// </summary>
        [JsonProperty("scripts")]
        public Scripts Scripts { get; set; }
    }

    public class Aws
    {
        /// <summary>
        /// vss_enabled.
        /// </summary>
        [JsonProperty("vss_enabled")]
        public bool VssEnabled { get; set; }

        /// <summary>
        /// Gets or sets the pre and post scripts.
        /// </summary>
        [JsonProperty("scripts")]
        public Scripts Scripts { get; set; }
    }

    /// <summary>
    /// Unlike Aws and Gcp, this has no vss_enabled value, so there is nothing to read it into.
    /// </summary>
    public class Azure
    {
        /// <summary>
        /// Gets or sets the pre and post scripts.
        /// </summary>
        [JsonProperty("scripts")]
        public Scripts Scripts { get; set; }
    }

    public class Gcp
    {
        /// <summary>
        /// vss_enabled.
        /// </summary>
        [JsonProperty("vss_enabled")]
        public bool VssEnabled { get; set; }
    }

    /// <summary>
    /// A resource picked for the plan. Azure resources use the azure_ fields; others leave them
    /// null.
    /// </summary>
    public class Resource
    {
        /// <summary>
        /// id.
        /// </summary>
        [JsonProperty("id")]
        public string Id { get; set; }

        /// <summary>
        /// region.
        /// </summary>
        [JsonProperty("region")]
        public string Region { get; set; }

        /// <summary>
        /// zone.
        /// </summary>
        [JsonProperty("zone")]
        public string Zone { get; set; }

        /// <summary>
        /// resource_name.
        /// </summary>
        [JsonProperty("resource_name")]
        public string ResourceName { get; set; }

        /// <summary>
        /// resource_type.
        /// </summary>
        [JsonProperty("resource_type")]
        public string ResourceType { get; set; }

        /// <summary>
        /// cloud_account_id.
        /// </summary>
        [JsonProperty("cloud_account_id")]
        public string CloudAccountId { get; set; }

        /// <summary>
        /// account_number.
        /// </summary>
        [JsonProperty("account_number")]
        public string AccountNumber { get; set; }

        /// <summary>
        /// azure_resource_name.
        /// </summary>
        [JsonProperty("azure_resource_name")]
        public string AzureResourceName { get; set; }

        /// <summary>
        /// azure_resource_group.
        /// </summary>
        [JsonProperty("azure_resource_group")]
        public string AzureResourceGroup { get; set; }
    }

    /// <summary>
    /// A tag rule that selects resources. StorageAccount is filled only where the reply carries one
    /// and is null otherwise.
    /// </summary>
    public class Tag
    {
        /// <summary>
        /// cloud_account_id.
        /// </summary>
        [JsonProperty("cloud_account_id")]
        public string CloudAccountId { get; set; }

        /// <summary>
        /// resource_type.
        /// </summary>
        [JsonProperty("resource_type")]
        public string ResourceType { get; set; }

        /// <summary>
        /// name.
        /// </summary>
        [JsonProperty("name")]
        public string Name { get; set; }

        /// <summary>
        /// value.
        /// </summary>
        [JsonProperty("value")]
        public string Value { get; set; }

        /// <summary>
        /// region.
        /// </summary>
        [JsonProperty("region")]
        public string Region { get; set; }

        /// <summary>
        /// zone.
        /// </summary>
        [JsonProperty("zone")]
        public string Zone { get; set; }

        /// <summary>
        /// resource_name.
        /// </summary>
        [JsonProperty("resource_name")]
        public string ResourceName { get; set; }

        /// <summary>
        /// account_number.
        /// </summary>
        [JsonProperty("account_number")]
        public string AccountNumber { get; set; }

        /// <summary>
        /// storage_account.
        /// </summary>
        [JsonProperty("storage_account")]
        public StorageAccount StorageAccount { get; set; }
    }

    public class StorageAccount
    {
        /// <summary>
        /// name.
        /// </summary>
        [JsonProperty("name")]
        public string Name { get; set; }

        /// <summary>
        /// location.
        /// </summary>
        [JsonProperty("location")]
        public string Location { get; set; }

        /// <summary>
        /// resource_group.
        /// </summary>
        [JsonProperty("resource_group")]
        public string ResourceGroup { get; set; }
    }

    /// <summary>
    /// A copy of a plan's snapshots from a source region to a target, with its own start time.
    /// </summary>
    public class PlanRun
    {
        /// <summary>
        /// source.
        /// </summary>
        [JsonProperty("source")]
        public Source Source { get; set; }

        /// <summary>
        /// target.
        /// </summary>
        [JsonProperty("target")]
        public Target Target { get; set; }

        /// <summary>
        /// start_time_epoch.
        /// </summary>
        [JsonProperty("start_time_epoch")]
        public long StartTimeEpoch { get; set; }

        /// <summary>
        /// start_time_zone.
        /// </summary>
        [JsonProperty("start_time_zone")]
        public string StartTimeZone { get; set; }
    }

    public class Source
    {
        /// <summary>
        /// type.
        /// </summary>
        [JsonProperty("type")]
        public string Type { get; set; }

        /// <summary>
        /// details.
        /// </summary>
        [JsonProperty("details")]
        public ProtectionPlanSourceDetails Details { get; set; }
    }

    public class ProtectionPlanSourceDetails
    {
        /// <summary>
        /// region.
        /// </summary>
        [JsonProperty("region")]
        public string Region { get; set; }
    }

    public class Target
    {
        /// <summary>
        /// type.
        /// </summary>
        [JsonProperty("type")]
        public string Type { get; set; }

        /// <summary>
        /// details.
        /// </summary>
        [JsonProperty("details")]
        public ProtectionPlanTargetDetails Details { get; set; }
    }

    /// <summary>
    /// Both ids are kept as the strings sent, and either may be null.
    /// </summary>
    public class ProtectionPlanTargetDetails
    {
        /// <summary>
        /// The target id.
        /// </summary>
        [JsonProperty("id")]
        public string Id { get; set; }

        /// <summary>
        /// The storage unit id.
        /// </summary>
        [JsonProperty("storage_unit_id")]
        public string StorageUnitId { get; set; }
    }

    /// <summary>
    /// Both hold script text or references as sent; null means no script for that step.
    /// </summary>
    public class Scripts
    {
        /// <summary>
        /// Gets or sets the pre script.
        /// </summary>
        [JsonProperty("pre_script")]
        public string PreScript { get; set; }

        /// <summary>
        /// Gets or sets the post script.
        /// </summary>
        [JsonProperty("post_script")]
        public string PostScript { get; set; }
    }
}
