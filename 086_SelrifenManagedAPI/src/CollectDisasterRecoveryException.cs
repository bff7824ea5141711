namespace Selrifen.ManagedAPI;

using System;

/// <summary>
/// Thrown when a disaster recovery data collection fails.
/// </summary>
public class CollectDisasterRecoveryException : Exception
{
    public CollectDisasterRecoveryException(string message)
        : base(message)
    {
    }
}
