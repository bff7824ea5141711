using System;
using System.Collections.Generic;
using System.Linq;
using Selrifen.ManagedAPI;

namespace Veeam.VeeamFetch
{
    /// <summary>
    /// Builds PolicyInfo.PolicyClient and PolicyClient.PolicyTarget rows for the policy that owns a job, merged across every session of that job.
    /// Clients and targets are deduped by name: multiple sessions of the same VM produce a single PolicyClient row with the union of its targets.
    /// The clients and targets are written onto the PolicyInfo root (PolicyClient bag, and each PolicyClient's PolicyTarget bag) as well as
    /// to the flat outputs.
    /// </summary>
    internal sealed class PolicyAccumulator
    {
        private readonly string policyId;
        private readonly PolicyInfo policyInfo;
        private readonly string serverName;
        private readonly GalveDex.RetainFullNasUNCPaths retainFullNasUNCPaths;

        private readonly List<PolicyClient> clientOutput;
        private readonly List<PolicyTarget> targetOutput;

        /// <summary>
        /// Client names match case-insensitively, so "VM01" and "vm01" fold into one PolicyClient
        /// row, and whichever spelling arrives first becomes its ClientName.
        /// </summary>
        private readonly Dictionary<string, PolicyClient> clientsByName =
            new Dictionary<string, PolicyClient>(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// Target ids embed the policy id, client and target, so the set drops a repeat of the same
        /// client-target pair from later sessions.
        /// </summary>
        private readonly HashSet<string> knownTargetIds =
            new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        public PolicyAccumulator(PolicyInfo policyInfo,
                                 string serverName,
                                 GalveDex.RetainFullNasUNCPaths retainFullNasUNCPaths,
                                 List<PolicyClient> clientOutput,
                                 List<PolicyTarget> targetOutput)
        {
            this.policyInfo = policyInfo;
            policyId = policyInfo.PolicyID;
            this.serverName = serverName;
            this.retainFullNasUNCPaths = retainFullNasUNCPaths;

            this.clientOutput = clientOutput;
            this.targetOutput = targetOutput;
        }

        public void AddFrom(VeeamBackupData backupData)
        {
            if (!VeeamCollectionUtility.ResolveVendorClientTarget(backupData, serverName, retainFullNasUNCPaths,
                    out string client, out string target))
            {
                // A session with no resolvable name is unrecordable as a policy target.
                return;
            }

            Emit(client, target);
            EmitParentSessionVariant(backupData);
        }

        // Backup Copy jobs also get a policy target for the server itself, built from the copy-backup level of the session
        // (e.g. the "BackupServer01 (13 jobs)" client against the job targets, plus a "BackupServer01" client against its own target).
        private void EmitParentSessionVariant(VeeamBackupData backupData)
        {
            // With no server name there is no client to hang the copy-level entry on.
            if (string.IsNullOrEmpty(serverName))
            {
                return;
            }
            string fullJobLevel = backupData.ResolveFullJobLevel();
            if (!VeeamBackupData.CopyBackupLevels.Contains<string>(fullJobLevel))
            {
                return;
            }
            string parentTarget = backupData.FixTargetNameForCopyBackup(fullJobLevel, serverName);
            Emit(serverName, parentTarget);
        }

        private void Emit(string client, string target)
        {
            if (string.IsNullOrEmpty(client))
            {
                return;
            }

            // The first sighting creates the client and links it to the policy root and the flat
            // output once; later sessions reuse that same object.
            if (!clientsByName.TryGetValue(client, out PolicyClient policyClient))
            {
                policyClient = new PolicyClient
                {
                    ClientID = client,
                    ClientName = client,
                    PolicyID = policyId,
                    PolicyInfo = policyInfo
                };
                clientsByName[client] = policyClient;
                policyInfo.PolicyClient.Add(policyClient);
                clientOutput.Add(policyClient);
            }

            // A client is still recorded when its target is empty, so a machine appears even with
            // no target row.
            if (string.IsNullOrEmpty(target))
            {
                return;
            }

            // E.g. policy "P1", client "vm01", target "Repo" give "P1|vm01|Repo".
            string targetId = $"{policyId}|{client}|{target}";
            // The target is added only when the id is new, keeping the client bag and the flat
            // output free of duplicates.
            if (!knownTargetIds.Add(targetId))
            {
                return;
            }

            var policyTarget = new PolicyTarget
            {
                PolicyID = policyId,
                ClientID = client,
                TargetID = targetId,
                TargetName = target,
                PolicyClient = policyClient
            };
            policyClient.PolicyTarget.Add(policyTarget);
            targetOutput.Add(policyTarget);
        }
    }
}
