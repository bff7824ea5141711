/*
 * Deserialization model for a protection policy listing, nested as Root, policies, workflows,
 * actions and the action-specific backup, clone, server backup or expire settings, with JSON names
 * bound through Newtonsoft attributes. A few helpers derive values from these models. Action
 * resolves where its data resides and splits the retention text into a count and a unit word.
 * ActionSpecificData names which kind of action is configured, and ProtectionPolicy exposes its
 * resource id. Each Action helper checks backup settings first, then clone, then server backup, so
 * when more than one is present the earlier one decides. Workflow helpers return the enabled flag
 * and name, or fixed strings.
 */
using Networker.RestApi.Utils;
using System;
using System.Collections.Generic;

namespace Networker.RestApi.Models
{
  public class ProtectionPolicies
  {
    /// <summary>
    /// One step of a workflow; most members are plain deserialized settings, while the methods
    /// below read through ActionSpecificData to flatten the nested per-type settings.
    /// </summary>
    public class Action
    {

      [Newtonsoft.Json.JsonProperty("actionSpecificData")]
      public ActionSpecificData ActionSpecificData { get; set; }

      [Newtonsoft.Json.JsonProperty("completionNotification")]
      public CompletionNotification CompletionNotification  { get; set; }

      [Newtonsoft.Json.JsonProperty("concurrent")]
      public bool Concurrent { get; set; }

      [Newtonsoft.Json.JsonProperty("drivenBy")]
      public string DrivenBy { get; set; }

      [Newtonsoft.Json.JsonProperty("enabled")]
      public bool Enabled { get; set; }

      [Newtonsoft.Json.JsonProperty("failureImpact")]
      public string FailureImpact { get; set; }

      [Newtonsoft.Json.JsonProperty("hardLimit")]
      public string HardLimit { get; set; }

      [Newtonsoft.Json.JsonProperty("inactivityTimeoutInMin")]
      public int InactivityTimeoutInMin { get; set; }

      [Newtonsoft.Json.JsonProperty("name")]
      public string Name { get; set; }

      [Newtonsoft.Json.JsonProperty("parallelism")]
      public int Parallelism { get; set; }

      [Newtonsoft.Json.JsonProperty("retries")]
      public int Retries { get; set; }

      [Newtonsoft.Json.JsonProperty("retryDelayInSec")]
      public int RetryDelayInSec { get; set; }

      [Newtonsoft.Json.JsonProperty("scheduleActivities")]
      public List<string> ScheduleActivities { get; set; } 

      [Newtonsoft.Json.JsonProperty("schedulePeriod")]
      public string SchedulePeriod { get; set; }

      [Newtonsoft.Json.JsonProperty("softLimit")]
      public string SoftLimit { get; set; }
      
      [Newtonsoft.Json.JsonProperty("comment")]
      public string Comment { get; set; }
      
      [Newtonsoft.Json.JsonProperty("scheduleOverrides")]
      public List<object> ScheduleOverrides { get; set; }

      /// <summary>
      /// Returns the storage node text for this action's data, or null when none of the backup,
      /// clone or server backup settings name one.
      /// </summary>
      internal string Residence() { 

        // A backup's node list takes priority whenever the list itself is present, even if it is
        // empty, and StringUtils.Merge turns it into a single string.
        if (ActionSpecificData?.Backup?.DestinationStorageNodes != null) {
          
          return StringUtils.Merge(ActionSpecificData?.Backup?.DestinationStorageNodes);
        }
       // Clone and server backup each carry a single node name, tried in that order.
       return ActionSpecificData?.Clone?.DestinationStorageNode ?? ActionSpecificData?.ServerBackup?.DestinationStorageNode ?? null;
      }

      /// <summary>
      /// Returns the unit part of the retention text, the words after the first space: "3 Months"
      /// gives "Months". With no retention setting the text defaults to "Unknown", which has no
      /// space and is returned whole.
      /// </summary>
      internal string RetentionPeriod(){

        // Backup retention wins over clone, which wins over server backup; the "Unknown" default
        // keeps IndexOf from being called on null.
        var rawRetentionPeriod = ActionSpecificData?.Backup?.RetentionPeriod ?? ActionSpecificData?.Clone?.RetentionPeriod ?? ActionSpecificData?.ServerBackup?.RetentionPeriod ?? "Unknown";
        int index = rawRetentionPeriod.IndexOf(' ');
        // Text whose first space is its last character, such as "3 ", yields an empty string.
        if( index >= 0 && index < rawRetentionPeriod.Length )
          return rawRetentionPeriod.Substring(index+1);
        return rawRetentionPeriod;
      }

      /// <summary>
      /// Returns the numeric count before the first space: "3 Months" gives 3. Returns null when no
      /// retention is set, when there is no space, or when the leading text is not an int, for
      /// example "many Months" or a count beyond int range.
      /// </summary>
      internal int? RetentionUnit() {

          // Uses the same source order and default as RetentionPeriod, so the two methods always
          // read the same retention string.
          var rawRetentionPeriod = ActionSpecificData?.Backup?.RetentionPeriod ?? ActionSpecificData?.Clone?.RetentionPeriod ?? ActionSpecificData?.ServerBackup?.RetentionPeriod ?? "Unknown";
          int index = rawRetentionPeriod.IndexOf(' ');
          if (index >= 0 && index < rawRetentionPeriod.Length) 
          {
              if( int.TryParse(rawRetentionPeriod.Substring(0,index),out var unit))
                return unit;
          }
        return null;
      }
    }


    public class ActionSpecificData
    {
      [Newtonsoft.Json.JsonProperty("backup")]
      public Backup Backup { get; set; }

      [Newtonsoft.Json.JsonProperty("clone")]
      public Clone Clone { get; set; }

      [Newtonsoft.Json.JsonProperty("serverBackup")]
      public ServerBackup ServerBackup { get; set; }

      [Newtonsoft.Json.JsonProperty("expire")]
      public Expire Expire { get; set; }
      
      /// <summary>
      /// Names the first settings block present, checked in the order Backup, Clone, ServerBackup,
      /// Expire; an action with both backup and clone settings reports "Backup". Returns null when
      /// all four are absent.
      /// </summary>
      internal string PolicyType () {
      if (Backup != null)
            return "Backup";
      if (Clone != null)
            return "Clone";
      if (ServerBackup != null)
            return "ServerBackup";
      if (Expire != null)
            return "Expire";
        return null;

      }

    }


    public class Backup
    {
      [Newtonsoft.Json.JsonProperty("backupSpecificData")]
      public BackupSpecificData BackupSpecificData { get; set; }

      [Newtonsoft.Json.JsonProperty("clientOverride")]
      public string ClientOverride { get; set; }

      /// <summary>
      /// Holds several node names, unlike Clone and ServerBackup, which hold one; Action.Residence
      /// merges them.
      /// </summary>
      [Newtonsoft.Json.JsonProperty("destinationStorageNodes")]
      public List<string> DestinationStorageNodes { get; set; }
      
      /// <summary>
      /// Free text that Action splits at its first space into a leading count and a unit word.
      /// </summary>
      [Newtonsoft.Json.JsonProperty("retentionPeriod")]
      public string RetentionPeriod { get; set; }
      
      [Newtonsoft.Json.JsonProperty("overrideRetentionPeriod")]
      public bool OverrideRetentionPeriod { get; set; }
      
      [Newtonsoft.Json.JsonProperty("overrideBackupSchedule")]
      public bool OverrideBackupSchedule { get; set; }

      [Newtonsoft.Json.JsonProperty("successThreshold")]
      public string SuccessThreshold { get; set; }
    }

    public class BackupSpecificData
    {
      [Newtonsoft.Json.JsonProperty("traditional")]
      public Traditional Traditional { get; set; }

      [Newtonsoft.Json.JsonProperty("vmwareVProxy")]
      public VmwareVProxy VmwareVProxy { get; set; }

      [Newtonsoft.Json.JsonProperty("snapshot")]
      public Snapshot Snapshot { get; set; }
    }

    public class Clone
    {
      [Newtonsoft.Json.JsonProperty("browsePeriod")]
      public string BrowsePeriod { get; set; }

      
      [Newtonsoft.Json.JsonProperty("destinationStorageNode")]
      public string DestinationStorageNode { get; set; }

      [Newtonsoft.Json.JsonProperty("retentionPeriod")]
      public string RetentionPeriod { get; set; }

      [Newtonsoft.Json.JsonProperty("destinationPool")]
      public string DestinationPool { get; set; }

      [Newtonsoft.Json.JsonProperty("deleteSource")]
      public bool DeleteSource { get; set; }
    }

    public class CompletionNotification
    {
      [Newtonsoft.Json.JsonProperty("command")]
      public string Command { get; set; }

      [Newtonsoft.Json.JsonProperty("executeOn")]
      public string ExecuteOn { get; set; }
    }

    /// <summary>
    /// Carries no fields; a non-null instance only marks the action as an expire action, which
    /// PolicyType reports as "Expire".
    /// </summary>
    public class Expire  { }

    public class Link
    {
      [Newtonsoft.Json.JsonProperty("href")]
      public string Href { get; set; }

      [Newtonsoft.Json.JsonProperty("rel")]
      public string Rel { get; set; }

    }
    
    /// <summary>
    /// A single policy and the workflows that run under it.
    /// </summary>
    public class ProtectionPolicy
    {

      [Newtonsoft.Json.JsonProperty("comment")]
      public string Comment { get; set; }

      [Newtonsoft.Json.JsonProperty("links")]
      public List<Link> Links { get; set; }

      [Newtonsoft.Json.JsonProperty("name")]
      public string Name { get; set; }

      [Newtonsoft.Json.JsonProperty("resourceId")]
      public ResourceId ResourceId { get; set; }

      [Newtonsoft.Json.JsonProperty("summaryNotification")]
      public SummaryNotification SummaryNotification { get; set; }

      [Newtonsoft.Json.JsonProperty("workflows")]
      public List<Workflow> Workflows   { get; set; }
      
      [Newtonsoft.Json.JsonProperty("policyProtectionEnable")]
      public bool? PolicyProtectionEnable { get; set; }

      [Newtonsoft.Json.JsonProperty("policyProtectionPeriod")]
      public string PolicyProtectionPeriod { get; set; }

      /// <summary>
      /// Reads ResourceId without a null check, so it requires the policy to have a resourceId;
      /// SuffixId below instead returns an empty string in that case.
      /// </summary>
      internal string Id()
      {
        return ResourceId.Id;
      }
      
      internal string SuffixId()
      {
        return (ResourceId?.SuffixId() ?? "");
      }
        
    }

    /// <summary>
    /// Top level of the response: a count field alongside the list of policies.
    /// </summary>
    public class Root
    {

      [Newtonsoft.Json.JsonProperty("count")]
      public int Count { get; set; }

      [Newtonsoft.Json.JsonProperty("protectionPolicies")]
      public List<ProtectionPolicy> ProtectionPolicies { get; set; }
    }

    public class ServerBackup
    {
      [Newtonsoft.Json.JsonProperty("destinationStorageNode")]
      public string DestinationStorageNode { get; set; }

      [Newtonsoft.Json.JsonProperty("retentionPeriod")]
      public string RetentionPeriod { get; set; }
      
      [Newtonsoft.Json.JsonProperty("performBootstrap")]
      public bool PerformBootstrap { get; set; }

      [Newtonsoft.Json.JsonProperty("performClientFileIndexing")]
      public bool PerformClientFileIndexing { get; set; }

      [Newtonsoft.Json.JsonProperty("destinationPool")]
      public string DestinationPool { get; set; }
    }
    
    public class Snapshot
      {
          [Newtonsoft.Json.JsonProperty("forceBackupLevel")]
          public string ForceBackupLevel { get; set; }

          [Newtonsoft.Json.JsonProperty("destinationPool")]
          public string DestinationPool { get; set; }

          [Newtonsoft.Json.JsonProperty("minimumRetentionPeriod")]
          public string MinimumRetentionPeriod { get; set; }

      }

      public class SummaryNotification
      {
          [Newtonsoft.Json.JsonProperty("command")]
          public string Command { get; set; }

          [Newtonsoft.Json.JsonProperty("executeOn")]
          public string ExecuteOn { get; set; }
      }

      public class Traditional
      {
          [Newtonsoft.Json.JsonProperty("forceBackupLevel")]
          public string ForceBackupLevel { get; set; }

          [Newtonsoft.Json.JsonProperty("browsePeriod")]
          public string BrowsePeriod { get; set; }

          [Newtonsoft.Json.JsonProperty("destinationPool")]
          public string DestinationPool { get; set; }

          [Newtonsoft.Json.JsonProperty("timestampFormat")]
          public string TimestampFormat { get; set; }

          [Newtonsoft.Json.JsonProperty("estimate")]
          public bool Estimate { get; set; }

          [Newtonsoft.Json.JsonProperty("verifySyntheticFull")]
          public bool VerifySyntheticFull { get; set; }

          [Newtonsoft.Json.JsonProperty("revertToFullWhenSyntheticFullFails")]
          public bool RevertToFullWhenSyntheticFullFails { get; set; }

          [Newtonsoft.Json.JsonProperty("fileInactivityThresholdInDays")]
          public int FileInactivityThresholdInDays { get; set; }

          [Newtonsoft.Json.JsonProperty("fileInactivityAlertThresholdPercentage")]
          public int FileInactivityAlertThresholdPercentage { get; set; }

          [Newtonsoft.Json.JsonProperty("enableDDRetentionLock")]
          public bool? EnableDDRetentionLock { get; set; }

          [Newtonsoft.Json.JsonProperty("ddRetentionLockTime")]
          public string DdRetentionLockTime { get; set; }

      }

      public class VmwareVProxy
      {
          [Newtonsoft.Json.JsonProperty("destinationPool")]
          public string DestinationPool { get; set; }

          [Newtonsoft.Json.JsonProperty("appConsistentQuiesce")]
          public string AppConsistentQuiesce { get; set; }
      }

      /// <summary>
      /// A workflow groups actions and names the protection groups it covers. Its schedule helpers
      /// below report the enabled flag and name directly and return fixed strings for level and
      /// type.
      /// </summary>
      public class Workflow
      {
          [Newtonsoft.Json.JsonProperty("actions")]
          public List<Action> Actions { get; set; }

          [Newtonsoft.Json.JsonProperty("autoStartEnabled")]
          public bool AutoStartEnabled { get; set; }

          [Newtonsoft.Json.JsonProperty("completionNotification")]
          public CompletionNotification CompletionNotification { get; set; }

          [Newtonsoft.Json.JsonProperty("description")]
          public string Description { get; set; }

          [Newtonsoft.Json.JsonProperty("enabled")]
          public bool Enabled { get; set; }

          [Newtonsoft.Json.JsonProperty("endTime")]
          public string EndTime { get; set; }

          [Newtonsoft.Json.JsonProperty("name")]
          public string Name { get; set; }

          [Newtonsoft.Json.JsonProperty("protectionGroups")]
          public List<string> ProtectionGroups { get; set; }

          [Newtonsoft.Json.JsonProperty("restartTimeWindow")]
          public string RestartTimeWindow { get; set; }

          [Newtonsoft.Json.JsonProperty("startInterval")]
          public string StartInterval { get; set; }

          [Newtonsoft.Json.JsonProperty("startTime")]
          public string StartTime { get; set; }

          [Newtonsoft.Json.JsonProperty("comment")]
          public string Comment { get; set; }

          /// <summary>
          /// Nullable, so a JSON null here deserializes to null instead of failing.
          /// </summary>
          [Newtonsoft.Json.JsonProperty("nextStartDate")]
          public DateTime? NextStartDate { get; set; }

          /// <summary>
          /// Always returns "Unknown"; no level is derived from the workflow's actions.
          /// </summary>
          internal string CanonicalLevel(){
            return "Unknown";
          }
          
          /// <summary>
          /// Widens the non-nullable Enabled flag to bool?, so the result is never null.
          /// </summary>
          internal bool? ScheduleEnabled(){
            return Enabled;
          }

          internal string ScheduleName(){
            return Name;
          }

          /// <summary>
          /// Returns the same fixed string whatever the workflow holds.
          /// </summary>
          internal string ScheduleType(){
            return "Unkwnown";
          }
      }
  }
}
