/*
 * Three internal snapshot target type strings: local, remote and archival.
 */
namespace Cohesity
{
    internal static class SnapshotTargetType
    {
        public const string Local = "kLocal";
        public const string Remote = "kRemote";
        public const string Archival = "kArchival";
    }
}
