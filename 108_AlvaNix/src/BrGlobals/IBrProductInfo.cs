/*
 * Exposes read-only product naming and install path values to callers.
 */
namespace AlvaNix.BrGlobals
{
	public interface IBrProductInfo
	{
		string ProductName { get; }
		string ProductNickname { get; }
		string ProgramName { get; }
		string InstallPath { get; }
	}
}
