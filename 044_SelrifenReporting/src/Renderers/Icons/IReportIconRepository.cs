/*
 * Name-keyed icon dictionary, generic over the icon type, with named accessors for status icons
 * and the page logo.
 */
using System.Collections.Generic;

namespace Selrifen.Reporting.Renderers.Icons
{
    internal interface IReportIconRepository<T> : IDictionary<string, T>
    {
        T RedX { get; }
        T CustomRedX { get; }
        T GrayCheck { get; }
        T UnexpectedMissing { get; }
        T NotScheduled { get; }
        T GreenCheck { get; }
        T YellowDash { get; }
        T IpFailed { get; }
        T IpFuture { get; }
        T IpInProgress { get; }
        T IpMissedWindow { get; }
        T IpQueued { get; }
        T IpRestarted { get; }
        T IpSuccess { get; }
        T IpSevered { get; }
        T PageLogo { get; }
        T MissingMapping { get; }
        /// <summary>
        /// This get-only indexer hides the read-write indexer inherited from IDictionary.
        /// </summary>
        T this[string iconName] { get; }
    }
}
