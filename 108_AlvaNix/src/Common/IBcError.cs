/*
 * Declares an error contract that exposes a code, name, message and detail.
 */
namespace AlvaNix.Common
{
	public interface IBcError
	{
		int				GetErrorCode(	);
		string			GetErrorDetail(	);
		string			GetErrorMessage(	);
		string			GetErrorName(	);
		string			Message			{ get; }
	}
}
