using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Globalization;
using System.IO;
using System.Linq;
using DAL;

// The services work on every row of the machine learning tables, so the tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Selrifen.MachineLearning.Tests
{
    /// <summary>
    /// A backup job row of the central database's job history.
    /// </summary>
    internal sealed class Job
    {
        public int ServerId = 1;
        public int ClientId;
        public int TargetId = 1;
        public int LevelId = 1;
        public DateTime Time;
        public double Bytes;
        public int Seconds;
        public double Status = 1;
    }

    /// <summary>
    /// The rows the services read (backup jobs, storage unit sizes) written to the central database
    /// (Database/*.sql on MariaDB behind the SQL Server stand-in, reached through App.config's
    /// SelrifenDB), and what they saved read back. Each test starts from empty machine learning tables
    /// and an empty model folder.
    /// </summary>
    internal static class MlDatabase
    {
        private static readonly string[] Tables =
        {
            "backupjobs", "storageunits", "storageunitsizes", "mlmodels", "mlstorageunitmodels", "mltmpclients",
            "mlresults_backupjob", "mluserfeedback_backupjob", "mlresults_missedbackupjob", "mlresults_sizeforecast",
            "mlresults_storageanomaly"
        };

        public static void Reset()
        {
            Execute(string.Join(" ", Tables.Select(t => "DELETE FROM " + t + ";")));
            string folder = Utilities.GetModelFolderPath();
            if (Directory.Exists(folder))
                Directory.Delete(folder, true);
        }

        public static void Execute(string sql, params SqlParameter[] parameters)
        {
            using (var connection = DbHelper.GetConnection())
            {
                connection.Open();
                DbHelper.ExecuteNonQuery(connection, sql, parameters.ToList());
            }
        }

        /// <summary>
        /// One string a row: its values joined with '|', numbers and dates in the invariant culture
        /// (dates as yyyy-MM-dd HH:mm:ss).
        /// </summary>
        public static List<string> Rows(string sql, params SqlParameter[] parameters)
        {
            var rows = new List<string>();
            using (var connection = DbHelper.GetConnection())
            using (var command = new SqlCommand(sql, connection))
            {
                command.Parameters.AddRange(parameters);
                connection.Open();
                using (var reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        var values = new string[reader.FieldCount];
                        for (int i = 0; i < values.Length; i++)
                        {
                            object value = reader.GetValue(i);
                            values[i] = value is DateTime date
                                ? date.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture)
                                : Convert.ToString(value, CultureInfo.InvariantCulture);
                        }
                        rows.Add(string.Join("|", values));
                    }
                }
            }
            return rows;
        }

        public static void AddJobs(IEnumerable<Job> jobs)
        {
            foreach (var chunk in jobs.Select((job, i) => new { job, i }).GroupBy(x => x.i / 100, x => x.job))
            {
                var values = new List<string>();
                var parameters = new List<SqlParameter>();
                foreach (var job in chunk)
                {
                    int n = values.Count;
                    values.Add($"(@s{n}, @c{n}, @t{n}, @l{n}, @d{n}, @b{n}, @j{n}, @st{n})");
                    parameters.Add(new SqlParameter("@s" + n, job.ServerId));
                    parameters.Add(new SqlParameter("@c" + n, job.ClientId));
                    parameters.Add(new SqlParameter("@t" + n, job.TargetId));
                    parameters.Add(new SqlParameter("@l" + n, job.LevelId));
                    parameters.Add(new SqlParameter("@d" + n, job.Time));
                    parameters.Add(new SqlParameter("@b" + n, job.Bytes));
                    parameters.Add(new SqlParameter("@j" + n, job.Seconds));
                    parameters.Add(new SqlParameter("@st" + n, job.Status));
                }
                Execute("INSERT INTO backupjobs (server_id, client_id, target_id, level_id, joblocaldatetime, bytecount, jobdurationseconds, jobstatus) VALUES "
                    + string.Join(", ", values), parameters.ToArray());
            }
        }

        public static void AddStorageUnit(int serverId, string path, long capacity, IEnumerable<KeyValuePair<DateTime, double>> sizes)
        {
            Execute("INSERT INTO storageunits (server_id, path, capacity) VALUES (@s, @p, @c)",
                new SqlParameter("@s", serverId), new SqlParameter("@p", path), new SqlParameter("@c", capacity));
            AddSizes(serverId, path, sizes);
        }

        public static void AddSizes(int serverId, string path, IEnumerable<KeyValuePair<DateTime, double>> sizes)
        {
            var values = new List<string>();
            var parameters = new List<SqlParameter> { new SqlParameter("@s", serverId), new SqlParameter("@p", path) };
            foreach (var size in sizes)
            {
                int n = values.Count;
                values.Add($"(@s, @p, @d{n}, @u{n})");
                parameters.Add(new SqlParameter("@d" + n, size.Key));
                parameters.Add(new SqlParameter("@u" + n, size.Value));
            }
            Execute("INSERT INTO storageunitsizes (server_id, path, lastpulleddate, used) VALUES " + string.Join(", ", values), parameters.ToArray());
        }

        /// <summary>
        /// Now in UTC to the second, as the database keeps it.
        /// </summary>
        public static DateTime UtcNowToTheSecond()
        {
            DateTime now = DateTime.UtcNow;
            return new DateTime(now.Year, now.Month, now.Day, now.Hour, now.Minute, now.Second, DateTimeKind.Utc);
        }
    }
}
