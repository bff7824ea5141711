/*
 * Holds display text for group-by choices and qualifier codes, and converts id-based query
 * criteria codes to their name-based counterparts. GetQualifierDisplayText turns a
 * TBrQueryCriteriaCode into a caption. GetNameCode picks which code to use when a criterion is
 * expressed by names rather than ids. Both methods are stateless switches and keep no shared data.
 * Both fall back to a neutral value, empty text or None, for codes they do not list, so callers
 * need to test for that fallback.
 */
namespace AlvaNix.BrGlobals
{
    public class TBrQueryCriteriaCodes
    {
        // Used to support negation of a query criteria item
        public const string strNegatedQC = "##_N_O_T___I_N_##";

        /// <summary>
        /// Group-by captions. strGroupByDevice and strMediaDevice hold identical text, so a value
        /// compared against either constant matches both.
        /// </summary>
        public const string strGroupByClient = "Client";
        public const string strGroupByDevice = "Media Device";
        public const string strGroupByErrorType = "Error Type";
        public const string strGroupByGroup = "Job Group";
        public const string strGroupByLevel = "Backup Level";
        public const string strMediaDevice = "Media Device";
        public const string strGroupByLibrary = "Media Library";
        public const string strGroupByMediaErrorType = "Media Error Type";
        public const string strGroupByMediaPool = "Media Pool";
        public const string strGroupByMediaServer = "Media Server";
        public const string strGroupByMediaVolumeStatus = "Media Volume Status";
        public const string strGroupByMediaVolumeType = "Media Volume Type";
        public const string strGroupByMediaVolume = "Media Volume";
        public const string strGroupByNone = "None";
        public const string strGroupByOwner = "Owner";
        public const string strGroupByProduct = "Product";
        public const string strGroupBySLA = "SLA";
        public const string strGroupByServer = "Backup Server";
        public const string strGroupByZone = "Zone";

        /// <summary>
        /// Returns the caption for a qualifier, or an empty string for any code not listed.
        /// Captions are not unique: TsmPolicyClientSchedules and NbuPolicySchedules both give
        /// "Schedules", and TsmPolicyNodes and NbuPolicyClients both give "Clients". A caption
        /// therefore cannot be mapped back to one code.
        /// </summary>
        public static string GetQualifierDisplayText(TBrQueryCriteriaCode qualifier)
        {
            switch (qualifier)
            {
                case TBrQueryCriteriaCode.BackupLevels: return "Backup Levels";
                case TBrQueryCriteriaCode.Clients: return "Backup Clients";
                case TBrQueryCriteriaCode.MediaDriveGroups: return "Drive Groups";
                case TBrQueryCriteriaCode.JobGroups: return "Job Groups";
                case TBrQueryCriteriaCode.Levels: return "Levels";
                case TBrQueryCriteriaCode.Libraries: return "Media Libraries";
                case TBrQueryCriteriaCode.MediaGroup: return "Media Groups";
                case TBrQueryCriteriaCode.MediaPools: return "Media Pools";
                case TBrQueryCriteriaCode.Owners: return "Owners";
                case TBrQueryCriteriaCode.MediaServers: return "Media Servers";
                case TBrQueryCriteriaCode.MediaVolumeStatus: return "Volume Statuses";
                case TBrQueryCriteriaCode.PriceLists: return "Price Lists";
                case TBrQueryCriteriaCode.Products: return "Backup Products";
                case TBrQueryCriteriaCode.OrphanDisplayMode: return "OrphanDisplayMode";
                case TBrQueryCriteriaCode.Servers: return "Backup Servers";
                case TBrQueryCriteriaCode.SLAProfiles: return "SLA Profiles";
                case TBrQueryCriteriaCode.Zones: return "Zones";
                //groups
                case TBrQueryCriteriaCode.TsmPolicyDomains: return "Policy Domains";
                case TBrQueryCriteriaCode.TsmPolicyClientSchedules: return "Schedules";
                case TBrQueryCriteriaCode.TsmPolicyAdminSchedules: return "Admin Schedules";
                case TBrQueryCriteriaCode.TsmPolicyNodes: return "Clients";
                case TBrQueryCriteriaCode.TsmPolicyMgmtClasses: return "Mgmt. Classes";
                case TBrQueryCriteriaCode.TsmPolicyOptionSets: return "Option Sets";
                // NbuPolicies and NbuPolicyNames share this caption, and GetNameCode maps the
                // first to the second.
                case TBrQueryCriteriaCode.NbuPolicies: return "Policy Names";
                case TBrQueryCriteriaCode.NbuPolicyNames: return "Policy Names";
                case TBrQueryCriteriaCode.NbuPolicyTypes: return "Policy Types";
                case TBrQueryCriteriaCode.NbuPolicySchedules: return "Schedules";
                case TBrQueryCriteriaCode.NbuPolicyClients: return "Clients";
                case TBrQueryCriteriaCode.NbuPolicyStorageUnits: return "Storage Units";
                case TBrQueryCriteriaCode.NbuPolicyStorageGroups: return "Storage Groups";
                case TBrQueryCriteriaCode.NbuPolicySLPs: return "Storage Lifecycle Policies";
            }
            // Reached for every code without a case, for example GroupBy or ClientNames, because
            // the switch has no default.
            return string.Empty;
        }

        /// <summary>
        /// Maps a code that filters by ids to the code that filters by names. Several id codes
        /// share one target: Clients, NbuPolicyClients and TsmPolicyNodes all return ClientNames.
        /// MediaDriveGroups returns itself, as do the name-only codes listed further down. The
        /// result is not stable under repetition: Clients gives ClientNames, which then gives None,
        /// while NbuPolicies gives NbuPolicyNames, which gives NbuPolicyNames again.
        /// </summary>
        public static TBrQueryCriteriaCode GetNameCode(TBrQueryCriteriaCode idcode)
        {
            switch (idcode)
            {
                // handle id to name
                case TBrQueryCriteriaCode.BackupLevels: return TBrQueryCriteriaCode.BackupLevelNames;
                case TBrQueryCriteriaCode.Clients: return TBrQueryCriteriaCode.ClientNames;
                case TBrQueryCriteriaCode.Products: return TBrQueryCriteriaCode.ProductNames;
                case TBrQueryCriteriaCode.OrphanDisplayMode: return TBrQueryCriteriaCode.OrphanDisplayModeNames;
                case TBrQueryCriteriaCode.JobGroups: return TBrQueryCriteriaCode.JobGroupNames;
                case TBrQueryCriteriaCode.Levels: return TBrQueryCriteriaCode.LevelNames;
                case TBrQueryCriteriaCode.Libraries: return TBrQueryCriteriaCode.LibraryNames;
                case TBrQueryCriteriaCode.MediaDriveGroups: return TBrQueryCriteriaCode.MediaDriveGroups;
                case TBrQueryCriteriaCode.MediaServers: return TBrQueryCriteriaCode.MediaServerNames;
                case TBrQueryCriteriaCode.Owners: return TBrQueryCriteriaCode.OwnerNames;
                case TBrQueryCriteriaCode.PriceLists: return TBrQueryCriteriaCode.PriceListNames;
                case TBrQueryCriteriaCode.Servers: return TBrQueryCriteriaCode.ServerNames;
                case TBrQueryCriteriaCode.SLAProfiles: return TBrQueryCriteriaCode.SLAProfileNames;
                case TBrQueryCriteriaCode.Zones: return TBrQueryCriteriaCode.ZoneNames;
                // Both policy-client variants reuse the general ClientNames code rather than a
                // name code of their own.
                case TBrQueryCriteriaCode.NbuPolicyClients: return TBrQueryCriteriaCode.ClientNames;
                case TBrQueryCriteriaCode.NbuPolicies: return TBrQueryCriteriaCode.NbuPolicyNames;
                case TBrQueryCriteriaCode.TsmPolicyNodes: return TBrQueryCriteriaCode.ClientNames;
                case TBrQueryCriteriaCode.TsmPolicyDomains: return TBrQueryCriteriaCode.TsmPolicyDomainNames;

                // currently there are no ids for these names
                case TBrQueryCriteriaCode.TsmPolicyClientSchedules:
                case TBrQueryCriteriaCode.TsmPolicyAdminSchedules:
                case TBrQueryCriteriaCode.TsmPolicyMgmtClasses:
                case TBrQueryCriteriaCode.TsmPolicyOptionSets:
                case TBrQueryCriteriaCode.NbuPolicyNames:
                case TBrQueryCriteriaCode.NbuPolicyTypes:
                case TBrQueryCriteriaCode.NbuPolicySchedules:
                case TBrQueryCriteriaCode.NbuPolicyStorageUnits:
                case TBrQueryCriteriaCode.NbuPolicyStorageGroups:
                case TBrQueryCriteriaCode.NbuPolicySLPs:
                    // These codes are already name-based, so the input comes back unchanged; for
                    // example, NbuPolicySchedules gives NbuPolicySchedules.
                    return idcode;
            }
            // None signals that the code has no name form; for example, GroupBy and LevelNames
            // both end here.
            return TBrQueryCriteriaCode.None;
        }
    }
}
