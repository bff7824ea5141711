/*
 * Exception for remote file failures, thrown by FileSystemSFTP.Open when Connect has not been
 * called.
 */
namespace Selrifen.ManagedAPI;

using System;

public class RemoteFileException : Exception
{
    public RemoteFileException()
    {
    }

    public RemoteFileException(System.String message)
        : base(message)
    {
    }
}
