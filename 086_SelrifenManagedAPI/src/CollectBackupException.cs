namespace Selrifen.ManagedAPI;

using System;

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
