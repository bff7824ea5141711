/*
 * Lists the three ways duplicate entries can be handled.
 */
namespace AlvaNix.Common
{
	public enum DuplicatesSettings
	{
		Ignore,
		Accept,
		Error
			};
}
