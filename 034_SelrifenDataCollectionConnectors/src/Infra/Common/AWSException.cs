/*
 * Exception type that carries a message and, optionally, the exception that caused it.
 */
using Selrifen.DataCollection.Connectors.AWS.Domain;

namespace Selrifen.DataCollection.Connectors.AWS.Infra.Common;

public class AWSException : Exception
{
    public AWSException(string message) : base(message)
    {
    }
    public AWSException(string message, Exception innerException) : base(message, innerException)
    {
    }
}
