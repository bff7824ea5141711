using System;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using Entities;
using Xunit;

namespace AppServer.Tests
{
    /// <summary>Annotations on backup clients over a date range, as the server's outside caller adds, lists and deletes them.</summary>
    [Collection("AppServer")]
    public class AnnotationTests
    {
        private readonly AppServerFixture _server;

        public AnnotationTests(AppServerFixture server)
        {
            _server = server;
        }

        [Fact]
        public void TwoAnnotationsOnAClientAreListedByItsDateRangeAndOneDeleted()
        {
            string tag = Guid.NewGuid().ToString("N").Substring(0, 8);
            _server.Execute("INSERT IGNORE INTO backupproducts (product_id, productname) VALUES (9371, 'AnnotationTests')");
            int serverId = Convert.ToInt32(_server.Scalar("INSERT INTO servers (serverfqname, product_id) VALUES (@name, 9371); SELECT LAST_INSERT_ID()",
                new SqlParameter("@name", "srv-" + tag)));
            int[] clients = new[] { "one", "two" }.Select(n => Convert.ToInt32(_server.Scalar(
                "INSERT INTO clients (server_id, product_id, clientfqname) VALUES (@server, 9371, @name); SELECT LAST_INSERT_ID()",
                new SqlParameter("@server", serverId), new SqlParameter("@name", n + "-" + tag)))).ToArray();
            var march = new DateTime(2024, 3, 1);

            // Added in the background (the call answers a key at once); each on the first client, March's first days (UTC).
            foreach (int day in new[] { 1, 4 })
                _server.AsAdmin(c => c.AddAnnotation(new Annotation
                {
                    Title = "Maintenance " + day + " " + tag, Description = "Library swapped", StartDate = march.AddDays(day - 1),
                    EndDate = march.AddDays(day), TimeZoneId = 76,
                }, new[] { clients[0] }, new long[0]));
            Annotation[] listed = Listed(clients[0], march, march.AddDays(10), 2);
            Assert.Equal(new[] { "Maintenance 1 " + tag, "Maintenance 4 " + tag }, listed.Select(a => a.Title).ToArray());
            Assert.Equal(new[] { "one-" + tag, AppServerFixture.AdminName }, new[] { listed[0].ClientName, listed[0].CreatedBy });
            // Not the other client's, nor outside the range.
            Assert.Empty(Listed(clients[1], march, march.AddDays(10), 0));
            Assert.Equal("Maintenance 4 " + tag, Assert.Single(Listed(clients[0], march.AddDays(2), march.AddDays(10), 1)).Title);

            Annotation first = _server.AsAdmin(c => c.GetAnnotationById(listed[0].Id.Value));
            Assert.Equal((listed[0].Title, march, clients[0]), (first.Title, first.StartDate, first.ClientId.Value));
            _server.AsAdmin(c => c.DeleteAnnotation(listed[0].Id.Value));
            Assert.Equal("Maintenance 4 " + tag, Assert.Single(Listed(clients[0], march, march.AddDays(10), 1)).Title);
        }

        /// <summary>A client's annotations in a range (UTC), once there are at least as many as expected (added in the background) or 30 seconds have passed.</summary>
        private Annotation[] Listed(int clientId, DateTime from, DateTime to, int expected)
        {
            var watch = Stopwatch.StartNew();
            while (true)
            {
                Annotation[] listed = _server.AsAdmin(c => c.GetAnnotationsByClientIdAndDateRange(new[] { clientId }, from, to, 76)).ToArray();
                if (listed.Length >= expected || watch.Elapsed > TimeSpan.FromSeconds(30))
                    return listed;
                Thread.Sleep(200);
            }
        }
    }
}
