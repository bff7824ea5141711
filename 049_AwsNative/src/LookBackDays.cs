/*
 * Look-back periods of two to fourteen days. Days2 starts at 2 and each later member counts up by
 * one, so every member's numeric value equals its day count.
 */
using Selrifen.ManagedAPI;

namespace AwsNative;

public enum LookBackDays {

	[StringValue("2 days")]
	Days2 = 2,

	[StringValue("3 days")]
	Days3,

	[StringValue("4 days")]
	Days4,

	[StringValue("5 days")]
	Days5,

	[StringValue("6 days")]
	Days6,

	[StringValue("7 days")]
	Days7,

	[StringValue("8 days")]
	Days8,

	[StringValue("9 days")]
	Days9,

	[StringValue("10 days")]
	Days10,

	[StringValue("11 days")]
	Days11,

	[StringValue("12 days")]
	Days12,

	[StringValue("13 days")]
	Days13,

	[StringValue("14 days")]
	Days14,

	// The storage collection's (013) name for three days.
	[StringValue("3 days")]
	_3 = Days3,

}
