// .NET Core members the package service calls that .NET Framework 4.8 lacks, each doing what the .NET member
// does. In namespace Selrifen.Package.Service.Common so that every file of the part sees them.
using System;
using System.Collections.Generic;
using System.IO;

namespace Selrifen.Package.Service.Common
{
    internal static class NetCoreApis
    {
        extension(Path)
        {
            /// <summary>Path.IsPathFullyQualified: rooted at a drive or share (Windows), or at "/" (Unix).</summary>
            public static bool IsPathFullyQualified(string path)
            {
                if (path == null) throw new ArgumentNullException(nameof(path));
                if (Path.DirectorySeparatorChar == '/') return path.StartsWith("/");
                bool IsSeparator(char c) => c == '\\' || c == '/';
                return path.Length >= 2 && IsSeparator(path[0]) && IsSeparator(path[1])
                    || path.Length >= 3 && char.IsLetter(path[0]) && path[1] == ':' && IsSeparator(path[2]);
            }
        }

        public static string[] Split(this string value, string separator) =>
            value.Split(new[] { separator }, StringSplitOptions.None);

        public static bool Contains(this string value, string text, StringComparison comparisonType) =>
            value.IndexOf(text, comparisonType) >= 0;

        public static void Deconstruct<TKey, TValue>(this KeyValuePair<TKey, TValue> pair, out TKey key, out TValue value)
        {
            key = pair.Key;
            value = pair.Value;
        }
    }
}

namespace System.Runtime.Versioning
{
    /// <summary>Marks a member as supported on one platform only (.NET 5+ attribute).</summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true, Inherited = false)]
    internal sealed class SupportedOSPlatformAttribute : Attribute
    {
        public SupportedOSPlatformAttribute(string platformName) => PlatformName = platformName;

        public string PlatformName { get; }
    }
}
