namespace Networker
{
    /// <summary>
    /// The date format mminfo is queried with (server property "mminfo date format").
    /// </summary>
    public class DateTimeFormat
    {
        public enum Types
        {
            MM_DD_YY
        }

        public DateTimeFormat(Types type)
        {
            switch (type)
            {
                default:
                    Format = "MM/dd/yy HH:mm:ss";
                    break;
            }
        }

        /// <summary>The .NET format string of the type.</summary>
        public string Format { get; }
    }
}
