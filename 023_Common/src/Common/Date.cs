namespace Common
{
    using System;

    /// <summary>
    /// A calendar day: a DateTime without its time of day.
    /// </summary>
    public struct Date
    {
        private readonly DateTime _value;

        public Date(DateTime dt)
        {
            _value = dt.Date;
        }

        /// <summary>
        /// Today in UTC.
        /// </summary>
        public static Date UtcNow
        {
            get { return new Date(DateTime.UtcNow); }
        }

        public DateTime ToDateTime()
        {
            return _value;
        }

        /// <summary>
        /// The day as a DateTime at midnight.
        /// </summary>
        public static implicit operator DateTime(Date date)
        {
            return date._value;
        }
    }
}
