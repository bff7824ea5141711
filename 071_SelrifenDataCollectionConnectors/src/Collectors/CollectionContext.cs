/*
 * Holds one collection pass for one server: its id, last pull time and connector, plus settable
 * slots for each API response that callers fill in. GetSystemName and GetSystemHealth read the GUI
 * overview first and fall back to the system info.
 */
using System;
using System.Text.Json.Serialization;
using Selrifen.DataCollection.Connectors.Abstractions.HttpClients;
using Selrifen.DataCollection.Connectors.InfiniGuard.Domain.Entities;
using Selrifen.DataCollection.Connectors.InfiniGuard.Domain.Queries.Storage;
using InfiniGuard;
using InfiniGuard.Dto;
using MediatR;
using Microsoft.Extensions.Logging;

namespace Selrifen.DataCollection.Connectors.InfiniGuard.Infra.Collectors
{
    public sealed record CollectionContext(
        int ServerId,
        DateTime LastPulledDateUtc,
        InfiniGuardPlugin Connector
    )
    {
        /// <summary>
        /// Each response slot stays null until assigned, and both helper methods use
        /// null-conditional access, so they work when any slot is unfilled.
        /// </summary>
        public GuiOverviewResponse GuiOverview { get; set; }
        public SystemInfoResponse SystemInfo { get; set; }
        public SSAExpressInfoResponse SsaExpressInfo { get; set; }
        public PoolsListResponse Pools { get; set; }
        public DatasetsListResponse Datasets { get; set; }
        public InfiniguardSystemStatsResponse SystemStats { get; set; }
        public InfiniguardConfigResponse Config { get; set; }
        public InfinisafeConfigResponse Infinisafe { get; set; }
        public DdeNodesResponse DdeNodes { get; set; }
        public LinksResponse Links { get; set; }

        /// <summary>
        /// Falls back in order: overview name, system-info name, connector server, then the
        /// argument, skipping null or whitespace names; for example an overview name of "  " with a
        /// system-info name "ig1" returns "ig1".
        /// </summary>
        public string GetSystemName(string systemName)
        {
            var overview = GuiOverview?.Result?.System;
            var sysInfo = SystemInfo?.Result;
            return
                string.IsNullOrWhiteSpace(overview?.Name)
                    ? string.IsNullOrWhiteSpace(sysInfo?.Name)
                        ? Connector?.Server ?? systemName
                        : sysInfo.Name
                    : overview.Name;
        }

        public string GetSystemHealth()
        {
            // The ?? falls back only on null, so an empty overview state hides the system-info
            // state and yields "N/A".
            var operationalState = GuiOverview?.Result?.System?.OperationalState?.State ?? SystemInfo?.Result?.OperationalState?.State;

            if (string.IsNullOrWhiteSpace(operationalState))
            {
                return "N/A";
            }

            // Trimming and upper-casing let " warning " map to "Warning"; unknown states return
            // the original untrimmed text.
            var normalized = operationalState.Trim().ToUpperInvariant();

            return normalized switch
            {
                "NORMAL" => "Peak Health",
                "WARNING" => "Warning",
                "CRITICAL" => "Critical",
                "DEGRADED" => "Degraded",
                "IMPAIRED" => "Impaired",
                "FAILED" => "Failed",
                "INITIALIZING" => "Initializing",
                "REBUILDING" => "Rebuilding",
                "RESYNCHING" => "Resynching",
                "MAINTENANCE" => "Maintenance",
                "OFFLINE" => "Offline",
                _ => operationalState
            };
        }
    }
}
