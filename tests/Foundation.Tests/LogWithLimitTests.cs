using System.IO;
using System.Linq;
using LogWithLimit;
using Xunit;

namespace Foundation.Tests
{
    public class LogWithLimitTests
    {
        private static string WriteConfig(string dir, string logPath)
        {
            string config = Path.Combine(dir, "tool.exe.config");
            File.WriteAllText(config,
                "<configuration><system.diagnostics><sharedListeners>" +
                "<add name=\"textfileListener\" type=\"System.Diagnostics.TextWriterTraceListener\" initializeData=\"" + logPath + "\" />" +
                "</sharedListeners></system.diagnostics></configuration>");
            return config;
        }

        [Fact]
        public void LogOverItsLimitKeepsOnlyItsTail()
        {
            string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
            string log = Path.Combine(dir, "trace.log");
            byte[] content = Enumerable.Range(0, 3000).Select(i => (byte)(i % 251)).ToArray();
            File.WriteAllBytes(log, content);

            new LogFileWithLimit(WriteConfig(dir, log), 2, 25);

            // 2 KB limit, 25% kept: the last 512 bytes stay.
            Assert.Equal(content.Skip(3000 - 512).ToArray(), File.ReadAllBytes(log));
        }

        [Fact]
        public void LogUnderItsLimitIsLeftAlone()
        {
            string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
            string log = Path.Combine(dir, "trace.log");
            File.WriteAllText(log, new string('x', 1000));

            new LogFileWithLimit(WriteConfig(dir, log), 2, 25);

            Assert.Equal(1000, new FileInfo(log).Length);
        }
    }
}
