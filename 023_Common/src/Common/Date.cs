namespace Common
{
    using System;

    /// <summary>
    /// A calendar day: a DateTime without its time of day.
    /// </summary>
    public struct Date : IEquatable<Date>, IComparable<Date>, IComparable
    {
        private readonly DateTime _value;

        public Date(DateTime dt)
        {
            _value = dt.Date;
        }

        public Date(int year, int month, int day)
        {
            _value = new DateTime(year, month, day);
        }

        /// <summary>
        /// Today in UTC.
        /// </summary>
        public static Date UtcNow
        {
            get { return new Date(DateTime.UtcNow); }
        }

        /// <summary>
        /// Today in local time.
        /// </summary>
        public static Date Now
        {
            get { return new Date(DateTime.Now); }
        }

        public DateTime ToDateTime()
        {
            return _value;
        }

        public int Year { get { return _value.Year; } }

        public int Month { get { return _value.Month; } }

        public int Day { get { return _value.Day; } }

        public DayOfWeek DayOfWeek { get { return _value.DayOfWeek; } }

        public int DayOfYear { get { return _value.DayOfYear; } }

        public Date AddDays(int days)
        {
            return new Date(_value.AddDays(days));
        }

        public bool Equals(Date other)
        {
            return _value == other._value;
        }

        public override bool Equals(object obj)
        {
            return obj is Date other && Equals(other);
        }

        public override int GetHashCode()
        {
            return _value.GetHashCode();
        }

        public int CompareTo(Date other)
        {
            return _value.CompareTo(other._value);
        }

        int IComparable.CompareTo(object obj)
        {
            return obj == null ? 1 : CompareTo((Date)obj);
        }

        public static bool operator ==(Date a, Date b) { return a._value == b._value; }

        public static bool operator !=(Date a, Date b) { return a._value != b._value; }

        public static bool operator <(Date a, Date b) { return a._value < b._value; }

        public static bool operator >(Date a, Date b) { return a._value > b._value; }

        public static bool operator <=(Date a, Date b) { return a._value <= b._value; }

        public static bool operator >=(Date a, Date b) { return a._value >= b._value; }

        /// <summary>
        /// The day of a DateTime (its time of day dropped).
        /// </summary>
        public static explicit operator Date(DateTime dt)
        {
            return new Date(dt);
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
