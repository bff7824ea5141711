/*
 * Groups one data collector's settings: identity, master, enabled and decommissioned flags,
 * concurrency limits, snapshot and log locations, and per-command concurrency entries, with no
 * FieldName tags.
 */
using System.Collections.Generic;
using Common;

namespace Entities
{
    public class DataCollectorSettings
    {
        public string CollectorName { get; set; }
        public int DataCollectorId { get; set; }
        public bool Master { get; set; }
        public bool Enabled { get; set; }
        public bool Decommissioned { get; set; }
        public int MaxConcurrentUpdates { get; set; }
        public string SnapshotLocation { get; set; }
        public string LogLocation { get; set; }
        /// <summary>
        /// Has no initializer, so it stays null until a caller assigns a list.
        /// </summary>
        public List<CommandConcurrencySetting> CommandConcurrencySetting { get; set; }
        public int MaxConcurrentProcessesPerDcs { get; set; }
    }
}
