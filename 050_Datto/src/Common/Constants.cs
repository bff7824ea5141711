/*
 * Holds fixed strings and numbers shared across the code: retry settings, a token key name, level
 * names, a page size, relative API paths and the company policy identifiers. LevelLookup pairs
 * each known LevelCode with its proprietary and canonical names, and Utility.GetLevel reads it,
 * falling back to its Unknown entry.
 */
using System.Collections.Generic;
using Selrifen.ManagedAPI;
using Selrifen.ManagedAPI.Extensions;

namespace Datto.Common
{
    internal class Constants
    {
        #region Constants

        public const string BackupType = "Backup";
        public const int DefaultRetryCount = 5;
        public const int DefaultRetryWaitTimeoutSeconds = 330;
        public const string TokenKeyName = "X-Apigw-Session";
        public const string Full = "Full";
        public const string ReplicateWriteCanonical = "Replication Write";
        public const string ReplicateWriteProprietary = "Backup Replication";
        public const string ReplicateWrite = "Archive Replication";
        public const string Unknown = "Unknown";

        public const int PageSizeLimit = 100;

        #endregion

        #region API Endpoints

        public const string TestConnection = "/v1/bcdr/agent";
        public const string GetDevicesApi = "/v1/bcdr/device";

        /// <summary>
        /// {0} is a composite-format placeholder, so this path and GetSaasApplicationsApi must be
        /// filled with string.Format or similar before use.
        /// </summary>
        public const string GetClientsApi = "/v1/bcdr/device/{0}/asset/agent";

        public const string GetSaasDomainsApi = "/v1/saas/domains";
        public const string GetSaasApplicationsApi = "/v1/saas/{0}/applications";

        #endregion

        #region Missing Level Code

        /// <summary>
        /// It must keep its LevelCode.Unknown entry, because GetLevel indexes that entry directly
        /// for any code not listed here.
        /// </summary>
        public static IDictionary<LevelCode, DattoLevel> LevelLookup =
            new Dictionary<LevelCode, DattoLevel>()
            {
                { LevelCode.Unknown, new DattoLevel()
                    {code = LevelCode.Unknown, ProprietaryName = Unknown, CanonicalName = Unknown} },
                { LevelCode.Job, new DattoLevel()
                    {code = LevelCode.Job, ProprietaryName = Full, CanonicalName = Full} },
                { LevelCode.Replicate, new DattoLevel() {
                    code = LevelCode.Replicate, ProprietaryName = ReplicateWriteProprietary, CanonicalName = ReplicateWriteCanonical} },
            };

        #endregion
        #region Company and Device Policy

        public static class PolicyConstants
        {
            public const string CompanyPolicyId = "company";
            public const string CompanyPolicyName = "tenantList";
            public const string CompanyPolicyDescription = "list of tenants";
        }

        #endregion
    }
}
