/*
 * Labels for the captures made by each collection task; the policy and storage labels end in
 * "CaptureName", and the other two do not.
 */
using System.Security.Cryptography.X509Certificates;
using Selrifen.ManagedAPI;

namespace Selrifen.Rubrik.Models
{
    class RubrikConstants
    {
        public static readonly string  CollectBackupLogCaptureName = "CollectBackupLog";
        public static readonly string  CollectInProgressJobsCaptureName = "CollectInProgressJobs";
        public static readonly string  CollectPolicyCaptureName = "CollectPolicyCaptureName";
        public static readonly string  CollectStorageCaptureName = "CollectStorageCaptureName";
    }
}
