namespace Common.Enums
{
	public class ESAFConstants
	{
		public const uint ESAFErrorsErrorMask = 0x00ffffff;     // ESAF error mask
		public const uint ESAFErrorsWarningMask = 0xff000000;   // ESAF warning mask
	}
}
