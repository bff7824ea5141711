/*
 * Pairs a From–To span of error codes with an ErrorSet and stores the values without checking
 * their order.
 */
using Selrifen.ManagedAPI;

namespace OEM
{
	public class ErrorCodeRange
	{
		public ErrorCodeRange(int from, int to, ErrorSet errorSet)
		{
			From = from;
			To = to;
			ErrorSet = errorSet;
		}

		public int From { get; set; }
		public int To { get; set; }
		public ErrorSet ErrorSet { get; set; }
	}
}
