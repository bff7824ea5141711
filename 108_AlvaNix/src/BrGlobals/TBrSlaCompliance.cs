/*
 * Declares an empty TBrSlaCompliance class with no members.
 */
namespace AlvaNix.BrGlobals
{
	public class TBrSlaCompliance
	{
	}
}
