using System;
using System.Data.SqlClient;
using System.Linq;
using Common.Enums;
using Xunit;

namespace AppServer.Tests
{
    /// <summary>The data collection requests over the server's contract: one queued, listed, canceled.</summary>
    [Collection("AppServer")]
    public class RequestTests
    {
        private readonly AppServerFixture _server;

        public RequestTests(AppServerFixture server)
        {
            _server = server;
        }

        [Fact]
        public void QueuedRequestIsCanceledAndReadsBackFailedWithWhoCanceledIt()
        {
            int productId = new Random().Next(100000, 1000000);
            _server.Execute("INSERT INTO backupproducts (product_id, productname, displayname) VALUES (@id, @name, @name)",
                new SqlParameter("@id", productId), new SqlParameter("@name", "CancelBackup" + productId));
            _server.Execute("INSERT INTO servers (serverfqname, product_id) VALUES (@name, @id)", new SqlParameter("@name", "cancel." + productId), new SqlParameter("@id", productId));
            int serverId = Convert.ToInt32(_server.Scalar("SELECT server_id FROM servers WHERE product_id = @id", new SqlParameter("@id", productId)));
            Assert.Equal(EDBResult.Success, _server.AsAdmin(c => c.RunServerUpdate(serverId, "BackupActivity", null, null, null)));
            var queued = _server.AsAdmin(c => c.GetDatabaseOperationList("BackupActivity", EStatusCode.Pending, ESchedulingStatus.All)).Single(o => o.ServerId == serverId);
            Assert.Equal("cancel." + productId, queued.ServerFqName);

            _server.AsAdmin(c => c.CancelRequest(new[] { queued.RequestId.Value }));

            Assert.DoesNotContain(_server.AsAdmin(c => c.GetDatabaseOperationList("BackupActivity", EStatusCode.Pending, ESchedulingStatus.All)), o => o.ServerId == serverId);
            var canceled = _server.AsAdmin(c => c.GetDatabaseOperationList("BackupActivity", EStatusCode.Failed, ESchedulingStatus.All)).Single(o => o.ServerId == serverId);
            Assert.Equal(queued.RequestId, canceled.RequestId);
            Assert.Equal("Canceled by " + AppServerFixture.AdminName, canceled.ErrorMessageText);
            // Off the queue, so the server's update may be asked for again.
            Assert.Equal(EDBResult.Success, _server.AsAdmin(c => c.RunServerUpdate(serverId, "BackupActivity", null, null, null)));
        }
    }
}
