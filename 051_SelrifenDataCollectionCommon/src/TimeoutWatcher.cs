/*
 * Cancels a token once, after a given number of seconds: the constructor starts a one-shot timer,
 * and when it fires, the token source is cancelled and the timer disposed. Callers pass
 * CancellationToken to work that should stop at the timeout.
 */
using Microsoft.Extensions.Logging;

namespace Selrifen.DataCollection.Common;

public class TimeoutWatcher
{
    private readonly ILogger _logger;

    private readonly CancellationTokenSource cts;

    private Timer _timer;
    public CancellationToken CancellationToken => cts.Token;

    public TimeoutWatcher(ILogger logger, double timeoutInSeconds)
    {
        _logger = logger;
        cts = new CancellationTokenSource();

        _logger.LogTrace("Starting the timeout watcher.");

        // A period of InfiniteTimeSpan makes the timer fire only once.
        _timer = new Timer(CancelToken, null, ConvertToTimeSpan(timeoutInSeconds, ApplicationConstants.TimeoutInSeconds), System.Threading.Timeout.InfiniteTimeSpan);
    }

    private TimeSpan ConvertToTimeSpan(double timeoutInSeconds, double defaultTimeout)
    {
        TimeSpan convertedTimeout;
        // TimeSpan.FromSeconds would throw outside TimeSpan's range, so such values fall back to
        // the 7200-second default.
        if (timeoutInSeconds < TimeSpan.MinValue.TotalSeconds || timeoutInSeconds > TimeSpan.MaxValue.TotalSeconds)
        {
            convertedTimeout = TimeSpan.FromSeconds(defaultTimeout);
        }
        else
        {
            convertedTimeout = TimeSpan.FromSeconds(timeoutInSeconds);
        }

        return convertedTimeout;
    }

    private void CancelToken(object? state)
    {
        // This check keeps a repeated callback from cancelling or disposing a second time.
        if (!cts.Token.IsCancellationRequested)
        {
            _logger.LogTrace("Timeout reached. Cancelling operation.");

            cts.Cancel();

            _timer.Dispose();
            _logger.LogTrace("Timeout watcher stopped.");
        }
    }
}
