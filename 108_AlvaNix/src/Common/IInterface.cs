namespace AlvaNix.Common
{
	/// <summary>
	/// The base interface of interfaced objects (reference counting through IUnknown).
	/// </summary>
	public interface IInterface : IUnknown
	{
	}
}
