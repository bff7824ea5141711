using System;
using System.Diagnostics;
using System.IO;

namespace Selrifen.DataCollection.CLI.Tests
{
    /// <summary>
    /// A database of this test's own on the local PostgreSQL (127.0.0.1:5432, started by build-and-test.sh),
    /// loaded from a script of TestData and dropped at Dispose. It belongs to the login role the plugins use,
    /// selrifen_reader / reader-secret (made here when missing); the server's superuser is reached as the
    /// postgres system user (runuser), as the Debian package sets it up.
    /// </summary>
    public sealed class PostgresDatabase : IDisposable
    {
        public const int Port = 5432;
        public const string User = "selrifen_reader", Password = "reader-secret";

        public string Name { get; }

        public PostgresDatabase(string name, string scriptFile)
        {
            Name = name + "_" + Guid.NewGuid().ToString("N").Substring(0, 8);
            Superuser(
                $"DO $$ BEGIN IF NOT EXISTS (SELECT FROM pg_roles WHERE rolname = '{User}') THEN CREATE ROLE {User} LOGIN PASSWORD '{Password}'; END IF; END $$;",
                $"CREATE DATABASE {Name} OWNER {User};");
            Run("psql", $"-h 127.0.0.1 -p {Port} -U {User} -d {Name} -q -v ON_ERROR_STOP=1 -f \"{scriptFile}\"");
        }

        private static void Superuser(params string[] commands)
        {
            foreach (string command in commands)
                Run("runuser", $"-u postgres -- psql -p {Port} -q -v ON_ERROR_STOP=1 -c \"{command.Replace("\"", "\\\"")}\"");
        }

        private static void Run(string file, string args)
        {
            var info = new ProcessStartInfo(file, args)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                WorkingDirectory = Path.GetTempPath(),
            };
            lock (LegacyRun.EnvironmentLock)
                info.EnvironmentVariables["PGPASSWORD"] = Password;
            using (var process = Process.Start(info))
            {
                var error = process.StandardError.ReadToEndAsync();
                string output = process.StandardOutput.ReadToEnd() + error.Result;
                process.WaitForExit();
                if (process.ExitCode != 0)
                    throw new InvalidOperationException($"{file} {args} failed: {output}");
            }
        }

        public void Dispose()
        {
            Superuser($"DROP DATABASE IF EXISTS {Name};");
        }
    }
}
