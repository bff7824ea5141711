namespace Selrifen.ManagedAPI;

using System;

/// <summary>
/// Thrown by CaptureUtil.ReadPlayback when the capture file holds no more rows to play back.
/// </summary>
public class NoMoreRecordsToPlaybackException : Exception
{
    public NoMoreRecordsToPlaybackException(string message)
        : base(message)
    {
    }
}
