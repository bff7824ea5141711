using System.Runtime.CompilerServices;

namespace AwsNative
{
    internal static class Utility
    {
        /// <summary>
        /// The name of the method that calls this, for capture tags.
        /// </summary>
        public static string GetCallerMemberName([CallerMemberName] string caller = null) => caller;
    }
}
