using System;

namespace AlvaNix.Common
{
	/// <summary>
	/// A calendar day: a DateTime cut to its midnight, keeping its kind.
	/// </summary>
	public struct Date
	{
		private readonly DateTime mv_date;

		public Date(DateTime dateTime)
		{
			mv_date = dateTime.Date;
		}

		public Date(int year, int month, int day, DateTimeKind kind)
		{
			mv_date = new DateTime(year, month, day, 0, 0, 0, kind);
		}

		/// <summary>
		/// Today in UTC.
		/// </summary>
		public static Date UtcNow { get { return new Date(DateTime.UtcNow); } }

		public DateTime ToDateTime() { return mv_date; }

		/// <summary>
		/// The start of the report day when days start at nDayStartsAt o'clock.
		/// </summary>
		public DateTime FindDayBoundaryStart(int nDayStartsAt) { return mv_date.AddHours(nDayStartsAt); }

		/// <summary>
		/// The end of that report day: the start of the next one.
		/// </summary>
		public DateTime FindDayBoundaryEnd(int nDayStartsAt) { return mv_date.AddDays(1).AddHours(nDayStartsAt); }

		public static explicit operator Date(DateTime dateTime) { return new Date(dateTime); }

		public static explicit operator DateTime(Date date) { return date.mv_date; }

		public override string ToString() { return mv_date.ToShortDateString(); }
	}
}
