using System.Diagnostics;
using System.IO;
using Xunit;

namespace Tools.Tests
{
    // 011 nbuOdbc64Bridge over unixODBC's MariaDB driver, against the EMM stand-in (stubs/NetBackupEmm).
    // Exit codes are the code's Main results modulo 256 (Linux): Okay 0x265 = 101, MissingArgs -102 = 154.
    public class NbuOdbc64BridgeTests
    {
        private const string Emm = "Driver={MariaDB Unicode};Server=127.0.0.1;Port=3306;Database=emm_main;User=emm;Password=Emm-1";

        private static void CreateEmmDatabase()
        {
            var psi = new ProcessStartInfo("mariadb") { UseShellExecute = false, RedirectStandardInput = true };
            using (var p = Process.Start(psi))
            {
                p.StandardInput.Write(File.ReadAllText(Path.Combine(ToolRunner.RepoRoot, "stubs", "NetBackupEmm", "emm_main.sql")));
                p.StandardInput.Close();
                p.WaitForExit();
                Assert.Equal(0, p.ExitCode);
            }
        }

        [Fact]
        public void Writes_the_storage_units_read_over_odbc()
        {
            CreateEmmDatabase();
            string data = Path.Combine(ToolRunner.NewTempFolder(), "stu.txt");
            var (code, output) = ToolRunner.Run("011_nbuOdbc64Bridge", "nbuOdbc64Bridge.exe", "\"" + Emm + "\" " + data);
            Assert.True(code == (0x265 & 0xFF), output);
            Assert.Equal(new[]
            {
                "; ;0; ;0; ;-1; ;disk-stu-1; ;media1.example.com; ;/backups/pool1; ;",
                "; ;1; ;8; ;0; ;tape-stu-1; ;_STU_NO_DEV_HOST_; ;*NULL*; ;",
            }, File.ReadAllLines(data));
        }

        [Fact]
        public void Without_a_datastore_path_ends_with_missing_args()
        {
            var (code, output) = ToolRunner.Run("011_nbuOdbc64Bridge", "nbuOdbc64Bridge.exe", "\"" + Emm + "\"");
            Assert.Equal(-102 & 0xFF, code);
            Assert.Contains("Usage: NbuOdbc64Bridge.exe", output);
        }
    }
}
