using System;
using System.Collections.Generic;
using System.Data.Linq.Mapping;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Reflection;
using Xunit;

namespace Selrifen.ManagedAPI.Tests
{
    public class RepositoryTests : IDisposable
    {
        private readonly string _file = Path.Combine(Path.GetTempPath(), "beupdate-" + Guid.NewGuid().ToString("N") + ".db");

        public RepositoryTests()
        {
            // The snapshot's tables come with the file (the engine made it); here they are made from
            // the entity mappings.
            using (var connection = new SQLiteConnection("Data Source=" + _file))
            {
                connection.Open();
                foreach (var type in new[] { typeof(BackupJob), typeof(BackupEvent), typeof(BackupJobExtension), typeof(MediaOperation), typeof(PartialTarget), typeof(Level), typeof(MisC) })
                {
                    var table = type.GetCustomAttribute<TableAttribute>().Name;
                    var columns = type.GetProperties().Select(p => p.GetCustomAttribute<ColumnAttribute>()).Where(c => c != null)
                        .Select(c => "\"" + c.Name + "\" " + c.DbType);
                    using (var command = connection.CreateCommand())
                    {
                        command.CommandText = "CREATE TABLE " + table + " (" + string.Join(", ", columns) + ")";
                        command.ExecuteNonQuery();
                    }
                }
            }
        }

        public void Dispose()
        {
            SQLiteConnection.ClearAllPools();
            File.Delete(_file);
        }

        private List<object[]> Read(string sql)
        {
            var rows = new List<object[]>();
            using (var connection = new SQLiteConnection("Data Source=" + _file))
            {
                connection.Open();
                using (var command = connection.CreateCommand())
                {
                    command.CommandText = sql;
                    using (var reader = command.ExecuteReader())
                        while (reader.Read())
                        {
                            var row = new object[reader.FieldCount];
                            reader.GetValues(row);
                            rows.Add(row);
                        }
                }
            }
            return rows;
        }

        private static BackupJob Job(string key, string level)
        {
            return new BackupJob
            {
                Key = key,
                ClientName = "client-" + key,
                LevelName = level,
                CanonicalLevel = "Full",
                LevelCode = 1,
                StartDate = new DateTime(2024, 1, 15, 10, 0, 0, DateTimeKind.Utc).ToSelrifenDate(),
                ByteCount = 1024,
            };
        }

        [Fact]
        public void SubmittedJobsAreWrittenToTheSnapshot()
        {
            var first = Job("j1", "Full");
            first.BackupEvent.Add(SelrifenUtils.CreateBackupEvent("disk full", 1, 1, "E1", ErrorSet.BACKUP_MEDIA_IO_ERROR));
            using (var repository = new Repository(_file))
            {
                repository.SubmitBackupJobs(new[] { first, Job("j2", "Full"), Job("j3", "Incr") });
            }

            var jobs = Read("SELECT key, clientname, errorset, errorcount FROM backupjob ORDER BY key");
            Assert.Equal(new[] { "j1", "j2", "j3" }, jobs.Select(r => (string)r[0]));
            Assert.Equal("client-j1", jobs[0][1]);
            Assert.Equal((long)ErrorSet.BACKUP_MEDIA_IO_ERROR, jobs[0][2]);
            Assert.Equal(1L, jobs[0][3]);

            Assert.Equal(new[] { "j1" }, Read("SELECT jobkey FROM backupevent").Select(r => (string)r[0]));
            Assert.Equal(new[] { "Full", "Incr" }, Read("SELECT levelname FROM level ORDER BY levelname").Select(r => (string)r[0]));
            Assert.Equal("3", Read("SELECT value FROM misc WHERE name = 'TotalJobs'").Single()[0]);
            Assert.Equal(Branded.BuildId, Read("SELECT value FROM misc WHERE name = 'BuildId'").Single()[0]);
        }

        [Fact]
        public void WorkingDirKeepsTheCaseOfTheDataSourceFolder()
        {
            var folder = Path.Combine(Path.GetTempPath(), "Capture-" + Guid.NewGuid().ToString("N"));
            using (var repository = new Repository(Path.Combine(folder, "BeUpdate.db")))
            {
                Assert.Equal(folder, repository.WorkingDir);
            }
        }

        [Fact]
        public void EventsOfOneCodePastTheCapAreDropped()
        {
            var job = Job("j1", "Full");
            for (int i = 0; i < 205; i++)
                job.BackupEvent.Add(SelrifenUtils.CreateBackupEvent("retry " + i, i, 1, "E7", ErrorSet.BACKUP_NETWORK_ERROR));
            job.BackupEvent.Add(SelrifenUtils.CreateBackupEvent("other", 300, 1, "E8", ErrorSet.BACKUP_TIMEOUT_ERROR));

            using (var repository = new Repository(_file))
            {
                repository.SubmitBackupJobs(new[] { job });
            }

            Assert.Equal(200L, Read("SELECT COUNT(*) FROM backupevent WHERE proprietaryerrorcode = 'E7'").Single()[0]);
            Assert.Equal(1L, Read("SELECT COUNT(*) FROM backupevent WHERE proprietaryerrorcode = 'E8'").Single()[0]);
            Assert.Equal(201L, Read("SELECT errorcount FROM backupjob").Single()[0]);
        }
    }
}
