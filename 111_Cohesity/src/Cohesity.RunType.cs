/*
 * Internal backup run type strings, each value prefixed with k.
 */
namespace Cohesity
{
    internal static class RunType
    {
        //Backup Types
        public const string Regular = "kRegular";
        public const string Full = "kFull";
        public const string Log = "kLog";
        public const string System = "kSystem";
    }
}
