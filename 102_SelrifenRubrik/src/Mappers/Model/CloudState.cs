/*
 * Names the numeric cloud states a snapshot can have and decides whether a state counts as
 * complete.
 */
namespace Selrifen.Rubrik.Mappers.Model
{
    /// <summary>
    /// Cloud states of a snapshot
    /// </summary>
    internal static class CloudState
    {
        public const int NotArchived = 0;
        public const int Archived = 2;
        public const int Downloaded = 3;
        public const int Downloading = 4;
        public const int ArchivedAndLocally = 6;

        /// <summary>
        /// True for every value except Downloading, so null and unlisted codes count as complete.
        /// </summary>
        public static bool IsSnapshotCompleted(long? cloudState) => cloudState != Downloading;
    }
}
