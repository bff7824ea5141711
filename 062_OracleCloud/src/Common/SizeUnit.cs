/*
 * Size units in rising magnitude, from Byte as 0 to EB as 6.
 */
namespace OracleCloud.Common
{
	public enum SizeUnit : int
	{
		Byte = 0,

		KB = 1,

		MB = 2,

		GB = 3,

		TB = 4,

		PB = 5,

		EB = 6
	}
}
