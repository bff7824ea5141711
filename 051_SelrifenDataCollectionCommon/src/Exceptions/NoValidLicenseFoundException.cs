/*
 * Exception carrying caller-supplied error strings in Errors; no message is passed to the base.
 */
namespace Selrifen.DataCollection.Common.Exceptions;

public class NoValidLicenseFoundException : Exception
{
    public readonly IEnumerable<string> Errors;

    public NoValidLicenseFoundException(IEnumerable<string> errors)
    {
        Errors = errors;
    }
}
