namespace Selrifen.ManagedAPI;

using System;

/// Thrown when ReadPlayback finds no more recorded rows for the tag being played back.
public class NoMoreRecordsToPlaybackException : Exception
{
    public NoMoreRecordsToPlaybackException(string message)
        : base(message)
    {
    }
}
