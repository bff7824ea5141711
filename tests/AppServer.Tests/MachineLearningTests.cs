using System;
using System.IO;
using System.Data.SqlClient;
using System.Linq;
using System.ServiceModel;
using Xunit;

namespace AppServer.Tests
{
    [Collection("AppServer")]
    public class MachineLearningTests
    {
        private const double GiB = 1024d * 1024 * 1024;

        private readonly AppServerFixture _server;

        public MachineLearningTests(AppServerFixture server)
        {
            _server = server;
        }

        private int Count(string sql, params SqlParameter[] parameters) => Convert.ToInt32(_server.Scalar(sql, parameters));

        [Fact]
        public void ServerTrainsAndForecastsStorageUnitSize()
        {
            // 40 daily sizes of a storage unit of 2 TiB, the last one now: 1 TiB growing by 10 GiB a day.
            int serverId = new Random().Next(100000, 900000);
            string path = "/vol/forecast-" + serverId;
            _server.Execute("INSERT INTO storageunits (server_id, path, capacity) VALUES (@s, @p, @c)",
                new SqlParameter("@s", serverId), new SqlParameter("@p", path), new SqlParameter("@c", (long)(2048 * GiB)));
            DateTime now = DateTime.UtcNow;
            for (int i = 0; i < 40; i++)
                _server.Execute("INSERT INTO storageunitsizes (server_id, path, lastpulleddate, used) VALUES (@s, @p, @d, @u)",
                    new SqlParameter("@s", serverId), new SqlParameter("@p", path), new SqlParameter("@d", now.AddDays(i - 39)),
                    new SqlParameter("@u", (1024 + 10 * i) * GiB));
            int requestId = serverId;

            _server.AsAdmin(c => c.AITraining(requestId, "AIStorageForecastTraining"));
            _server.AsAdmin(c => c.AIPredictions(requestId + 1, "AIStorageForecastPrediction"));

            Assert.Equal(1, Count("SELECT COUNT(*) FROM mlstorageunitmodels WHERE server_id = @s AND model_status = 'active'", new SqlParameter("@s", serverId)));
            Assert.Equal(7, Count("SELECT COUNT(*) FROM mlresults_sizeforecast WHERE path = @p", new SqlParameter("@p", path)));
            Assert.Equal(1, Count("SELECT COUNT(*) FROM zactivitylog WHERE request_id = @r AND messagetext = 'AI Training Model -> finished'", new SqlParameter("@r", requestId)));
        }

        [Fact]
        public void UnknownServiceIsRefusedAndLogged()
        {
            int requestId = new Random().Next(100000, 900000);

            Assert.ThrowsAny<FaultException>(() => _server.AsAdmin(c => c.AITraining(requestId, "AIBackupTraining")));

            Assert.Equal(1, Count("SELECT COUNT(*) FROM zactivitylog WHERE request_id = @r AND messagetext LIKE 'AITraining Error%'", new SqlParameter("@r", requestId)));
            // The details are in the server's log, the file its logger config names (as Global Settings shows it).
            using (var log = new StreamReader(new FileStream(_server.AsAdmin(c => c.GetAppServerLogPath()), FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
                Assert.Contains("AITraining ERROR: ", log.ReadToEnd());
        }
    }
}
