/*
 * Holds the lookup data for one Rubrik cluster. The constructor turns bags of hosts, host shares,
 * fileset templates and SLA domain summaries into concurrent dictionaries keyed by id, and builds
 * one Client per host. GetSla uses the SLA dictionary to resolve the SLA for a SQL database
 * snapshot. The event item classes each pair an event summary with related ids, an event series
 * and a dictionary of parsed events, and report failure through ResultJobStatus.
 */
using Selrifen.Rubrik.Api;
using Selrifen.Rubrik.Api.Internal;
using Selrifen.Rubrik.Mappers;
using Selrifen.Rubrik.Mappers.Model;
using System.Collections.Concurrent;
using System.Linq;
using System.Collections.Generic;
using Selrifen.ManagedAPI;
using Client = Selrifen.ManagedAPI.Client;

namespace Selrifen.Rubrik.Models
{
    internal class RubrikContext
    {
        public readonly ClusterInfo ClusterInfo;
        /// <summary>
        /// The inline bag is replaced in the constructor by one built from the hosts, and the field
        /// is not readonly.
        /// </summary>
        public ConcurrentBag<Client> Clients = new();
        public readonly ConcurrentDictionary<string, ClientHostData> DicHosts;
        public readonly ConcurrentDictionary<string, HostShareDetail> DicHostShares;
        public readonly ConcurrentDictionary<string,FilesetTemplateDetail> DicTemplates;

        public readonly ConcurrentDictionary<string,SlaDomainSummary> DicSlaDomainSummaries;
        public readonly bool IgnoreSQLTransactionLogs;
        public readonly bool IgnoreSQLReplicationJobs;


        public RubrikContext(YesNoSelection ignoreSQLTransactionLogs, YesNoSelection ignoreSQLReplicationJobs, ClusterInfo clusterInfo1, ConcurrentBag<ClientHostData> hosts, ConcurrentBag<HostShareDetail> hostShares, ConcurrentBag<FilesetTemplateDetail> templates, ConcurrentBag<SlaDomainSummary> slaDomainSummaries)
        {
            // Only an explicit Yes sets the flag; any other selection leaves it false.
            IgnoreSQLTransactionLogs = ignoreSQLTransactionLogs == YesNoSelection.Yes;
            IgnoreSQLReplicationJobs = ignoreSQLReplicationJobs == YesNoSelection.Yes;

            ClusterInfo = clusterInfo1;
            // ToDictionary throws on duplicate keys, so each host id must occur once in the bag.
            // The same rule applies to the share, template and SLA ids below.
            DicHosts = new ConcurrentDictionary<string, ClientHostData>(hosts?.ToDictionary(h => h.HostData.Id));
            DicHostShares = new ConcurrentDictionary<string, HostShareDetail>(hostShares?.ToDictionary(h => h.Id));
            DicTemplates = new ConcurrentDictionary<string, FilesetTemplateDetail>(templates?.ToDictionary(t => t.Id));
            DicSlaDomainSummaries = new ConcurrentDictionary<string, SlaDomainSummary>(slaDomainSummaries?.ToDictionary(t => t.Id));

            // Builds one client per host; for example, host sql01 in organization Ops gets the
            // description "sql01 (Ops)". Vm_Uuid holds the host id, so it matches the DicHosts
            // key, and ClientVersion stays null when the host has no RbsHostData.
            Clients = new ConcurrentBag<Client>(hosts?.Select(h => new Client()
                {
                    ClientName = h.HostData.Hostname,
                    ClientDescription = $"{h.HostData.Hostname} ({h.HostData.OrganizationName})",
                    Vm_Uuid = h.HostData.Id,
                    ClientOs = h.HostData.OperatingSystem,
                    ClientVersion = h.RbsHostData?.AgentVersion,
                }    
            ));
        }

        /// <summary>
        /// The id is taken from the snapshot's SlaId first, then the database's effective SLA id,
        /// then its configured SLA id. For example, a null snapshot with effective id "A" looks up
        /// "A". Returns null and logs when there is no id or the id is not in the dictionary.
        /// </summary>
        public SlaDomainSummary GetSla(MssqlDbSummary db, MssqlDbSnapshotDetail snapshot)
        {
            var id = snapshot?.SlaId ?? db?.EffectiveSlaDomainId ?? db?.ConfiguredSlaDomainId;
            if (id != null && DicSlaDomainSummaries.ContainsKey(id))
            {
                return DicSlaDomainSummaries[id];
            }
            Logger.LogInfo("Rubrik sla ({1}) not found by id :{0}"
                , new object[]
                {
                    snapshot?.SlaName
                    , id
                });
            return null;
        }
    }

    /// <summary>
    /// Groups a SQL database with its related event items under one event type.
    /// </summary>
    class MssqlEventItem
    {
        public MssqlDbSummary MssqlDbSummary { get; internal set; }
        public List<MssqlEventRelatedItem> RelatedItems { get; internal set; }
        public Event_type2 EventType { get; internal set; }
    }
    internal class VmEventItem
    {
        public VirtualMachineSummary VirtualMachine { get; internal set; }
        public List<VmEventRelatedItem> VmRelatedItems { get; internal set; }
        public Event_type2 EventType { get; internal set; }
    }

    class MssqlEventRelatedItem
    {
        public EventSummary EventSummary { get; set; }
        public List<string> RelatedIds { get; set; }
        public EventSeriesSummaryListResponse EventSeries { get; internal set; }
        /// <summary>
        /// ObjectId and EventType return null when EventSummary is null.
        /// </summary>
        internal string ObjectId() => EventSummary?.ObjectId;
        internal string EventType() => EventSummary?.EventType;
        public ConcurrentDictionary<string, MsSqlDbEvent> Events = new();
        /// <summary>
        /// True only when ResultJobStatus counts the summary's status as failed; a missing summary
        /// passes null to that check.
        /// </summary>
        internal bool HasFailed()
        {
            if (ResultJobStatus.HasFailed(EventSummary?.EventStatus))
                return true;
            return false;
        }
    }
    /// <summary>
    /// Same shape as the SQL event item, holding fileset events instead.
    /// </summary>
    class FilesetEventRelatedItem
    {
        public EventSummary EventSummary { get; set; }
        public List<string> RelatedIds { get; set; }
        public EventSeriesSummaryListResponse EventSeries { get; internal set; }
        internal string ObjectId() => EventSummary?.ObjectId;
        internal string EventType() => EventSummary?.EventType;
        public ConcurrentDictionary<string, FilesetEvent> Events = new();
        internal bool HasFailed()
        {
            if (ResultJobStatus.HasFailed(EventSummary?.EventStatus))
                return true;
            return false;
        }
    }
    /// <summary>
    /// Same shape again for virtual machines, with its event dictionary named VmEvents.
    /// </summary>
    class VmEventRelatedItem
    {
        public EventSummary EventSummary { get; set; }
        public List<string> RelatedIds { get; set; }
        public EventSeriesSummaryListResponse EventSeries { get; internal set; }
        internal string ObjectId() => EventSummary?.ObjectId;
        internal string EventType() => EventSummary?.EventType;
        public ConcurrentDictionary<string, VmEvent> VmEvents = new();
        internal bool HasFailed()
        {
            if (ResultJobStatus.HasFailed(EventSummary?.EventStatus))
                return true;
            return false;
        }
    }
}
