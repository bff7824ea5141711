namespace Selrifen.ManagedAPI
{
    /// <summary>
    /// Values a snappable's snapshot details carry (used by the Rubrik plugin through a static using).
    /// </summary>
    public static class SnappableDetail
    {
        public static class SnapshotInfoForStatsSummary
        {
            /// <summary>
            /// The archival states ("cloudState") of a snapshot that is stored: the same four values
            /// Rubrik's backup job mapper takes as a finished full or incremental snapshot (0, 2, 3, 6).
            /// </summary>
            public static class CloudState
            {
                public const long Local = 0;
                public const long Archived = 2;
                public const long ArchivalPending = 3;
                public const long SoftDeletedOrArchived = 6;
            }
        }
    }
}
