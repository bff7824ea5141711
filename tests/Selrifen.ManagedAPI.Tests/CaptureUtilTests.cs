using System;
using System.Data;
using System.IO;
using Selrifen.Capture;
using Selrifen.ManagedAPI;
using Xunit;

namespace Selrifen.ManagedAPI.Tests
{
    // CaptureUtil keeps its mode and directory in static fields, so its tests run one at a time.
    [Collection("CaptureUtil")]
    public class CaptureUtilTests : IDisposable
    {
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "capture-" + Guid.NewGuid().ToString("N"));

        public CaptureUtilTests()
        {
            CaptureUtil.SetPluginVersion("Tests", "26E34708");
            CaptureUtil.SetCaptureDirectory(_dir);
        }

        public void Dispose()
        {
            CaptureUtil.SetCaptureFlag(string.Empty);
            Directory.Delete(_dir, true);
        }

        private void Record(string name, params (string tag, string data)[] answers)
        {
            CaptureUtil.SetCaptureFlag("capture");
            using (var capture = CaptureUtil.Get(name))
            {
                foreach (var (tag, data) in answers)
                {
                    Assert.True(capture.Capturing(tag));
                    capture.WriteCapture(tag, data);
                }
            }
        }

        [Fact]
        public void RecordedAnswersPlayBackInOrderThenRunOut()
        {
            Record("session", ("jobs", "page 1"), ("jobs", "page 2"));
            Assert.True(File.Exists(Path.Combine(_dir, "session.db")));

            CaptureUtil.SetCaptureFlag("playback");
            using (var playback = CaptureUtil.Get("session"))
            {
                Assert.True(playback.PlayingBack("jobs"));
                Assert.Equal("page 1", playback.ReadPlayback("jobs"));
                Assert.Equal("page 2", playback.ReadPlayback("jobs"));
                Assert.Throws<NoMoreRecordsToPlaybackException>(() => playback.ReadPlayback("jobs"));
            }
        }

        [Fact]
        public void PlaybackOfTagsCalledInAnotherOrderFails()
        {
            Record("order", ("clients", "[]"), ("jobs", "[]"));

            CaptureUtil.SetCaptureFlag("playback");
            using (var playback = CaptureUtil.Get("order"))
            {
                var error = Assert.Throws<ApplicationException>(() => playback.ReadPlayback("jobs"));
                Assert.Contains("out of sequence", error.Message);
            }
        }

        [Fact]
        public void DbCaptureIsOpenedAgainAfterItWasDisposed()
        {
            var table = new DataTable();
            table.Columns.Add("name", typeof(string));
            table.Rows.Add("srv01");
            using (var reader = table.CreateDataReader())
            using (var capture = DbCaptureUtil.Get(_dir, "dbcapture", Capture.Capture.Capture))
            {
                reader.Read();
                capture.SaveCaptureToDb("clients", reader);
            }

            using (var playback = DbCaptureUtil.Get(_dir, "dbcapture", Capture.Capture.Playback))
            using (var rows = playback.GetCaptureFromDb("clients"))
            {
                Assert.True(rows.Read());
                Assert.Equal("srv01", rows.GetString(0));
            }
        }

        [Fact]
        public void PlaybackNeedsAnExistingCaptureFile()
        {
            CaptureUtil.SetCaptureFlag("playback");
            Assert.Throws<FileNotFoundException>(() => CaptureUtil.Get("never-recorded"));
        }
    }
}
