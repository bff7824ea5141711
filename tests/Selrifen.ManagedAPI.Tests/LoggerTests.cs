using System.Collections.Concurrent;
using Xunit;

namespace Selrifen.ManagedAPI.Tests
{
    public class LoggerTests
    {
        [Fact]
        public void WithoutTheNativeLoggerLinesGoToTheFallbackWriter()
        {
            var lines = new ConcurrentQueue<(int level, string msg)>();
            Logger.SetFallbackWriter((level, msg) => lines.Enqueue((level, msg)));
            try
            {
                Logger.LogDomError("job {0} failed", 7);
                Assert.Contains((Logger.Error | Logger.DOM, "job 7 failed"), lines);
                // The helper programs get the level on their command line; every level is on here.
                Assert.True(Logger.isEnabled(Logger.Debug));
            }
            finally
            {
                Logger.ClearFallbackWriters();
            }
        }
    }
}
