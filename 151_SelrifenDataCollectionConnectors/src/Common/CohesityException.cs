/*
 * Exception type for connector errors, carrying a message and optionally the underlying exception.
 */
namespace Selrifen.DataCollection.Connectors.Cohesity.Infra.Common;

public class CohesityException : Exception
{
    public CohesityException(string message) : base(message) { }
    public CohesityException(string message, Exception innerException) : base(message, innerException) { }
}
