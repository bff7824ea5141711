namespace Selrifen.ManagedAPI;

using System;

/// <summary>
/// Thrown when a media inventory (occupancy) collection fails.
/// </summary>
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
