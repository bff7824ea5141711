namespace Selrifen.ManagedAPI;

using System;

/// <summary>
/// Thrown by ITestConnection.TestConnection when the product cannot be reached or logged in to.
/// </summary>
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
