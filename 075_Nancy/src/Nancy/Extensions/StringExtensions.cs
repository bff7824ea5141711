namespace Nancy.Extensions
{
    /// <summary>
    /// String helpers of the Nancy package (not served for net48); only what the tree calls.
    /// </summary>
    public static class StringExtensions
    {
        /// <summary>
        /// Converts a PascalCase value to camelCase by lowering its first character ("Storage" gives "storage").
        /// </summary>
        public static string ToCamelCase(this string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return value;
            }

            return char.ToLowerInvariant(value[0]) + value.Substring(1);
        }
    }
}
