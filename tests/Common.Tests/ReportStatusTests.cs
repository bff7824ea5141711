using System.Data.SQLite;
using Xunit;

namespace Common.Tests
{
    public class ReportStatusTests
    {
        [Fact]
        public void StatusWrittenIsReadBackAndUnknownStatusReadsAsInProgress()
        {
            using (var db = new SQLiteConnection("Data Source=:memory:"))
            {
                db.Open();
                ReportStatus.Create(db);
                var status = new ReportStatus(db);
                status.LoadCacheStatus = ReportStatus.LoadStatuses.IsComplete;
                status.NumRecords = 7;
                status.Criteria = "c";

                var reread = new ReportStatus(db);
                Assert.Equal(ReportStatus.LoadStatuses.IsComplete, reread.LoadCacheStatus);
                Assert.Equal(7, reread.NumRecords);
                Assert.Equal("c", reread.Criteria);

                using (var cmd = new SQLiteCommand("UPDATE reportStatus SET status = 9", db)) cmd.ExecuteNonQuery();
                reread.UpdateLocalValues("status");
                Assert.Equal(ReportStatus.LoadStatuses.InProgress, reread.LoadCacheStatus);
            }
        }
    }
}
