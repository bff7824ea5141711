namespace Selrifen.ManagedAPI;

using System;

public class CollectDisasterRecoveryException : Exception
{
    public CollectDisasterRecoveryException(string message)
        : base(message)
    {
    }
}
