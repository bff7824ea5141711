namespace InstallerService
{
    /// <summary>The string overloads of .NET (Core) the worker calls, which .NET Framework 4.8 lacks.</summary>
    internal static class StringPolyfills
    {
        public static bool EndsWith(this string value, char c) => value.Length > 0 && value[value.Length - 1] == c;

        public static string[] Split(this string value, string separator) => value.Split(new[] { separator }, StringSplitOptions.None);
    }
}
