/*
 * Defines the JSON-mapped response models for volumes, devices, protection groups and clients. It
 * also defines in-memory wrappers that join protection policies with their clients and schedules.
 * A PolicyItem holds a policy, its matched clients and its PolicyScheduleItems. Each
 * PolicyScheduleItem links back to its PolicyItem and derives names, ids and retention values from
 * one workflow, one action and one activity. PolicyApiContext picks the clients of a policy, first
 * through shared protection groups and otherwise through a matching suffix id. PolicyContext only
 * gathers lists of these items and a string-keyed client dictionary, with no logic of its own.
 */
using Selrifen.ManagedAPI;
using Selrifen.ManagedAPI.Extensions;
using Common.Extensions;
using static Networker.RestApi.Models.ProtectionPolicies;
using Networker.RestApi.Services;
using Newtonsoft.Json;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Action = Networker.RestApi.Models.ProtectionPolicies.Action;

namespace Networker.RestApi.Models
{
    /// <summary>
    /// Joins one protection policy with its clients and schedule items, and offers policy-level
    /// values read from them.
    /// </summary>
    internal class PolicyItem
    {
        public ProtectionPolicy ProtectionPolicy { get; internal set; }
        public List<ClientResponse> Clients { get; internal set; }
        public List<PolicyClient> PolicyClients = new List<PolicyClient>();
        public List<PolicyScheduleItem> PolicyScheduleItems = new List<PolicyScheduleItem>();
        public PolicyInfo PolicyInfo { get; set; }
        /// <summary>
        /// Pairs Clients with PolicyClients by index, so entry i of PolicyClients must belong to
        /// Clients[i], and PolicyClients must be at least as long as Clients.
        /// </summary>
        internal IEnumerable<Tuple<ClientResponse, PolicyClient>> EnumerateClients()
        {
            List<Tuple<ClientResponse, PolicyClient>> list = new List<Tuple<ClientResponse, PolicyClient>>();
            for (int i = 0; i < Clients.Count; i++)
            {
                list.Add(new Tuple<ClientResponse, PolicyClient>(Clients[i], PolicyClients[i]));
            }
            return list;
        }

        /// <summary>
        /// Records a schedule item and folds its action's enabled flag into PolicyInfo.Enabled. The
        /// first non-null flag seeds the value, and after that any true flag turns it on, while a
        /// later false never turns it off. Flags false then true give false, then true; flags true
        /// then false stay true. When PolicyInfo is null, only the item list changes.
        /// </summary>
        internal void AddPolicyScheduleItem(PolicyScheduleItem policyScheduleItem)
        {
            PolicyScheduleItems.Add(policyScheduleItem);
            // The schedule is appended only when PolicyInfo and its schedule list both exist.
            if (policyScheduleItem.PolicySchedule != null)
                this.PolicyInfo?.PolicySchedule?.Add(policyScheduleItem.PolicySchedule);
            if (PolicyInfo != null && PolicyInfo.Enabled == null)
            {
                if (policyScheduleItem.ScheduleEnabled() != null)
                {
                    PolicyInfo.Enabled = policyScheduleItem.ScheduleEnabled();
                    return;
                }
            }
            if (PolicyInfo != null && PolicyInfo.Enabled != true)
            {
                if (policyScheduleItem.ScheduleEnabled() == true)
                {
                    PolicyInfo.Enabled = true;
                }
            }
        }
        internal string ClientPlataform()
        {
            return null;
        }
        internal string PolicyDescription()
        {
            return ProtectionPolicy.Comment;
        }
        internal string PolicyId()
        {
            return ProtectionPolicy.Id();
        }
        internal string PolicyName()
        {
            return ProtectionPolicy.Name;
        }
        /// <summary>
        /// Collects the distinct, non-null policy types of every action in every workflow, then
        /// sorts them and joins them with a comma and a space. Actions typed Clone, Backup, Clone
        /// give "Backup, Clone". Null actions and null action data are skipped, but Workflows and
        /// each Actions list must be non-null.
        /// </summary>
        internal string PolicyType()
        {
            List<string> list = new List<string>();
            foreach (var v in ProtectionPolicy.Workflows)
            {
                foreach (var w in v.Actions)
                {
                    var item = w?.ActionSpecificData?.PolicyType();
                    if (item != null)
                    {
                        if (list.Contains(item) == false)
                            list.Add(item);
                    }
                }
            }
            if (list.Count == 0)
                return "Unknown";
            list.Sort();
            var sb = new StringBuilder();
            foreach (var item in list)
            {
                if (sb.Length > 0)
                {
                    sb.Append(", ");
                }
                sb.Append(item);
            }
            // This branch is also reached when every collected type is an empty string: the
            // builder stays empty and the result is Unknown.
            if (sb.Length > 0)
                return sb.ToString();
            else
                return "Unknown";
        }
        internal bool? Enabled()
        {
            return ProtectionPolicy?.PolicyProtectionEnable;
        }
    }

    /// <summary>
    /// Describes one schedule entry of a policy: a workflow, one of its actions and an activity,
    /// with a back link to the owning PolicyItem. Missing parts fall back to Unknown or null rather
    /// than throwing, except in ScheduleId, which needs ProtectionPolicy.
    /// </summary>
    internal class PolicyScheduleItem
    {
        public PolicyItem PolicyItem { get; set; }
        public Workflow Workflow { get; set; }
        public ProtectionPolicy ProtectionPolicy { get; set; }
        public Action Action { get; set; }
        public string Activity { get; set; }
        public PolicySchedule PolicySchedule { get; set; }
        /// <summary>
        /// Builds a key from the policy id, workflow, action and activity. With policy P, workflow
        /// W, action A and no activity, it yields P::W::A:Unknown; the last separator is a single
        /// colon.
        /// </summary>
        internal string ScheduleId()
        {
            return ProtectionPolicy.Id() + "::" + WorkflowName() + "::" + ActionName() + ":" + ActivityName();
        }

        internal string WorkflowName()
        {
            return Workflow?.Name ?? "Unknown";
        }

        internal string ActionName()
        {
            return Action?.Name ?? "Unknown";
        }

        internal string ActivityName()
        {
            return Activity ?? "Unknown";
        }

        /// <summary>
        /// Returns a new GUID on each call, so two calls on the same item give different values.
        /// </summary>
        internal string CopyId()
        {
            return Guid.NewGuid().ToString();
        }

        internal int? CopyNo()
        {
            return 0;
        }

        /// <summary>
        /// Only the first action of the workflow decides the type. An empty or null action list, or
        /// a first action without specific data, gives Unknown.
        /// </summary>
        internal string PolicyType()
        {
            var actions = Workflow?.Actions ?? new List<Action>();
            foreach (var item in actions)
            {
                return item.ActionSpecificData?.PolicyType() ?? "Unknown";
            }
            return "Unknown";
        }

        /// <summary>
        /// Starts from the workflow name, or an empty string when there is none, and appends the
        /// action name and the activity, each after a colon, when they are non-null. Workflow W
        /// with action A and no activity gives W:A; no workflow with activity X gives :X.
        /// </summary>
        internal string ScheduleName()
        {
            string scheduleName = Workflow?.Name ?? "";
            if (Action != null)
            {
                scheduleName += ":";
                scheduleName += Action?.Name;
            }
            if (Activity != null)
            {
                scheduleName += ":";
                scheduleName += Activity;
            }
            return scheduleName;
        }

        internal string RetentionPeriod()
        {
            return Action?.RetentionPeriod();
        }

        internal string ScheduleType()
        {
            return Workflow?.ScheduleType();
        }

        internal string Description()
        {
            return Workflow?.Description;
        }

        internal PolicyInfo PolicyInfo()
        {
            return this.PolicyItem?.PolicyInfo;
        }

        internal string CanonicalLevel()
        {
            return Workflow?.CanonicalLevel();
        }

        internal bool? ScheduleEnabled()
        {
            return Action?.Enabled;
        }

        internal string PolicyId()
        {
            return this.PolicyItem?.PolicyId();
        }

        internal int? RetentionUnit()
        {
            return Action?.RetentionUnit();
        }

        internal string Residence()
        {
            return Action?.Residence();
        }
    }

    public class DataSize
    {
        [JsonProperty("unit")]
        public string Unit { get; set; }

        [JsonProperty("value")]
        public double? Value { get; set; }
    }

    internal class GetVolumes
    {
        [JsonProperty("count")]
        public long Count { get; set; }
        [JsonProperty("volumes")]
        public List<Volume> Volumes { get; set; }
        /// <summary>
        /// Returns false for a null list as well as an empty one, because a null count compared
        /// with zero is false.
        /// </summary>
        public bool IsNotEmpty()
        {
            return Volumes?.Count > 0;
        }
    }

    public class Volume
    {
        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("pool")]
        public string Pool { get; set; }

        [JsonProperty("family")]
        public string Family { get; set; }

        [JsonProperty("type")]
        public string Type { get; set; }

        [JsonProperty("location")]
        public string Location { get; set; }

        [JsonProperty("mounts")]
        public int Mounts { get; set; }

        [JsonProperty("written")]
        public DataSize Written { get; set; }

        [JsonProperty("originalLabelTime")]
        public string OriginalLabelTime { get; set; }

        [JsonProperty("accessTime")]
        public string AccessTime { get; set; }
    }

    internal class GetProtectionGroups
    {
        [JsonProperty("count")]
        public long Count { get; set; }
        [JsonProperty("protectionGroups")]
        public List<ProtectionGroup> ProtectionGroups { get; set; }
        public bool IsNotEmpty()
        {
            return ProtectionGroups?.Count > 0;
        }
    }

    public class ProtectionGroup
    {
        [JsonProperty("resourceId")]
        public ResourceId ResourceId { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("comment")]
        public string Comment { get; set; }

        /// <summary>
        /// Gives an empty string instead of null when the resource id is missing.
        /// </summary>
        internal string SuffixId()
        {
            return ResourceId?.SuffixId() ?? "";
        }
    }

    public class GetClients
    {
        [JsonProperty("count")]
        public long Count { get; set; }
        [JsonProperty("clients")]
        public List<ClientResponse> Clients { get; set; }
        public bool IsNotEmpty()
        {
            return Clients?.Count > 0;
        }
    }

    public class ClientResponse
    {
        [JsonProperty("aliases")]
        public List<string> Aliases { get; set; }

        [JsonProperty("clientState")]
        public string ClientState { get; set; }

        [JsonProperty("hostName")]
        public string HostName { get; set; }

        [JsonProperty("protectionGroups")]
        public List<string> ProtectionGroups { get; set; }

        [JsonProperty("resourceId")]
        public ResourceId ResourceId { get; set; }

        [JsonProperty("saveSets")]
        public List<string> SaveSets { get; set; }
        /// <summary>
        /// Id and SuffixId read ResourceId without a null check, so it must be set.
        /// </summary>
        public string Id()
        {
            return ResourceId.Id;
        }

        /// <summary>
        /// Picks the longest alias; among aliases of equal length, the first in the list wins
        /// because the ordering is stable. A null or empty alias list gives Unknown.
        /// </summary>
        internal string Name()
        {
            return Aliases?.OrderByDescending(y => y.Length).FirstOrDefault() ?? "Unknown";
        }

        internal string SuffixId()
        {
            return ResourceId.SuffixId();
        }

        /// <summary>
        /// Joins all save sets with a comma and a space. With no save sets it falls back to the
        /// host name, and then to Unknown.
        /// </summary>
        internal string TargetsName()
        {
            if (SaveSets != null && SaveSets?.Count > 0)
            {
                var sb = new StringBuilder();
                foreach (var item in SaveSets)
                {
                    if (sb.Length > 0)
                    {
                        sb.Append(", ");
                    }
                    sb.Append(item);
                }
                return sb.ToString();
            }
            else
            {
                return HostName ?? "Unknown";
            }
        }
    }

    internal class GetDevices
    {

        [JsonProperty("count")]
        public long Count { get; set; }
        [JsonProperty("devices")]
        public List<Device> Devices { get; set; }
        public bool IsNotEmpty()
        {
            return Devices?.Count > 0;
        }
    }

    public class Device
    {
        [JsonProperty("resourceId")]
        public ResourceId ResourceId { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("longVolumeId")]
        public string LongVolumeId { get; set; }

        [JsonProperty("volumeId")]
        public string VolumeId { get; set; }

        [JsonProperty("volumePool")]
        public string VolumePool { get; set; }

        [JsonProperty("status")]
        public string Status { get; set; }

        [JsonProperty("deviceAccessInfo")]
        public string DeviceAccessInfo { get; set; }

        [JsonProperty("mediaFamily")]
        public string MediaFamily { get; set; }

        [JsonProperty("mediaType")]
        public string MediaType { get; set; }
    }

    /// <summary>
    /// Holds every fetched policy and client so that clients can be matched to a policy.
    /// </summary>
    internal class PolicyApiContext
    {
        public List<ProtectionPolicy> ProtectionPolicies { get; set; }
        public List<ClientResponse> Clients { get; set; }

        /// <summary>
        /// Picks the clients of a policy in two passes. The first pass keeps each client that lists
        /// a protection group named in any workflow of the policy; a client in group G matches when
        /// any workflow lists G. Only if that finds nothing does the second pass match clients
        /// whose SuffixId equals the policy's SuffixId. Both passes drop later clients with a
        /// repeated Id, and Clients must be non-null.
        /// </summary>
        internal List<ClientResponse> GetClientFromProtectionPolicy(ProtectionPolicy protectionPolicy)
        {
            var resultClients = Clients.FindAll(t =>
            {
                return t?.ProtectionGroups?.Any(p =>
                {
                    return protectionPolicy?.Workflows?.Any(w =>
                    {
                        return (w?.ProtectionGroups?.Contains(p) == true);
                    }) == true;
                }) == true;
            });

            if (resultClients?.Count > 0)
            {
                return resultClients.DistinctBy(x => x.Id()).ToList();
            }
            else
            {
                // The fallback reads the suffix from the policy itself, so the policy must be
                // non-null here, and each client's ResourceId must be set for SuffixId.
                var suffixId = protectionPolicy.SuffixId();

                return Clients.FindAll(t =>
                {
                    // CompareTo returning 0 means an exact match; a client whose SuffixId is null
                    // yields null here and is skipped.
                    return t.SuffixId()?.CompareTo(suffixId) == 0;
                }).DistinctBy(x => x.Id()).ToList();
            }
        }
    }

    class ClientItem
    {

    }

    class PolicyContext
    {
        public List<ClientItem> ClientItems { get; set; }
        public List<Client> Clients { get; set; }
        public List<PolicySchedule> PolicySchedules { get; set; }
        public List<PolicyInfo> PolicyInfos { get; set; }
        public List<PolicyItem> PolicyItems { get; set; }
        public List<PolicyTarget> PolicyTargets { get; set; }
        public List<PolicyClient> PolicyClients { get; set; }
        public List<PolicyScheduleItem> PolicyScheduleItems { get; set; }
        public List<PolicyCopy> PolicyCopies { get; set; }
        /// <summary>
        /// This dictionary is created empty with the object, unlike the list properties, which stay
        /// null until assigned.
        /// </summary>
        public Dictionary<string, Client> IdByClient = new Dictionary<string, Client>();
    }
}
