using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Diagnostics;
using Common.Crypto;
using Xunit;

namespace Installers.Tests
{
    /// <summary>
    /// The installer service (120) from its start, as a remote collector: it registers with the data mover API
    /// (027, started here from its own output folder), asks it for the packages the central server sent, downloads
    /// one, installs its MSI through the msiexec stand-in (stubs/WindowsCommands) and records the outcome.
    /// </summary>
    public class InstallerServiceTests
    {
        private const string Database = "Data Source=127.0.0.1,1433;Initial Catalog=Selrifen;User ID=sa;Password=Selrifen-1;Encrypt=False";
        private const int HostId = 9120, PackageId = 9120, ExchangedPackageId = 9120;
        private const string InstallationId = "3a7c9e21-5b4d-4f60-8e12-9d0b7c6a5f43";
        private const string PackageFile = "9120_DCFU_26.2.05.zip";

        private static string ServiceExe => Path.Combine(ProgramRun.Root, "120_InstallerService/bin", ProgramRun.Configuration, "InstallerService.exe");
        private static string DataMoverApiDll => Path.Combine(ProgramRun.Root, "027_SelrifenDataMoverApi/bin", ProgramRun.Configuration, "Selrifen.DataMover.Api.dll");

        private static object Sql(string sql, params (string name, object value)[] parameters)
        {
            using (var connection = new SqlConnection(Database))
            {
                connection.Open();
                var command = new SqlCommand(sql, connection);
                foreach (var (name, value) in parameters) command.Parameters.AddWithValue(name, value);
                return command.ExecuteScalar();
            }
        }

        /// <summary>A key of Mono's registry file store with its values.</summary>
        private static void WriteRegistryKey(string registry, string key, string values)
        {
            string folder = Path.Combine(registry, "LocalMachine", key);
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "values.xml"), "<values>" + values + "</values>");
        }

        private static string Value(string name, string value) => $"<value name=\"{name}\" type=\"string\">{System.Security.SecurityElement.Escape(value)}</value>";

        private static void DeleteRows()
        {
            Sql("DELETE FROM zrdcfx_exchanged_packages_logs WHERE exchanged_package_id = @id", ("@id", ExchangedPackageId));
            Sql("DELETE FROM zrdcfx_exchanged_packages WHERE exchanged_package_id = @id", ("@id", ExchangedPackageId));
            Sql("DELETE FROM zrdcfx_packages WHERE package_id = @id", ("@id", PackageId));
            Sql("DELETE FROM zinstallations WHERE hostnode_id = @id", ("@id", HostId));
            Sql("DELETE FROM zparams WHERE paramname = 'RDCFileDownloadPath' AND hostnode_id IS NULL");
        }

        [Fact]
        public void One_cycle_downloads_the_pending_package_installs_its_msi_and_records_it_installed()
        {
            string work = Path.Combine(Path.GetTempPath(), "installer-service-" + Guid.NewGuid().ToString("N"));
            string upload = Path.Combine(work, "rdc"), download = Path.Combine(work, "download"), registry = Path.Combine(work, "registry");
            Directory.CreateDirectory(download);
            // The collector's name as it registers (DataMoverUtils.GetFullyQualifiedLocalhostName).
            var ip = IPGlobalProperties.GetIPGlobalProperties();
            string host = string.IsNullOrWhiteSpace(ip.DomainName) ? ip.HostName : ip.HostName + "." + ip.DomainName;
            string secret = AESEncryption.Encrypt("installer-service-secret", AESEncryption.RdcSecreyKey, true);

            // The package the central server sent: a DCFU zip holding the collector's MSI, in the collector's
            // storage folder of the data mover API.
            string packages = Path.Combine(upload, InstallationId, "packages");
            Directory.CreateDirectory(packages);
            using (var zip = ZipFile.Open(Path.Combine(packages, PackageFile), ZipArchiveMode.Create))
            using (var writer = new StreamWriter(zip.CreateEntry("DataCollection.msi").Open()))
                writer.Write("msi");
            DeleteRows();
            Sql("INSERT INTO zinstallations (hostnode_id, hostname, installation_guid, is_enabled, isrdc_hostnode, rdc_secret, central_hostnode_id, rdcfx_notification, enum_build) " +
                "VALUES (@id, @host, @installationId, 1, 1, @secret, NULL, 1, '26.2.04')", ("@id", HostId), ("@host", host), ("@installationId", InstallationId), ("@secret", secret));
            Sql("INSERT INTO zrdcfx_packages (package_id, type, enum_build) VALUES (@id, 'DCFU', '26.2.05')", ("@id", PackageId));
            Sql("INSERT INTO zrdcfx_exchanged_packages (exchanged_package_id, package_id, destination_hostnode_id, filename, status) VALUES (@id, @package, @host, @file, 0)",
                ("@id", ExchangedPackageId), ("@package", PackageId), ("@host", HostId), ("@file", PackageFile));
            Sql("INSERT INTO zparams (paramname, paramvalue) VALUES ('RDCFileDownloadPath', @path)", ("@path", download));

            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            string url = "http://127.0.0.1:" + port;

            // The collector's registry, as its installer leaves it.
            WriteRegistryKey(registry, "software/dalneno/dcs/install",
                Value("Location", Path.Combine(work, "dcs")) + Value("RestUrl", url) + Value("RdcSecret", secret) + Value("LocalHostName", host));
            WriteRegistryKey(registry, "software/dalneno/dcs/options", Value("InstallationGUID", InstallationId));
            WriteRegistryKey(registry, "software/dalneno/installerservice/install", Value("Location", Path.Combine(work, "service")) + Value("Version", "26.2.05"));
            WriteRegistryKey(registry, "software/dalneno/installerservice/options", Value("PollDBIntervalSeconds", "1"));

            var api = new ProcessStartInfo("dotnet", "\"" + DataMoverApiDll + "\"")
            {
                UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true,
                WorkingDirectory = Path.GetDirectoryName(DataMoverApiDll),
            };
            api.EnvironmentVariables["Urls"] = url;
            api.EnvironmentVariables["RDCFileUploadPath"] = upload;
            string standIns = Path.Combine(ProgramRun.Root, "stubs/WindowsCommands");
            string standInLog = Path.Combine(work, "standins.log");
            try
            {
                using (var apiProcess = Process.Start(api))
                {
                    apiProcess.OutputDataReceived += (s, e) => { };
                    apiProcess.ErrorDataReceived += (s, e) => { };
                    apiProcess.BeginOutputReadLine();
                    apiProcess.BeginErrorReadLine();
                    try
                    {
                        using (var service = new ProgramRun(ServiceExe, "", null, new Dictionary<string, string>
                        {
                            ["MONO_REGISTRY_PATH"] = registry,
                            ["MONO_IOMAP"] = "all",
                            ["PATH"] = standIns + ":" + Environment.GetEnvironmentVariable("PATH"),
                            ["WINDOWS_STANDIN_LOG"] = standInLog,
                            ["TEMP"] = work,
                        }))
                        {
                            Assert.True(ProgramRun.WaitFor(() => Convert.ToInt32(Sql("SELECT status FROM zrdcfx_exchanged_packages WHERE exchanged_package_id = @id", ("@id", ExchangedPackageId))) > 1, 90),
                                service.Output);
                            Assert.Equal(2, Convert.ToInt32(Sql("SELECT status FROM zrdcfx_exchanged_packages WHERE exchanged_package_id = @id", ("@id", ExchangedPackageId))));
                            Assert.Contains($"msiexec /i {Path.Combine(download, ExchangedPackageId.ToString(), "content", "DataCollection.msi")} /quiet", File.ReadAllText(standInLog));
                            Assert.Equal("26.2.05", Sql("SELECT enum_build FROM zinstallations WHERE hostnode_id = @id", ("@id", HostId)));
                            Assert.Equal("Package 9120_DCFU_26.2.05.zip installed.",
                                Sql("SELECT log_message FROM zrdcfx_exchanged_packages_logs WHERE exchanged_package_id = @id AND status = 0 ORDER BY log_id", ("@id", ExchangedPackageId)));
                        }
                    }
                    finally
                    {
                        apiProcess.Kill();
                    }
                }
            }
            finally
            {
                DeleteRows();
            }
        }
    }
}
