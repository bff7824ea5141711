namespace RenveVel.Common
{
    public static class StringExtensions
    {
        // Funtion returning default value if value is null or empty string
        public static string NullOrEmpty(this string value, string defaultValue)
        {
            // Both null and "" fall back to defaultValue; whitespace counts as a real value.
            if (!string.IsNullOrEmpty(value))
                return value;

            return defaultValue;
        }
    }
}
