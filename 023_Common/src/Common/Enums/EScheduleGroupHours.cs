using System;

namespace Common.Enums
{
	/// <summary>
	/// Hours of the day a schedule runs (column "hourly"): bit i is hour i. None (no hour) is the
	/// only zero name and each hour follows in order, as the UI reads the names by position.
	/// </summary>
	[Flags]
	public enum EScheduleGroupHours
	{
		None = 0,
		Zero = 1 << 0,
		One = 1 << 1,
		Two = 1 << 2,
		Three = 1 << 3,
		Four = 1 << 4,
		Five = 1 << 5,
		Six = 1 << 6,
		Seven = 1 << 7,
		Eight = 1 << 8,
		Nine = 1 << 9,
		Ten = 1 << 10,
		Eleven = 1 << 11,
		Twelve = 1 << 12,
		Thirteen = 1 << 13,
		Fourteen = 1 << 14,
		Fifteen = 1 << 15,
		Sixteen = 1 << 16,
		Seventeen = 1 << 17,
		Eighteen = 1 << 18,
		Nineteen = 1 << 19,
		Twenty = 1 << 20,
		TwentyOne = 1 << 21,
		TwentyTwo = 1 << 22,
		TwentyThree = 1 << 23,
	}
}
