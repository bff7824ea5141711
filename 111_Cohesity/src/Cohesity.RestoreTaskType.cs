/*
 * Internal restore task type strings; the kCloneView field keeps the prefix in its name, unlike
 * the other five.
 */
namespace Cohesity
{
    internal static class RestoreTaskType
    {
        public const string RecoverVMs = "kRecoverVMs";
        public const string CloneVMs = "kCloneVMs";
        public const string kCloneView = "kCloneView";
        public const string MountVolumes = "kMountVolumes";
        public const string RestoreFiles = "kRestoreFiles";
        public const string RecoverApp = "kRecoverApp";
    }
}
