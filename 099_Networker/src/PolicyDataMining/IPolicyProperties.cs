using System;

namespace Networker.PolicyDataMining
{
    /// <summary>
    /// What the policy capture and evaluation read from the plugin: the server and its credentials, the window,
    /// where captures go and how they are played back.
    /// </summary>
    public interface IPolicyProperties
    {
        string Server { get; }

        DateTime StartDate { get; }

        DateTime EndDate { get; }

        string CapturePath { get; }

        string Username { get; }

        string UserPassword { get; }

        string ServerBinPath { get; }

        LogAccessMethod LogAccessMethod { get; }

        PlaybackCaptureTypes PlaybackCaptureType { get; }
    }
}
