namespace Selrifen.ManagedAPI;

using System;

/// <summary>
/// Thrown when a policy collection fails.
/// </summary>
public class CollectPolicyException : Exception
{
    public CollectPolicyException(string message)
        : base(message)
    {
    }
}
