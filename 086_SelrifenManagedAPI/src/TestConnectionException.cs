namespace Selrifen.ManagedAPI;

using System;

public class TestConnectionException : Exception
{
    public TestConnectionException(string message)
        : base(message)
    {
    }

    public TestConnectionException(string message, Exception innerException)
        : base(message, innerException)
    {
    }
}
