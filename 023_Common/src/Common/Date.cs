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
    }
}
