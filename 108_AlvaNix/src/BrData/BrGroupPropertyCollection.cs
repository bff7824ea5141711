/*
 * Declares an empty public class that holds no members or behavior.
 */
namespace AlvaNix.BrData
{
	public class BrGroupPropertyCollection
	{
	}
}
