namespace AlvaNix.BrGlobals
{
	/// <summary>
	/// Debug options; Undefined is zero, so an unset value means no debug behaviour.
	/// </summary>
	public enum TDebugFlags
	{
		Undefined,
		Wait             //wait for user input before proceeding
	}
}
