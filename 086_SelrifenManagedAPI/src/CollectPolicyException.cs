namespace Selrifen.ManagedAPI;

using System;

public class CollectPolicyException : Exception
{
    public CollectPolicyException(string message)
        : base(message)
    {
    }
}
