namespace Selrifen.ManagedAPI;

using System;

/// <summary>
/// Thrown when a backup-log or in-progress collection fails.
/// </summary>
public class CollectBackupException : Exception
{
    public CollectBackupException(string message)
        : base(message)
    {
    }

    public CollectBackupException(string message, Exception innerException)
        : base(message, innerException)
    {
    }
}
