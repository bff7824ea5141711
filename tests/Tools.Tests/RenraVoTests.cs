using System.Data;
using System.IO;
using System.IO.Compression;
using System.Linq;
using Xunit;

namespace Tools.Tests
{
    public class RenraVoTests
    {
        // 035 -b for a support log capture request: it zips the server's backup captures (subfolders kept) and its
        // newest beupdate trace from the host node's folders (zparams SnapshotDirectory, CustomTracePath), and the
        // running server saves the zip under AutoDebugFilePath, named after the product, server and update type, and
        // records it on the request.
        [Fact]
        public void RenraVo_uploads_the_captures_and_trace_of_a_backup_run()
        {
            string folder = ToolRunner.NewTempFolder();
            string snaps = Path.Combine(folder, "snaps"), trace = Path.Combine(folder, "trace"), debug = Path.Combine(folder, "debug");
            Directory.CreateDirectory(Path.Combine(snaps, "VAST", "toolsrv-bk01", "backup", "sub"));
            File.WriteAllText(Path.Combine(snaps, "VAST", "toolsrv-bk01", "backup", "sub", "capture.json"), "{}");
            Directory.CreateDirectory(Path.Combine(trace, "beupdate", "VAST", "toolsrv-bk01", "backup"));
            File.WriteAllText(Path.Combine(trace, "beupdate", "VAST", "toolsrv-bk01", "backup", "beupdate-20261201.db"), "db");
            Directory.CreateDirectory(debug);
            using (var server = new AppServerRunner())
            {
                AppServerRunner.Exec("INSERT INTO backupproducts (product_id, productname, displayname) VALUES (-35, 'ToolsRenraVo', 'ToolsProduct')", CommandType.Text);
                int backupServer = AppServerRunner.Insert("INSERT INTO servers (serverfqname, product_id, hostnode_id) VALUES ('toolsrv-bk01', -35, 9035)");
                int request = AppServerRunner.Insert("INSERT INTO zrequests (server_id, commandtype_id, username) " +
                    "SELECT @s, commandtype_id, 'tools' FROM zcommandtypes WHERE commandtype = 'BoSupBackupActivity'", ("@s", backupServer));
                AppServerRunner.Exec("INSERT INTO zparams (paramname, paramvalue, hostnode_id) VALUES ('SnapshotDirectory', @snaps, 9035), ('CustomTracePath', @trace, 9035); " +
                    "INSERT INTO zparams (paramname, paramvalue) VALUES ('AutoDebugFilePath', @debug)", CommandType.Text,
                    ("@snaps", snaps), ("@trace", trace), ("@debug", debug));
                try
                {
                    var (code, output) = ToolRunner.Run("035_RenraVo", "RenraVo.exe", "-b -s toolsrv-bk01 -e VAST -h 9035 -r " + request, 120000,
                        ("MONO_REGISTRY_PATH", server.RegistryRoot));
                    Assert.True(code == 0, output + "\n--- server ---\n" + server.Output);
                    string zip = (string)AppServerRunner.Exec("SELECT logcapturefilename FROM zlogcapture WHERE request_id = @r", CommandType.Text, ("@r", request));
                    Assert.StartsWith(Path.Combine(debug, "VAST", "toolsrv-bk01", "backup", "ToolsProduct_toolsrv-bk01_BackupActivity_"), zip);
                    using (var archive = ZipFile.OpenRead(zip))
                        Assert.Equal(new[] { "beupdate-20261201.db", "sub/capture.json" }, archive.Entries.Select(e => e.FullName.Replace('\\', '/')).OrderBy(n => n));
                    Assert.Equal((byte)0, AppServerRunner.Exec("SELECT statuscode FROM zrequests WHERE request_id = @r", CommandType.Text, ("@r", request)));
                }
                finally
                {
                    AppServerRunner.Exec("DELETE FROM zparams WHERE hostnode_id = 9035 OR paramname = 'AutoDebugFilePath'; DELETE FROM zlogcapture WHERE request_id = @r; " +
                        "DELETE FROM zrequests WHERE request_id = @r; DELETE FROM servers WHERE server_id = @s; DELETE FROM backupproducts WHERE product_id = -35",
                        CommandType.Text, ("@r", request), ("@s", backupServer));
                    Directory.Delete(folder, true);
                }
            }
        }
    }
}
