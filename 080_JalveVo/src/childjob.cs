/*
 * Pairs a backup job with an optional end date stored as a long.
 */
using System;
using Selrifen.ManagedAPI;

namespace JalveVo
{
    class ChildJob
    {
        public BackupJob Job { get; set; }
        public Nullable<long> EndDate { get; set; }
    }
}
