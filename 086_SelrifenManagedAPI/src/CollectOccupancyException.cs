namespace Selrifen.ManagedAPI;

using System;

public class CollectOccupancyException : Exception
{
    public CollectOccupancyException(string message)
        : base(message)
    {
    }

    public CollectOccupancyException(string message, Exception innerException)
        : base(message, innerException)
    {
    }
}
